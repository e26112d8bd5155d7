/*
 * Runs the synchronizers against the back-office server and checks their effects in the database.
 * Synchronizer, left to choose stores itself, must fill categories only for the active store and
 * then return from Stop. ClientSynchronizer, given a list that starts with a store without
 * address, must still report the next store's status. The constructor sets up the Autofac
 * container and a collecting window of 00:00-23:59 before each test, and the tests wait by polling
 * with WaitUntil because the synchronizers work apart from the test thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Connector.Synchronization;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Data.Context;
using Xunit;

namespace RalreVel.Kiosk.Tests.Connector
{
    [Collection("Database")]
    public class SynchronizerTests
    {
        public SynchronizerTests(DatabaseFixture db)
        {
            // xUnit builds a new instance for every test, so the container and the setting are set
            // up again before each one.
            IocContainer.SetAutofacContainer();
            BackOffice.SetSetting("CollectingAllowTimes", "00:00-23:59");
        }

        [Fact]
        public void SynchronizerSyncsTheActiveStoresUntilStopped()
        {
            using (var server = BackOffice.Start())
            {
                using (var context = ApplicationDbContext.Create())
                {
                    // Only this test's store is to be collected.
                    foreach (var other in context.Stores.Where(s => s.IsActive)) other.IsActive = false;
                    context.Commit();
                }
                // Both stores point at the same server and differ only in key and IsActive, so
                // zero categories for idle shows the inactive store was skipped, not that its
                // address failed.
                var store = BackOffice.AddStore(server.BaseAddress, "store-key-2");
                var idle = BackOffice.AddStore(server.BaseAddress, "store-key-1", isActive: false);

                var synchronizer = new Synchronizer();
                synchronizer.Start();
                var synced = BackOffice.WaitUntil(() => CategoryCount(store.Id) == 2);
                // Stop runs on a task with a 20-second limit, so a Stop that never returns fails
                // the assertion instead of hanging the run.
                var stopped = Task.Run(() => synchronizer.Stop()).Wait(TimeSpan.FromSeconds(20));

                Assert.True(synced);
                Assert.True(stopped);
                Assert.Equal(0, CategoryCount(idle.Id));
            }
        }

        [Fact]
        public void ClientSynchronizerReportsStatusDespiteAStoreWithoutAddress()
        {
            using (var server = BackOffice.Start())
            {
                // Status 2 for store-key-1 is reported as Closed, as the connector tests also
                // expect.
                server.SetStatus("store-key-1", 2);
                var stores = new List<Store>
                {
                    BackOffice.AddStore(null, "no-address"),
                    BackOffice.AddStore(server.BaseAddress, "store-key-1")
                };
                ClientSynchronizer client;
                using (var scope = IocContainer.Container.BeginLifetimeScope())
                    client = new ClientSynchronizer(1, stores, scope.Resolve<IConnectorFactory>(), justStoreStatus: true);
                var reported = new List<Tuple<int, StoreOnlineStatus>>();
                // The event is raised on the client's thread while the test reads the list, so
                // both sides lock it.
                client.StoreStatusUpdated += (id, status) => { lock (reported) reported.Add(Tuple.Create(id, status)); };

                // A background thread does not keep the test process alive if Stop fails to end
                // the loop.
                new Thread(client.Start) { IsBackground = true }.Start();
                // Any report for the second store within 15 seconds shows the first store's
                // missing address did not end the loop.
                var seen = BackOffice.WaitUntil(() => { lock (reported) return reported.Any(r => r.Item1 == stores[1].Id); }, 15);
                var stopped = Task.Run(() => client.Stop()).Wait(TimeSpan.FromSeconds(20));

                Assert.True(stopped);
                Assert.True(seen, "no status reported: the store without address stops the loop");
                lock (reported) Assert.Contains(Tuple.Create(stores[1].Id, StoreOnlineStatus.Closed), reported);
            }
        }

        private static int CategoryCount(int storeId)
        {
            // A fresh context for each poll sees the rows the synchronizer has committed by then.
            using (var context = ApplicationDbContext.Create())
                return context.Categories.Count(c => c.StoreId == storeId);
        }
    }
}
