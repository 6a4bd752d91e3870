using System.Net;
using System.Net.Sockets;
using NetworkStandIn;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    static class StandIn
    {
        /// <summary>
        /// Starts the stand-in network server on a free loopback port, serving the given folder.
        /// </summary>
        public static StandInServer Start(string folder)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new StandInServer(port, folder);
            server.Start();
            return server;
        }
    }
}
