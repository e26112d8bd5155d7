/*
 * Builds the process-wide Autofac container once and keeps it in the static Container property.
 * SetAutofacContainer prepares the database, registers the unit of work, database factory,
 * connector factory, repositories and services found by name suffix, and the log4net logger. It
 * then checks the stored settings inside a short-lived scope.
 */
using System.Data.Entity;
using System.Reflection;
using Autofac;
using RalreVel.Kiosk.Data.Context;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Store;
using log4net;
using log4net.Config;

namespace RalreVel.Kiosk.Connector.Infrastructure
{
    public class IocContainer
    {
        private static bool _isSet;
        public static IContainer Container { get; set; }
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));

        public static void SetAutofacContainer()
        {
            // _isSet becomes true only after every step succeeds, so a call that threw partway
            // runs the whole setup again next time.
            if (_isSet) return;

            Logger.Info("Set IOC");

            Database.SetInitializer(new CreateDatabaseIfNotExists<ApplicationDbContext>());
            ApplicationDbContext.InitializeDataStore();

            var builder = new ContainerBuilder();

            //GENERAL
            builder.RegisterType<UnitOfWork>().As<IUnitOfWork>().InstancePerLifetimeScope();
            builder.RegisterType<DbFactory>().As<IDbFactory>().InstancePerLifetimeScope();
            builder.RegisterType<ConnectorFactory>().As<IConnectorFactory>().InstancePerLifetimeScope();

            //databaseContext/repositories
            builder.RegisterAssemblyTypes(typeof(StoreCategoryRepository).Assembly)
                .Where(t => t.Name.EndsWith("Repository")).AsImplementedInterfaces();
            //Services
            builder.RegisterAssemblyTypes(typeof(StoreCategoryService).Assembly)
                .Where(t => t.Name.EndsWith("Service")).AsImplementedInterfaces();

            // Initialize log4net.
            XmlConfigurator.Configure();
            // log4net
            builder.Register(c => LogManager.GetLogger(typeof(object))).As<ILog>();

            Container = builder.Build();

            Logger.Info("CheckSettings");
            // The setting service is resolved inside a scope so that it, and whatever the scope
            // created for it, is disposed when the check ends.
            using (var scope = Container.BeginLifetimeScope())
            {
                var settingController = new SettingController();
                settingController.CheckSettings(scope.Resolve<ISettingService>());
            }

            _isSet = true;
        }
    }
}
