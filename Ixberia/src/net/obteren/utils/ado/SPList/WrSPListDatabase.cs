using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections;
using net.obteren.utils.ado;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.SPList {
    /// <summary>
    ///   Implements IWrDatabase for OLE DB.
    /// </summary>
    public class WrSPListDatabase : IWrDatabase {
        /// <summary>
        ///   The ADO.NET Provider Factory for the database.
        /// </summary>
        private readonly DbProviderFactory provider;
        /// <summary>
        ///   The server that the database is on.
        /// </summary>
        private readonly string server;
        /// <summary>
        ///   The database within the server to connect to.
        /// </summary>
        private readonly string database;
        /// <summary>
        ///   The ODBC provider to use for .NET that does not have an OleDBProvider.
        /// </summary>
        protected readonly string odbcProvider;
        /// <summary>
        ///   The tables in this database (set by LoadMetadata).
        /// </summary>
        private WrTable[] tables;

        /// <summary>
        ///   Maps the .NET type name to the equivalent DbType. 
        /// </summary>
        private static readonly Hashtable types;
        /// <summary>
        /// Keys are the full .NET type names, such as "System.Double", because GetColumns looks
        /// columns up by DataType.ToString(). Any other type maps to DbType.Object.
        /// </summary>
        static WrSPListDatabase() {
            types = new Hashtable();
            types.Add(typeof(double).ToString(), DbType.Double);
            types.Add(typeof(string).ToString(), DbType.String);
            types.Add(typeof(DateTime).ToString(), DbType.DateTime);
            types.Add(typeof(int).ToString(), DbType.Int32);
        }

        /// <summary>
        /// Provides the methods used to create the syntax for this SQL Vendor's commands.
        /// </summary>
        private readonly IWrSyntax syntax;

        /// <summary>
        /// Create a new SPList (OleDB syntax) database.
        /// </summary>
        public WrSPListDatabase(DbProviderFactory provider, string odbcProvider, string server, string database) {
            this.provider = provider;
            this.odbcProvider = odbcProvider;
            this.server = server;
            this.database = database;

            // The syntax helper gets the same provider factory and ODBC provider name that this
            // database was built with.
            syntax = new WrSPListSyntax(provider, odbcProvider);
        }

        /// <summary>
        /// The name of the database.
        /// </summary>
        public string Name {
            get { return database; }
        }

        /// <summary>
        /// Gets the default schema. Schemas are optional, this will be null.
        /// </summary>
        public string DefaultSchema {
            get { return null; }
        }

        /// <summary>
        /// Gets an array of tables in this database.
        /// </summary>
        public WrTable[] Tables {
            get { return tables; }
        }

        /// <summary>
        /// Gets an array of views in this database.
        /// </summary>
        public WrView[] Views {
            get { return null; }
        }

        /// <summary>
        /// Gets an array of stored procedures in this database.
        /// </summary>
        public WrStoredProcedure[] StoredProcedures {
            get { return null; }
        }

        /// <summary>
        ///   This will load all tables/views/stored procedures (as per the settings) into this object.
        /// </summary>
        /// <param name="credentials">Credentials (userid/pw) to use when querying the database.</param>
        /// <param name="owner">Which objects to include (owner). This depends on the SQL vendor - for SQL server we have user/owner/all.</param>
        /// <param name="status">The object to notify of progress of the load.</param>
        public void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status) {
            // The "INFORMATION_SCHEMA" name is passed on but not used, because ConnectionString
            // ignores dbName. The same connection string is built for every call.
            LoadMetadata(ConnectionString("INFORMATION_SCHEMA", credentials), owner, status);
        }

        /// <summary>
        ///   This will load all tables/views/stored procedures (as per the settings) into this object.
        /// </summary>
        /// <param name="connStr">The connection string.</param>
        /// <param name="owner">Which objects to include (owner). This depends on the SQL vendor - for SQL server we have user/owner/all.</param>
        /// <param name="status">The object to notify of progress of the load.</param>
        public void LoadMetadata(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status) {
            tables = GetTables(connStr, owner);
        }

        /// <summary>
        /// Gets the tables metadata for this database.
        /// </summary>
        /// <param name="connStr">The connection string.</param>
        /// <param name="owner">The objects to get (by owner).</param>
        private WrTable[] GetTables(string connStr, WrVendor.ELEM_OWNER owner) {
            // The owner value is a bit set. The single list counts as a user object, so a request
            // without the USER bit gets an empty array rather than null.
            if ((owner & WrVendor.ELEM_OWNER.USER) == 0)
                return new WrTable[0];

            // A SharePoint list is shown as exactly one table named "list", with no schema and an
            // empty description. That name must match the FROM clause used in GetColumns.
            WrColumn[] cols = GetColumns(connStr);
            return new WrTable[] {
                                     new WrTable(null, "list", "", false, cols)
                                 };
        }

        /// <summary>
        /// Get the columns for the SPList.
        /// </summary>
        /// <param name="connStr">The OLEDB connection string to the XLS.</param>
        /// <returns>The columns.</returns>
        private static WrColumn[] GetColumns(string connStr) {
            // Any failure while connecting or reading is swallowed here. The caller then sees a
            // table with no columns rather than an exception.
            try {
                ArrayList ar = new ArrayList();
                using (OleDbConnection conn = new OleDbConnection(connStr)) {
                    DataSet schema = new DataSet();
                    // The column layout is found by reading the whole list and looking at the
                    // DataTable it produces. On a large list this costs a full read.
                    OleDbCommand selectCommand = new OleDbCommand("SELECT * FROM list", conn);
                    OleDbDataAdapter adapter = new OleDbDataAdapter(selectCommand);

                    conn.Open();
                    adapter.Fill(schema, "list");
                    DataColumnCollection cols = schema.Tables["list"].Columns;
                    foreach (DataColumn dc in cols) {
                        string typename = dc.DataType.ToString();
                        // Types missing from the static map, such as bool or decimal, are reported
                        // as DbType.Object.
                        DbType type = (types.Contains(typename) ? (DbType) types[typename] : DbType.Object);
                        ar.Add(new WrColumn(dc.ColumnName, "", type));
                    }
                }
                // If the list has no columns, this returns an empty array, not null.
                return (WrColumn[]) ar.ToArray(typeof (WrColumn));
            }
            catch (Exception) {
                return new WrColumn[0];
            }
        }

        /// <summary>
        /// Build the db-dependent connection string.
        /// </summary>
        private string ConnectionString(string dbName, WrCredentials credentials) {
            // The "true" flag and the argument order are set by WrSPListVendor.ConnectionString;
            // dbName plays no part here.
            return WrSPListVendor.ConnectionString(provider, database, server, credentials, true);
        }
    }
}
