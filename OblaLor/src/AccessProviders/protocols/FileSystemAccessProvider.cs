using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WindwardPlatform.net.windward.io;
using log4net;
using System.IO;
using ikvm.extensions;
using Ixberia.net.obteren.utils;
using net.obteren.util.AccessProviders;
using net.obteren.util;
using StringUtils = net.obteren.util.StringUtils;
using FileUtils = Ixberia.net.obteren.utils.FileUtils;

/*
 * FileSystemAccessProvider
 * 
 * A library for accessing local file systems.
 */
namespace OblaLor.net.obteren.AccessProviders.protocols
{
    public class FileSystemAccessProvider : BaseFullAccessProvider
    {
        private static readonly ILog logWriter = LogManager.GetLogger(typeof(FileSystemAccessProvider));

        /// <summary>
        /// Returns the name of the AccessProvider.
        /// </summary>
        public override String Name {get { return "FileSystem"; } }

        /// <summary>
        /// Returns the description of the AccessProvider.
        /// </summary>
        public override String Description { get { return "Accesses resources using the file system."; } }

        /// <summary>
        /// For each property used in the connection string, this is the metadata.
        /// </summary>
        public override List<PropertyInfo> Properties
        {
            get
            {
                return new List<PropertyInfo>()
                {
                    new PropertyInfo("WindowsIdentity", "Use the user's Windows identity.", propWindowsIdentity, null, typeof(bool), false),
                    new PropertyInfo("Domain", "The user's domain.", propDomain, null, typeof(string), false),
                    new PropertyInfo("Username", "The user's username.", propUsername, null, typeof(string), false),
                    new PropertyInfo("Password", "The user's password.", propPassword, null, typeof(string), true),
                };
            }
        }

        /// <summary>
        /// For each property used in the connection string, return the state and threshhold level:
        /// 
        /// If removing the property means it will use something else, mark it enabled but not required.
        /// If property will be disabled given the state of other props, mark it not enabled and not required.
        /// All others do not change from the default (enabled, required). (Note that all properties are
        /// required to parse and send back a connection string.)
        /// </summary>
        /// <param name="propStatus">The properties in the connection string with the current values.</param>
        /// <returns>The list with appropriate properties enabled and required.</returns>
        public override IList<PropInfoStatus> GetPropStatus(List<PropInfoStatus> propStatus)
        {
            foreach (var info in propStatus)
            {
                info.IsEnabled = true;
                info.IsRequired = false;
            }

            var item = propStatus.FirstOrDefault(ps => ps.Key == propWindowsIdentity);
            if (item == null)
                return propStatus;
            if (item.Value.toLowerCase() == "true")
            {
                item = propStatus.FirstOrDefault(ps => ps.Key == propDomain);
                if (item != null)
                    item.IsEnabled = false;
                item = propStatus.FirstOrDefault(ps => ps.Key == propUsername);
                if (item != null)
                    item.IsEnabled = false;
                item = propStatus.FirstOrDefault(ps => ps.Key == propPassword);
                if (item != null)
                    item.IsEnabled = false;
            }

            return propStatus;
        }

        public override Connection establishConnection(string connectionString, String baseDirectory)
        {
            if (logWriter.IsDebugEnabled)
                logWriter.Debug("establishConnection(" + Ixberia.net.obteren.utils.StringUtils.ScrubPassword(connectionString) + ", " + baseDirectory + ")");
            return new FileSystemConnection(connectionString, baseDirectory);
        }

        public override Dictionary<string, string> GetConnectionStringProperties(string connectionString)
        {
            var connProperties = new Dictionary<string, string>();
            connProperties.Add("AccessProvider", "FileSystem");

            var url = StringUtils.getConnectionStringProperty(connectionString, propUrl);
            if (!string.IsNullOrEmpty(url))
                connProperties.Add(propUrl, url);
            url = StringUtils.getConnectionStringProperty(connectionString, propDomain);
            if (!string.IsNullOrEmpty(url))
                connProperties.Add(propDomain, url);
            url = StringUtils.getConnectionStringProperty(connectionString, propUsername);
            if (!string.IsNullOrEmpty(url))
                connProperties.Add(propUsername, url);
            url = StringUtils.getConnectionStringProperty(connectionString, propPassword);
            if (!string.IsNullOrEmpty(url))
                connProperties.Add(propPassword, url);

            return connProperties;
        }

