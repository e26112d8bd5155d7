/*
 * Looks up stores by exact name or by id, and loads the Category when looking up by id.
 */
using System.Linq;
using System.Data.Entity;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class StoreRepository : RepositoryBase<Store>, IStoreRepository
    {
        public StoreRepository(IDbFactory dbFactory) : base(dbFactory) {}

        public Store GetStoreByName(string storeName)
        {
            // Queries DbContext.Stores directly and returns null when no name matches.
            return DbContext.Stores.FirstOrDefault(c => c.Name == storeName);
        }

        public override Store GetById(int id)
        {
            // Returns null for an unknown id.
            return GetMany(o => o.Id == id)
                .Include(o => o.Category)
                .FirstOrDefault();
        }

        /// <summary>
        /// Passes straight to the base Update with no added work.
        /// </summary>
        public override void Update(Store entity)
        {
            base.Update(entity);
        }
    }
}
