// Stand-in for the PPM Express service: starts the replacement server and prints what a user types to connect.
using System;
using System.Threading;

namespace PpmExpressApi
{
    /// <summary>
    /// Runs the server on the port from the first argument, or 5080, until Ctrl+C sets the stop
    /// event.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;

            using (var server = new PpmExpressServer(port))
            {
                server.Start();

                Console.WriteLine("PPM Express stand-in is listening. Connect with:");
                Console.WriteLine($"  PPM Express address: {server.WebUrl}");
                Console.WriteLine($"  Region:              {server.Region}");
                Console.WriteLine($"  Tenant:              {server.TenantName}");
                Console.WriteLine($"  API token:           {server.Token}");
                Console.WriteLine("Press Ctrl+C to stop.");

                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.WaitOne();
            }
        }
    }
}
