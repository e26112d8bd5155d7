// Stand-in for Autofac's ASP.NET MVC integration (Autofac.Mvc5, not served here): only the members
// this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Autofac.Core.Lifetime;

namespace Autofac.Integration.Mvc
{
    /// <summary>
    /// MVC's resolver. During a request, services resolve from that request's own lifetime scope
    /// (tagged as InstancePerRequest expects), kept in HttpContext.Items and disposed when the
    /// request ends (RequestLifetimeHttpModule); outside a request they resolve from the container.
    /// </summary>
    public class AutofacDependencyResolver : IDependencyResolver
    {
        // Where the request's scope is kept in HttpContext.Items.
        internal static readonly object ScopeKey = typeof(AutofacDependencyResolver);

        private readonly ILifetimeScope _container;

        public AutofacDependencyResolver(ILifetimeScope container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public object GetService(Type serviceType)
        {
            return RequestLifetimeScope().ResolveOptional(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            var all = RequestLifetimeScope().Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType));
            return ((IEnumerable<object>) all).ToList();
        }

        private ILifetimeScope RequestLifetimeScope()
        {
            var context = HttpContext.Current;
            if (context == null) return _container;

            if (context.Items[ScopeKey] is ILifetimeScope scope) return scope;

            scope = _container.BeginLifetimeScope(MatchingScopeLifetimeTags.RequestLifetimeScopeTag);
            context.Items[ScopeKey] = scope;
            return scope;
        }
    }
}
