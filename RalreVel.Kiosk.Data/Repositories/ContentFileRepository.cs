/*
 * Gives ContentFile entities the shared data access of RepositoryBase, built from the supplied
 * database factory.
 */
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class ContentFileRepository : RepositoryBase<ContentFile>, IContentFileRepository
    {
        public ContentFileRepository(IDbFactory dbFactory) : base(dbFactory) {}
    }
}
