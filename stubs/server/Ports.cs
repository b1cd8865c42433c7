// Part of the server stand-ins: picks a free local port for the servers that cannot report the one they got.
using System.Net;
using System.Net.Sockets;

namespace StandIn
{
    static class Ports
    {
        public static int Free()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
