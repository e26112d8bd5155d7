// Stand-in card terminals for a run of the kiosk: starts the EghtesadeNovin and Behpardakht terminals.
// Usage: mono PosTerminalStandIn.exe [--address 127.0.0.1] [--eghtesadenovin-port 9053] [--behpardakht-port 1024]
using System;
using System.Net;
using System.Threading;

namespace PosTerminalStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var address = IPAddress.Loopback;
            var eghtesadeNovinPort = EghtesadeNovinTerminal.DefaultPort;
            var behpardakhtPort = BehpardakhtTerminal.DefaultPort;

            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--address":
                        address = IPAddress.Parse(args[i + 1]);
                        break;
                    case "--eghtesadenovin-port":
                        eghtesadeNovinPort = int.Parse(args[i + 1]);
                        break;
                    case "--behpardakht-port":
                        behpardakhtPort = int.Parse(args[i + 1]);
                        break;
                    default:
                        Console.Error.WriteLine("Unknown option " + args[i]);
                        return 2;
                }
            }

            if (args.Length % 2 != 0)
            {
                Console.Error.WriteLine("Usage: PosTerminalStandIn [--address IP] [--eghtesadenovin-port N] [--behpardakht-port N]");
                return 2;
            }

            var eghtesadeNovin = new EghtesadeNovinTerminal(address, eghtesadeNovinPort);
            var behpardakht = new BehpardakhtTerminal(address, behpardakhtPort);
            eghtesadeNovin.Start();
            behpardakht.Start();
            Console.WriteLine("EghtesadeNovin terminal on " + address + ":" + eghtesadeNovin.Port);
            Console.WriteLine("Behpardakht terminal on " + address + ":" + behpardakht.Port);

            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
