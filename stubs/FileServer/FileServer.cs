// Stand-in (stubs/) for a web server that serves files: it answers GET requests with the files of a folder (their
// content type from their extension), on an address of this machine, asking for a Basic login when a user is given.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace FileServer
{
    public class FileServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string root;
        private readonly string user;
        private readonly string password;

        /// <summary>
        /// FileServer http://127.0.0.1:port/ folder [user password]: serves until Enter is pressed (or the process ends).
        /// </summary>
        public static void Main(string[] args)
        {
            using (new FileServer(args[0], args[1], args.Length > 3 ? args[2] : null, args.Length > 3 ? args[3] : null))
            {
                Console.WriteLine("Files of " + args[1] + " at " + args[0]);
                Console.ReadLine();
            }
        }

        /// <param name="prefix">The address, ex: "http://127.0.0.1:8071/".</param>
        /// <param name="root">The folder whose files are served.</param>
        /// <param name="user">The user of the Basic login asked for (null: anonymous).</param>
        /// <param name="password">The user's password.</param>
        public FileServer(string prefix, string root, string user, string password)
        {
            this.root = Path.GetFullPath(root);
            this.user = user;
            this.password = password;
            if (user != null)
                listener.AuthenticationSchemes = AuthenticationSchemes.Basic;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Reply(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            if (user != null)
            {
                HttpListenerBasicIdentity id = context.User == null ? null : context.User.Identity as HttpListenerBasicIdentity;
                if (id == null || id.Name != user || id.Password != password)
                {
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"files\"");
                    Reply(context.Response, 401, "text/plain", Encoding.UTF8.GetBytes("login required"));
                    return;
                }
            }
            string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
            if (context.Request.HttpMethod != "GET" || !path.StartsWith(root, StringComparison.Ordinal) || !File.Exists(path))
            {
                Reply(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                return;
            }
            Reply(context.Response, 200, ContentType(path), File.ReadAllBytes(path));
        }

        private static string ContentType(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".xml": return "application/xml";
                case ".json": return "application/json";
                case ".txt": case ".csv": return "text/plain";
                default: return "application/octet-stream";
            }
        }

        private static void Reply(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
