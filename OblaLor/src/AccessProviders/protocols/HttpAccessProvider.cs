/*
 * Base for access providers that read content over HTTP. establishConnection authenticates once,
 * resolves the connection's root URL and returns a ConnectionHttp. That connection's Request
 * resolves relative URLs against the root, gathers header properties and a NetworkCredential from
 * the connection string, and hands them to the abstract Request a subclass implements. Subclasses
 * can use CallRequest, which repeats a whole request with growing pauses; each attempt builds the
 * request through BuildRequest and tries HTTP/1.0 before HTTP/1.1. The static helpers read and
 * write the URL, protocol, identity, domain, login and header properties, and
 * CreateConnectionString may also install a process-wide certificate validation callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using log4net;
using System.Text;
using Ixberia.net.obteren.utils;
using net.obteren.env;
using net.obteren.util.AccessProviders;
using net.obteren.util;
using StringUtils = net.obteren.util.StringUtils;
using FileUtils = Ixberia.net.obteren.utils.FileUtils;

/*
 * HttpAccessProvider
 * 
 * A library for accessing web servers and web applications.
 */
namespace OblaLor.net.obteren.AccessProviders.protocols
{
    public abstract class HttpAccessProvider : BaseFullAccessProvider
    {
        /// <summary>
        /// Makes InitializeSecurityProtocol act only on its first call; being static, it holds for
        /// the whole process.
        /// </summary>
        private static bool setProtocol = false;
        private static readonly ILog logWriter = LogManager.GetLogger(typeof(HttpAccessProvider));

        /// <summary>
        /// Number of retries.
        /// </summary>
        public static int maxNumRetries = 10;
        /// <summary>
        /// Multiplier applied to the delay on each retry.
        /// </summary>
        private const int backOffRate = 2; 
        /// <summary>
        /// In milliseconds.
        /// </summary>
        private const int initialExpiry = 100;
        
        /// <summary>
        /// Runs InitializeSecurityProtocol before any static member of the class is first used.
        /// </summary>
        static HttpAccessProvider()
        {
            // Just to make sure we set once and got it correct.
            InitializeSecurityProtocol();
        }
        
        public static void InitializeSecurityProtocol()
        {
            // Later calls return here, and the flag is set before logging, so the message is
            // written once. SecurityProtocol itself is not changed, so the TLS versions are left
            // to the runtime and the OS.
            if (setProtocol)
                return;
            setProtocol = true;

            if (logWriter.IsInfoEnabled)
                logWriter.Info("ServicePointManager.SecurityProtocol is not overridden by Fluent; TLS versions are determined by runtime/OS policy.");
        }

        /// <summary>
        /// If crendentials are required for a web site, this returns true.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public override bool NeedCredentials(string connectionString)
        {
            // if windows, no more inputs.
            if (StringUtils.getConnectionStringProperty(connectionString, propWindowsIdentity) == "true")
                return false;
            // if no username or no password, we need to authenticate
            if(string.IsNullOrEmpty( StringUtils.getConnectionStringProperty(connectionString, propUsername)))
                return true;
            // Reached with a user name; a missing or empty password still means credentials must
            // be asked for.
            if (string.IsNullOrEmpty(StringUtils.getConnectionStringProperty(connectionString, propPassword)))
                return true;
            Trap.trap();
            // Both user name and password are set, so nothing more is needed; the identity check
            // above matches only the exact lower-case value "true".
            return false;
        }

        public override Connection establishConnection(string connectionString, String baseDirectory)
        {
            if (logWriter.IsDebugEnabled)
                logWriter.Debug("establishConnection(" + Ixberia.net.obteren.utils.StringUtils.ScrubPassword(connectionString) + ", " + baseDirectory + ")");
            // Authentication runs once per provider instance, while ConnectionAuthenticated stays
            // false, and it gets every property of the connection string, not only the URL.
            if (!ConnectionAuthenticated)
                AuthenticateConnection(GetAllProperties(connectionString));
            string url = StringUtils.getConnectionStringProperty(connectionString, propUrl);
            // The ConnectionHttp keeps the raw connection string, so each later request reads its
            // credentials again from it. Its root is whatever GetUrl picks, which may be the base
            // directory rather than url.
            return new ConnectionHttp(this, connectionString, GetUrl(url, baseDirectory));
        }

