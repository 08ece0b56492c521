using System;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Ixberia.net.obteren.utils.web;
using Trap = Ixberia.net.obteren.utils.Trap;

namespace Ixberia.net.obteren.utils.xml {
    public static class XmlFileOpen {
        /// <summary>
        /// Returns an XPathNavigator for the file pointed to by filename.
        /// </summary>
        /// <param name="filename">the file name.</param>
        /// <param name="xmlSettings">XmlReaderSettings on file to create.</param>
        /// <param name="connectMode">How we connect.</param>
        /// <param name="username">from user if connecting to remote server (or null)</param>
        /// <param name="password">from user if connecting to remote server (or null)</param>
        /// <returns>XPathNavigator on the filename given (including resolving expansions if specified).</returns>
        public static XPathNavigator XPathNavigatorCreate(string filename, XmlReaderSettings xmlSettings, FileUtils.CONNECT_MODE connectMode, string username, string password) {
            using (XmlReader reader = XmlReaderCreate(filename, xmlSettings, connectMode, username, password)) {
                XPathDocument xpathDoc = new XPathDocument(reader);
                return xpathDoc.CreateNavigator();
            }
        }

        /// <summary>
        /// Returns an XmlDocument for the file pointed to by filename.
        /// </summary>
        /// <param name="filename">the file name.</param>
        /// <param name="xmlSettings">XmlReaderSettings on file to create.</param>
        /// <param name="connectMode">How we connect.</param>
        /// <param name="username">from user if connecting to remote server (or null)</param>
        /// <param name="password">from user if connecting to remote server (or null)</param>
        /// <returns>XmlDocument on the filename given (including resolving expansions if specified).</returns>
        public static XmlDocument XmlDocumentOpen(string filename, XmlReaderSettings xmlSettings, FileUtils.CONNECT_MODE connectMode, string username, string password) {
            if (xmlSettings == null)
                xmlSettings = new XmlReaderSettings();
            using (XmlReader reader = XmlReaderCreate(filename, xmlSettings, connectMode, username, password)) {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(reader);
                return xmlDoc;
            }
        }

        /// <summary>
        /// Returns an XmlReader for the file pointed to by filename. NOTE: Returned XmlReader must be closed by caller when done.
        /// </summary>
        /// <param name="filename">the file name.</param>
        /// <param name="xmlSettings">XmlReaderSettings on file to create.</param>
        /// <param name="connectMode">How we connect.</param>
        /// <param name="username">from user if connecting to remote server (or null)</param>
        /// <param name="password">from user if connecting to remote server (or null)</param>
        /// <returns>XmlReader on the filename given (including resolving expansions if specified).
        /// Null if we could not find an open method that worked (e.g. what should have been a windows domain but was not).</returns>
        /// <seealso cref="https://stackoverflow.com/questions/8349357/null-vs-empty-password-for-impersonation-authentication-exception"/>
        /// <seealso cref="http://stackoverflow.com/questions/5455594/login-error-with-forms-authentication-over-a-cifs-shared-folder"/>
        /// <seealso cref="http://stackoverflow.com/questions/137057/net-ewebrequest-authentication-issue-probably-ntlm"/>
        public static XmlReader XmlReaderCreate(string filename, XmlReaderSettings xmlSettings, FileUtils.CONNECT_MODE connectMode, string username, string password) {
            WrCredentials wrCredentials = new WrCredentials(username, password);
            return XmlReaderCreate(filename, xmlSettings, connectMode, wrCredentials);
        }

