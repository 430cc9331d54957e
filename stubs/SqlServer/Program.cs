// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: the command line. mono SqlServer.exe --port 14330 --data <folder> [--schema <dir>] [--seed <dir>] [--verbose]
using System;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The default is 14330, not SQL Server's usual 1433, so clients must name the port.
            int port = 14330;
            string data = "sqlserver-data", schema = null, seed = null;
            bool verbose = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--data": data = args[++i]; break;
                    case "--schema": schema = args[++i]; break;
                    case "--seed": seed = args[++i]; break;
                    case "--verbose": verbose = true; break;
                    case "--help":
                    case "-h":
                        Console.WriteLine("usage: mono SqlServer.exe [--port 14330] [--data <folder>] [--schema <dir>] [--seed <dir>] [--verbose]");
                        return 0;
                    default:
                        Console.Error.WriteLine("unknown argument: " + args[i]);
                        return 2;
                }
            }
            var server = new Server(data, schema, seed);
            if (verbose) server.Verbose = true;
            try { server.Start(port); }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + server.Port + ", data in " + server.DataFolder);
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
