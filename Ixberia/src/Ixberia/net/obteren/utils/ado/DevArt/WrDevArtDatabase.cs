using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using net.obteren.utils.ado;

namespace Ixberia.net.obteren.utils.ado.DevArt {
    /// <summary>
    /// A data base.
    /// </summary>
    public class WrDevArtDatabase : global::net.obteren.utils.ado.IWrDatabase, IComparable {
        /// <summary>
        /// Used both to create connections and commands and to normalise parsed type names through
        /// a provider parameter, so it must be non-null for any metadata call.
        /// </summary>
        protected readonly DbProviderFactory providerFactory;
        /// <summary>
        /// Passed as the "server" key of the connection string; empty or null leaves the key out.
        /// </summary>
        protected readonly string server;
        /// <summary>
        /// May be null, as for the single entry GetDatabases returns; then Name is null and
        /// CompareTo throws on it.
        /// </summary>
        protected readonly string database;
        /// <summary>tables contained in database, or null if the metadata has not been loaded. </summary>
        protected global::net.obteren.utils.ado.WrTable[] tables;

        #region constructors 
        /// <summary>
        /// Create a new WrDevArtDatabase. This sets everything but the structure which is lazy set.
        /// </summary>
        /// <param name="providerFactory">The provider factory.</param>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        public WrDevArtDatabase(DbProviderFactory providerFactory, string server, string database) {
            this.providerFactory = providerFactory;
            this.server = server;
            this.database = database;
        }
        #endregion constructors 

        #region static Load methods
        /// <summary>
        /// Cached per instance and never reset, so every reader passed in later is assumed to
        /// return the same column layout as the first.
        /// </summary>
        private int ordSelectTablesName = -1;
        /// <summary>
        /// Get the ordinal indexes for the select query.
        /// </summary>
        /// <param name="myReader">The reader to examine.</param>
        private void GetTableOrdinals(DbDataReader myReader) {
            // The -1 sentinel means not yet looked up; a real ordinal is always zero or more.
            if (ordSelectTablesName != -1)
                return; // already built
            ordSelectTablesName = myReader.GetOrdinal("table_name");
        }

        /// <summary>
        /// Only ordSelectColumnName is tested as the "already built" flag, so both ordinals must
        /// always be set together.
        /// </summary>
        private int ordSelectColumnName = -1, ordSelectColumnDataType = -1;
        /// <summary>
        /// Get the ordinal indexes for the select query.
        /// </summary>
        /// <param name="myReader">The reader to examine.</param>
        private void GetColumnOrdinals(DbDataReader myReader) {
            if (ordSelectColumnName != -1)
                return; // already built
            // GetOrdinal throws if the query result lacks the named column, which aborts the whole
            // metadata load.
            ordSelectColumnDataType = myReader.GetOrdinal("data_type");
            ordSelectColumnName = myReader.GetOrdinal("column_name");
        }

        #endregion static Load methods

        #region IWrDatabase Members

        /// <summary>
        /// Returns true if the MetadataLoaded has been called for the database.
        /// </summary>        
        public bool MetadataLoaded {
            // Null until LoadMetadata assigns the table list; an empty array still counts as
            // loaded.
            get { return tables != null; }
        }

        /// <summary>
        /// The name of the database.
        /// </summary>
        public string Name {
            get { return database; }
        }

        /// <summary>
        /// Default schema or null if server does not support schemas.
        /// </summary>
        public string DefaultSchema {
            get { return null; }
        }

        /// <summary>
        /// Static and shared by all instances, keyed by lower-case type name; ConvertFromDbType
        /// adds to it at run time, so it grows past the entries set here.
        /// </summary>
        private static readonly System.Collections.Hashtable types;

