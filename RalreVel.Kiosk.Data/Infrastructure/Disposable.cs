using System;

namespace RalreVel.Kiosk.Data.Infrastructure
{
    /// <summary>
    /// Dispose pattern for holders of a context: subclasses release what they hold in DisposeCore,
    /// which runs once.
    /// </summary>
    public class Disposable : IDisposable
    {
        private bool _isDisposed;

        ~Disposable()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_isDisposed && disposing)
            {
                DisposeCore();
            }

            _isDisposed = true;
        }

        protected virtual void DisposeCore()
        {
        }
    }
}
