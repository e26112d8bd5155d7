// Stand-in for Autofac's ASP.NET Web API integration (Autofac.WebApi2, not served here): only the
// members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.Dependencies;
using Autofac.Core.Lifetime;

namespace Autofac.Integration.WebApi
{
    /// <summary>
    /// Web API's resolver: services resolve from the container; each request gets its own lifetime
    /// scope (tagged as InstancePerRequest expects), which Web API disposes when the request ends.
    /// </summary>
    public class AutofacWebApiDependencyResolver : IDependencyResolver
    {
        private readonly ILifetimeScope _container;
        private readonly IDependencyScope _root;

        public AutofacWebApiDependencyResolver(ILifetimeScope container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
            _root = new AutofacWebApiDependencyScope(container);
        }

        public object GetService(Type serviceType)
        {
            return _root.GetService(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return _root.GetServices(serviceType);
        }

        public IDependencyScope BeginScope()
        {
            return new AutofacWebApiDependencyScope(
                _container.BeginLifetimeScope(MatchingScopeLifetimeTags.RequestLifetimeScopeTag));
        }

        /// <summary>The container belongs to the caller and is not disposed here.</summary>
        public void Dispose()
        {
        }
    }

    internal class AutofacWebApiDependencyScope : IDependencyScope
    {
        private readonly ILifetimeScope _scope;

        public AutofacWebApiDependencyScope(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public object GetService(Type serviceType)
        {
            return _scope.ResolveOptional(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            var all = _scope.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType));
            return ((IEnumerable<object>) all).ToList();
        }

        public void Dispose()
        {
            _scope.Dispose();
        }
    }
}
