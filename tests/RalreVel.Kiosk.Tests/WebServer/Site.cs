/*
 * Hosts the site's Web API in the test process and gives the tests helpers for the database and
 * settings. Start builds one HttpClient over an in-memory HttpServer that uses the attribute
 * routes and Bootstrapper's Autofac container. Request opens the same tagged scope a real request
 * has. Add, Events and SetSetting work on the database directly or through services. FreeAddress
 * and BackOffice give the tests a loopback port and a stub back-office server on it.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Web.Http;
using Autofac;
using Autofac.Core.Lifetime;
using Autofac.Integration.WebApi;
using Newtonsoft.Json.Linq;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Data.Context;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Stubs.BackOffice;
using RalreVel.Kiosk.WebServer.App_Start;
using RalreVel.Kiosk.WebServer.Mappings;

namespace RalreVel.Kiosk.Tests.WebServer
{
    /// <summary>
    /// The site's Web API in memory: the container Bootstrapper builds, the attribute routes Global.asax
    /// maps, one request scope per request as on the site.
    /// </summary>
    internal static class Site
    {
        /// <summary>
        /// Shared by every test class; null until the first Start.
        /// </summary>
        private static HttpClient _client;

        public static void Start()
        {
            // The client is built once per process; later calls only reconfigure AutoMapper.
            if (_client == null)
            {
                // The site builds its container in a private method; calling it by reflection sets
                // Bootstrapper.Container without running the rest of startup.
                if (Bootstrapper.Container == null)
                    typeof(Bootstrapper).GetMethod("SetAutofacContainer", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                var config = new HttpConfiguration();
                config.MapHttpAttributeRoutes();
                config.DependencyResolver = new AutofacWebApiDependencyResolver(Bootstrapper.Container);
                // Initialisation resolves the attribute routes, which must be done before the
                // first request is served.
                config.EnsureInitialized();
                // Requests go straight to the HttpServer with no network; the base address makes
                // "order" mean /api/order.
                _client = new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://localhost/api/") };
            }
            // Called outside the check, so AutoMapper is configured on every Start, not only the
            // first.
            AutoMapperConfiguration.Configure();
        }

        public static ILifetimeScope Request()
        {
            // The request tag lets services registered per request resolve in this scope as they
            // do on the site.
            return Bootstrapper.Container.BeginLifetimeScope(MatchingScopeLifetimeTags.RequestLifetimeScopeTag);
        }

        public static HttpResponseMessage Get(string path) => _client.GetAsync(path).Result;

        public static HttpResponseMessage Post(string path, object body) => _client.PostAsJsonAsync(path, body).Result;

        public static JToken Json(this HttpResponseMessage response) => JToken.Parse(response.Content.ReadAsStringAsync().Result);

        /// <summary>
        /// Saves the entity in its own context and returns it with its generated Id filled in.
        /// </summary>
        public static T Add<T>(T entity) where T : class
        {
            using (var context = ApplicationDbContext.Create())
            {
                context.Set<T>().Add(entity);
                context.Commit();
                return entity;
            }
        }

        /// <summary>
        /// The order's events, oldest first, as "WaitingForPlace PlacingInProgress ...".
        /// </summary>
        public static string Events(int orderId)
        {
            // Ordering by Id gives the order the events were written in.
            using (var context = ApplicationDbContext.Create())
                return string.Join(" ", context.Set<OrderEvent>().Where(e => e.OrderId == orderId).OrderBy(e => e.Id).Select(e => e.OrderStatus).ToList());
        }

        public static void SetSetting(string key, string value)
        {
            using (var scope = Request())
            {
                var settings = scope.Resolve<ISettingService>();
                // The third argument is passed as null, as every test caller does.
                settings.AddOrUpdate(key, value, null);
                settings.SaveChanges();
            }
        }

        /// <summary>
        /// Sets an appSettings value (the site's Web.config has them). Mono builds AppSettings afresh from
        /// its cached configuration on every read, so the value goes into that configuration.
        /// </summary>
        public static void SetAppSetting(string key, string value)
        {
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var configuration = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            // Remove then Add replaces an existing value, since Add alone doesn't overwrite a key
            // that is already present.
            configuration.AppSettings.Settings.Remove(key);
            configuration.AppSettings.Settings.Add(key, value);
        }

        public static string FreeAddress()
        {
            // Port 0 lets the OS pick a free loopback port; the listener is stopped at once so the
            // caller can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        public static BackOfficeServer BackOffice()
        {
            // The stub reads its data from backoffice-data.json in the test output folder and is
            // started before it is returned; callers dispose it.
            var server = new BackOfficeServer(new Uri(FreeAddress()).Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backoffice-data.json"));
            server.Start();
            return server;
        }
    }
}
