using ikvm.runtime;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using net.obteren.env;
using net.obteren.util.AccessProviders;
using net.obteren.util;
using net.obteren.xmlreport;

namespace net.obteren.util.AccessProviders
{

    /// <summary>Class to be extended for access providers.</summary>
    /// <remarks>Class to be extended for access providers.</remarks>
    public abstract class BaseAccessProvider : System.IComparable
    {
        /// <summary>Access provider. (String)</summary>
        public const System.String CONNECTION_ACCESS_PROVIDER = "AccessProvider";

        /// <summary>Url. (String)</summary>
        public const System.String CONNECTION_URL = "Url";

        /// <summary>Domani to give access to (for NTLM). (String)</summary>
        public const System.String CONNECTION_DOMAIN = "Domain";

        /// <summary>User name to give access to. (String)</summary>
        public const System.String CONNECTION_USERNAME = "Username";

        /// <summary>Password to give access to. (String)</summary>
        public const System.String CONNECTION_PASSWORD = "Password";

        /// <summary>Externally supplied named parameter to provide header metadata with request access.</summary>
        /// <remarks>Externally supplied named parameter to provide header metadata with request access.</remarks>
        public const System.String CONNECTION_HEADER_KEY = "HKey";

        /// <summary>Externally supplied named parameter to provide header metadata with request access.</summary>
        /// <remarks>Externally supplied named parameter to provide header metadata with request access.</remarks>
        public const System.String CONNECTION_HEADER_VALUE = "Password";

        /// <summary>.NET WindowsIdentity, if specified then use this instead of username/password (not used in Java version).</summary>
        /// <remarks>.NET WindowsIdentity, if specified then use this instead of username/password (not used in Java version).</remarks>
        public const System.String CONNECTION_WINDOWS_IDENTITY = "WindowsIdentity";

        /// <summary>Service url. (String)</summary>
        public const System.String CONNECTION_SERVICEURL = "ServiceUrl";

        /// <summary>Client id. (String)</summary>
        public const System.String CONNECTION_CLIENTID = "ClientID";

        /// <summary>Response redirect url. (String)</summary>
        public const System.String CONNECTION_REDIRECTURI = "RedirectUrl";

        /// <summary>Authority url. (String)</summary>
        public const System.String CONNECTION_AUTHORITYURI = "AuthorityUrl";

        /// <summary>Token (returned from a call). (String)</summary>
        public const System.String CONNECTION_TOKEN = "Token";

        /// <summary>Trust all SSL/TLS certificates (".NET only"). (Boolean)</summary>
        public const System.String CONNECTION_TRUST_ALL = "TrustAllCert";

        /// <summary>Where to get resource and how to load. (String)</summary>
        /// <remarks>Where to get resource and how to load. (String)</remarks>
        public const System.String CONNECTION_RESOURCE = "Resource";

        /// <summary>Assembly filename when embedded resource gets from assembly. (String)</summary>
        /// <remarks>Assembly filename when embedded resource gets from assembly. (String)</remarks>
        public const System.String CONNECTION_RESOURCE_ASSEMBLY = "AssemblyFilename";

        /// <summary>REST or WEB. (String)</summary>
        public const System.String CONNECTION_PROTOCOL = "CommunicationProtocol";

        /// <summary>Encoding (default is UTF-8). (String)</summary>
        public const System.String CONNECTION_ENCODING = "Encoding";

        /// <summary>Preserve whitespace in SOAP messages. (Boolean)</summary>
        /// <remarks>Preserve whitespace in SOAP messages. (Boolean)</remarks>
        public const System.String CONNECTION_PRESERVE_WHITESPACE = "PreserveWhitespace";

        /// <summary>Web service version. (String:1.1/1.2)</summary>
        /// <remarks>Web service version. (String:1.1/1.2)</remarks>
        public const System.String CONNECTION_VERSION = "Version";

        /// <summary>Web service REST, override the http.method (default GET) param (String:GET/POST/HEAD).</summary>
        /// <remarks>Web service REST, override the http.method (default GET) param (String:GET/POST/HEAD).</remarks>
        public const System.String CONNECTION_HTTP_METHOD = "HttpMethod";

        /// <summary>create the named parameter value that contains 'http.' are forwarded to WebRequest.</summary>
        /// <remarks>create the named parameter value that contains 'http.' are forwarded to WebRequest.</remarks>
        public const System.String HTTP_MARKER = "http.";

