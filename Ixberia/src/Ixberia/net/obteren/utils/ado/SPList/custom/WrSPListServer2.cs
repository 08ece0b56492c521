/*
 * Presents a SharePoint site as a server whose databases are its lists, and supplies a syntax that
 * passes table and column names through unchanged. GetDatabases calls the Lists web service at the
 * site URL plus /_vti_bin/lists.asmx and wraps each list's title and ID in a WrSPListDatabase2.
 * The connection-string overload parses the string, replaces the stored site URL with its URL key,
 * builds credentials from USER, PASSWORD and DOMAIN, and then runs the same lookup.
 */
using System;
using net.obteren.utils.ado;
using System.Collections;
using System.Xml;
using System.Net;

using Ixberia.WSSLists;
using log4net;

namespace Ixberia.net.obteren.utils.ado.SPList.custom {
    /// <summary>
    /// SharePoint list syntax
    /// </summary>

    public class WrSPListSyntax2 : IWrSyntax {
        public string ConvertSelect(string select) {
            throw new NotSupportedException();
        }
        public string SafeTableName(string tableName) {
            return tableName;
        }
        public string SafeColumnName(string columnName) {
            return columnName;
        }
        /// <summary>
        /// The table name is dropped, so only the bare column name is returned.
        /// </summary>
        public string SafeTableColumnName(string tableName, string columnName) {
            return columnName;
        }
    }

    public class WrSPListServer2 : IWrServer, IComparable {
        private static readonly ILog log = LogManager.GetLogger(typeof(WrSPListServer2));

        public WrSPListServer2(string url) {

            spWebUrl = url;
        }

        string spWebUrl;

        public String Name { get { return spWebUrl; } }

        /// <summary>
        /// Makes no service call; the credentials are not used, and the list is looked up by the
        /// given name.
        /// </summary>
        public IWrDatabase CreateDatabase(string database, WrCredentials credentials) {
            return new WrSPListDatabase2(spWebUrl, database);
        }

        public IWrDatabase[] GetDatabases(WrCredentials credentials) {
            try {
                ArrayList alDbs = new ArrayList();

                Lists lists = new Lists();
                lists.PreAuthenticate = true;
                // Credentials must be non-null, since their user name, password and domain are
                // read here.
                lists.Credentials = new NetworkCredential(credentials.Username, credentials.Password, credentials.Domain);
                lists.Url = spWebUrl+"/_vti_bin/lists.asmx";
                XmlNode listCollection = lists.GetListCollection();
                foreach (XmlNode ndChild in listCollection.ChildNodes) {
                    // Each child node is expected to carry Title and ID attributes; if one is
                    // missing, a NullReferenceException is thrown, logged and rethrown.
                    string sListName = ndChild.Attributes["Title"].Value;
                    string sListId = ndChild.Attributes["ID"].Value;
                    alDbs.Add(new WrSPListDatabase2(spWebUrl,sListName, sListId));
                }

                // The array is built as WrSPListDatabase2[] and returned through array covariance
                // as IWrDatabase[].
                return (WrSPListDatabase2[])alDbs.ToArray(typeof(WrSPListDatabase2));
            } catch (System.Web.Services.Protocols.SoapException sox) {
                String errMsg = sox.Detail.OuterXml;
                throw new Exception(errMsg, sox);
            } catch (Exception e) {
                if (log.IsWarnEnabled) {
                    log.Warn("Error occured getting databases from SharePoint list data.", e);
                }
                throw;
            }
        }

        public IWrDatabase[] GetDatabases(string connStr) { 
            Hashtable keyPairs = SPListConnection.ParseConnectionString(connStr);

            // A missing URL key leaves the site URL null, and the new value also changes Name for
            // any later calls.
            spWebUrl = ((string)keyPairs["URL"])?.Trim();        
            WrCredentials credentials = CreateWrCredentials(keyPairs);

            return GetDatabases(credentials);
        }

        /// <summary>
        /// Example: USER and PASSWORD without DOMAIN give two-argument credentials, with a null
        /// password if PASSWORD is absent; without USER, default credentials are returned even if
        /// PASSWORD is present.
        /// </summary>
        internal static WrCredentials CreateWrCredentials(Hashtable keyPairs) {
            WrCredentials credentials = null;

            string username = null;
            string password = null;
            string domain = null;


            if (keyPairs.ContainsKey("USER")) {

                username = (string)keyPairs["USER"];
                password = (string)keyPairs["PASSWORD"];

                if (keyPairs.ContainsKey("DOMAIN")) {
                    domain = (string)keyPairs["DOMAIN"];
                }


            }

            if (username != null) {
                if (domain != null) {
                    credentials = new WrCredentials(domain, username, password);
                } else {
                    credentials = new WrCredentials(username, password);
                }

            } else {
                credentials = new WrCredentials();
            }
            return credentials;

        }

        /// <summary>
        /// Throws, so sorting or comparing these servers throws.
        /// </summary>
        public int CompareTo(object obj) {
            throw new NotSupportedException();
        }
    }

    public class WrSPListConnectionParams : WrConnectionParams {
        public WrSPListConnectionParams() { }
        public WrSPListConnectionParams(string server, string database, string username, string password)
            : base(server, database, username, password) {
        }
        public static void testmethod() { 
        
        }
    }

 
}
