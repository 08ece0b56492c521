using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Xml;

using log4net;

using net.obteren.utils.ado;

using Ixberia.WSSLists;


namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
    /// <summary>
    /// The SharePoint lists database.
    /// </summary>
    public class WrSPListDatabase2 : IWrDatabase
    {
        private string spWebUrl;
        private string listTitle;
        private string listId;

        private WrTable[] tables;

        /// <summary>
        /// Create an SPList-ADO.NET database.
        /// </summary>
        /// <param name="spWebUrl">The SharePoint Web URL.</param>
        /// <param name="listSpec">List name and Id, comma separated.</param>
        public WrSPListDatabase2(string spWebUrl, string listSpec)
        {
            this.spWebUrl = spWebUrl;
            listTitle = string.Empty;
            listId = string.Empty;
            if (!String.IsNullOrEmpty(listSpec))
            {
                int index = listSpec.LastIndexOf(',');
                if (index >= 0)
                {
                    listTitle = listSpec.Substring(0, index);
                }
                listId = listSpec.Substring(index + 1);
            }
        }

        /// <summary>
        /// Create an SPList-ADO.NET database.
        /// </summary>
        /// <param name="spWebUrl">The SharePoint Web URL.</param>
        /// <param name="listTitle">List name.</param>
        /// <param name="listId">List Id.</param>
        public WrSPListDatabase2(string spWebUrl, string listTitle, string listId)
        {
            this.spWebUrl = spWebUrl;
            this.listTitle = listTitle;
            this.listId = listId;
        }

        /// <summary>
        /// The name of the database. For most SQL databases, this is also the catalog.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { return listTitle + ',' + listId; } }

        /// <summary>
        /// The default owner of the database (schema or user or owner or workbook); used to differentiate
        /// between tables in 2 different schemas with the same name. The vendor is tasked with creating this, except when
        /// the database is from the cache this will return null.
        /// </summary>
        /// <value></value>
        public string DefaultSchema { get { return null; } }

        /// <summary>
        /// The tables for this database. The array is alphabetical within the type. This information
        /// is cleared when the Conn objecut is re-initialized (including null).
        /// </summary>
        /// <value></value>
        public WrTable[] Tables { get { return tables; } }

        /// <summary>
        /// The views for this database. The array is alphabetical within the type. This information
        /// is cleared when the Conn objecut is re-initialized (including null).
        /// </summary>
        /// <value></value>
        public WrView[] Views { get { return null; } }

        /// <summary>
        /// The stored Procedures for this database. The array is alphabetical within the type. This information
        /// is cleared when the Conn objecut is re-initialized (including null).
        /// </summary>
        /// <value></value>
        public WrStoredProcedure[] StoredProcedures { get { return null; } }
    

        #region Metadata Routines

        /// <summary>
        /// Loads information about the database. This should be called when the user "drops down" an arrow
        /// to select from the list of tables, views or stored procedures. For performance reasons this should
        /// only look up the requested information.
        /// </summary>
        /// <param name="credentials">The login string (user id and password).</param>
        /// <param name="owner">The object owner if specified or null to include all owners.</param>
        /// <param name="status">Specify any information already loaded for this database, and check the field
        /// after this call for returned database metadata in the passed object so you can call this method
        /// just to ensure certain information is loaded (only unloaded information is retrieved).</param>
        public void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // Replaces tables with a fresh list from the site, then swaps each entry for a copy
            // carrying its columns; one GetList call is made per list.
            Trap.trap();
            // Get all the tables.
            tables = GetTables(credentials, owner);

            for (int i = 0; i < tables.Length; i++)
            {
                WrColumn[] cols = GetColumns(tables[i], credentials, owner);
                // The cast holds because GetTables only creates WrSPListTable entries.
                tables[i] = new WrSPListTable(tables[i].Name, tables[i].Description, ((WrSPListTable)tables[i]).ListID,
                    tables[i].IsSystem, cols);
            }
        }

        /// <summary>
        /// Loads information about the database. This should be called when the user "drops down" an arrow
        /// to select from the list of tables, views or stored procedures. For performance reasons this should
        /// only look up the requested information.
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="owner">The object owner if specified or null to include all owners.</param>
        /// <param name="status">Specify any information already loaded for this database, and check the field
        /// after this call for returned database metadata in the passed object so you can call this method
        /// just to ensure certain information is loaded (only unloaded information is retrieved).</param>
        public void LoadMetadata(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            Trap.trap();
            // Get all the tables.
            tables = GetTables(connStr, owner);

            for (int i = 0; i < tables.Length; i++)
            {
                WrColumn[] cols = GetColumns(tables[i], connStr, owner);
                tables[i] = new WrSPListTable(tables[i].Name, tables[i].Description, ((WrSPListTable)tables[i]).ListID,
                    tables[i].IsSystem, cols);
            }
        }

        /// <summary>
        /// Lists every list on the site as a table named by its Title and keyed by its ID. A list
        /// missing Title, ID or Description throws NullReferenceException and aborts the whole
        /// load.
        /// </summary>
        private WrTable[] GetTables(WrCredentials credentials, WrVendor.ELEM_OWNER owner)
        {
            WrTable[] ret;

            try
            {
                Ixberia.WSSLists.Lists service = CreateListsService(credentials);
                XmlNode listNode = service.GetListCollection();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(listNode.OuterXml);
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                nsmgr.AddNamespace("df", "http://schemas.microsoft.com/sharepoint/soap/");

                ArrayList list = new ArrayList();
                foreach (XmlNode node in xmlDoc.SelectNodes("/df:Lists/df:List", nsmgr))
                {
                    WrTable table = null;
                    string title = node.Attributes["Title"].Value;
                    string id = node.Attributes["ID"].Value;
                    string des = node.Attributes["Description"].Value;
                    table = new WrSPListTable(title, des, id, false, null);
                    list.Add(table);
                }

                ret = (WrTable[])list.ToArray(typeof(WrTable));
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                // SoapException detail XML becomes the message so the server's fault text reaches
                // the user; the original is kept as the inner exception.
                throw new Exception(e.Detail.OuterXml, e);
            }
            catch (Exception e)
            {
                if (log.IsWarnEnabled)
                {
                    log.Warn("Error occured getting tables from SharePoint lists data.", e);
                }
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Side effect: spWebUrl is replaced by the URL in the connection string before the service
        /// is called.
        /// </summary>
        private WrTable[] GetTables(string connStr, WrVendor.ELEM_OWNER owner)
        {
            Hashtable hash = SPListConnection.ParseConnectionString(connStr);
            spWebUrl = ((string)hash[SPListConnection.URL])?.Trim();
            WrCredentials credentials = WrSPListServer2.CreateWrCredentials(hash);
            return GetTables(credentials, owner);
        }

        private WrColumn[] GetColumns(WrBaseTable table, WrCredentials credentials, WrVendor.ELEM_OWNER owner)
        {
            WrColumn[] ret;

            try
            {
                WrSPListTable spListTable = (WrSPListTable)table;
                string listGuid = spListTable.ListID;

                Ixberia.WSSLists.Lists service = CreateListsService(credentials);
                XmlNode listNode = service.GetList(listGuid);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(listNode.OuterXml);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                nsmgr.AddNamespace("df", "http://schemas.microsoft.com/sharepoint/soap/");

                ArrayList list = new ArrayList();
                // Fields without a Name attribute are skipped. Each column is typed as string
                // whatever its SharePoint type.
                foreach (XmlNode node in xmlDoc.SelectNodes("/df:List/df:Fields/df:Field", nsmgr))
                {
                    XmlAttribute displayNameAttr = node.Attributes["DisplayName"];
                    XmlAttribute nameAttr = node.Attributes["Name"];
                    if (nameAttr != null)
                    {
                        string name = nameAttr.Value;
                        // With a display name the column reads "Title (Title)"-style: display name
                        // then internal name in parentheses; without one it is just the internal
                        // name.
                        string dispName = (displayNameAttr == null) ? name : string.Format("{0} ({1})", displayNameAttr.Value, name);
                        WrColumn col = new WrSPListColumn(dispName, name, DbType.String);
                        list.Add(col);
                    }
                }

                ret = (WrColumn[])list.ToArray(typeof(WrColumn));
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                throw new Exception(e.Detail.OuterXml, e);
            }
            catch (Exception e)
            {
                if (log.IsWarnEnabled)
                {
                    log.Warn("Error occured getting columns from SharePoint list data.", e);
                }
                throw;
            }
            return ret;
        }

        private WrColumn[] GetColumns(WrBaseTable table, string connStr, WrVendor.ELEM_OWNER owner)
        {
            Hashtable hash = SPListConnection.ParseConnectionString(connStr);
            spWebUrl = ((string)hash[SPListConnection.URL])?.Trim();
            WrCredentials credentials = WrSPListServer2.CreateWrCredentials(hash);
            return GetColumns(table, credentials, owner);
        }

        private Ixberia.WSSLists.Lists CreateListsService(WrCredentials credentials)
        {
            Ixberia.WSSLists.Lists service = new Ixberia.WSSLists.Lists();
            service.PreAuthenticate = true;
            // The domain is passed to NetworkCredential only when present.
            if (string.IsNullOrEmpty(credentials.Domain))
            {
                service.Credentials = new System.Net.NetworkCredential(credentials.Username, credentials.Password);
            }
            else
            {
                service.Credentials = new System.Net.NetworkCredential(credentials.Username, credentials.Password, credentials.Domain);
            }
            service.Url = spWebUrl + "/_vti_bin/lists.asmx";
            return service;
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(WrSPListDatabase2));

        #endregion
    }
}
