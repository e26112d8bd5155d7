// Stand-in for the store back-office server (not served here): console entry point.
using System;
using System.IO;
using System.Threading;

namespace RalreVel.Kiosk.Stubs.BackOffice
{
    public static class Program
    {
        public const int DefaultPort = 5080;

        /// <summary>
        /// Usage: mono ZennenexServer.exe [port] [dataFile]. The data file defaults to
        /// backoffice-data.json beside the program.
        /// </summary>
        public static int Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            var dataFile = args.Length > 1
                ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backoffice-data.json");

            using (var server = new BackOfficeServer(port, dataFile))
            {
                server.Start();
                Console.WriteLine("Back-office stand-in listening on " + server.BaseAddress);

                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
