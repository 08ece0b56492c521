using System;
using System.Collections;
using System.Data.Common;
using System.Xml;


using log4net;

using Ixberia.WSSLists;
using net.obteren.utils.ado;
using Ixberia.net.obteren.utils;


namespace net.obteren.utils.ado.SPList
{
    public class WrSPListServer : IWrServer, IComparable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WrSPListServer));
        private readonly DbProviderFactory provider;
        private readonly string name;
        protected readonly string odbcProvider;

        /// <summary>
        /// Create a Server object for SharePoint List queries.
        /// </summary>
        /// <param name="provider">The database provider (OleDb).</param>
        /// <param name="odbcProvider">ODBC provider if using the OleDb provider.</param>
        /// <param name="name">The name of the server.</param>
        public WrSPListServer(DbProviderFactory provider, string odbcProvider, string name)
        {
            this.provider = provider;
            this.odbcProvider = odbcProvider;
            this.name = name;
        }

        /// <summary>
        /// The server's name
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { return name; } }

        /// <summary>
        /// Every direct child of the GetListCollection result becomes a database named "title
        /// ,id"; readers of that spec take the text after the last comma as the list id.
        /// </summary>
        public IWrDatabase[] GetDatabases(WrCredentials credentials)
        {
            try
            {
                ArrayList list = new ArrayList();
                Ixberia.WSSLists.Lists service = new Ixberia.WSSLists.Lists();
                service.PreAuthenticate = true;
                service.Credentials = new System.Net.NetworkCredential(credentials.Username, credentials.Password, credentials.Domain);
                service.Url = name + "/_vti_bin/lists.asmx";
                XmlNode listNode = service.GetListCollection();

                foreach (XmlNode node in listNode.ChildNodes)
                {
                    // The ODBC provider is passed as an empty string here, unlike CreateDatabase.
                    list.Add(new WrSPListDatabase(provider, "", Name, node.Attributes["Title"].Value + "    ," + node.Attributes["ID"].Value ));
                }

                return (WrSPListDatabase[])list.ToArray(typeof(WrSPListDatabase));
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                string ret = e.Detail.OuterXml;
                throw new Exception(ret, e);
            }
            catch (Exception e)
            {
                if (log.IsWarnEnabled)
                {
                    log.Warn("Error occured retrieving SharePoint list (OleDb) databases.", e);
                }
                throw;
            }
        }

        public IWrDatabase[] GetDatabases(string connStr)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Create an empty database (this is for cloning).
        /// </summary>
        /// <param name="database">The database.</param>
        /// <returns></returns>
        public IWrDatabase CreateDatabase(string database, WrCredentials credentials)
        {
            return new WrSPListDatabase(provider, odbcProvider, Name, database);
        }

        /// <summary>
        /// Comparison based on the afterlast name of the server.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            WrSPListServer other = obj as WrSPListServer;
            if (other == null)
            {
                return 1;
            }
            return name.CompareTo(other.name);
        }
    }
}
