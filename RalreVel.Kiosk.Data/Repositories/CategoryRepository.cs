/*
 * Gives Category entities the shared data access of RepositoryBase, built from the supplied
 * database factory.
 */
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class CategoryRepository : RepositoryBase<Category>, ICategoryRepository
    {
        public CategoryRepository(IDbFactory dbFactory) : base(dbFactory) {}
    }
}
