/*
 * Supplies the ApplicationDbContext through Init, and is itself disposable.
 */
namespace RalreVel.Kiosk.Data.Infrastructure
{
    using System;
    using Context;

    public interface IDbFactory : IDisposable
    {
        ApplicationDbContext Init();
    }
}
