// Stand-in (stubs/) for the reporting engines that answer ListServers on the network: it is not an
// engine, it only answers the UDP query "XWR cmd=QUERY" with the servers named on its command line.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace EngineResponder
{
    public static class EngineResponder
    {
        /// <summary>
        /// EngineResponder address:port server...; a server is "product/platform/version" (answered as
        /// "XWR cmd=SERVER;...") or a bare version (answered in the legacy form "WR:SERVER:version").
        /// </summary>
        public static void Main(string[] args)
        {
            var colon = args[0].LastIndexOf(':');
            using (var socket = new UdpClient(new IPEndPoint(IPAddress.Parse(args[0].Substring(0, colon)), int.Parse(args[0].Substring(colon + 1)))))
            {
                var servers = new string[args.Length - 1];
                Array.Copy(args, 1, servers, 0, servers.Length);
                Answer(socket, servers);
            }
        }

        /// <summary>
        /// Answers every query that reaches the socket, one datagram per server, until the socket is closed.
        /// </summary>
        public static void Answer(UdpClient socket, string[] servers)
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] query;
                try
                {
                    query = socket.Receive(ref from);
                }
                catch (Exception)
                {
                    return;
                }
                if (Encoding.ASCII.GetString(query).Trim() != "XWR cmd=QUERY")
                    continue;
                foreach (var server in servers)
                {
                    var parts = server.Split('/');
                    var answer = parts.Length == 3
                        ? "XWR cmd=SERVER;ex-product=" + parts[0] + ";ex-platform=" + parts[1] + ";version=" + parts[2]
                        : "WR:SERVER:" + server;
                    var bytes = Encoding.ASCII.GetBytes(answer);
                    socket.Send(bytes, bytes.Length, from);
                }
            }
        }
    }
}
