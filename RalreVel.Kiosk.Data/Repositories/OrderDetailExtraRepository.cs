/*
 * Gives OrderDetailExtra entities the shared data access of RepositoryBase, built from the
 * supplied database factory.
 */
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class OrderDetailExtraRepository : RepositoryBase<OrderDetailExtra>, IOrderDetailExtraRepository
    {
        public OrderDetailExtraRepository(IDbFactory dbFactory) : base(dbFactory) {}
    }
}
