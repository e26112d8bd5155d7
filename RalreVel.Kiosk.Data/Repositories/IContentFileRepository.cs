/*
 * Repository of ContentFile entities, adding nothing to the generic IRepository.
 */
namespace RalreVel.Kiosk.Data.Repositories
{
    using Core.Domain.Resource;
    using Infrastructure;

    public interface IContentFileRepository : IRepository<ContentFile>
    {
    }
}
