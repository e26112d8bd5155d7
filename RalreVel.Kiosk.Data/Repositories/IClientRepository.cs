/*
 * Repository of Client entities, adding nothing to the generic IRepository.
 */
namespace RalreVel.Kiosk.Data.Repositories
{
    using Infrastructure;

    public interface IClientRepository : IRepository<Core.Domain.Client.Client>
    {
    }
}
