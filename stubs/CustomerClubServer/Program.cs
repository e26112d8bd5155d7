// Stand-in for the customer club server (not served here): console entry point.
using System;
using System.IO;
using System.Threading;

namespace RalreVel.Kiosk.Stubs.CustomerClub
{
    public static class Program
    {
        public const int DefaultPort = 5081;

        /// <summary>
        /// Usage: mono CustomerClubServer.exe [port] [dataFile]. The data file defaults to club-data.json beside the program.
        /// </summary>
        public static int Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            var dataFile = args.Length > 1
                ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "club-data.json");

            using (var server = new ClubServer(port, dataFile))
            {
                server.Start();
                Console.WriteLine("Customer club stand-in listening on " + server.BaseAddress);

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
