using System.Web.Mvc;
using RalreVel.Kiosk.WebServer.Controllers;
using RalreVel.Kiosk.WebServer.Models;

namespace RalreVel.Kiosk.WebServer.Filter
{
    /// <summary>
    /// Hands the requesting device to the controller as its Arg.
    /// </summary>
    public class DeviceFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.Controller is BaseController controller)
            {
                controller.Arg = new BaseArg { Device = filterContext.HttpContext.Request.UserAgent };
            }
        }
    }
}
