/*
 * Exposes a single Commit call to finish a unit of work; disposable.
 */
namespace RalreVel.Kiosk.Data.Infrastructure
{
    using System;

    public interface IUnitOfWork : IDisposable
    {
        void Commit();
    }
}
