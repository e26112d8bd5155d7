/*
 * Gives StoreCategory entities the shared data access of RepositoryBase, built from the supplied
 * database factory.
 */
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class StoreCategoryRepository : RepositoryBase<StoreCategory>, IStoreCategoryRepository
    {
        public StoreCategoryRepository(IDbFactory dbFactory) : base(dbFactory) {}
    }
}
