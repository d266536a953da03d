/*
 * Checks that the request helpers read route values from HttpContext.Current, falling back to the
 * query string for the id and to empty strings for controller and action. The helper installs a
 * request for /shop and fills the route values from name and value pairs. The finally block clears
 * the static context.
 */
using System.IO;
using System.Web;
using System.Web.Mvc;
using RenleRa.InDesignIntegration.Callback;
using Xunit;

/// <summary>
/// Views run in the site, so the site host starts first (it loads the settings before System.Web).
/// </summary>
public class HtmlRequestHelperTests : Host {
    private static HtmlHelper Request(string query, params string[] routeValues) {
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/shop?" + query, query), new HttpResponse(TextWriter.Null));
        var values = HttpContext.Current.Request.RequestContext.RouteData.Values;
        // Arguments come in pairs, name first and then value, so the index steps by two.
        for (int i = 0; i < routeValues.Length; i += 2) {
            values[routeValues[i]] = routeValues[i + 1];
        }
        return null;
    }

    [Fact]
    public void RouteValuesOfTheCurrentRequest() {
        try {
            // The route id "3" is expected to take precedence over the query id "7".
            var html = Request("id=7", "id", "3", "controller", "Cart", "action", "Index");
            Assert.Equal("3", html.Id());
            Assert.Equal("Cart", html.ControllerName());
            Assert.Equal("Index", html.Action());
            Assert.Equal("/shop", HtmlRequestHelper.Controller().Request.Path);

            html = Request("id=7");
            Assert.Equal("7", html.Id());
            Assert.Equal("", html.ControllerName());
            Assert.Equal("", html.Action());
        } finally {
            HttpContext.Current = null;
        }
    }
}
