// Stand-in for Autofac's ASP.NET MVC integration (Autofac.Mvc5, not served here): only the members
// this project calls.
using System;
using System.Web;

[assembly: PreApplicationStartMethod(typeof(Autofac.Integration.Mvc.RequestLifetimeHttpModule), "Register")]

namespace Autofac.Integration.Mvc
{
    /// <summary>
    /// Disposes the request's lifetime scope (made by AutofacDependencyResolver) when the request
    /// ends. Registered for every application before it starts, so no Web.config entry is needed.
    /// </summary>
    public class RequestLifetimeHttpModule : IHttpModule
    {
        public static void Register()
        {
            HttpApplication.RegisterModule(typeof(RequestLifetimeHttpModule));
        }

        public void Init(HttpApplication context)
        {
            context.EndRequest += (sender, e) => EndRequest(((HttpApplication) sender).Context);
        }

        private static void EndRequest(HttpContext context)
        {
            if (context.Items[AutofacDependencyResolver.ScopeKey] is ILifetimeScope scope)
            {
                context.Items.Remove(AutofacDependencyResolver.ScopeKey);
                scope.Dispose();
            }
        }

        public void Dispose()
        {
        }
    }
}
