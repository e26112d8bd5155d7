/*
 * Gives Extra entities the shared RepositoryBase data access, built from the supplied database
 * factory.
 */
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class ExtraRepository : RepositoryBase<Extra>, IExtraRepository
    {
        public ExtraRepository(IDbFactory dbFactory) : base(dbFactory) {}
    }
}
