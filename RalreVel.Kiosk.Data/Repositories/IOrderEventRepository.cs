/*
 * Repository of OrderEvent entities, adding nothing to the generic IRepository.
 */
namespace RalreVel.Kiosk.Data.Repositories
{
    using Core.Domain.Ordering;
    using Infrastructure;

    public interface IOrderEventRepository : IRepository<OrderEvent>
    {
    }
}
