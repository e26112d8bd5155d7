/*
 * Base contract for services: disposable, with SaveChanges to commit work.
 */
using System;

namespace RalreVel.Kiosk.Services
{
    public interface IService : IDisposable
    {
        void SaveChanges();
    }
}
