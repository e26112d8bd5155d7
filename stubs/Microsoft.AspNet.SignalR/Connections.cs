// Stand-in for ASP.NET SignalR (not served here): only the members this project calls, plus an
// in-process way to connect. No transport: client calls are delivered to in-process connections.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AspNet.SignalR
{
    public static class GlobalHost
    {
        public static IConnectionManager ConnectionManager { get; } = new ConnectionManager();
    }

    public interface IConnectionManager
    {
        /// <summary>The context for sending to a hub's clients from outside a hub call.</summary>
        IHubContext GetHubContext<T>() where T : Hub;

        /// <summary>
        /// Opens an in-process connection to hub T; each client call sent to it is passed to receive
        /// as the method name and its arguments.
        /// </summary>
        HubConnection<T> Connect<T>(Action<string, object[]> receive) where T : Hub, new();
    }

    public interface IHubContext
    {
        HubConnectionContext Clients { get; }

        IGroupManager Groups { get; }
    }

    public interface IGroupManager
    {
        Task Add(string connectionId, string groupName);
    }

    /// <summary>Sends client calls to a hub's connections.</summary>
    public class HubConnectionContext
    {
        internal HubConnectionContext(HubState hub)
        {
            State = hub;
        }

        internal HubState State { get; }

        /// <summary>The connections in the group, less the excluded ones.</summary>
        public dynamic Group(string groupName, params string[] excludeConnectionIds)
        {
            if (groupName == null) throw new ArgumentNullException(nameof(groupName));
            return new ClientProxy(() => State.GroupMembers(groupName).Except(excludeConnectionIds ?? new string[0]), State);
        }
    }

    /// <summary>Sends client calls to a hub's connections, seen from one calling connection.</summary>
    public class HubCallerConnectionContext : HubConnectionContext
    {
        private readonly string _callerId;

        internal HubCallerConnectionContext(HubState hub, string callerId) : base(hub)
        {
            _callerId = callerId;
        }

        /// <summary>Every connection of the hub except the caller.</summary>
        public dynamic Others => new ClientProxy(() => State.ConnectionIds().Where(id => id != _callerId), State);
    }

    /// <summary>An open in-process connection to hub T.</summary>
    public class HubConnection<T> : IDisposable where T : Hub, new()
    {
        private readonly HubState _hub;

        internal HubConnection(HubState hub, string connectionId)
        {
            _hub = hub;
            ConnectionId = connectionId;
        }

        public string ConnectionId { get; }

        /// <summary>Calls a hub method as this connection, on a new hub instance.</summary>
        public void Invoke(Action<T> call)
        {
            if (!_hub.IsConnected(ConnectionId)) throw new InvalidOperationException("The connection is closed.");
            using (var hub = new T())
            {
                hub.Clients = new HubCallerConnectionContext(_hub, ConnectionId);
                hub.Groups = _hub;
                hub.Context = new HubCallerContext(ConnectionId);
                call(hub);
            }
        }

        /// <summary>Closes the connection; it leaves all its groups.</summary>
        public void Dispose()
        {
            _hub.Disconnect(ConnectionId);
        }
    }

    internal class ConnectionManager : IConnectionManager
    {
        private readonly Dictionary<Type, HubState> _hubs = new Dictionary<Type, HubState>();

        public IHubContext GetHubContext<T>() where T : Hub
        {
            return HubOf(typeof(T));
        }

        public HubConnection<T> Connect<T>(Action<string, object[]> receive) where T : Hub, new()
        {
            if (receive == null) throw new ArgumentNullException(nameof(receive));
            var hub = HubOf(typeof(T));
            return new HubConnection<T>(hub, hub.Connect(receive));
        }

        private HubState HubOf(Type hubType)
        {
            lock (_hubs)
            {
                if (!_hubs.TryGetValue(hubType, out var hub))
                {
                    hub = new HubState();
                    _hubs[hubType] = hub;
                }
                return hub;
            }
        }
    }

    /// <summary>The connections and groups of one hub.</summary>
    internal class HubState : IHubContext, IGroupManager
    {
        private readonly object _sync = new object();
        private readonly Dictionary<string, Action<string, object[]>> _connections =
            new Dictionary<string, Action<string, object[]>>();
        private readonly Dictionary<string, HashSet<string>> _groups = new Dictionary<string, HashSet<string>>();

        public HubState()
        {
            Clients = new HubConnectionContext(this);
        }

        public HubConnectionContext Clients { get; }

        public IGroupManager Groups => this;

        public Task Add(string connectionId, string groupName)
        {
            if (connectionId == null) throw new ArgumentNullException(nameof(connectionId));
            if (groupName == null) throw new ArgumentNullException(nameof(groupName));
            lock (_sync)
            {
                if (!_groups.TryGetValue(groupName, out var members))
                {
                    members = new HashSet<string>();
                    _groups[groupName] = members;
                }
                members.Add(connectionId);
            }
            return Task.CompletedTask;
        }

        internal string Connect(Action<string, object[]> receive)
        {
            var id = Guid.NewGuid().ToString();
            lock (_sync)
            {
                _connections[id] = receive;
            }
            return id;
        }

        internal void Disconnect(string connectionId)
        {
            lock (_sync)
            {
                _connections.Remove(connectionId);
                foreach (var members in _groups.Values)
                {
                    members.Remove(connectionId);
                }
            }
        }

        internal bool IsConnected(string connectionId)
        {
            lock (_sync)
            {
                return _connections.ContainsKey(connectionId);
            }
        }

        internal IEnumerable<string> ConnectionIds()
        {
            lock (_sync)
            {
                return _connections.Keys.ToList();
            }
        }

        internal IEnumerable<string> GroupMembers(string groupName)
        {
            lock (_sync)
            {
                return _groups.TryGetValue(groupName, out var members) ? members.ToList() : new List<string>();
            }
        }

        /// <summary>Delivers a call to each listed connection that is still open.</summary>
        internal void Send(IEnumerable<string> connectionIds, string method, object[] args)
        {
            List<Action<string, object[]>> receivers;
            lock (_sync)
            {
                receivers = connectionIds
                    .Where(_connections.ContainsKey)
                    .Select(id => _connections[id])
                    .ToList();
            }
            foreach (var receive in receivers)
            {
                receive(method, args);
            }
        }
    }

    /// <summary>A dynamic target: any method called on it is sent to the selected connections.</summary>
    internal class ClientProxy : DynamicObject
    {
        private readonly Func<IEnumerable<string>> _connectionIds;
        private readonly HubState _hub;

        public ClientProxy(Func<IEnumerable<string>> connectionIds, HubState hub)
        {
            _connectionIds = connectionIds;
            _hub = hub;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            _hub.Send(_connectionIds(), binder.Name, args);
            result = Task.CompletedTask;
            return true;
        }
    }
}
