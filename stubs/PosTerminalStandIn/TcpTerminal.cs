// Stand-in for a card terminal reached over TCP: listens on one port and answers each request in its
// protocol. The customer cancels unless a test has set the next answer (one-shot).
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PosTerminalStandIn
{
    public abstract class TcpTerminal : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly object _gate = new object();
        private TerminalAnswer _next;

        protected TcpTerminal(IPAddress address, int port)
        {
            _listener = new TcpListener(address, port);
        }

        /// <summary>
        /// The port listened on (the one given, or the one picked when 0 was given).
        /// </summary>
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        protected abstract string ApprovedCode { get; }

        protected abstract string CancelledCode { get; }

        public void Start()
        {
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = GetType().Name }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        public void NextApprove(string transactionNumber)
        {
            SetNext(new TerminalAnswer { Code = ApprovedCode, TransactionNumber = transactionNumber });
        }

        public void NextCode(string code)
        {
            SetNext(new TerminalAnswer { Code = code });
        }

        protected void SetNext(TerminalAnswer answer)
        {
            lock (_gate)
            {
                _next = answer;
            }
        }

        /// <summary>
        /// The answer for the request at hand: the one a test set, else the customer's cancel.
        /// </summary>
        protected TerminalAnswer TakeAnswer()
        {
            lock (_gate)
            {
                var answer = _next ?? new TerminalAnswer { Code = CancelledCode };
                _next = null;
                return answer;
            }
        }

        /// <summary>
        /// The reply to a request read so far, or null while the request is incomplete.
        /// </summary>
        protected abstract string Reply(string request);

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }

                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    stream.ReadTimeout = 60000;
                    var request = new StringBuilder();
                    var buffer = new byte[4096];
                    string reply = null;
                    int read;
                    while (reply == null && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        request.Append(Encoding.UTF8.GetString(buffer, 0, read));
                        reply = Reply(request.ToString());
                    }

                    if (reply == null)
                    {
                        return;
                    }

                    var bytes = Encoding.UTF8.GetBytes(reply);
                    stream.Write(bytes, 0, bytes.Length);

                    // Keep the line open until the caller closes it.
                    while (stream.Read(buffer, 0, buffer.Length) > 0)
                    {
                    }
                }
            }
            catch (Exception exc)
            {
                Console.Error.WriteLine(GetType().Name + ": " + exc.Message);
            }
        }
    }

    public class TerminalAnswer
    {
        public string Code { get; set; }

        public string TransactionNumber { get; set; }

        public string ReasonCode { get; set; }
    }
}
