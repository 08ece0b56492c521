using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.PostgreSql
{
    /// <summary>
    /// Represents a database server on PostgreSql.
    /// </summary>
    public class WrPostgreSqlServer : IWrServer, IComparable
    {
        private readonly DbProviderFactory provider;
        private readonly string name;

        /// <summary>
        /// Creates a new PostgreSqlServer instance.
        /// </summary>
        /// <param name="provider">The provider for the server instance.</param>
        /// <param name="name">The server's name.</param>
        public WrPostgreSqlServer(DbProviderFactory provider, string name)
        {
            this.provider = provider;
            this.name = name;
        }

        /// <summary>
        /// Returns the name of the server instance.
        /// </summary>
        public string Name => name;

        /// <summary>
        /// Returns an array containing the names of every database on the specified Server that the user can see.
        /// </summary>
        /// <param name="credentials">The users login information.</param>
        /// <returns>An array containing the names of every database on the specified Server that the user can see.</returns>
        public IWrDatabase[] GetDatabases(WrCredentials credentials)
        {
            // This is only a maintenance database used to connect; pg_database lists every
            // database on the server, whichever one the connection uses.
            string database = "postgres"; // one of several defaults. Just has to be non-empty.
            ArrayList list = new ArrayList();
            using (IDbConnection conn = provider.CreateConnection())
            {
                conn.ConnectionString = WrPostgreSqlVendor.ConnectionString(provider, name, database, credentials, true);
                conn.Open();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    // There is no filter, so template databases are listed and returned too.
                    cmd.CommandText = "select datname from pg_database";
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            list.Add(new WrPostgreSqlDatabase(provider, name, r.GetString(0)));
                        }
                    }
                }
            }

            // The ArrayList holds only WrPostgreSqlDatabase, so ToArray with that type succeeds;
            // the array is returned as IWrDatabase[] through array covariance.
            return (WrPostgreSqlDatabase[])list.ToArray(typeof(WrPostgreSqlDatabase));
        }

        public IWrDatabase[] GetDatabases(string connStr)
        {
            // Trap.trap() runs before anything else on every call of this overload.
            Trap.trap();
            ArrayList list = new ArrayList();
            using (IDbConnection conn = provider.CreateConnection())
            {
                conn.ConnectionString = connStr;
                conn.Open();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    // Only the name column is used; Owner and Encoding are read but ignored. The
                    // join to pg_roles leaves out databases whose owner has no row in pg_roles.
                    cmd.CommandText =
                        "SELECT d.datname as Name, r.rolname as Owner, pg_catalog.pg_encoding_to_char(d.encoding) as Encoding FROM pg_catalog.pg_database d JOIN pg_catalog.pg_roles r ON d.datdba = r.oid ORDER BY 1";
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            list.Add(new WrPostgreSqlDatabase(provider, name, r.GetString(0)));
                        }
                    }
                }
            }

            return (WrPostgreSqlDatabase[])list.ToArray(typeof(WrPostgreSqlDatabase));
        }

        /// <summary>
        /// Creates a databse instance.
        /// </summary>
        /// <param name="database">Our valid database's name.</param>
        /// <param name="credentials">The users login information.</param>
        /// <returns>A WrDatabase instance for this database.</returns>
        public IWrDatabase CreateDatabase(string database, WrCredentials credentials)
        {
            // Nothing is checked or connected here, and the credentials are not stored; they are
            // supplied again at LoadMetadata.
            return new WrPostgreSqlDatabase(provider, name, database);
        }

        public int CompareTo(object obj)
        {
            WrPostgreSqlServer svr = obj as WrPostgreSqlServer;
            // A non-server or null sorts before this one. Names are compared with
            // String.CompareTo, which is culture-sensitive and throws if this name is null.
            if (svr == null)
                return 1;
            return name.CompareTo(svr.name);
        }
    }
}
