/*
 * Reads local files and HTTP URLs through the access providers. For URLs, each test starts a
 * FileServer on a local root URL for the span of a using block. Read hands a connection string of
 * ';'-separated Key=Value pairs to BaseFullAccessProvider.GetStream and returns the whole body as
 * text. The OneDrive test sends the Graph and login hosts to an HttpListener by registering a
 * WebRequest creator. That creator keeps each path, so the provider's requests reach a handler
 * whose answers and refusal count the test controls.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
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
        /// <summary>
        /// Without an AccessProvider key only a Url is given, as in the file and anonymous cases
        /// below.
        /// </summary>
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
            // The same root is given to the server and placed in the Url, so the request reaches
            // that server.
            string root = Sources.FreePrefix("");
            using (new FileServer.FileServer(root, Path.GetDirectoryName(Sources.Data("orders.json")), null, null))
            {
                Assert.Contains("Cy", Read("Url=" + root + "orders.json"));
                // The engine finds the providers by name (AccessProviderFactory) and a JSON source reads the URL through them.
                Assert.Contains(AccessProviderFactory.providers().toArray(), p => ((BaseFullAccessProvider)p).Name == "Anonymous");
                var source = new JsonDataSourceDotNet("Url=" + root + "orders.json", JsonDataSourceDotNet.MODE.CONNECTION_STRING);
                // The JSON path selects the three entries of the orders array, read over HTTP
                // through the providers.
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
                // The second argument to readImport is the folder that the relative Url
                // "orders.json" is resolved against, here the server root.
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
            // An import tag's credentials become its connection string; the password may hold ':'.
            var map = new java.util.HashMap();
            // The url value keeps its single quotes, as a tag attribute holds an expression.
            map.put("url", "'orders.json'");
            map.put("credentials", "ann:p:w");
            map.put("source", "URL");
            // The connection string built from the tag's attributes ends so that "Url=" can be
            // appended directly. Splitting "ann:p:w" at its first ':' gives the user "ann" and the
            // password "p:w", which the second server accepts.
            var tag = new global::net.obteren.tags.ImportTag(map, true, false);
            using (new FileServer.FileServer(root, Path.GetDirectoryName(Sources.Data("orders.json")), "ann", "p:w"))
                Assert.Contains("Cy", Read(tag.getAttribute("connection-string") + "Url=" + root + "orders.json"));
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            string root = Sources.FreePrefix("");
            using (new FileServer.FileServer(root, Path.GetDirectoryName(Sources.Data("orders.json")), "ann", "pw"))
                Assert.Throws<java.io.IOException>(() => Sources.NoRetries(() => Read("AccessProvider=Basic;Url=" + root + "orders.json;Username=ann;Password=nope")));
        }

        // OneDrive (Microsoft Graph and its token service, here sent to a stand-in on this machine) that answers 401 to the
        // first three requests for the drive, then for the root folder's files: after one new token each is asked for once
        // more, then the read gives up.
        [Fact]
        public void OneDriveAsksOnceMoreAfterA401()
        {
            string root = Sources.FreePrefix("");
            // Root is static and ToLocal.Create reads it, so it is set before any request is
            // redirected.
            ToLocal.Root = root;
            // From here on, every WebRequest.Create for these hosts goes through ToLocal.
            WebRequest.RegisterPrefix("https://graph.microsoft.com/", ToLocal.Instance);
            WebRequest.RegisterPrefix("https://login.microsoftonline.com/", ToLocal.Instance);
            // The handler thread captures this variable; changing it later moves the 401s to the
            // folder listing.
            string refusing = "/v1.0/drives/";
            int refused = 0;
            var listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (System.Exception) { return; }
                    string path = context.Request.Url.AbsolutePath;
                    // The counter only grows for the refused path. The first three requests for
                    // that path get 401, and later ones get the normal answer.
                    bool refuse = path == refusing && ++refused <= 3;
                    // Token requests and the drive list get 200; any other path gets 404.
                    context.Response.StatusCode = refuse ? 401 : path.EndsWith("/token") || path == "/v1.0/drives/" ? 200 : 404;
                    // A token request receives a new access token; every other path gets a
                    // one-item list whose id "d" the provider puts into the items path.
                    byte[] body = Encoding.UTF8.GetBytes(path.EndsWith("/token") ? "{\"access_token\":\"new\"}" : "{\"value\":[{\"id\":\"d\"}]}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            var provider = new global::net.obteren.util.AccessProviders.protocols.OneDriveAccessProvider();
            // The private static settings are set to "old", so the provider starts out with
            // credentials and an expired token.
            foreach (string field in new[] { "CLIENT_ID", "TENANT_ID", "CLIENT_SECRET", "ONEDRIVE_TOKEN" })
                provider.GetType().GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "old");
            try
            {
                // Two 401s, not three, trace the retry: the first drive request is refused, one
                // new token is fetched, the second request is refused, and readImport gives up and
                // returns null.
                Assert.Null(provider.readImport("Filename=orders.json", null));
                Assert.Equal(2, refused);
                // Now the drive list passes with id "d", and the listing of item root's children
                // gets the two 401s instead.
                refusing = "/v1.0/drives/d/items/root/children";
                refused = 0;
                Assert.Null(provider.readImport("Filename=orders.json", null));
                Assert.Equal(2, refused);
            }
            finally
            {
                // Closing the listener makes GetContext throw, which returns from the handler
                // thread through its catch.
                listener.Close();
            }
        }

        private sealed class ToLocal : IWebRequestCreate
        {
            internal static readonly ToLocal Instance = new ToLocal();
            internal static string Root;

            public WebRequest Create(System.Uri uri)
            {
                // Root ends with '/', so trimming the leading '/' from the path avoids a double
                // slash; for example, "/v1.0/drives/" becomes Root + "v1.0/drives/".
                return WebRequest.Create(Root + uri.PathAndQuery.TrimStart('/'));
            }
        }
    }
}