        /// <summary>
        /// Returns an XmlReader for the file pointed to by filename. NOTE: Returned XmlReader must be closed by caller when done.
        /// </summary>
        /// <param name="filename">the file name.</param>
        /// <param name="xmlSettings">XmlReaderSettings on file to create.</param>
        /// <param name="credentials">Credentials to use to authenticate to server (if file is remote)</param>
        /// <param name="connectMode">How we connect.</param>
        /// <returns>XmlReader on the filename given (including resolving expansions if specified).
        /// Null if we could not find an open method that worked (e.g. what should have been a windows domain but was not).</returns>
        /// <seealso cref="https://stackoverflow.com/questions/8349357/null-vs-empty-password-for-impersonation-authentication-exception"/>
        /// <seealso cref="http://stackoverflow.com/questions/5455594/login-error-with-forms-authentication-over-a-cifs-shared-folder"/>
        /// <seealso cref="http://stackoverflow.com/questions/137057/net-ewebrequest-authentication-issue-probably-ntlm"/>
        public static XmlReader XmlReaderCreate(string filename, XmlReaderSettings xmlSettings, FileUtils.CONNECT_MODE connectMode, WrCredentials credentials) {
            string username = credentials.Username;
            string password = credentials.Password;

            string domain;
            string userName;
            bool hasDomain;

            if (connectMode == FileUtils.CONNECT_MODE.NEW) {
                XmlUrlResolver resolver = new XmlZipResolver();
                xmlSettings.XmlResolver = resolver;
                return XmlReader.Create(filename, xmlSettings);
            }

            if ((connectMode == FileUtils.CONNECT_MODE.REST) || (connectMode == FileUtils.CONNECT_MODE.SECURITY_TOKEN)) {
                WebRequest webRequest = WebRequest.Create(filename);
                HttpWebRequest httpWebRequest = webRequest as HttpWebRequest;
                webRequest.ContentType = "application/xml";
                if (httpWebRequest != null) {
                    httpWebRequest.Accept = "application/xml";
                    httpWebRequest.KeepAlive = true;
                }

                if ((connectMode == FileUtils.CONNECT_MODE.SECURITY_TOKEN)) {
                    // Set Authorization header
                    // Unlike HTTP BASIC authentication, the security token is just
                    // being sent in each request that requires authorization
                    webRequest.Headers.Add("Authorization", "Bearer " + credentials.SecurityToken);
                    webRequest.PreAuthenticate = true;

                    // We're going to read the response in this method and return a StringReader
                    string xmlText = null;
                    using (var reader = new StreamReader(webRequest.GetResponse().GetResponseStream())) {
                        xmlText = reader.ReadToEnd();
                    }
                    return XmlReader.Create(new StringReader(xmlText));
                }

                if (!string.IsNullOrEmpty(credentials.Username)) {

                    // Add normal network credentials for users that have proper credentials (no domain)
                    CredentialCache credentialCache = new CredentialCache();
                    // supply the username and password which was passed as a string
                    credentialCache.Add(new Uri(filename), "Basic",
                        new NetworkCredential(credentials.Username, credentials.Password));

                    // include the CredentialCache credentials with the webrequest
                    webRequest.Credentials = credentialCache;

                    // this is the credentials from user input
                    var credentialsString = string.Format("{0}:{1}", credentials.Username, credentials.Password);

                    // Encode these credentials in base64 so they can be used
                    // as a HTTP header value - standard procedure for basic auth
                    string encCredentials = Convert.ToBase64String(Encoding.ASCII.GetBytes(credentialsString));

                    webRequest.Headers.Add("Authorization", "Basic " + encCredentials);
                }

                using (Stream stream = webRequest.GetResponse().GetResponseStream()) {
                    if (stream == null)
                        throw new FileNotFoundException(filename);
                    // copy the response so the returned reader outlives the response stream
                    MemoryStream buffer = new MemoryStream();
                    stream.CopyTo(buffer);
                    buffer.Position = 0;
                    return XmlReader.Create(buffer, xmlSettings);
                }
            }

            if (connectMode == FileUtils.CONNECT_MODE.SHAREPOINT) {
                Trap.trap();
                byte[] data = FileUtils.ReadSharePointFile(filename, username, password);
                XmlUrlResolver resolver = new XmlZipResolver();
                xmlSettings.XmlResolver = resolver;
                return XmlReader.Create(new MemoryStream(data), xmlSettings);
            }

            domain = null;
            userName = null;
            hasDomain = false;
            if (username != null) {
                // get the domain and username (if it has a domain)
                int index = username.IndexOf('\\');
                if (index == -1)
                    index = username.IndexOf('/');
                if (index != -1) {
                    hasDomain = true;
                    domain = username.Substring(0, index);
                    userName = username.Substring(index + 1);
                } else {
                    hasDomain = false;
                    WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
                    if (currentUser == null)
                        domain = null;
                    else {
                        domain = currentUser.Name;
                        index = domain.IndexOf('\\');
                        if (index != -1)
                            domain = domain.Substring(0, index);
                    }
                    userName = username;
                }
            }

            if (connectMode == FileUtils.CONNECT_MODE.WINDOWS_AUTH) {
                // try to connect with the windows user as the credentials
                try {
                    // resolve the URL and add security info
                    CredentialCache credentialsCache = new CredentialCache();
                    XmlUrlResolver resolver = new XmlZipResolver();
                    Uri uri = new Uri(filename);

                    if ((username != null) && (password != null)) {
                        if (!hasDomain)
                            credentialsCache.Add(new Uri("http://" + uri.Host), "Negotiate", new NetworkCredential(userName, password));
                        else
                            credentialsCache.Add(new Uri("http://" + uri.Host), "Negotiate", new NetworkCredential(userName, password, domain));
                    } else
                        credentialsCache.Add(new Uri("http://" + uri.Host), "Negotiate", CredentialCache.DefaultNetworkCredentials);

                    resolver.Credentials = credentialsCache;
                    xmlSettings.XmlResolver = resolver;
                    return XmlReader.Create(filename, xmlSettings);
                } catch (Exception) {
                    // This could cause an invalid user error; likely it is the next connect method that will work
                    xmlSettings.XmlResolver = null;
                }
            }

            if (connectMode == FileUtils.CONNECT_MODE.HTTP_AUTH) {
                // try to connect using http basic authentication credentials (token user pass)
                try {
                    // resolve the URL and add security info
                    CredentialCache credentialsCache = new CredentialCache();
                    XmlUrlResolver resolver = new XmlZipResolver();
                    Uri uri = new Uri(filename);

                    if ((username != null) && (password != null))
                        resolver.Credentials = WebRequestFactory.DefaultRequestFactory.CreateRequestCredentials(uri, credentials);
                    else {
                        credentialsCache.Add(new Uri("http://" + uri.Host), "Basic", CredentialCache.DefaultNetworkCredentials);
                        resolver.Credentials = credentialsCache;
                    }
                    xmlSettings.XmlResolver = resolver;
                    return XmlReader.Create(filename, xmlSettings);
                } catch (Exception) {
                    // This could cause an invalid user error; likely it is the next connect method that will work
                    xmlSettings.XmlResolver = null;
                }
            }

            // try to connect as the user
            try {
                XmlUrlResolver resolver = new XmlZipResolver();
                resolver.Credentials = hasDomain ? new NetworkCredential(userName, password, domain) : new NetworkCredential(userName, password);
                xmlSettings.XmlResolver = resolver;
                return XmlReader.Create(filename, xmlSettings);
            } catch (Exception) {
                // This could cause an invalid user error; likely it is the next connect method that will work
                xmlSettings.XmlResolver = null;
            }

            // if they gave us a username, try opening the file impersonating that user
            if (domain != null) {
                try {
                    XmlReader xmlReader = NativeMethods.OpenAsUser(filename, xmlSettings, domain, userName, password);
                    if (xmlReader != null)
                        return xmlReader;

                    if (hasDomain)
                        throw new IOException("Could not open: " + filename + " as user: " + domain + @"\" + userName);
                } catch (Exception) {
                    if (hasDomain)
                        throw;

                    // is not a valid user, that's OK as we will try some other methods next
                }
            }

            // last hope - if it's not windows don't have credentials, just open the file.
            return NativeMethods.OpenAsUser(filename, xmlSettings, ".", userName, password);
        }
    }
}
