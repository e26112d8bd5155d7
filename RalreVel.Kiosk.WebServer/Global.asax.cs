/*
 * Start-up of the web application: log4net is configured from the config file first, then Web API
 * attribute routes, then the default MVC route Home/Index with an optional id, and
 * Bootstrapper.Run last.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using log4net.Config;
using RalreVel.Kiosk.WebServer.App_Start;

namespace RalreVel.Kiosk.WebServer
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            XmlConfigurator.Configure();
            GlobalConfiguration.Configure(config => config.MapHttpAttributeRoutes());
            // Keeps .axd handler requests out of MVC routing.
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
            Bootstrapper.Run();
        }
    }
}
