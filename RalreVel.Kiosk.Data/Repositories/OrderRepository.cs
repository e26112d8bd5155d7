/*
 * Loads an order by id together with its details, their wares and extras, its store and its
 * client.
 */
using System.Linq;
using System.Data.Entity;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class OrderRepository : RepositoryBase<Order>, IOrderRepository
    {
        public OrderRepository(IDbFactory dbFactory) : base(dbFactory) {}

        public override Order GetById(int id)
        {
             // Filters on Id, then eager-loads the related rows; the nested Select form is how
             // Entity Framework 6 includes through collections. Returns null when no order has
             // that id.
             return GetMany(o => o.Id == id)
                  .Include(o => o.OrderDetails.Select(d => d.Ware))
                  .Include(o => o.OrderDetails.Select(d => d.OrderDetailExtras))
                  .Include(o => o.OrderDetails.Select(d => d.OrderDetailExtras.Select(e => e.Extra)))
                  .Include(o => o.Store)
                  .Include(o => o.Client)
                  .FirstOrDefault();
        }
    }
}
