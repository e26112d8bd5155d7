/*
 * Runs a polling loop over a set of store connectors until asked to stop. The constructor creates
 * one connector per store, and Start repeats cycles of either status checks or menu and resource
 * updates. Stop clears the shared _mustBeContinue flag and waits for Start to set _isSyncStopped
 * as its loop ends. Each cycle first checks the configured allowed times, and outside them the
 * loop only waits.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Helpers;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Services.Connector;
using RalreVel.Kiosk.Services.General;
using log4net;

namespace RalreVel.Kiosk.Connector.Synchronization
{
    public class ClientSynchronizer
    {
        /// <summary>
        /// Start reads this before each step and each sleep slice, so clearing it ends the loop
        /// within one slice plus any connector call already running.
        /// </summary>
        private bool _mustBeContinue = true;
        private readonly bool _justStoreStatus;
        private bool _isSyncStopped;
        public int GroupId;
        private readonly IList<IConnector> _storeConnectors;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));

        /// <summary>
        /// Fires when Store status is recieved
        /// </summary>
        public event Action<int, StoreOnlineStatus> StoreStatusUpdated;

        /// <summary>
        /// A null groupId becomes 0. A store whose connector cannot be created is logged and left
        /// out, so later cycles never visit it.
        /// </summary>
        public ClientSynchronizer(int? groupId, IList<Store> stores, IConnectorFactory connectorFactory, bool justStoreStatus = false)
        {
            _justStoreStatus = justStoreStatus;
            GroupId = groupId.GetValueOrDefault();
            _storeConnectors = new List<IConnector>();
            foreach (var store in stores)
            {
                try
                {
                    _storeConnectors.Add(connectorFactory.Create(store));
                    Logger.Info("Store " + store.Name + " connector created successfully");
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message, e);
                }
            }
        }

        public void Start()
        {
            while (_mustBeContinue)
            {
                try
                {
                    if (IsInAllowTime())
                    {
                        foreach (var connector in _storeConnectors)
                        {
                            Logger.Info("Syncing Store " + connector.Store.Name);

                            // In status mode each store's status is raised through
                            // StoreStatusUpdated with the store id, then the loop pauses 3 seconds
                            // before the next store.
                            if (_justStoreStatus)
                            {
                                if (!_mustBeContinue) break;
                                var storeStatus = connector.GetStoreStatus();
                                StoreStatusUpdated?.Invoke(connector.Store.Id, storeStatus);

                                if (!_mustBeContinue) break;
                                Thread.Sleep(3000);

                            }
                            else
                            {
                                // GetMenu and UpdateResources each have their own try block, so a
                                // failed menu fetch still lets resources update and one store's
                                // failure does not stop the rest.
                                if (!_mustBeContinue) break;
                                try
                                {
                                    Logger.Info("Going to GetMenu");
                                    connector.GetMenu();
                                }
                                catch (Exception e)
                                {
                                    Logger.Error(e.Message, e);
                                }


                                if (!_mustBeContinue) break;
                                try
                                {
                                    Logger.Info("Going to UpdateResources");
                                    connector.UpdateResources();
                                }
                                catch (Exception e)
                                {
                                    Logger.Error(e.Message, e);
                                }

                                if (!_mustBeContinue) break;
                                Thread.Sleep(3000);
                            }
                        }

                        // The wait between cycles is cut into slices so Stop takes effect quickly:
                        // 30 × 1 s = 30 seconds in status mode, 60 × 5 s = 5 minutes otherwise.
                        if (_justStoreStatus)
                        {
                            for (int i = 0; i < 30; i++)
                            {
                                if (!_mustBeContinue) break;
                                Thread.Sleep(1000);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < 60; i++)
                            {
                                if (!_mustBeContinue) break;
                                Thread.Sleep(5000);
                            }
                        }
                    }
                    else
                    {
                        Logger.Info("Not in Allow Time");
                        // Outside the allowed times the loop waits 60 × 5 s = 5 minutes before
                        // checking again.
                        for (int i = 0; i < 60; i++)
                        {
                            if (!_mustBeContinue) break;
                            Thread.Sleep(5000);
                        }
                    }
                }
                catch (Exception e)
                {
                    // An error that escapes a cycle, such as a failing GetStoreStatus, is logged
                    // here, and the while loop starts the next cycle without the usual wait.
                    Logger.Error(e.Message, e);
                }
            }

            _isSyncStopped = true;
        }
        
        /// <summary>
        /// Reads the allowed-times setting again on every cycle through a fresh scope, so a changed
        /// setting applies on the next cycle. Any error counts as outside the allowed time.
        /// </summary>
        private bool IsInAllowTime()
        {
            try
            {
                string allowTimes;
                using (var scope = IocContainer.Container.BeginLifetimeScope())
                {
                    using (var settingService = scope.Resolve<ISettingService>())
                    {
                        allowTimes = settingService.CollectingAllowTimes;
                    }
                }
                return StoreHelper.IsInAllowTime(allowTimes);
            }
            catch (Exception e)
            {
                Logger.Error("Check AllowTimes error", e);
                return false;
            }
        }

        public void Stop()
        {
            Logger.Info("Stopping...");
            _mustBeContinue = false;
            // Blocks the caller, checking every 10 ms, until Start has left its loop.
            while (!_isSyncStopped)
            {
                Thread.Sleep(10);
            }

            Logger.Info("Stopped successfully");
        }
    }
}
