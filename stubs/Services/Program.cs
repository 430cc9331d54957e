// Plain stand-in for the maker's web services (collection service, credit gateway), the bank-data
// API, the message-of-the-day file and an SMTP server, which cannot be had here.
// This file: the command line.
//   mono Services.exe [--http 8085] [--smtp 2525] [--data <folder>] [--verbose]
using System;
using System.Threading;

namespace ServicesStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var http = Server.DefaultHttpPort;
            var smtp = Server.DefaultSmtpPort;
            var data = "services-data";
            var verbose = false;
            try
            {
                for (var i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--http": http = int.Parse(args[++i]); break;
                        case "--smtp": smtp = int.Parse(args[++i]); break;
                        case "--data": data = args[++i]; break;
                        case "--verbose": verbose = true; break;
                        default:
                            Console.Error.WriteLine("usage: Services.exe [--http PORT] [--smtp PORT] [--data FOLDER] [--verbose]");
                            return 2;
                    }
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine("usage: Services.exe [--http PORT] [--smtp PORT] [--data FOLDER] [--verbose]");
                return 2;
            }

            var server = new Server(data);
            if (verbose)
            {
                server.Log = Console.Out;
            }
            server.Start(http, smtp);
            Console.WriteLine("Services stand-in on 127.0.0.1: http " + server.HttpPort + ", smtp " + server.SmtpPort + ", data " + server.DataFolder);
            Console.WriteLine("  serviceUrl " + server.ServiceUrl);
            Console.WriteLine("  gatewayUrl " + server.GatewayUrl);
            Console.WriteLine("  bankApiUrl " + server.BankApiUrl);
            Console.WriteLine("  motdUrl    " + server.MotdUrl);

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