        /// <summary>All http.header. URL named parameters are transmitted to server with the HTTP request.</summary>
        /// <remarks>All http.header. URL named parameters are transmitted to server with the HTTP request.</remarks>
        public const System.String HTTP_HEADER_MARKER = "http.header.";

        /// <summary>Anonymous (no security/authentication/permissions required).</summary>
        /// <remarks>Anonymous (no security/authentication/permissions required).</remarks>
        public const System.String ACCESS_PROVIDER_ANONYMOUS = "Anonymous";

        /// <summary>OneDrive (auth via OAuth2 using OneDrive).</summary>
        /// <remarks>OneDrive (auth via OAuth2 using OneDrive).</remarks>
        public const System.String ACCESS_PROVIDER_ONEDRIVE = "OneDrive";

        /// <summary>HTTP Basic (auth).</summary>
        /// <remarks>HTTP Basic (auth).</remarks>
        public const System.String ACCESS_PROVIDER_BASIC = "Basic";

        /// <summary>HTTP Digest (auth).</summary>
        /// <remarks>HTTP Digest (auth).</remarks>
        public const System.String ACCESS_PROVIDER_DIGEST = "Digest";

        /// <summary>HTTP Anonymous, Basic, Digest and Negotiate (auth) using .NET CredentialCache.</summary>
        /// <remarks>HTTP Anonymous, Basic, Digest and Negotiate (auth) using .NET CredentialCache.</remarks>
        public const System.String ACCESS_PROVIDER_ALL_HTTP = "AllHttp";

        /// <summary>NTLM Negotiate/Ntlm/Kerberos (auth).</summary>
        /// <remarks>NTLM Negotiate/Ntlm/Kerberos (auth).</remarks>
        public const System.String ACCESS_PROVIDER_NEGOTIATE = "Negotiate";

        /// <summary>Embedded Resource (auth not required, always trusted).</summary>
        /// <remarks>Embedded Resource (auth not required, always trusted).</remarks>
        public const System.String ACCESS_PROVIDER_EMBEDDED_RESOURCE = "EmbeddedResource";

        /// <summary>Claims based (page/auth via http + NTLM). For use with NTLM-secured SharePoint 2007 sites.</summary>
        /// <remarks>Claims based (page/auth via http + NTLM). For use with NTLM-secured SharePoint 2007 sites.</remarks>
        public const System.String ACCESS_PROVIDER_CLAIMS_BASED = "ClaimsBased";

        /// <summary>Sharepoint which uses Forms Based authentication (page + extend system is active).</summary>
        /// <remarks>Sharepoint which uses Forms Based authentication (page + extend system is active).</remarks>
        public const System.String ACCESS_PROVIDER_SHAREPOINT_FBA = "SharePointFBA";

        /// <summary>Remote file system (auth via OAuth2 using Dropbox).</summary>
        /// <remarks>Remote file system (auth via OAuth2 using Dropbox).</remarks>
        public const System.String ACCESS_PROVIDER_FILE_SYSTEM = "FileSystem";

        /// <summary>OneDrive (auth via OAuth2 using OneDrive).</summary>
        /// <remarks>OneDrive (auth via OAuth2 using OneDrive).</remarks>
        public const System.String ACCESS_PROVIDER_ONE_DRIVE = "OneDrive";

        /// <summary>GDrive (auth via OAuth2 using GDrive).</summary>
        /// <remarks>GDrive (auth via OAuth2 using GDrive).</remarks>
        public const System.String ACCESS_PROVIDER_GDRIVE = "GDrive";

        /// <summary>Dropbox (auth via OAuth2 using Dropbox).</summary>
        /// <remarks>Dropbox (auth via OAuth2 using Dropbox).</remarks>
        public const System.String ACCESS_PROVIDER_DROPBOX = "DropBox";

        /// <summary>OAuth2 remote file auth using other services.</summary>
        /// <remarks>OAuth2 remote file auth using other services.</remarks>
        public const System.String ACCESS_PROVIDER_OAUTH2 = "OAuth2";

        /// <summary>WsTrust remote file auth using other services.</summary>
        /// <remarks>WsTrust remote file auth using other services.</remarks>
        public const System.String ACCESS_PROVIDER_WSTRUST = "WsTrust";

        /// <summary>RequestHeader services.</summary>
        /// <remarks>RequestHeader services.</remarks>
        public const System.String ACCESS_PROVIDER_REQUEST_HEADER = "RequestHeader";

