// Stand-in for the network's servers (see StandInServer.cs): serves a network-state folder on
// 127.0.0.1 until Enter is pressed or the process is ended.
using System;
using System.Threading;

namespace NetworkStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: NetworkStandIn.exe PORT STATE_FOLDER");
                return 2;
            }
            using (var server = new StandInServer(int.Parse(args[0]), args[1]))
            {
                server.Start();
                Console.WriteLine("Status document at " + server.BaseUrl);
                // With no console (started in the background) ReadLine returns null at once.
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            return 0;
        }
    }
}
