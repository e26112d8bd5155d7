using RalreVel.Kiosk.Services.Connector;

namespace RalreVel.Kiosk.Connector.Zennenex.Clients
{
    /// <summary>
    /// Connector to a store's back office over HTTP (api/v1/...).
    /// </summary>
    public interface IZennenexConnector : IConnector
    {
    }
}
