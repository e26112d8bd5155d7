using RalreVel.Kiosk.Data.Context;

namespace RalreVel.Kiosk.Data.Infrastructure
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly IDbFactory _dbFactory;

        public UnitOfWork(IDbFactory dbFactory)
        {
            _dbFactory = dbFactory;
        }

        private ApplicationDbContext _dbContext;

        /// <summary>
        /// Shares the factory's context, so commit saves what the repositories built on it changed.
        /// </summary>
        public ApplicationDbContext DbContext => _dbContext ?? (_dbContext = _dbFactory.Init());

        public void Commit()
        {
            // All pending adds, updates and deletes from the repositories go out in this one call.
            DbContext.Commit();
        }


        public void Dispose()
        {
            // The shared context is left to the factory's owner, since repositories on the same
            // factory still use it.
            _dbContext = null;
        }

    }
}
