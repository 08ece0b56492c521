using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests.ListServers
{
    public class ListServersTests
    {
        // The stand-in answers for one engine in the current form and one in the legacy form.
        private static UdpClient StartResponder()
        {
            var socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 17070));
            new Thread(() => EngineResponder.EngineResponder.Answer(socket, new[] { "1/2/21.0.2.0", "15.0.1" })) { IsBackground = true }.Start();
            return socket;
        }

        [Fact]
        public void GetServersReturnsTheServersThatAnswer()
        {
            using (StartResponder())
            {
                var servers = global::ListServers.ListServers.GetServers(1500);
                Assert.Equal(2, servers.Count);
                Assert.Equal("Stormline .NET Engine (inc. AutoTag)", servers[0].Product);
                Assert.Equal("21.0.2.0", servers[0].Version);
                Assert.Equal("127.0.0.1", servers[0].IpAddress);
                Assert.Equal("Stormline {other}", servers[1].Product);
                Assert.Equal("15.0.1", servers[1].Version);
            }
        }

        [Fact]
        public void MainPrintsEachAnswer()
        {
            var dir = Path.Combine(Path.GetTempPath(), "listservers-" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(dir);
            var exe = Path.Combine(dir, "ListServers.exe");
            File.Copy(typeof(global::ListServers.ListServers).Assembly.Location, exe, true);
            File.WriteAllText(exe + ".config", "<configuration><appSettings><add key=\"ListServers.QueryAddress\" value=\"127.0.0.1:17070\" /></appSettings></configuration>");
            using (StartResponder())
            using (var program = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { RedirectStandardOutput = true, UseShellExecute = false }))
            {
                try
                {
                    Assert.Equal("Broadcasting on network for Stormline engines.", program.StandardOutput.ReadLine());
                    Assert.Equal("press Ctrl-C to exit", program.StandardOutput.ReadLine());
                    Assert.StartsWith("Stormline .NET Engine (inc. AutoTag) ver: 21.0.2.0 at 127.0.0.1 (", program.StandardOutput.ReadLine());
                    Assert.StartsWith("Stormline {other} ver: 15.0.1 at 127.0.0.1 (", program.StandardOutput.ReadLine());
                }
                finally
                {
                    program.Kill();
                    program.WaitForExit();
                }
            }
        }

        [Fact]
        public void GetParamMatchesWholeKeysOnly()
        {
            var cmd = "cmd=SERVER;ex-version=9;version=21;ex-product=1";
            Assert.Equal("SERVER", global::ListServers.ListServers.GetParam(cmd, "cmd"));
            Assert.Equal("21", global::ListServers.ListServers.GetParam(cmd, "version"));
            Assert.Equal("1", global::ListServers.ListServers.GetParam(cmd, "ex-product"));
            Assert.Equal("", global::ListServers.ListServers.GetParam(cmd, "ex-platform"));
        }
    }
}
