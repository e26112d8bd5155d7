// Stand-in for ASP.NET SignalR (not served here): only the members this project calls, plus an
// in-process way to connect. No transport: client calls are delivered to in-process connections.
using System;

namespace Microsoft.AspNet.SignalR
{
    /// <summary>
    /// A hub; one instance serves one call from one connection (see HubConnection.Invoke).
    /// </summary>
    public abstract class Hub : IDisposable
    {
        /// <summary>Clients of this hub, seen from the calling connection.</summary>
        public HubCallerConnectionContext Clients { get; internal set; }

        /// <summary>Group membership of this hub's connections.</summary>
        public IGroupManager Groups { get; internal set; }

        /// <summary>The calling connection.</summary>
        public HubCallerContext Context { get; internal set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class HubCallerContext
    {
        public HubCallerContext(string connectionId)
        {
            ConnectionId = connectionId;
        }

        public string ConnectionId { get; }
    }
}