        /// <summary>
        /// Create a URL for a call.
        /// </summary>
        /// <param name="url">The URL for the resource/request</param>
        /// <param name="baseDirectory">The base directory of the template/connSettings.xml</param>
        /// <returns>The fully formed URL</returns>
        protected static Uri GetUrl(string url, string baseDirectory)
        {
            // Cases in order: no base directory gives url itself; a base directory that is already
            // a URL wins and url is ignored; a file or UNC base gives url itself; any other
            // absolute base is combined with url. A base directory that is not an absolute URI
            // makes the Uri constructor throw UriFormatException.
            if (string.IsNullOrEmpty(baseDirectory))
                return new Uri(url);
            if (FileUtils.IsURL(baseDirectory))
                return new Uri(baseDirectory);
            var baseUri = new Uri(baseDirectory);
            if (baseUri.IsFile || baseUri.IsUnc)
                return new Uri(url);
            Trap.trap();
            return new Uri(FileUtils.UrlCombine(url, baseDirectory));
        }

        /// <summary>
        /// Copies only recognised properties into a dictionary under the same names: the URL, a
        /// protocol of exactly "rest" or "web", then either the Windows identity or the domain and
        /// login values, then every header property.
        /// </summary>
        protected static Dictionary<string, string> GetConnectionStringProperties(string connectionString, bool userPwd, bool usesDomain)
        {
            var connProperties = new Dictionary<string, string>();
            var val = StringUtils.getConnectionStringProperty(connectionString, propUrl);
            if (!string.IsNullOrEmpty(val))
                connProperties.Add(propUrl, val);

            val = StringUtils.getConnectionStringProperty(connectionString, propCommunicationProtocol);
            if (!string.IsNullOrEmpty(val))
            {
                // Any other protocol value is dropped, so the result never holds an unknown
                // protocol.
                if (val == "rest" || val == "web")
                    connProperties.Add(propCommunicationProtocol, val);
            }
            val = StringUtils.getConnectionStringProperty(connectionString, propWindowsIdentity);
            // The identity flag counts only when userPwd is true and the value, trimmed and
            // ignoring case, is "true". In that case the domain, user name, key and password are
            // left out, because the Windows login replaces them.
            if (userPwd && !string.IsNullOrEmpty(val) && val.ToLower().Trim() == "true")
                connProperties.Add(propWindowsIdentity, val);
            else
            {
                // Also reached when userPwd is false: the domain can still be copied, but the
                // login values are not.
                if (usesDomain)
                {
                    val = StringUtils.getConnectionStringProperty(connectionString, propDomain);
                    if (!string.IsNullOrEmpty(val))
                        connProperties.Add(propDomain, val);
                }
                if (userPwd)
                {
                    val = StringUtils.getConnectionStringProperty(connectionString, propUsername);
                    if (!string.IsNullOrEmpty(val))
                        connProperties.Add(propUsername, val);
                    val = StringUtils.getConnectionStringProperty(connectionString, propHKey);
                    if (!string.IsNullOrEmpty(val))
                        connProperties.Add(propHKey, val);
                    val = StringUtils.getConnectionStringProperty(connectionString, propPassword);
                    if (!string.IsNullOrEmpty(val))
                        connProperties.Add(propPassword, val);
                }
            }
            // Header properties are found by prefix on the raw pieces, and the value is the text
            // after the first '='. So "k=a=b" gives key "k" and value "a=b", while a value holding
            // ';' is cut at that point. A header key that appears twice makes Dictionary.Add throw
            // ArgumentException.
            var propsv = connectionString.Split(';');
            foreach (var p3 in propsv)
            {
                if (p3.StartsWith(propHttpHeaderPrefix))
                {
                    int i = p3.IndexOf('=');
                    if (i != -1)
                        connProperties.Add(p3.Substring(0, i), p3.Substring(i + 1));
                }
            }
            return connProperties;
        }

