/*
 * Base for the site tests that builds the host afresh for each test: a new temp database file, the
 * site's services, and its Web API configuration behind an in-memory HttpServer. Tests share the
 * static database path and the registered services, so parallel runs are disabled. Send builds
 * requests with optional language, encoded expression and entry id headers. Get adds the commerce
 * route prefix, requires a 200 and unwraps the Content property.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Example;
using Mediachase.Data.Provider;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The site host as the start joins it, on a fresh commerce database for every test, answering
/// through Web API's in-memory server.
/// </summary>
public abstract class Host : IDisposable {
    protected readonly HttpClient Client;

    protected Host() {
        // Each test gets its own file under the temp folder, set before services register and
        // deleted again in Dispose.
        CommerceDatabase.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        Site.RegisterServices();
        Client = new HttpClient(new HttpServer(Site.Configure(new HttpConfiguration())));
    }

    public void Dispose() {
        Client.Dispose();
        File.Delete(CommerceDatabase.FilePath);
    }

    protected static string Encode(string formula) {
        // Each character becomes its code as eight hex digits, so "A" (65) becomes "00000041".
        return string.Concat(formula.Select(c => ((int)c).ToString("X8")));
    }

    protected HttpResponseMessage Send(string path, string expression = null, string entryIds = null, HttpMethod method = null, string language = "en") {
        var request = new HttpRequestMessage(method ?? HttpMethod.Get, "http://localhost/" + path);
        // Passing a null language sends no Accept-Language header at all.
        if (language != null) request.Headers.Add("Accept-Language", language);
        if (expression != null) request.Headers.Add("Expression", Encode(expression));
        if (entryIds != null) request.Headers.Add("EntryIdList", entryIds);
        return Client.SendAsync(request).Result;
    }

    /// <summary>The Content of a route's answer, which must be 200.</summary>
    protected JToken Get(string path, string expression = null, string entryIds = null, string language = "en") {
        var response = Send("nisapi/1.0/commerce/" + path, expression, entryIds, null, language);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // Routes wrap their payload in a Content property, and that property is what callers
        // receive.
        return JObject.Parse(response.Content.ReadAsStringAsync().Result)["Content"];
    }

    protected static string[] Codes(JToken entries) {
        return entries["EntryResults"].Select(x => (string)x["Code"]).ToArray();
    }
}
