// Stand-in for the vendor's web services: the command line that starts the server.
using System;
using System.Threading;

namespace ServicesServer
{
    public static class Program
    {
        private const string Usage = "usage: ServicesServer --releases <folder> [--port <port>] [--country-id <ISO 3166-1 number>]";

        public static int Main(string[] args)
        {
            string folder = null;
            int port = 18018;
            int? countryId = null;

            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--releases": folder = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--country-id": countryId = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine(Usage); return 2;
                }
            }

            if (folder == null || args.Length % 2 != 0)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            using (var server = new Server(folder, port, countryId) { Log = Console.Out })
            {
                server.Start();
                Console.WriteLine("Listening on " + server.BaseUrl.AbsoluteUri + " (set VSX_SERVICES_URL to it); Ctrl+C stops.");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }

            return 0;
        }
    }
}
