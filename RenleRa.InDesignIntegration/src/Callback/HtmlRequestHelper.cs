/*
 * Reads route data from HttpContext.Current rather than from the helper passed in, so every member
 * needs a live request.
 */
namespace RenleRa.InDesignIntegration.Callback {
	using System;
	using System.Web;
	using System.Web.Mvc;
	using System.Web.Routing;
	using System.Web.Http;

	public static class HtmlRequestHelper {
		/// <summary>
		/// The route value wins over the query string, and a route value that is not a string makes
		/// the cast throw.
		/// </summary>
		public static String Id(this HtmlHelper htmlHelper) {
			RouteValueDictionary dic = HttpContext.Current.Request.RequestContext.RouteData.Values;
			if (dic.ContainsKey("id")) {
				return (string)dic["id"];
			}
			return HttpContext.Current.Request.QueryString["id"];
		}

		public static HttpContextBase Controller() {
			return new HttpContextWrapper(HttpContext.Current);
		}

		/// <summary>
		/// Returns an empty string rather than null when the route has no controller or action
		/// value.
		/// </summary>
		public static String ControllerName(this HtmlHelper htmlHelper) {
			RouteValueDictionary dic = HttpContext.Current.Request.RequestContext.RouteData.Values;
			if (dic.ContainsKey("controller")) {
				return (string)dic["controller"];
			}
			return String.Empty;
		}

		public static String Action(this HtmlHelper htmlHelper) {
			RouteValueDictionary dic = HttpContext.Current.Request.RequestContext.RouteData.Values;
			if (dic.ContainsKey("action")) {
				return (string)dic["action"];
			}
			return String.Empty;
		}
	}
}
