/*
 * Stand-in for InDesign Server (the renderer): answers the SOAP RunScript request over HTTP on the
 * given prefix, records the script and arguments asked for (a line per request in requests.log of
 * the log folder, and the last request in memory) and answers success.
 */
namespace InDesignServer {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Text;
	using System.Threading;
	using System.Xml.Linq;

	public class ScriptRequest {
		public string ScriptLanguage { get; set; }
		public string ScriptFile { get; set; }
		public IList<KeyValuePair<string, string>> Arguments { get; set; }
	}

	public class InDesignServerStandIn : IDisposable {
		private readonly HttpListener _listener = new HttpListener();
		private readonly string _logFile;

		private InDesignServerStandIn(string prefixUrl, string logFolder) {
			Directory.CreateDirectory(logFolder);
			_logFile = Path.Combine(logFolder, "requests.log");
			_listener.Prefixes.Add(prefixUrl.EndsWith("/") ? prefixUrl : prefixUrl + "/");
		}

		public ScriptRequest LastRequest { get; private set; }

		/// <summary>Starts listening on a prefix such as http://127.0.0.1:12345/.</summary>
		public static InDesignServerStandIn Start(string prefixUrl, string logFolder) {
			var server = new InDesignServerStandIn(prefixUrl, logFolder);
			server._listener.Start();
			new Thread(server.Listen) { IsBackground = true }.Start();
			return server;
		}

		public void Dispose() {
			_listener.Close();
		}

		private void Listen() {
			while (_listener.IsListening) {
				HttpListenerContext context;
				try {
					context = _listener.GetContext();
				} catch (Exception) {
					return;
				}
				try {
					Answer(context);
				} catch (Exception e) {
					Reply(context, 500, Fault(e.Message));
				}
			}
		}

		private void Answer(HttpListenerContext context) {
			if (context.Request.HttpMethod != "POST") {
				Reply(context, 405, Fault("POST a RunScript request"));
				return;
			}
			XDocument document;
			using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) {
				document = XDocument.Parse(reader.ReadToEnd());
			}
			var run = document.Descendants().FirstOrDefault(x => x.Name.LocalName == "RunScript");
			if (run == null) {
				Reply(context, 500, Fault("No RunScript request"));
				return;
			}
			Func<XElement, string, string> child = (parent, name) => parent.Elements().Where(x => x.Name.LocalName == name).Select(x => x.Value).FirstOrDefault();
			var request = new ScriptRequest {
				ScriptLanguage = run.Descendants().Where(x => x.Name.LocalName == "scriptLanguage").Select(x => x.Value).FirstOrDefault(),
				ScriptFile = run.Descendants().Where(x => x.Name.LocalName == "scriptFile").Select(x => x.Value).FirstOrDefault(),
				// Every element holding a name and a value element is one script argument.
				Arguments = run.Descendants().Where(x => x.Elements().Any(e => e.Name.LocalName == "name") && x.Elements().Any(e => e.Name.LocalName == "value"))
					.Select(x => new KeyValuePair<string, string>(child(x, "name"), child(x, "value"))).ToList()
			};
			lock (_listener) {
				LastRequest = request;
				File.AppendAllText(_logFile, string.Format("{0:s}\t{1}\t{2}\t{3}{4}", DateTime.UtcNow, request.ScriptLanguage, request.ScriptFile,
					string.Join("&", request.Arguments.Select(x => x.Key + "=" + x.Value)), Environment.NewLine));
			}
			// The script is never run: every readable RunScript request gets errorNumber 0 and an
			// empty string as its result, while InDesign Server runs the script and reports that
			// script's own error number and result.
			Reply(context, 200, Envelope("<IDSP:RunScriptResponse><errorNumber>0</errorNumber><scriptResult><data xsi:type=\"xsd:string\"></data></scriptResult></IDSP:RunScriptResponse>"));
		}

		private static string Fault(string message) {
			return Envelope("<SOAP-ENV:Fault><faultcode>SOAP-ENV:Client</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message) + "</faultstring></SOAP-ENV:Fault>");
		}

		private static string Envelope(string body) {
			return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\""
				+ " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:IDSP=\"http://ns.adobe.com/InDesign/soap/\">"
				+ "<SOAP-ENV:Body>" + body + "</SOAP-ENV:Body></SOAP-ENV:Envelope>";
		}

		private static void Reply(HttpListenerContext context, int status, string body) {
			var bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