        /// <summary>
        /// Maps vendor type names to DbType; names not listed fall back to a case-insensitive parse
        /// of the DbType enum name.
        /// </summary>
        static WrDevArtDatabase() {
            types = new Hashtable();
            types.Add("character", System.Data.DbType.String);
            types.Add("bigint", System.Data.DbType.Int64);
            types.Add("tinyint", System.Data.DbType.Byte);
            types.Add("smallint", System.Data.DbType.Int16);
            types.Add("mediumint", System.Data.DbType.Int32);
            types.Add("int", System.Data.DbType.Int32);
            types.Add("integer", System.Data.DbType.Int32);
            types.Add("float", System.Data.DbType.Single);
            types.Add("double", System.Data.DbType.Double);
            types.Add("decimal", System.Data.DbType.Decimal);
            types.Add("numeric", System.Data.DbType.Decimal);
            // Booleans are reported as Byte rather than DbType.Boolean.
            types.Add("bool", System.Data.DbType.Byte);
            types.Add("boolean", System.Data.DbType.Byte);
            types.Add("datetime", System.Data.DbType.DateTime);
            types.Add("timestamp", System.Data.DbType.DateTime);
            types.Add("time", System.Data.DbType.Object);
            types.Add("year", System.Data.DbType.Int32);
            types.Add("char", System.Data.DbType.String);
            types.Add("nchar", System.Data.DbType.String);
            types.Add("varchar", System.Data.DbType.String);
            types.Add("nvarchar", System.Data.DbType.String);
            types.Add("binary", System.Data.DbType.String);
            types.Add("varbinary", System.Data.DbType.String);
            types.Add("blob", System.Data.DbType.Binary);
            types.Add("tinyblob", System.Data.DbType.Binary);
            types.Add("mediumblob", System.Data.DbType.Binary);
            types.Add("longblob", System.Data.DbType.Binary);
            types.Add("text", System.Data.DbType.String);
            types.Add("tinytext", System.Data.DbType.String);
            types.Add("mediumtext", System.Data.DbType.String);
            types.Add("longtext", System.Data.DbType.String);
            types.Add("bit", System.Data.DbType.Binary);
            types.Add("enum", System.Data.DbType.Object);
            types.Add("set", System.Data.DbType.Object);
            types.Add("clob", System.Data.DbType.String);
            types.Add("nvarchar2", System.Data.DbType.String);
            types.Add("varchar2", System.Data.DbType.String);
            // The key includes the precision suffix, so "timestamp(6)" matches only this exact
            // spelling, not "timestamp(3)".
            types.Add("timestamp(6)", System.Data.DbType.DateTime);
            types.Add("binary_float", System.Data.DbType.Single);
            types.Add("binary_double", System.Data.DbType.Double);
        }

        /// <summary>
        /// Lookup is case-insensitive because the key is lowered first; a null name throws before
        /// any lookup.
        /// </summary>
        private System.Data.DbType ConvertFromDbType(string name) {
            string nm = name.ToLower();
            // Known names return straight from the table without touching the provider.
            if (types.Contains(nm))
                return (System.Data.DbType)types[nm];
            try {
                // Parsed names are not cached, so each hit on this path creates a new provider
                // parameter.
                System.Data.DbType ret = (System.Data.DbType)Enum.Parse(typeof(System.Data.DbType), name, true);
                // Assigning the DbType and reading it back returns whatever the provider coerces
                // that type to, which may differ from the parsed value.
                DbParameter para = providerFactory.CreateParameter();
                if (para != null) {
                    para.DbType = ret;
                    return para.DbType;
                }
                return System.Data.DbType.Object;
            } catch (Exception) {
                Trap.trap();
                // Caching the failure as Object means the parse is tried once per unknown name;
                // the key is lowered so later lookups hit it.
                types.Add(nm, System.Data.DbType.Object);
                return System.Data.DbType.Object;
            }
        }

        /// <summary>
        /// Gets the tables. This can only be called after MetadataLoaded returns true (which means LoadMetadata has been called).
        /// </summary>
        public global::net.obteren.utils.ado.WrTable[] Tables {
            // Null until LoadMetadata has run.
            get {
                return tables;
            }
        }

        /// <summary>
        /// Gets the views. This can only be called after MetadataLoaded returns true (which means LoadMetadata has been called).
        /// </summary>
        public global::net.obteren.utils.ado.WrView[] Views {
            // Views and stored procedures are never loaded for this vendor; a new empty array is
            // returned on each call.
            get {
                return new global::net.obteren.utils.ado.WrView[] { };
            }
        }

        /// <summary>
        /// Gets the stored procedures. This can only be called after MetadataLoaded returns true (which means LoadMetadata has been called).
        /// </summary>
        public global::net.obteren.utils.ado.WrStoredProcedure[] StoredProcedures {
            get {
                return new global::net.obteren.utils.ado.WrStoredProcedure[] { };
            }
        }

