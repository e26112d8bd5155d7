/*
 * Repository of Category entities, adding nothing to the generic IRepository.
 */
namespace RalreVel.Kiosk.Data.Repositories
{
    using Core.Domain.Menu;
    using Infrastructure;

    public interface ICategoryRepository : IRepository<Category>
    {
    }
}
