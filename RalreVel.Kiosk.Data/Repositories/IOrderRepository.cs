/*
 * Repository of Order entities, adding nothing to the generic IRepository.
 */
namespace RalreVel.Kiosk.Data.Repositories
{
    using Core.Domain.Ordering;
    using Infrastructure;

    public interface IOrderRepository : IRepository<Order>
    {
    }
}
