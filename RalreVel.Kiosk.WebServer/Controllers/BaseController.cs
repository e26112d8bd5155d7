/*
 * Gives derived MVC controllers the DeviceFilter attribute and a settable BaseArg property.
 */
using System.Web.Mvc;
using RalreVel.Kiosk.WebServer.Filter;
using RalreVel.Kiosk.WebServer.Models;

namespace RalreVel.Kiosk.WebServer.Controllers
{
    [DeviceFilter]
    public class BaseController : Controller
    {
        public BaseArg Arg { get; set; }
    }
}
