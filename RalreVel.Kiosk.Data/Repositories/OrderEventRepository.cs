/*
 * Gives OrderEvent entities the shared data access of RepositoryBase, built from the supplied
 * database factory.
 */
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class OrderEventRepository : RepositoryBase<OrderEvent>, IOrderEventRepository
    {
        public OrderEventRepository(IDbFactory dbFactory) : base(dbFactory) {}
    }
}
