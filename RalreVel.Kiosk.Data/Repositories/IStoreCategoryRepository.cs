/*
 * Repository of StoreCategory entities, adding nothing to the generic IRepository.
 */
namespace RalreVel.Kiosk.Data.Repositories
{
    using Core.Domain.Store;
    using Infrastructure;

    public interface IStoreCategoryRepository : IRepository<StoreCategory>
    {
    }
}
