using System;
using System.Threading;

namespace AuthServer
{
    /// <summary>
    /// mono AuthServer.exe PORT DATAFILE: serves http://127.0.0.1:PORT/ until the process is ended
    /// (Ctrl+C or kill), printing the outbox on stdout.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: AuthServer.exe PORT DATAFILE");
                return 2;
            }
            var server = new Server(args[1], Console.Out);
            server.Start(int.Parse(args[0]));
            Console.Error.WriteLine("AuthServer listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
