/*
 * Starts and stops background synchronization for all active stores. The constructor loads the
 * active stores, builds one ClientSynchronizer per group id and wraps each client's Start in a
 * Task that is created but not started. Start launches those tasks. Stop tells every client to
 * stop, then waits for the tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Services.Store;
using log4net;

namespace RalreVel.Kiosk.Connector.Synchronization
{
    public class Synchronizer
    {
        private readonly List<Task> _tasks;
        private readonly List<ClientSynchronizer> _clients;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));

        public Synchronizer(bool justStoreStatus = false)
        {
            try
            {
                using (var scope = IocContainer.Container.BeginLifetimeScope())
                {
                    var storeService = scope.Resolve<IStoreService>();
                    var connectorFactory = scope.Resolve<IConnectorFactory>();

                    _tasks = new List<Task>();
                    _clients = new List<ClientSynchronizer>();
                    var stores = storeService.GetStores(s => s.IsActive == true).ToList();


                    Logger.Info(string.Format("{0} Stores founded", stores.Count));
                    // With the single group id 1, one client handles every active store in turn.
                    var groupIds = new int[] { 1 }; 

                    foreach (var groupId in groupIds)
                    {
                        var synchronizer = new ClientSynchronizer(groupId, stores, connectorFactory, justStoreStatus);
                        _clients.Add(synchronizer);
                        // new Task does not run the delegate; it runs only once Start calls
                        // Task.Start.
                        _tasks.Add(new Task(() => { synchronizer.Start(); }));
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        public void Start()
        {
            Logger.Info("Starting Tasks");
            try
            {
                foreach (var task in _tasks)
                {
                    task.Start();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        public void Stop()
        {
            Logger.Info("Stopping Tasks");
            try
            {
                // Clients are stopped in parallel because each Stop blocks until its loop ends, so
                // the total wait is the longest single wait rather than the sum.
                Parallel.ForEach(_clients, client =>
                {
                    client.Stop();
                });

                foreach (var task in _tasks)
                {
                    // Waiting here ensures each task has fully finished; a fault from a task
                    // surfaces as an exception and is logged below.
                    task.Wait();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }
    }
}
