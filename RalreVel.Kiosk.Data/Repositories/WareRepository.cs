/*
 * Gives Ware entities the shared RepositoryBase data access, built from the supplied database
 * factory.
 */
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class WareRepository : RepositoryBase<Ware>, IWareRepository
    {
        public WareRepository(IDbFactory dbFactory) : base(dbFactory) {}
    }
}
