// Starts the stand-in for the account system (sign-in/licence) and the purchase service (billing)
// on http://127.0.0.1:{port}/: the port is the first argument, else the appSetting "Port", else 8790.
using System;
using System.Configuration;
using System.Threading;

namespace StandInServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string text = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"];
            int port = Server.DefaultPort;
            if (!string.IsNullOrEmpty(text) && !int.TryParse(text, out port))
            {
                Console.Error.WriteLine("usage: StandInServer.exe [port]");
                return 1;
            }
            var stopped = new ManualResetEvent(false);
            using (var server = new Server())
            {
                server.Start(port);
                Console.WriteLine("StandInServer listening on " + server.BaseUrl + " (Ctrl+C stops it)");
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stopped.Set(); };
                stopped.WaitOne();
            }
            return 0;
        }
    }
}