        /// <summary>Place to look for resource (app-class = .Net Rendering Core dll).</summary>
        /// <remarks>Place to look for resource (app-class = .Net Rendering Core dll).</remarks>
        public const System.String RESOURCE_APP_CLASS = "app-class";

        /// <summary>Place to look for resource (system-class = Java Rendering Core jar).</summary>
        /// <remarks>Place to look for resource (system-class = Java Rendering Core jar).</remarks>
        public const System.String RESOURCE_SYSTEM_CLASS = "system-class";

        /// <summary>Place to look for resource (thread = Thread.CurrentThread.ContextClassLoader.</summary>
        /// <remarks>Place to look for resource (thread = Thread.CurrentThread.ContextClassLoader.</remarks>
        public const System.String RESOURCE_THREAD = "thread";

        /// <summary>Place to look for resource (assembly = from this assembly first).</summary>
        /// <remarks>Place to look for resource (assembly = from this assembly first).</remarks>
        public const System.String RESOURCE_ASSEMBLY = "assembly";

        /// <summary>REST communication.</summary>
        /// <remarks>REST communication.</remarks>
        public const System.String PROTOCOL_REST = "rest";

        /// <summary>Web communication.</summary>
        /// <remarks>Web communication.</remarks>
        public const System.String PROTOCOL_WEB = "web";

        /// <summary>HTTP Get.</summary>
        /// <remarks>HTTP Get.</remarks>
        public const System.String HTTP_METHOD_GET = "GET";

        /// <summary>HTTP Post.</summary>
        /// <remarks>HTTP Post.</remarks>
        public const System.String HTTP_METHOD_POST = "POST";

        /// <summary>Default text encoding (aka UTF-8).</summary>
        /// <remarks>Default text encoding (aka UTF-8).</remarks>
        public const System.String ENCODING_UTF8 = "utf-8";

        /// <summary>Default name of the directory where files get cached.</summary>
        /// <remarks>Default name of the directory where files get cached.</remarks>
        public const System.String CACHE_DIRECTORY = "App_Data\\cache";

        /// <summary>
        /// Empty static hook: calling it runs the static initializer (the HTTP provider calls it).
        /// </summary>
        public static void __clinit()
        {
        }