        /// <summary>
        /// Reads every key=value piece with no filtering; pieces without '=' are skipped, and a
        /// repeated key makes Add throw ArgumentException.
        /// </summary>
        protected static Dictionary<string, string> GetAllConnectionStringProperties(string connectionString)
        {
            var connProperties = new Dictionary<string, string>();
            var propsv = connectionString.Split(';');
            foreach (var p4 in propsv)
            {
                int i = p4.IndexOf('=');
                if (i != -1)
                    connProperties.Add(p4.Substring(0, i), p4.Substring(i + 1));
            }
            return connProperties;
        }

        /// <summary>
        /// Writes a connection string back from a property dictionary. It starts with
        /// AccessProvider set to provider, then writes the known properties in a fixed order, then
        /// every property not yet handled, each as key=value;.
        /// </summary>
        protected static string CreateConnectionString(Dictionary<string, string> properties, string provider,
                                                        bool userPwd, bool usesDomain)
        {
            // clone list and remove handled properties
            var connProperties = new Dictionary<string, string>(properties);

            var builder = new StringBuilder("AccessProvider=" + provider + ";");

            if (properties.ContainsKey(propUrl))
            {
                builder.Append(propUrl + "=" + properties[propUrl] + ";");
                connProperties.Remove(propUrl);
            }

            if (properties.ContainsKey(propCommunicationProtocol))
            {
                var val = properties[propCommunicationProtocol];
                // An unknown protocol is neither written here nor carried over by the loop below.
                if (val == "rest" || val == "web")
                    builder.Append(propCommunicationProtocol).Append('=').Append(val).Append(';');
                connProperties.Remove(propCommunicationProtocol);
            }

            // Same rule as GetConnectionStringProperties: when the Windows identity is set, the
            // domain and login values are not written.
            if (userPwd && properties.ContainsKey(propWindowsIdentity) && properties[propWindowsIdentity].ToLower().Trim() == "true")
            {
                if (properties[propWindowsIdentity].ToLower().Trim() == "true")
                    builder.Append(propWindowsIdentity + "=true;");
            }
            else
            {
                if (usesDomain && properties.ContainsKey(propDomain))
                    builder.Append(propDomain + "=" + properties[propDomain] + ";");
                if (userPwd)
                {
                    if (properties.ContainsKey(propUsername))
                        builder.Append(propUsername + "=" + properties[propUsername] + ";");
                    if (properties.ContainsKey(propHKey))
                        builder.Append(propHKey + "=" + properties[propHKey] + ";");
                    if (properties.ContainsKey(propPassword))
                        builder.Append(propPassword + "=" + properties[propPassword] + ";");
                }
            }
            // These are removed whether or not they were written, so the trailing loop can't add
            // back a value the rules above left out, such as the domain when usesDomain is false.
            connProperties.Remove(propWindowsIdentity);
            connProperties.Remove(propDomain);
            connProperties.Remove(propUsername);
            connProperties.Remove(propHKey);
            connProperties.Remove(propPassword);
            // Everything else, including header properties and the certificate flag, is written
            // verbatim in the dictionary's enumeration order.
            foreach (var pair in connProperties)
                builder.Append(pair.Key + "=" + pair.Value + ";");

            // If we need to trust untrusted certs from this connection's server (since this will be consolidated, we just go with untrusted or trusted; we do not support preferrable.
            if (properties.ContainsKey(propTrustAllCert))
            {
                string val;
                properties.TryGetValue(propTrustAllCert, out val);
                string urlVal;
                Uri serverUri;
                // Acts only for the exact value "true" together with an absolute URL, whose host
                // is captured.
                if (val == "true" && properties.TryGetValue(propUrl, out urlVal) && Uri.TryCreate(urlVal, UriKind.Absolute, out serverUri))
                {
                    var host = serverUri.Host;
                    // ServicePointManager's callback is global to the process, so the new one
                    // wraps the previous one. It accepts a certificate with no errors, and accepts
                    // any certificate for requests whose host matches this URL's host, ignoring
                    // case. Otherwise it defers to the previous callback, or rejects if there is
                    // none. Each call with the flag adds another layer.
                    var previous = ServicePointManager.ServerCertificateValidationCallback;
                    ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
                    {
                        if (errors == SslPolicyErrors.None)
                            return true;
                        var request = sender as HttpWebRequest;
                        if (request != null && string.Equals(request.RequestUri.Host, host, StringComparison.OrdinalIgnoreCase))
                            return true;
                        return previous != null && previous(sender, cert, chain, errors);
                    };
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// A method for making a http request using exponential backoff.
        /// </summary>
        /// <returns></returns>
        protected static ResponseHttp CallRequest(string url, NetworkCredential credentials, IDictionary<string, string> headers, Action<string, NetworkCredential, WebRequest> populate)
        {
            // Makes up to maxNumRetries + 1 attempts, and any exception starts another one,
            // including an HTTP error status turned into DataSourceException. Pauses are 100 ms
            // times 2 to the attempt number: with the default of 10 that is 100, 200, ... 51200
            // ms, about 102 s in total. There is no pause after the last attempt, and the last
            // exception is rethrown.
            Exception lastException = null;
            int numRetries;
            for (numRetries = 0; numRetries <= maxNumRetries; numRetries++)
            {
                try
                {
                    return RequestWithExponentialBackoff(url, credentials, headers, populate);
                }
                catch (Exception e)
                {
                    lastException = e;
                    if (numRetries < maxNumRetries)
                        Thread.Sleep((int)(initialExpiry * Math.Pow(backOffRate, numRetries)));
                }
            }
            throw lastException;
        }

        /// <summary>
        /// Makes one attempt: first a request built for HTTP/1.0, and on any WebException a fresh
        /// HTTP/1.1 request with populate run on it again. A WebException from the second try
        /// becomes a DataSourceException that includes the response body when there is one.
        /// </summary>
        private static ResponseHttp RequestWithExponentialBackoff(string url, NetworkCredential credentials, IDictionary<string, string> headers, Action<string, NetworkCredential, WebRequest> populate)
        {
            try
            {
                try
                {
                    var webRequest = BuildRequest(url, headers, HttpVersion.Version10);
                    if (populate != null)
                        populate(url, credentials, webRequest);
                    return new ResponseHttp(webRequest.GetResponse(), url);
                }
                catch (WebException)
                {
                    // If we have failed due to a HttpVersion.Version10, try HttpVersion.Version11.
                    if (logWriter.IsDebugEnabled)
                        logWriter.Debug("HttpVersion.Version10 failed, trying HttpVersion.Version11");

                    var webRequest = BuildRequest(url, headers, HttpVersion.Version11);
                    if (populate != null)
                        populate(url, credentials, webRequest);
                    return new ResponseHttp(webRequest.GetResponse(), url);
                }
            }
            catch (WebException we)
            {
                // Response is null when no HTTP response came back, for example when the
                // connection failed.
                var response = we.Response as HttpWebResponse;
                try
                {
                    if (response != null)
                    {
                        // get error message from output stream.
                        using (var stream = new StreamReader(response.GetResponseStream()))
                        {
                            var cerror = stream.ReadToEnd();
                            throw new DataSourceException("Web request returned error " + cerror + " (" + we.Message + ")", url,
                                                we, 1);
                        }
                    }
                    throw new DataSourceException("Web request returned error " + we.Message + ")", url,
                                        we, 1);
                }
                catch (Exception ie)
                {
                    // The DataSourceException thrown above is rethrown untouched. Any other
                    // failure, such as one while reading the body, is reported with the status
                    // code instead.
                    if (ie is DataSourceException)
                        throw;
                    throw new DataSourceException("Web request returned error " + (response == null ? "unknown" : global::System.Convert.ToString(response.StatusCode)) + " " + we.Message + ")", url,
                                        we, 1);
                }
            }
            catch (Exception e)
            {
                // Reached only by exceptions not thrown from the WebException clause, such as
                // those from WebRequest.Create or populate; a DataSourceException made in that
                // clause passes out without this log.
                logWriter.Warn("Request(" + StringUtils.scrubPassword(url) + ", ...)", e);
                throw;
            }
        }
        
        /// <summary>
        /// Builds the request without sending it; headers must not be null. The result is cast to
        /// HttpWebRequest, so it is null when WebRequest.Create returns another request type for
        /// the URL's scheme.
        /// </summary>
        private static HttpWebRequest BuildRequest(string url, IDictionary<string, string> headers, Version version)
        {
            var webReq = WebRequest.Create(url);
            var httpReq = webReq as HttpWebRequest;
            webReq.PreAuthenticate = true;
            if(httpReq != null)
            {
                httpReq.KeepAlive = true;
                httpReq.ProtocolVersion = version;
                // The service point is shared by every request to the same host in the process, so
                // this limits all of them to one connection at a time.
                httpReq.ServicePoint.ConnectionLimit = 1;
            }

            var ext = "";
            int indDot = url.LastIndexOf('.');
            if (indDot != -1 && indDot > url.LastIndexOf('/') && indDot > url.LastIndexOf('\\'))
                ext = url.Substring(indDot + 1);
            var mime = global::net.obteren.util.FileUtils.toMimeType(null, ext);

            if(httpReq != null)
            {
                // A known MIME type is used both as the Accept header and as MediaType.
                if (!string.IsNullOrEmpty(mime))
                    httpReq.Accept = httpReq.MediaType = mime;
                httpReq.UserAgent = "Windward/20.0";
            }

            // Caller headers come last, so they override the defaults for Accept and User-Agent.
            // Accept, Content-Type and User-Agent are set through properties because the header
            // collection of an HttpWebRequest rejects them; all other names are added as given.
            foreach (var kv in headers)
            {
                switch (kv.Key.ToLower())
                {
                    case "accept":
                        if (httpReq != null)
                            httpReq.Accept = kv.Value;
                        break;
                    case "content-type":
                        webReq.ContentType = kv.Value;
                        break;
                    case "user-agent":
                        if (httpReq != null)
                            httpReq.UserAgent = kv.Value;
                        break;
                    default:
                        webReq.Headers.Add(kv.Key, kv.Value);
                        break;
                }
            }
            if(httpReq != null)
                httpReq.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return httpReq;
        }

        /// <summary>
        /// A response object for storing headers or other usefule information from an HTTP request.
        /// </summary>
        public class ResponseHttp : ResponseFull
        {
            /// <summary>
            /// Kept so its headers can be read, and so it can be closed together with the stream
            /// handed to the base class.
            /// </summary>
            private readonly  WebResponse response;

            public ResponseHttp(WebResponse response, string filename) : base(response.GetResponseStream(), filename)
            {
                this.response = response;
            }

            /// <summary>
            /// If an object has a filename associated with it, we return it. Otherwise we return empty.
            /// 
            /// For HTTP you can often get it from the file header based on the exact use case ...
            /// </summary>
            /// <returns>A non-null filename.</returns>
            public override string getFilename()
            {
                // Example: "attachment; filename=\"report.pdf\"" splits into "attachment" and "
                // filename=\"report.pdf\"", which yields report.pdf. Only a piece starting with a
                // space followed by lower-case "filename=" matches, and the value is the text
                // between the first '=' and any second '='.
                var content = response.Headers["Content-Disposition"];
                if(string.IsNullOrEmpty(content))
                    return base.getFilename();
                foreach (var kv in content.Split(';'))
                {
                    if (kv.StartsWith(" filename="))
                        return kv.Split('=')[1].Replace("\"", "");
                }
                return base.getFilename();
            }

            /// <summary>
            /// The original web response.
            /// </summary>
            public WebResponse Response { get { return response; } }

            /// <summary>
            /// Close the response and input stream.
            /// </summary>
            public override void close()
            {
                // The base stream is closed first and the response after it; Dispose below keeps
                // the same order.
                base.close();
                if(response != null)
                    response.Close();
            }

            /// <summary>
            /// Close the response and input stream.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();
                if (response != null)
                    response.Dispose();
            }
        }

        /// <summary>
        /// Returned by establishConnection. It keeps the provider, the raw connection string and
        /// the root URL, and rebuilds the headers and credentials from them on each request.
        /// </summary>
        public class ConnectionHttp : ConnectionFull
        {
            private readonly HttpAccessProvider provider;
            private readonly string connectionString;
            private  Uri root;

            public ConnectionHttp(HttpAccessProvider provider, string connectionString, Uri root) : base()
            {
                this.provider = provider;
                this.connectionString = connectionString;
                this.root = root;
            }

            public override ResponseFull Request(string url, string requestParams)
            {
                try
                {
                    if (logWriter.IsDebugEnabled)
                        logWriter.Debug("request(" + Ixberia.net.obteren.utils.StringUtils.ScrubPassword(url) + ", " + Ixberia.net.obteren.utils.StringUtils.ScrubPassword(requestParams) + ")");
                    // A relative URL is combined with the root; an absolute one is used unchanged.
                    if (!FileUtils.IsURL(url) && root != null)
                        url = FileUtils.UrlCombine(root.AbsoluteUri, url);
                
                    IDictionary<string, string> propHeaders = new Dictionary<string, string>();
                    // Header properties are those whose key starts with the header prefix; the
                    // prefix is stripped, so the prefix plus "Accept" becomes the header Accept.
                    var requestParamProperties = provider.GetConnectionStringProperties(requestParams);
                    foreach (var keyValuePair in requestParamProperties)
                    {
                        if (keyValuePair.Key.StartsWith(HttpAccessProvider.propHttpHeaderPrefix))
                        {
                            string sKey = keyValuePair.Key.Substring(HttpAccessProvider.propHttpHeaderPrefix.Length);
                            propHeaders.Add(sKey, keyValuePair.Value);
                        }
                    }

                    //get domain/username/password (the user sent this in the connection string since this needs to 
                    //use windows login to retrieve web content).
                    NetworkCredential userCred;
                    //http://stackoverflow.com/questions/776075/how-should-i-resend-credentials-in-a-net-webrequest
                    if (StringUtils.getConnectionStringProperty(connectionString, propWindowsIdentity) == "true")
                        userCred = CredentialCache.DefaultNetworkCredentials;
                    else
                    {
                        // Used whenever the identity flag is anything other than the exact value
                        // "true".
                        var domain = StringUtils.getConnectionStringProperty(connectionString, propDomain);
                        var userName = StringUtils.getConnectionStringProperty(connectionString, propUsername);
                        var userHKey = StringUtils.getConnectionStringProperty(connectionString, propHKey);
                        var userPwd = StringUtils.getConnectionStringProperty(connectionString, propPassword);

                        // No user name, key or password gives an empty NetworkCredential.
                        // Otherwise the user name takes precedence over the key, the password is
                        // passed in either case, and the domain is added only when it is set.
                        if (String.IsNullOrEmpty(userName) && String.IsNullOrEmpty(userHKey) && String.IsNullOrEmpty(userPwd))
                            userCred = new NetworkCredential();
                        else
                        {
                            // Should only use a user name and user HKey in that order of precedence without also specify the password. Hkey is unportable but replaces password
                            var theUser = !String.IsNullOrEmpty(userName) ? userName : userHKey; 
                            userCred = !String.IsNullOrEmpty(domain) ? new NetworkCredential(theUser, userPwd, domain) : new NetworkCredential(theUser, userPwd);
                        }
                    }

                    // Besides the extracted headers, the subclass also receives all request
                    // properties, with the header ones still carrying their prefix.
                    return provider.Request(url, userCred, propHeaders, requestParamProperties);
                }
                catch(Exception e)
                {
                    logWriter.Warn("Request(" + StringUtils.scrubPassword(url) + ", ...)", e);
                    throw;
                }
            }
            

            public override string getRoot()
            {
                // Returns the root as an absolute URI string; establishConnection always passes a
                // non-null root from GetUrl.
                return root.AbsoluteUri;
            }
        }

        /// <summary>
        /// Each subclass implements the request itself; ConnectionHttp.Request calls it with the
        /// resolved URL, the credentials and the headers.
        /// </summary>
        public abstract ResponseHttp Request(string url, NetworkCredential credentials, IDictionary<string, string> headers, Dictionary<string, string> allProps);
    }
}
