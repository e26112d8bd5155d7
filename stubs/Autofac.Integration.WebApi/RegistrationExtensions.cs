// Stand-in for Autofac's ASP.NET Web API integration (Autofac.WebApi2, not served here): only the
// members this project calls.
using System;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.ModelBinding;
using Autofac.Builder;
using Autofac.Features.Scanning;

namespace Autofac.Integration.WebApi
{
    public static class RegistrationExtensions
    {
        /// <summary>
        /// Registers the Web API controllers (IHttpController classes named *Controller) of the
        /// assemblies, one instance per request scope.
        /// </summary>
        public static IRegistrationBuilder<object, ScanningActivatorData, DynamicRegistrationStyle>
            RegisterApiControllers(this ContainerBuilder builder, params Assembly[] controllerAssemblies)
        {
            return builder.RegisterAssemblyTypes(controllerAssemblies)
                .Where(t => typeof(IHttpController).IsAssignableFrom(t)
                            && t.Name.EndsWith("Controller", StringComparison.Ordinal))
                .InstancePerRequest();
        }

        /// <summary>
        /// Replaces Web API's attribute filter provider with one that also fills the filters'
        /// unset properties from the container.
        /// </summary>
        public static void RegisterWebApiFilterProvider(this ContainerBuilder builder, HttpConfiguration configuration)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            configuration.Services.RemoveAll(typeof(IFilterProvider), p => p is ActionDescriptorFilterProvider);
            builder.Register(c => new AutofacWebApiFilterProvider(c.Resolve<ILifetimeScope>()))
                .As<IFilterProvider>()
                .SingleInstance();
        }

        /// <summary>
        /// Registers a model binder provider that takes binders from the container: an IModelBinder
        /// registered keyed by the model type binds that type.
        /// </summary>
        public static void RegisterWebApiModelBinderProvider(this ContainerBuilder builder)
        {
            builder.Register(c => new AutofacWebApiModelBinderProvider(c.Resolve<ILifetimeScope>()))
                .As<ModelBinderProvider>()
                .SingleInstance();
        }
    }

    internal class AutofacWebApiFilterProvider : IFilterProvider
    {
        private readonly ILifetimeScope _container;
        private readonly ActionDescriptorFilterProvider _attributes = new ActionDescriptorFilterProvider();

        public AutofacWebApiFilterProvider(ILifetimeScope container)
        {
            _container = container;
        }

        public System.Collections.Generic.IEnumerable<FilterInfo> GetFilters(
            HttpConfiguration configuration, HttpActionDescriptor actionDescriptor)
        {
            var filters = _attributes.GetFilters(configuration, actionDescriptor).ToList();
            foreach (var filter in filters)
            {
                _container.InjectUnsetProperties(filter.Instance);
            }
            return filters;
        }
    }

    internal class AutofacWebApiModelBinderProvider : ModelBinderProvider
    {
        private readonly ILifetimeScope _container;

        public AutofacWebApiModelBinderProvider(ILifetimeScope container)
        {
            _container = container;
        }

        public override IModelBinder GetBinder(HttpConfiguration configuration, Type modelType)
        {
            return _container.ResolveOptionalKeyed<IModelBinder>(modelType);
        }
    }
}
