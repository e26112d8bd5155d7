/*
 * A SignalR hub where browsers join a group for one store, and StoreJob pushes that store's status
 * to the group.
 */
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Helpers;
using log4net;
using Microsoft.AspNet.SignalR;

namespace RalreVel.Kiosk.WebServer.Application
{
    public class StoreHub : Hub
    {
        public void Send(string name, string message)
        {
            // Others sends to every connection except the caller.
            Clients.Others.addNewMessageToPage(name, message);
        }

        public void SubscribeStore(int storeId)
        {
            Groups.Add(Context.ConnectionId, StoreHelper.GetGroupName(storeId));
        }
    }
}
