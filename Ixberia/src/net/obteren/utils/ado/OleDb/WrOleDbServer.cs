using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using log4net;
using WindwardPlatform.net.windward.data;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.OleDb
{
	/// <summary>
	/// Server for an OLE DB data source.
	/// </summary>
    public class WrOleDbServer : IWrServer, IComparable
	{
        private readonly DbProviderFactory provider;
        private readonly string odbcProvider;
        private readonly string name;

		/// <summary>
		/// Create a SQL serger.
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="odbcProvider"></param>
		/// <param name="name">Name of this server, we don't need to connect until you query. Must not be null.</param>
        public WrOleDbServer(DbProviderFactory provider, string odbcProvider, string name)
		{
            this.provider = provider;
            this.odbcProvider = odbcProvider;
            this.name = name;
		}

		/// <summary>
		/// Name of this element (display name)
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Get the list of databases we can obtain from this server. It will be sorted.
		/// </summary>
		/// <param name="credentials"></param>
		/// <returns>The array of WrDatabases we can connect to on this server. If null, none available.</returns>
		public IWrDatabase[] GetDatabases(WrCredentials credentials)
		{
			return GetDatabases(ConnectionString(credentials));
		}

        /// <summary>
        /// Get the list of databases we can obtain from this connection string. It will be sorted.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns>The array of WrDatabases we can connect to on this server. If null, none available.</returns>
        public IWrDatabase[] GetDatabases(string connectionString)
		{
            try
            {
                ArrayList list = new ArrayList();
                using (DbConnection conn = provider.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    conn.Open();
                    Trap.trap();
                    DataTable dbTable = OleDbUtils.GetCatalogs(conn);
                    // Databases come back in catalog order without an explicit sort.
                    foreach (DataRow row in dbTable.Rows)
                        list.Add(new WrOleDbDatabase(provider, odbcProvider, this.name, (string) row["CATALOG_NAME"]));
                }
                return (WrOleDbDatabase[]) list.ToArray(typeof(WrOleDbDatabase));
            }
            catch(Exception ex)
            {
                log.Warn(string.Format("GetDatabases({0})", name), ex);
                throw;
            }
        }

        /// <summary>
        /// Given the name of a database on this server, create a new WrDatabase. This does NOT preset or open the database.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="credentials"></param>
        /// <returns></returns>
        public virtual IWrDatabase CreateDatabase(string database, WrCredentials credentials)
        {
            return new WrOleDbDatabase(provider, odbcProvider, name, database);
        }

        /// <summary>
        /// Returns a connection string for accessing the database on this server from this credentials.
        /// </summary>
        /// <param name="credentials"></param>
        /// <returns>A ConnectionString to use for the SQLDataProvider.</returns>
        private string ConnectionString(WrCredentials credentials)
        {
            try
            {
                DbConnectionStringBuilder builder = provider.CreateConnectionStringBuilder();
                builder.Add("Provider", odbcProvider);
                builder.Add("Data Source", name);
                // A null credentials argument throws here. The exception is logged and rethrown.
                if (!credentials.UseWindowsIdentity)
                {
                    builder.Add("User Id", credentials.Username);
                    builder.Add("Password", credentials.Password);
                }
                return builder.ConnectionString;
            }
            catch(Exception ex)
            {
                log.Warn(string.Format("ConnectionString({0})", credentials), ex);
                throw;
            }
        }

		/// <summary>
		/// Compare two servers. SqlServers are alphabetical.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
		    WrOleDbServer serv = obj as WrOleDbServer;
		    // A non-server or null comparand sorts before this one. Name comparison follows the
		    // current culture.
		    return serv == null ? 1 : name.CompareTo(serv.name);
		}

        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(WrOleDbServer));
    }
}
