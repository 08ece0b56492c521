using System.IO;
using System.Linq;
using global::net.obteren.env;
using global::OblaLor.net.obteren.AccessProviders;
using global::OblaLor.net.obteren.datasource.json;
using Xunit;

namespace Tests.DataSources
{
    // Files and URLs through the access providers: a file, and the file server stand-in (stubs/FileServer) on
    // 127.0.0.1, anonymous and with a Basic login.
    public class AccessProviderTests
    {
        private static string Read(string connectionString)
        {
            using (var response = BaseFullAccessProvider.GetStream(connectionString))
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        [Fact]
        public void ReadsAFile()
        {
            Assert.Contains("Cheese", Read("Url=" + Sources.Data("odata.xml")));
        }

        [Fact]
        public void ReadsAnUrlAnonymously()
        {
            string root = Sources.FreePrefix("");
            using (new FileServer.FileServer(root, Path.GetDirectoryName(Sources.Data("orders.json")), null, null))
            {
                Assert.Contains("Cy", Read("Url=" + root + "orders.json"));
                // The engine finds the providers by name (AccessProviderFactory) and a JSON source reads the URL through them.
                Assert.Contains(AccessProviderFactory.providers().toArray(), p => ((BaseFullAccessProvider)p).Name == "Anonymous");
                var source = new JsonDataSourceDotNet("Url=" + root + "orders.json", JsonDataSourceDotNet.MODE.CONNECTION_STRING);
                Assert.Equal(3, Sources.Rows(source, "$.orders[*]").Count);
            }
        }

        // A relative Url is read from the template's folder when that folder is a URL.
        [Fact]
        public void ReadsARelativeUrlFromAnUrlFolder()
        {
            string root = Sources.FreePrefix("");
            using (new FileServer.FileServer(root, Path.GetDirectoryName(Sources.Data("orders.json")), null, null))
            {
                var provider = FullAccessProviderFactory.GetAccessProvider("AccessProvider=Anonymous;Url=orders.json");
                using (var response = (BaseFullAccessProvider.ResponseFull)provider.readImport("AccessProvider=Anonymous;Url=orders.json", root))
                using (var reader = new StreamReader(response.GetResponseStream()))
                    Assert.Contains("Cy", reader.ReadToEnd());
            }
        }

        [Fact]
        public void ReadsAnUrlWithBasicLogin()
        {
            string root = Sources.FreePrefix("");
            using (new FileServer.FileServer(root, Path.GetDirectoryName(Sources.Data("orders.json")), "ann", "pw"))
                Assert.Contains("Cy", Read("AccessProvider=Basic;Url=" + root + "orders.json;Username=ann;Password=pw"));
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            string root = Sources.FreePrefix("");
            using (new FileServer.FileServer(root, Path.GetDirectoryName(Sources.Data("orders.json")), "ann", "pw"))
                Assert.Throws<java.io.IOException>(() => Sources.NoRetries(() => Read("AccessProvider=Basic;Url=" + root + "orders.json;Username=ann;Password=nope")));
        }
    }
}
