/*
 * Contract for looking up a client by id; it also inherits SaveChanges and Dispose.
 */
using RalreVel.Kiosk.Core.Domain.Client;

namespace RalreVel.Kiosk.Services.Client
{
    public interface IClientService : IService
    {
        Core.Domain.Client.Client GetClient(int id);
    }
}
