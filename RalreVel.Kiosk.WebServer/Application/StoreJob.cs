/*
 * A Quartz job that does nothing outside the allowed collecting times. Otherwise it opens a
 * lifetime scope and builds a connector for the store named in the job data. It then asks the
 * connector for the store status and pushes the status, as an int, to the StoreHub group of that
 * store. Only browsers that called SubscribeStore for the same id receive it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using autofac = Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Domain.General;
using RalreVel.Kiosk.Core.Helpers;
using RalreVel.Kiosk.Services.Connector;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Menu;
using RalreVel.Kiosk.Services.Ordering;
using RalreVel.Kiosk.Services.Resource;
using RalreVel.Kiosk.Services.Store;
using log4net;
using Microsoft.AspNet.SignalR;
using Quartz;

namespace RalreVel.Kiosk.WebServer.Application
{
    public class StoreJob : IJob
    {
        private readonly autofac.IContainer _container;
        private readonly IList<AllowTimes> _allowTimes;
        /// <summary>
        /// This is set again at the start of each execution. JobFactory creates a new instance for
        /// each firing.
        /// </summary>
        private int _storeId;

        public StoreJob(autofac.IContainer container, IList<AllowTimes> allowTimes)
        {
            this._container = container;
            this._allowTimes = allowTimes;
        }

        /// <summary>
        /// Is called when a <see cref="ITrigger"/> fires that is associated with the <see cref="Quartz.IJob"/>.
        /// </summary>
        /// <param name="context">The execution context. <see cref="IJobExecutionContext"/>.</param>
        /// <returns>Returns task.</returns>
        public Task Execute(IJobExecutionContext context)
        {
            // The time check runs before the database or the connector is touched, so skipped
            // firings do no work.
            var inAllowTime = StoreHelper.IsInAllowTime(_allowTimes);
            if (!inAllowTime)
            {
                return Task.CompletedTask;
            }

            JobDataMap dataMap = context.JobDetail.JobDataMap;
            // GetInt throws if the "storeId" key is missing from the job data.
            _storeId = dataMap.GetInt("storeId");

            // Disposing the scope disposes the services resolved in it. Because of their
            // lifetime-scope registration, these services share one context within a single run.
            using (var storeScope = _container.BeginLifetimeScope())
            {
                var storeService = storeScope.Resolve<IStoreService>();
                var extraService = storeScope.Resolve<IExtraService>();
                var categoryService = storeScope.Resolve<ICategoryService>();
                var contentFileService = storeScope.Resolve<IContentFileService>();
                var wareService = storeScope.Resolve<IWareService>();
                var settingService = storeScope.Resolve<ISettingService>();
                var orderService = storeScope.Resolve<IOrderService>();

                // Resolving IConnectorFactory would fail here, because it is registered per
                // request; the factory is therefore created directly from the resolved services.
                var connectorFactory = new ConnectorFactory(storeService, extraService, categoryService,
                    contentFileService, wareService, settingService, orderService);

                var connector = connectorFactory.Create(_storeId, true);
                var storeStatus = connector.GetStoreStatus();

                //// Update UI
                var hubContext = GlobalHost.ConnectionManager.GetHubContext<StoreHub>();
                // The group name comes from the same helper that SubscribeStore uses.
                // onStoreStatus is a dynamic client method, so a typo only surfaces as a call that
                // no client handles.
                hubContext.Clients.Group(StoreHelper.GetGroupName(_storeId)).onStoreStatus(_storeId, (int) storeStatus);
            }

            return Task.CompletedTask;
        }
    }
}
