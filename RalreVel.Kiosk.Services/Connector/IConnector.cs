using System;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Services.Connector
{
    /// <summary>
    /// this interface implemented by each store connector
    /// every connector can connect to store service with any method like "Web Service , HTTP and ..." 
    /// </summary>
    public interface IConnector : IDisposable
    {
        /// <summary>
        /// The store this connector talks to; GetMenu, UpdateResources, GetStoreStatus and
        /// PlaceOrder all act on it.
        /// </summary>
        Core.Domain.Store.Store Store { get; }

        /// <summary>
        /// connect to store service and retrieve menu in current store
        /// </summary>
        void GetMenu();

        /// <summary>
        /// connect to store service and retrieve resource files like menu category images,ware images,extra images in current store
        /// </summary>
        void UpdateResources();

        /// <summary>
        /// return the online status of current store
        /// </summary>
        StoreOnlineStatus GetStoreStatus();

        /// <summary>
        /// connect to store service and place order
        /// </summary>
        OrderResult PlaceOrder(Order order);
    }
}
