/*
 * Helpers the connector tests share: Start runs the back-office server on a loopback port the
 * system found free, AddStore saves a store row pointing at a base address, SetSetting writes one
 * setting through the container's ISettingService, and WaitUntil polls for a state that other
 * threads produce.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Data.Context;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Stubs.BackOffice;

namespace RalreVel.Kiosk.Tests.Connector
{
    /// <summary>
    /// Starts the back-office stand-in on a free port and adds store rows pointing at it.
    /// </summary>
    internal static class BackOffice
    {
        public const string DataFile = "backoffice-data.json";

        public static BackOfficeServer Start(string dataFile = DataFile)
        {
            // Port 0 makes the system pick a free port; the listener is stopped at once so
            // BackOfficeServer can bind the same number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Path.Combine returns dataFile unchanged when it is an absolute path, so a test can
            // pass a temporary file as well as a name beside the tests.
            var server = new BackOfficeServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataFile));
            server.Start();
            return server;
        }

        public static Store AddStore(string baseAddress, string interfaceKey, bool isActive = true)
        {
            using (var context = ApplicationDbContext.Create())
            {
                // baseAddress may be null; the synchronizer test adds such a store on purpose.
                var store = new Store { Name = "store " + interfaceKey, IsActive = isActive, BaseAddress = baseAddress, InterfaceKey = interfaceKey };
                context.Stores.Add(store);
                context.Commit();
                return store;
            }
        }

        public static void SetSetting(string key, string value)
        {
            using (var scope = IocContainer.Container.BeginLifetimeScope())
            using (var settings = scope.Resolve<ISettingService>())
            {
                settings.AddOrUpdate(key, value, null);
                settings.SaveChanges();
            }
        }

        public static bool WaitUntil(Func<bool> condition, int seconds = 30)
        {
            // Checks every 200 ms until the time is up, then once more, so a condition that turns
            // true at the deadline still counts; with the default 30 seconds that is about 150
            // checks.
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200))
            {
                if (condition()) return true;
            }
            return condition();
        }
    }
}