        /// <summary>
        /// Loads the metadata (necessary before Tables or Views contain anything).
        /// </summary>
        /// <param name="credentials"><see cref="ado.WrCredentials"/> credentials used to connect to the database (e.g. username and password).</param>
        /// <param name="owner"><see cref="WrVendor.ELEM_OWNER"/>How the owner object is to handled in table/view names.</param>
        /// <param name="status">Optional status call-back to give the caller status while loading.</param>
        public void LoadMetadata(WrCredentials credentials, global::net.obteren.utils.ado.WrVendor.ELEM_OWNER owner, global::net.obteren.utils.ado.WrDatabase.LoadStatus status) {
            // Builds the connection string with showPassword true, so the real password and
            // security token go to the provider.
            LoadMetadata(GetCommandLine(credentials), owner, status);
        }

        /// <summary>
        /// Loads the metadata (necessary before Tables or Views contain anything).
        /// </summary>
        /// <param name="connStr">The connection string (generated by GetCommandLine) to use.</param>
        /// <param name="owner"><see cref="WrVendor.ELEM_OWNER"/>How the owner object is to handled in table/view names.</param>
        /// <param name="status">Optional status call-back to give the caller status while loading.</param>
        public void LoadMetadata(string connStr, global::net.obteren.utils.ado.WrVendor.ELEM_OWNER owner, global::net.obteren.utils.ado.WrDatabase.LoadStatus status) {
            // Only START and one TABLE event per table are reported; there are no per-column
            // events.
            if (status != null)
                status(global::net.obteren.utils.ado.WrDatabase.TYPE.START, database);
            // Assigned before columns are filled, so MetadataLoaded is true while entries still
            // lack columns, and stays true with a partial list if a column query throws.
            tables = GetTables(connStr, owner, status);
            // Opens a new connection for every table, so the number of round trips grows with the
            // table count.
            for (int ind = 0; ind < tables.Length; ind++) {
                global::net.obteren.utils.ado.WrColumn[] col = GetColumns(tables[ind], connStr, owner);
                // Each table is rebuilt rather than updated in place, keeping schema, name,
                // description and system flag and adding the column list.
                tables[ind] = new global::net.obteren.utils.ado.WrTable(tables[ind].Schema, tables[ind].Name, tables[ind].Description,
                    tables[ind].IsSystem, col);
            }
        }

        /// <summary>
        /// Get a list of tables in the database. Fill will NOT contain columns.
        /// </summary>
        /// <param name="connStr">The (already built) connection string.</param>
        /// <param name="owner"><see cref="WrVendor.ELEM_OWNER"/>How the owner object is to handled in table/view names.</param>
        /// <param name="status">Optional status call-back to give the caller status while loading.</param>
        /// <returns>List of WrTable in a database (order is unspecified).</returns>
        private WrTable[] GetTables(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status) {
            List<global::net.obteren.utils.ado.WrTable> tb = new List<global::net.obteren.utils.ado.WrTable>();
            using (DbConnection conn = providerFactory.CreateConnection()) {
                conn.ConnectionString = connStr;
                conn.Open();
                using (DbCommand comm = providerFactory.CreateCommand()) {
                    comm.Connection = conn;
                    comm.CommandType = CommandType.Text;
                    // The ORDER BY is made redundant by the Sort below, which sets the final
                    // order.
                    comm.CommandText = "SELECT table_name FROM SYS_TABLES ORDER BY table_name";
                    using (DbDataReader reader = comm.ExecuteReader()) {
                        GetTableOrdinals(reader);
                        while (reader.Read()) {
                            string tname = reader.GetString(ordSelectTablesName);
                            // Schema and description are empty strings and columns null until
                            // LoadMetadata fills them in.
                            tb.Add(new WrTable("", tname, "", false, null));
                            if (status != null)
                                status(WrDatabase.TYPE.TABLE, tname);
                        }
                    }
                }
            }

            // Uses the ordering WrTable defines for itself.
            tb.Sort();
            return tb.ToArray();
        }

