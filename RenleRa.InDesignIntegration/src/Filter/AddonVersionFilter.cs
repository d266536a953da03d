/*
 * Guards every route: the {version} segment names the add-on version the print workflow was built
 * for, and a request for another version than this add-on's Major.Minor answers 400 Bad Request.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace PELSALIAJoinCMS.InDesignIntegration.Filter
{
    public class AddonVersionFilter : ActionFilterAttribute
    {
        public static readonly string Version = typeof(AddonVersionFilter).Assembly.GetName().Version.ToString(2);

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            object version;
            actionContext.ControllerContext.RouteData.Values.TryGetValue("version", out version);
            if (!Version.Equals(version as string))
            {
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.BadRequest, "This add-on serves version " + Version + ".");
            }
        }
    }
}