        public override string CreateConnectionString(Dictionary<string, string> properties)
        {
            var resultb = new StringBuilder("AccessProvider=FileSystem;");
            if(properties.ContainsKey(propUrl))
                resultb.Append(propUrl + "=" + properties[propUrl] + ";");
            if (properties.ContainsKey(propDomain))
                resultb.Append(propDomain + "=" + properties[propDomain] + ";");
            if (properties.ContainsKey(propUsername))
                resultb.Append(propUsername + "=" + properties[propUsername] + ";");
            if (properties.ContainsKey(propPassword))
                resultb.Append(propPassword + "=" + properties[propPassword] + ";");
            return resultb.ToString();
        }

        //--------------------------------------------------------------------------------------

        private class FileSystemConnection : ConnectionFull
        {
            private string connectionString;
            private readonly string baseDirectory;

            public FileSystemConnection(string connectionString, string baseDirectory)
                : base()
            {
                this.connectionString = connectionString;
                this.baseDirectory = baseDirectory;
            }

            public override ResponseFull Request(string url, string requestParams)
            {
                try
                {
                    if (logWriter.IsDebugEnabled)
                        logWriter.Debug("request(" + Ixberia.net.obteren.utils.StringUtils.ScrubPassword(url) + ", " + Ixberia.net.obteren.utils.StringUtils.ScrubPassword(requestParams) + ")");
                    string unescapedUrl = Uri.UnescapeDataString(url);

                    // Request the unescaped url first
                    return requestUrl(unescapedUrl, requestParams);
                }
                catch(Exception)
                {
                    try
                    {
                        // If the unescaped url doesn't work, request the url passed in just in case the unescaping broke it.
                        return requestUrl(url, requestParams);
                    }
                    catch (Exception e)
                    {
                        logWriter.Warn("Request(" + StringUtils.scrubPassword(url) + ", ...)", e);
                        throw;
                    }
                }
            }
            
            /// <summary>
            /// Does the actual work of requesting a url. This was split off to be able to try multiple urls as part of a call.
            /// </summary>
            /// <param name="url"></param>
            /// <param name="requestParams"></param>
            /// <returns></returns>
            private ResponseFull requestUrl(string url, string requestParams)
            {
                //get domain/username/password (the user sent this in the connection string since this uses windows login to retrieve files).
                string domain = global::net.obteren.util.StringUtils.getConnectionStringProperty(connectionString, propDomain);
                string userName = global::net.obteren.util.StringUtils.getConnectionStringProperty(connectionString, propUsername);
                string userPwd = global::net.obteren.util.StringUtils.getConnectionStringProperty(connectionString, propPassword);
                

                //we combine them because the url could be more complete than nothing but if we have one, that takes precidence.
                if (!String.IsNullOrEmpty(baseDirectory) && !Path.IsPathRooted(url))
                    url = FileUtils.CombineFullPath(baseDirectory, url);
                url = FileUtils.FullPath(url);

                if (!String.IsNullOrEmpty(userName))
                    return new ResponseFull(PlatformFileUtils.GetFileStream(url, domain, userName, userPwd), url);

                // Use the appropriate flags for files that may be read while being written to (ie Latex reports)
                if(url.ToLower().Contains("https"))
                {
                    using (var response = System.Net.WebRequest.Create(url).GetResponse())
                    {
                        using (System.IO.Stream s = response.GetResponseStream())
                        {
                            System.IO.Stream ms = new System.IO.MemoryStream();
                            s.CopyTo(ms);
                            ms.Position = 0;
                            return new ResponseFull(ms, url);
                        }
                    }
                }
                else
                {
                    System.IO.Stream stream = new FileStream(url, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    return new ResponseFull(stream, url);
                }
            }

            public override string getRoot()
            {
                return baseDirectory;
            }
        }
    }
}