        /// <summary>
        /// Get a list of columns for the given table or view.
        /// </summary>
        /// <param name="table">The table or view name.</param>
        /// <param name="connStr">The (already built) connection string.</param>
        /// <param name="owner"><see cref="WrVendor.ELEM_OWNER"/>How the owner object is to handled in table/view names.</param>
        /// <returns>List of columns in a table or view.</returns>
        private WrColumn[] GetColumns(global::net.obteren.utils.ado.WrBaseTable table, string connStr, WrVendor.ELEM_OWNER owner) {
            List<global::net.obteren.utils.ado.WrColumn> cl = new List<global::net.obteren.utils.ado.WrColumn>();

            using (DbConnection conn = providerFactory.CreateConnection()) {
                conn.ConnectionString = connStr;
                conn.Open();

                // Keys are lower-cased, trimmed column names; values are "pk_table.pk_column",
                // e.g. column "AccountId" to "Account.Id".
                Hashtable fks = new Hashtable();
                // Foreign keys are read only when the owner flags include KEY_JOINS.
                if ((owner & WrVendor.ELEM_OWNER.KEY_JOINS) != 0) {
                    try {
                        using (DbCommand comm = providerFactory.CreateCommand()) {
                            comm.Connection = conn;
                            comm.CommandType = CommandType.Text;
                            // Filters on FullName, while the column query below filters on Name.
                            comm.CommandText = string.Format("SELECT object fk_table, field fk_column, related_object pk_table, related_field pk_column FROM SYS_REFERENTIAL_CONSTRAINTS where object = '{0}'", EscapeLiteral(table.FullName));
                            using (DbDataReader reader = comm.ExecuteReader()) {
                                while (reader.Read()) {
                                    // Reads by position: 1 is fk_column, 2 pk_table, 3 pk_column.
                                    string c = reader.GetString(1).ToLower().Trim();
                                    string pk = reader.GetString(2).Trim() + "." + reader.GetString(3).Trim();
                                    // When a column has several constraints only the first row
                                    // read is kept; empty names are skipped.
                                    if (!string.IsNullOrEmpty(c) && !fks.ContainsKey(c))
                                        fks.Add(c, pk);
                                }
                            }
                        }
                    } catch (Exception) { }
                }

                using (DbCommand comm = providerFactory.CreateCommand()) {
                    comm.Connection = conn;
                    comm.CommandType = CommandType.Text;
                    // Quotes are doubled by EscapeLiteral, so a table name containing ' stays
                    // inside the literal.
                    comm.CommandText = string.Format("SELECT column_name, data_type from SYS_COLUMNS where table_name='{0}'", EscapeLiteral(table.Name));
                    using (DbDataReader reader = comm.ExecuteReader()) {
                        GetColumnOrdinals(reader);
                        while (reader.Read()) {
                            string name = reader.GetString(ordSelectColumnName);
                            System.Data.DbType dbType = ConvertFromDbType(reader.GetString(ordSelectColumnDataType));
                            // The lookup lowers the name but does not trim it, unlike the keys;
                            // columns with no key get a null pk.
                            string pk = (string)fks[name.ToLower()];
                            cl.Add(new global::net.obteren.utils.ado.WrColumn(name, "", dbType, pk));
                        }
                    }
                }
            }

            return cl.ToArray();
        }

        /// <summary>
        /// Escape a value for use inside a single quoted SQL literal.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value; null if value is null.</returns>
        private static string EscapeLiteral(string value) {
            // Doubles each single quote, e.g. O'Brien becomes O''Brien.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Get the connection string for talking to a database.
        /// </summary>
        /// <param name="credentials"><see cref="ado.WrCredentials"/> credentials used to connect to the database (e.g. username and password).</param>
        /// <returns>The full connection string.</returns>
        private string GetCommandLine(WrCredentials credentials) {
            return WrDevArtVendor.ConnectionString(providerFactory, server, database, credentials, true);
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Compares this instance to a specified object by base name and returns an integer that indicates
        /// whether the base name precedes, follows, or appears in the same position in the sort order as the specified object.
        /// </summary>
        /// <param name="obj">An object to compare to this instance.</param>
        /// <returns>A signed number indicating the relative values of this instance and the obj parameter.</returns>
        public int CompareTo(object obj) {
            // Any other type, or null, sorts before this instance.
            WrDevArtDatabase o = obj as WrDevArtDatabase;
            if (o == null)
                return 1;
            // Ordinal, culture-sensitive string comparison on the database name; throws if this
            // database is null.
            return database.CompareTo(o.database);
        }
        #endregion IComparable Members
    }
}
