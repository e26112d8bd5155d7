/*
 * Starts the kiosk web server in a fixed order. It takes the log folder from the first log4net
 * file appender on the root logger, builds the Autofac container and gives it to both MVC and Web
 * API, then configures AutoMapper. Next it creates and checks the database and its settings, adds
 * missing IIS MIME maps, and finally schedules the background jobs. SetAutofacContainer must run
 * before JobScheduler.Start, because the jobs resolve their services from the static Container it
 * fills.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Mvc;
using Autofac;
using Autofac.Integration.Mvc;
using Autofac.Integration.WebApi;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Data.Context;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;
using RalreVel.Kiosk.Services.Connector;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Menu;
using RalreVel.Kiosk.Services.Ordering;
using RalreVel.Kiosk.Services.Resource;
using RalreVel.Kiosk.Services.Store;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;
using RalreVel.Kiosk.Core.Settings;
using RalreVel.Kiosk.WebServer.Mappings;
using Microsoft.Web.Administration;
using WebGrease;
using RalreVel.Kiosk.WebServer.Application;
using System.Data.Entity;

namespace RalreVel.Kiosk.WebServer.App_Start
{
    public static class Bootstrapper
    {
        /// <summary>
        /// Filled by SetAutofacContainer and handed to JobScheduler.Start; it stays null until Run
        /// has got past that step.
        /// </summary>
        public static IContainer Container { get; set; }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));

        public static async Task Run()
        {
            // The cast requires the default log4net repository to be a Hierarchy; any other
            // repository type throws here, and Run then stops before the container is built.
            var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository();
            var fileAppender =
                hierarchy.Root.Appenders.OfType<FileAppender>().FirstOrDefault();

            // With no file appender, or one without a file, General.LogPath keeps whatever value
            // it already had, and LogJob later reads that value.
            if (fileAppender != null && !string.IsNullOrEmpty(fileAppender.File))
            {
                var dir = new FileInfo(fileAppender.File).Directory;
                // The folder of the log file is stored, not the file itself: for a log at
                // C:\logs\kiosk.log, LogPath becomes C:\logs.
                General.LogPath = dir != null ? dir.FullName : null;
            }

            Logger.Info("SetAutofacContainer");
            SetAutofacContainer();

            Logger.Info("Configure AutoMapper");
            AutoMapperConfiguration.Configure();

            Logger.Info("CheckSettings");
            CheckSettings();

            Logger.Info("CheckSystem");
            CheckSystem();

            // An exception rethrown by JobScheduler.Start ends the returned task as faulted; the
            // site goes on without its jobs.
            await JobScheduler.Start(Container);
        }

        private static void SetAutofacContainer()
        {
            var builder = new ContainerBuilder();

            #region MVC

            //// Register MVC controllers
            builder.RegisterControllers(Assembly.GetExecutingAssembly());

            #region DbContext

            // The later InstancePerLifetimeScope call replaces the InstancePerRequest lifetime set
            // before it. Each lifetime scope, including the untagged scopes opened by JobScheduler
            // and StoreJob, therefore gets one shared context.
            builder.RegisterType<ApplicationDbContext>().As<DbContext>().InstancePerRequest()
                .InstancePerLifetimeScope();
            builder.RegisterType<UnitOfWork>().As<IUnitOfWork>().InstancePerRequest().InstancePerLifetimeScope();
            builder.RegisterType<DbFactory>().As<IDbFactory>().InstancePerRequest().InstancePerLifetimeScope();

            // Every type in the repository assembly whose name ends in "Repository" is registered
            // under all the interfaces it implements. A class that does not follow this naming is
            // not registered.
            builder.RegisterAssemblyTypes(typeof(StoreCategoryRepository).Assembly)
                .Where(t => t.Name.EndsWith("Repository")).AsImplementedInterfaces()
                .InstancePerRequest()
                .InstancePerLifetimeScope();

            builder.RegisterAssemblyTypes(typeof(StoreCategoryService).Assembly)
                .Where(t => t.Name.EndsWith("Service")).AsImplementedInterfaces()
                .InstancePerRequest()
                .InstancePerLifetimeScope();

            #endregion
            #region Connector

            // This lifetime stays per-request, so resolving IConnectorFactory from a scope that is
            // not an HTTP request throws. StoreJob builds ConnectorFactory by hand instead.
            builder.RegisterType<ConnectorFactory>().As<IConnectorFactory>().InstancePerRequest();

            #endregion
            #region Logger

            //// Logger
            XmlConfigurator.Configure();
            // No lifetime is given, so every resolve of ILog gets its own call to LogManager, for
            // a logger named after System.Object.
            builder.Register(c => LogManager.GetLogger(typeof(object))).As<ILog>();

            #endregion
            #region Api
            //// Get your HttpConfiguration.
            var config = GlobalConfiguration.Configuration;

            //// Register API controllers using the extension.
            builder.RegisterApiControllers(Assembly.GetExecutingAssembly());

            // Lets the container inject properties into Web API filter attributes.
            builder.RegisterWebApiFilterProvider(config);
            //// ALTERNATE: You can also register model binder providers as a standalone provider
            //// that will wire up any property-injected model binders:
            builder.RegisterWebApiModelBinderProvider();

            #endregion
            var container = builder.Build();

            // MVC and Web API each keep their own resolver, so both must be pointed at the same
            // container.
            DependencyResolver.SetResolver(new AutofacDependencyResolver(container));
            config.DependencyResolver = new AutofacWebApiDependencyResolver(container);
            Container = container;
            #endregion
        }

        /// <summary>
        /// Any database failure here propagates out of Run, so the jobs are never scheduled.
        /// </summary>
        public static void CheckSettings()
        {
            // The initializer must be set before the first ApplicationDbContext is used, so that a
            // missing database is created instead of failing.
            Database.SetInitializer(new CreateDatabaseIfNotExists<ApplicationDbContext>());
            Logger.Info("ApplicationDbContext.InitializeDataStore");
            ApplicationDbContext.InitializeDataStore();

            // These objects are built by hand, outside the container. The unit of work and the
            // repository share one DbFactory, and the using blocks dispose them in reverse order
            // of creation.
            using (var dbFactory = new DbFactory())
            {
                using (var unitOfWork = new UnitOfWork(dbFactory))
                {
                    using (var settingRepository = new SettingRepository(dbFactory))
                    {
                        using (var settingService = new SettingService(unitOfWork, settingRepository))
                        {
                            var setting = new SettingController();
                            setting.CheckSettings(settingService);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edits the server-wide applicationHost configuration of IIS, which requires matching
        /// process rights. Any failure is only logged, and startup goes on.
        /// </summary>
        private static void CheckSystem()
        {
            try
            {
                using (var serverManager = new ServerManager())
                {
                    var config = serverManager.GetApplicationHostConfiguration();
                    var staticContentConfigSection = config.GetSection("system.webServer/staticContent");
                    var staticContentCollection = staticContentConfigSection.GetCollection();

                    // The extension is compared as an exact, case-sensitive string, so only an
                    // entry written exactly as ".webm" counts as already present.
                    var webmElement =
                        staticContentCollection.FirstOrDefault(c => c["fileExtension"].ToString() == ".webm");
                    if (webmElement == null)
                    {
                        var mimeMap = staticContentCollection.CreateElement("mimeMap");
                        mimeMap["fileExtension"] = ".webm";
                        mimeMap["mimeType"] = "video/webm";
                        staticContentCollection.Add(mimeMap);
                    }

                    var woffElement =
                        staticContentCollection.FirstOrDefault(c => c["fileExtension"].ToString() == ".woff");
                    if (woffElement == null)
                    {
                        var mimeMap = staticContentCollection.CreateElement("mimeMap");
                        mimeMap["fileExtension"] = ".woff";
                        mimeMap["mimeType"] = "font/x-woff";
                        staticContentCollection.Add(mimeMap);
                    }

                    var woff2Element =
                        staticContentCollection.FirstOrDefault(c => c["fileExtension"].ToString() == ".woff2");
                    if (woff2Element == null)
                    {
                        var mimeMap = staticContentCollection.CreateElement("mimeMap");
                        mimeMap["fileExtension"] = ".woff2";
                        mimeMap["mimeType"] = "application/font-woff2";
                        staticContentCollection.Add(mimeMap);
                    }

                    // One commit for all three: after a commit the configuration is read only.
                    serverManager.CommitChanges();
                }
            }
            catch (Exception exc)
            {
                // Nothing is rethrown. If any step fails before CommitChanges, none of the three
                // maps is saved.
                Logger.Error(exc.Message, exc);
            }
        }
    }
}