        private static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(BaseAccessProvider).TypeHandle));

        /// <summary>Get name of class.</summary>
        /// <remarks>Get name of class.</remarks>
        /// <returns>Name.</returns>
        public abstract System.String getName();

        /// <summary>Get properties from connection string.</summary>
        /// <remarks>Get properties from connection string.</remarks>
        /// <param name="str">String to parse.</param>
        /// <returns>Properties.</returns>
        public abstract java.util.Map getConnectionStringProperties(System.String str);

        /// <summary>Create connection string from properties.</summary>
        /// <remarks>Create connection string from properties.</remarks>
        /// <param name="m">Properties.</param>
        /// <returns>String.</returns>
        public abstract System.String createConnectionString(java.util.Map m);

        /// <summary>Sets up the connection.</summary>
        /// <remarks>Sets up the connection.</remarks>
        /// <param name="urlStr">Host/database to connect to.</param>
        /// <param name="cs">Connection string.</param>
        /// <returns>Connection.</returns>
        /// <exception cref="System.IO.IOException">If unable to connect.</exception>
        public abstract BaseAccessProvider.Connection establishConnection(System.String urlStr, System.String cs);

        /// <summary>Get description.</summary>
        /// <remarks>Get description.</remarks>
        /// <returns>Description.</returns>
        public abstract System.String getDescription();

        /// <summary>Reads the specified URL and returns a stream - this API can be used for imports or opening a database or report.</summary>
        /// <remarks>Reads the specified URL and returns a stream - this API can be used for imports or opening a database or report.</remarks>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="baseDirectory">Base directority, if a relative path references are relative.<br/>this is empty or null if we cannot determine a base directory (eg URL or string based<br/>template).</param>
        /// <returns>Response stream.</returns>
        /// <exception cref="System.IO.IOException">If unable to connect.</exception>
        public virtual BaseAccessProvider.Response readImport(System.String connectionString, System.String baseDirectory)
        {
            if (log.isDebugEnabled())
            {
                log.debug("readImport(" + net.obteren.util.StringUtils.scrubPassword(connectionString) + ", " + baseDirectory + ")");
            }
            BaseAccessProvider.Connection connection = establishConnection(connectionString, baseDirectory);
            System.String urlStr = net.obteren.util.StringUtils.getConnectionStringProperty(connectionString, BaseAccessProvider.CONNECTION_URL);
            return connection.request(urlStr, connectionString);
        }

        /// <summary>Reads the specified URL and returns a stream - this API can be used for imports or opening a database or report.</summary>
        /// <remarks>Reads the specified URL and returns a stream - this API can be used for imports or opening a database or report.</remarks>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="baseDirectory">Base directority, if a relative path references are relative.<br/>this is empty or null if we cannot determine a base directory (eg URL or string based<br/>template).</param>
        /// <param name="numSemiColonsInUrl">0 for all until we find a semi-colon, number of semi-colons in the url.</param>
        /// <returns>Response stream.</returns>
        /// <exception cref="System.IO.IOException">If unable to connect.</exception>
        public virtual BaseAccessProvider.Response readImport(System.String connectionString, System.String baseDirectory, int numSemiColonsInUrl)
        {
            if (log.isDebugEnabled())
            {
                log.debug("readImport(" + net.obteren.util.StringUtils.scrubPassword(connectionString) + ", " + baseDirectory + ")");
            }
            BaseAccessProvider.Connection connection = establishConnection(connectionString, baseDirectory);
            System.String urlStr = net.obteren.util.StringUtils.getConnectionStringProperty(connectionString, BaseAccessProvider.CONNECTION_URL, numSemiColonsInUrl);
            return connection.request(urlStr, connectionString);
        }

        /// <summary>Compares this access provider with another so we can sort them in a SortedSet.</summary>
        /// <remarks>Compares this access provider with another so we can sort them in a SortedSet.</remarks>
        /// <param name="o">The access provider to compare to this one.</param>
        /// <returns>a negative integer, zero, or a positive integer as the specified String is greater<br/>than, equal to, or less than this String, ignoring case considerations.</returns>
        /// <seealso cref="System.Collections.Generic.SortedSet{T}">System.Collections.Generic.SortedSet</seealso>
        public virtual int compareTo(object o)
        {
            return string.Compare(getName(), ((BaseAccessProvider)o).getName(), System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Standalone test of class.</summary>
        /// <remarks>Standalone test of class.</remarks>
        /// <param name="args">Command stream.<br/>[0] = Connection string.</param>
        /// <exception cref="System.Exception">If unable to connect.</exception>
        public static void main(System.String[] args)
        {

            if (args.Length != 1)
            {
                Console.Out.WriteLine("usage: BaseAccessProvider connection_string");
                return;
            }
            Console.Out.WriteLine("connection string:");
            Console.Out.WriteLine(args[0]);
            net.obteren.util.AccessProviders.BaseAccessProvider prov = net.obteren.env.AccessProviderFactory.getAccessProvider(args[0]);
            net.obteren.util.AccessProviders.BaseAccessProvider.Response response = prov.readImport(args[0], null);
            System.String str = System.Text.Encoding.Default.GetString(org.apache.commons.io.IOUtils.toByteArray(response.getStream()));
            response.close();
            Console.Out.WriteLine();
            Console.Out.WriteLine("url content:");
            Console.Out.WriteLine(str);
        }

        int IComparable.CompareTo(object a)
        {
            return compareTo(a);
        }

        public abstract class Connection
        {
            /// <summary>Requests an input.</summary>
            /// <remarks>Requests an input.</remarks>
            /// <param name="urlStr">Url to request.</param>
            /// <param name="cs">Connection string.</param>
            /// <returns>Response.</returns>
            /// <exception cref="System.IO.IOException">If unable request.</exception>
            public abstract net.obteren.util.AccessProviders.BaseAccessProvider.Response request(System.String urlStr, System.String cs);

            /// <summary>Get root resource (NOT applicable to all provider types).</summary>
            /// <remarks>Get root resource (NOT applicable to all provider types). Eg, if connecting to a zip file, root is the relative name of that zip file.</remarks>
            /// <returns>Root Resource.</returns>
            public abstract System.String getRoot();

            public Connection()
            {
            }

            /// <summary>Close the connection.</summary>
            /// <remarks>Close the connection.</remarks>
            /// <exception cref="System.IO.IOException">If error closing streams but relase any resources.</exception>
            public virtual void close()
            {
            }
        }

        /// <summary>Access provider response stream.</summary>
        /// <remarks>
        /// Access provider response stream. Can be closed to shut down connection (but does not
        /// currently need to).
        /// </remarks>
        public class Response : net.obteren.xmlreport.LoadStream
        {
            public Response(java.io.InputStream stream, System.String filename) : base(stream, filename)
            {
            }
        }
    }

}
