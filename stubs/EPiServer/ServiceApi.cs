/*
 * Stand-in for the host's service API: its SSL and OAuth filters let every request through, and its
 * call logger writes through the host log.
 */
namespace EPiServer.ServiceApi.Configuration {
	using System.Web.Http.Filters;

	public class RequireHttpsAttribute : AuthorizationFilterAttribute {
	}

	public class AuthorizePermissionAttribute : AuthorizationFilterAttribute {
		/// <summary>
		/// Both arguments are dropped and no permission is looked up, whereas the service API's
		/// filter refuses callers who lack the named permission in the named group.
		/// </summary>
		public AuthorizePermissionAttribute(string permissionGroupName, string permissionName) {
		}
	}
}

namespace EPiServer.ServiceApi.Util {
	using System;
	using System.Net.Http;
	using EPiServer.Logging;

	public class ApiCallLogger {
		private readonly ILogger _logger;

		public ApiCallLogger(Type type) {
			_logger = LogManager.GetLogger(type);
		}

		public void LogGet(string method, HttpRequestMessage request, params string[] arguments) {
			Debug(string.Format("GET {0} {1} ({2})", method, request == null ? "" : request.RequestUri + "", string.Join(", ", arguments)));
		}

		public void LogPut(string method, HttpRequestMessage request) {
			Debug(string.Format("PUT {0} {1}", method, request == null ? "" : request.RequestUri + ""));
		}

		public void Debug(string message) {
			_logger.Log("Debug", message);
		}

		public void Warning(string message) {
			_logger.Log("Warning", message);
		}
	}
}

namespace EPiServer.Logging {
	using System;
	using System.Diagnostics;

	public interface ILogger {
		void Log(string level, string message);
	}

	public static class LogManager {
		public static ILogger GetLogger(Type type = null) {
			return new TraceLogger(type == null ? new StackFrame(1).GetMethod().DeclaringType : type);
		}

		private class TraceLogger : ILogger {
			private readonly string _name;

			public TraceLogger(Type type) {
				_name = type == null ? "" : type.FullName;
			}

			public void Log(string level, string message) {
				Trace.WriteLine(string.Format("{0} {1} {2}: {3}", DateTime.Now.ToString("s"), level, _name, message));
			}
		}
	}
}
