/*
 * Creates one ApplicationDbContext on the first Init call and returns that same instance
 * afterward. It disposes the context when the factory itself is disposed.
 */
using RalreVel.Kiosk.Data.Context;

namespace RalreVel.Kiosk.Data.Infrastructure
{
    public class DbFactory : Disposable, IDbFactory
    {
        private ApplicationDbContext _dbContext;

        public ApplicationDbContext Init()
        {
            return _dbContext ?? (_dbContext = ApplicationDbContext.Create());
        }

        protected override void DisposeCore()
        {
            _dbContext?.Dispose();
        }
    }
}
