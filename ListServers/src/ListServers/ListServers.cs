/*
 * Finds servers on the network over UDP by sending a text query and decoding the datagrams that
 * come back on the same socket. Query has to run first, because it creates, binds and sends from
 * the client that both readers then receive on. Main prints every answer until the process is
 * stopped, while GetServers collects answers until a deadline passes. ReadServer turns each
 * datagram into a ServerInfo, using GetParam to read the key=value fields of the newer answer
 * format.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;

namespace ListServers
{
    public class ListServers
    {
        private static readonly string stringGroupAddress = "224.168.101.200";
        private static readonly IPAddress groupAddress = IPAddress.Parse(stringGroupAddress);
        /// <summary>
        /// Used both as the local port the listener binds to and as the destination port of the
        /// broadcast query.
        /// </summary>
        private static readonly int groupPort = 1707;

        /// <summary>
        /// Bytes above 127 in a reply decode as '?' with this encoding.
        /// </summary>
        private static readonly Encoding asciiEncoding = new ASCIIEncoding();

        public static void Main(string[] args)
        {
            Console.WriteLine("Broadcasting on network for Stormline engines.");
            Console.WriteLine("press Ctrl-C to exit");
            using (var client = Query())
            {
                // now get answers
                while (true)
                {
                    // Receive overwrites this endpoint with the sender's address, which ReadServer
                    // uses as the server's IP and for the host name lookup; Receive has no timeout
                    // here, so the loop only ends when the process does.
                    var client_ep = new IPEndPoint(IPAddress.Any, groupPort);
                    var rdata = client.Receive(ref client_ep);
                    var info = ReadServer(rdata, client_ep);
                    if (info == null)
                        continue;

                    Console.WriteLine(info.Product + " ver: " + info.Version + " at " + info.IpAddress + " (" + info.Name + ")");
                }
            }
        }

        /// <summary>
        /// Opens the socket that listens for answers and sends the query. The setting
        /// "ListServers.QueryAddress" ("address:port") sends the query to that endpoint and binds the
        /// listener to its address instead of joining the group and broadcasting.
        /// </summary>
        private static UdpClient Query()
        {
            var client = new UdpClient();
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            var queryAddress = ConfigurationManager.AppSettings["ListServers.QueryAddress"];
            IPEndPoint target;
            if (!string.IsNullOrEmpty(queryAddress))
            {
                var colon = queryAddress.LastIndexOf(':');
                target = new IPEndPoint(IPAddress.Parse(queryAddress.Substring(0, colon)), int.Parse(queryAddress.Substring(colon + 1)));
                // The listener keeps the group port even when the configured port differs.
                client.Client.Bind(new IPEndPoint(target.Address, groupPort));
            }
            else
            {
                // Binding to the group port on any address receives both the group traffic and
                // direct replies; ReuseAddress lets other listeners share the port. The socket is
                // bound before it joins the group, as some platforms require.
                client.Client.Bind(new IPEndPoint(IPAddress.Any, groupPort));
                // If joining fails, the membership is dropped (ignoring any error) and joined once
                // more; a second failure propagates out of Query.
                try
                {
                    client.JoinMulticastGroup(groupAddress);
                }
                catch (Exception)
                {
                    try
                    {
                        client.DropMulticastGroup(groupAddress);
                    }
                    catch (Exception)
                    {
                    }

                    client.JoinMulticastGroup(groupAddress);
                }
                // The query goes to the limited broadcast address rather than to the group; the
                // group membership only affects what the socket receives.
                target = new IPEndPoint(IPAddress.Broadcast, groupPort);
            }

            // Answers use the same "XWR " prefix followed by ';'-separated key=value pairs.
            var cmd = "XWR cmd=QUERY";
            var bcastbytes = asciiEncoding.GetBytes(cmd);
            client.Send(bcastbytes, bcastbytes.Length, target);
            return client;
        }

        /// <summary>
        /// The server that an answer names, or null when the datagram is not an answer (our own query).
        /// </summary>
        private static ServerInfo ReadServer(byte[] rdata, IPEndPoint client_ep)
        {
            var s = asciiEncoding.GetString(rdata);
            ServerInfo info;
            // In the old form the text after the 10-character prefix becomes the version, and the
            // empty product code makes Product "Stormline {other}"; GetHostEntry does a reverse
            // DNS lookup for every answer and throws if it fails.
            if (s.StartsWith("WR:SERVER:"))
                // old server
                info = new ServerInfo("", "", s.Substring(10), client_ep.Address.ToString(), Dns.GetHostEntry(client_ep.Address).HostName);
            else if (s.StartsWith("XWR "))
            {
                // Removing the prefix and whitespace puts the first key at index 0, where
                // GetParam's StartsWith branch finds it; "XWR cmd=SERVER;version=3" becomes
                // "cmd=SERVER;version=3".
                s = s.Substring(4).Trim();
                if (GetParam(s, "cmd") != "SERVER")
                    return null; // should not happen
                info = new ServerInfo(GetParam(s, "ex-product"), GetParam(s, "ex-platform"), GetParam(s, "version"),
                                      client_ep.Address.ToString(), Dns.GetHostEntry(client_ep.Address).HostName);
            }
            else
                return null; // should not happen

            return info;
        }

        /// <summary>
        /// Returns the value of the first param that starts the string or follows a ';', up to the
        /// next ';', or "" if the key is absent. For "cmd=SERVER;ex-product=1;version=3" and
        /// "version", ";version=" is found at 23, the value starts at 23+9=32 and is "3".
        /// </summary>
        public static string GetParam(string cmd, string param)
        {
            param += "=";
            int idx;
            if (cmd.StartsWith(param))
                idx = param.Length;
            else
            {
                idx = cmd.IndexOf(";" + param);
                if (idx == -1)
                    return "";
                idx += param.Length + 1;
            }
            var idxEnd = cmd.IndexOf(';', idx);
            if (idxEnd == -1)
                idxEnd = cmd.Length;
            return cmd.Substring(idx, idxEnd - idx);
        }

        /// <summary>
        /// The servers that answer the query within wait milliseconds.
        /// </summary>
        public static List<ServerInfo> GetServers(int wait)
        {
            var servers = new List<ServerInfo>();
            using (var client = Query())
            {
                var end = DateTime.Now.AddMilliseconds(wait);
                while (true)
                {
                    // With wait 2000 and 500 ms gone, the next receive waits at most 1500 ms; the
                    // check before setting the timeout matters because a ReceiveTimeout of 0 would
                    // block forever.
                    var left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (left <= 0)
                        return servers;
                    client.Client.ReceiveTimeout = left;
                    var client_ep = new IPEndPoint(IPAddress.Any, groupPort);
                    byte[] rdata;
                    try
                    {
                        // A timeout surfaces as SocketException and ends collection with what has
                        // arrived; answers are not deduplicated, so a server that replies twice
                        // appears twice.
                        rdata = client.Receive(ref client_ep);
                    }
                    catch (SocketException)
                    {
                        return servers;
                    }
                    var info = ReadServer(rdata, client_ep);
                    if (info != null)
                        servers.Add(info);
                }
            }
        }

        public class ServerInfo
        {
            public string Product { get; }

            public string Version { get; }

            public string IpAddress { get; }

            public string Name { get; }

            /// <summary>
            /// Fields are assigned before the switch because every case returns early. Platform is
            /// consulted only for product "1", where an unknown platform gives "Stormline Engine";
            /// any unmatched product, including "", gives "Stormline {other}".
            /// </summary>
            public ServerInfo(string product, string platform, string version, string ipAddress, string name)
            {
                Version = version;
                IpAddress = ipAddress;
                Name = name;
                switch (product)
                {
                    case "1":
                        switch (platform)
                        {
                            case "1":
                                Product = "Stormline Java Engine";
                                return;
                            case "2":
                                Product = "Stormline .NET Engine (inc. AutoTag)";
                                return;
                        }

                        Product = "Stormline Engine";
                        return;
                    case "2":
                        Product = "Stormline AutoTag";
                        return;
                    case "3":
                        Product = "Stormline Arrow";
                        return;
                    case "4":
                        Product = "Stormline Javelin";
                        return;
                    default:
                        Product = "Stormline {other}";
                        return;
                }
            }
        }
    }
}
