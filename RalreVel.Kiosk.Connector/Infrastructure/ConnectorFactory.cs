/*
 * Builds the connector used to talk to a store, and every overload returns a ZennenexConnector.
 * The id overloads look the store up through the store service and pass it to the matching Store
 * overload. The plain Store overload gives the connector the shared Autofac container so it can
 * resolve its own services. The isWeb overload instead passes the services this factory received
 * through its seven-parameter constructor.
 */
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Services.Connector;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Menu;
using RalreVel.Kiosk.Services.Ordering;
using RalreVel.Kiosk.Services.Resource;
using RalreVel.Kiosk.Services.Store;

namespace RalreVel.Kiosk.Connector.Infrastructure
{
    public interface IConnectorFactory
    {
        IConnector Create(int storeId);
        IConnector Create(Store store);
        IConnector Create(int storeId, bool isWeb);
        IConnector Create(Store store, bool isWeb);
    }
    public class ConnectorFactory : IConnectorFactory
    {
        private readonly IStoreService _storeService;
        private readonly IExtraService _extraService;
        private readonly ICategoryService _categoryService;
        private readonly IContentFileService _contentFileService;
        private readonly IWareService _wareService;
        private readonly ISettingService _settingService;
        private readonly IOrderService _orderService;

        /// <summary>
        /// Sets only the store service, which is all the id overloads need to find the store.
        /// </summary>
        public ConnectorFactory(IStoreService storeService)
        {
            _storeService = storeService;
        }

        public ConnectorFactory(IStoreService storeService, IExtraService extraService, ICategoryService categoryService, IContentFileService contentFileService, IWareService wareService, ISettingService settingService, IOrderService orderService)
        {
            _storeService = storeService;
            _extraService = extraService;
            _categoryService = categoryService;
            _contentFileService = contentFileService;
            _wareService = wareService;
            _settingService = settingService;
            _orderService = orderService;
        }

        public IConnector Create(int storeId)
        {
            return Create(_storeService.Get(storeId));
        }

        public IConnector Create(Store store)
        {
            // Passes the static container, so IocContainer.SetAutofacContainer must already have
            // run; until then Container is null.
            return new Zennenex.Clients.ZennenexConnector(store, IocContainer.Container);
        }

        public IConnector Create(int storeId, bool isWeb)
        {
            return Create(_storeService.Get(storeId), isWeb);
        }

        public IConnector Create(Store store, bool isWeb)
        {
            return new Zennenex.Clients.ZennenexConnector(store, _storeService, _extraService, _categoryService, _contentFileService, _wareService, _settingService, _orderService);
        }
    }
}
