/*
 * Gives Client entities the shared RepositoryBase data access, built from the supplied database
 * factory.
 */
using RalreVel.Kiosk.Core.Domain.Client;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class ClientRepository : RepositoryBase<Client>, IClientRepository
    {
        public ClientRepository(IDbFactory dbFactory) : base(dbFactory) {}
    }
}
