using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Sqlite
{
    /// <summary>
    /// SQLite files through System.Data.SQLite.
    /// </summary>
    public class WrSqliteVendor : WrVendor
    {
        /// <summary>
        /// Db provider used in the constructors.
        /// </summary>
        public const string FactoryClass = "System.Data.SQLite";

        /// <summary>
        /// Name (not unique) of the provider.
        /// </summary>
        public const string FactoryName = "Sqlite";

        public WrSqliteVendor(string name, string description, string providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
        {
            // SQLite has no dialect of its own here and uses the generic syntax.
            syntax = new Unknown.WrUnknownSyntax(providerFactory, null);
        }

        /// <summary>
        /// The SQLite factory of the System.Data.SQLite assembly this is built with (used when the provider is not registered).
        /// </summary>
        public static DbProviderFactory Instance => SQLiteFactory.Instance;

        /// <summary>
        /// Removes the ';' that ends a value taken from a connection string.
        /// </summary>
        public static string RemoveSemi(string value)
        {
            // Null stays null; otherwise trailing semicolons and spaces go, so " a.db ;; " becomes
            // "a.db".
            return value?.Trim().TrimEnd(';').Trim();
        }

        public override bool CanQueryMetadata => true;

        public override bool HasStoredProcedures => false;

        public override DATABASE_MODE DatabaseMode => DATABASE_MODE.NEVER;

        /// <summary>
        /// Pairs of description and patterns, separated by '|', in the file dialog filter format.
        /// </summary>
        public override string FileFilter => "SQLite Files (*.db, *.sqlite, *.db3)|*.db;*.sqlite;*.db3|All Files (*.*)|*.*";

        public override string GUID => "E6B1A4F2-3C8D-47A9-B05E-92D3C7F1A864";

        /// <summary>
        /// The connection string of a SQLite file (server is the file; there is no database).
        /// </summary>
        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
        {
            // Only the file and the password are written; the database and the user name are
            // ignored.
            DbConnectionStringBuilder builder = (providerFactory ?? Instance).CreateConnectionStringBuilder();
            if (!string.IsNullOrEmpty(server))
                builder["Data Source"] = Path.GetFullPath(RemoveSemi(server));
            if (credentials != null && !string.IsNullOrEmpty(credentials.Password))
                builder["Password"] = showPassword ? credentials.Password : "*****";
            return builder.ConnectionString;
        }

        public override WrConnectionParams ConnectionParams(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return new WrConnectionParams();
            DbConnectionStringBuilder builder = (providerFactory ?? Instance).CreateConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            // A missing password leaves the out value null, which gives a null password.
            builder.TryGetValue("Password", out object password);
            // The file comes back as the server; database and user are null.
            return new WrConnectionParams(RemoveSemi(builder["Data Source"] as string), null, null, password as string);
        }

        public override IWrServer CreateServer(string server)
        {
            return new WrSqliteServer(providerFactory ?? Instance, server);
        }
    }

    /// <summary>
    /// An SQLite file; its one database is "main".
    /// </summary>
    public class WrSqliteServer : IWrServer
    {
        private readonly DbProviderFactory provider;

        public WrSqliteServer(DbProviderFactory provider, string file)
        {
            this.provider = provider;
            Name = file;
        }

        /// <summary>
        /// The file.
        /// </summary>
        public string Name { get; }

        public IWrDatabase[] GetDatabases(WrCredentials credentials)
        {
            return new[] { CreateDatabase("main", credentials) };
        }

        /// <summary>
        /// The connection string is not read; the list is the same as for no credentials.
        /// </summary>
        public IWrDatabase[] GetDatabases(string connStr)
        {
            return GetDatabases((WrCredentials)null);
        }

        /// <summary>
        /// Credentials are not kept here; LoadMetadata takes them again.
        /// </summary>
        public IWrDatabase CreateDatabase(string database, WrCredentials credentials)
        {
            return new WrSqliteDatabase(provider, Name, database);
        }
    }

    /// <summary>
    /// The tables and views of an SQLite database, read from its catalog (sqlite_master and the table_info and
    /// foreign_key_list pragmas); SQLite has no stored procedures.
    /// </summary>
    public class WrSqliteDatabase : IWrDatabase
    {
        private readonly DbProviderFactory provider;
        private readonly string file;

        public WrSqliteDatabase(DbProviderFactory provider, string file, string database)
        {
            this.provider = provider;
            this.file = file;
            // The database name is also the schema prefix of the catalog queries, as in
            // main.sqlite_master.
            Name = database;
        }

        public string Name { get; }

        public string DefaultSchema => null;

        /// <summary>
        /// Tables stays null until a LoadMetadata call finishes.
        /// </summary>
        public bool MetadataLoaded => Tables != null;

        public WrTable[] Tables { get; private set; }

        public WrView[] Views { get; private set; }

        public WrStoredProcedure[] StoredProcedures { get; private set; }

        public void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // The connection string is rebuilt from the file and the password alone.
            DbConnectionStringBuilder builder = provider.CreateConnectionStringBuilder();
            builder["Data Source"] = file;
            if (!string.IsNullOrEmpty(credentials?.Password))
                builder["Password"] = credentials.Password;
            LoadMetadata(builder.ConnectionString, owner, status);
        }

        public void LoadMetadata(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // The status callback, when given, gets START, then each kept table or view, then each
            // of its columns.
            status?.Invoke(WrDatabase.TYPE.START, Name);
            List<WrTable> tables = new List<WrTable>();
            List<WrView> views = new List<WrView>();
            using (DbConnection conn = provider.CreateConnection())
            {
                conn.ConnectionString = connStr;
                conn.Open();
                // The catalog rows are gathered first, so their reader is closed before the
                // per-element queries reuse the connection.
                List<string[]> elements = new List<string[]>();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select type, name from " + Name + ".sqlite_master where type in ('table', 'view') order by name";
                    using (DbDataReader rdr = cmd.ExecuteReader())
                        while (rdr.Read())
                            elements.Add(new[] { rdr.GetString(0), rdr.GetString(1) });
                }
                foreach (string[] element in elements)
                {
                    // A name starting with "sqlite_" in any case, such as sqlite_sequence, counts
                    // as a system element.
                    bool isSystem = element[1].StartsWith("sqlite_", StringComparison.OrdinalIgnoreCase);
                    // An element is skipped unless owner has the flag of its kind, so with USER
                    // alone sqlite_sequence is left out.
                    if ((owner & (isSystem ? WrVendor.ELEM_OWNER.SYSTEM : WrVendor.ELEM_OWNER.USER)) == 0)
                        continue;
                    bool isTable = element[0] == "table";
                    status?.Invoke(isTable ? WrDatabase.TYPE.TABLE : WrDatabase.TYPE.VIEW, element[1]);
                    // Foreign keys are read only when owner carries KEY_JOINS.
                    WrColumn[] columns = GetColumns(conn, element[1], (owner & WrVendor.ELEM_OWNER.KEY_JOINS) != 0, status);
                    if (isTable)
                        tables.Add(new WrTable(null, element[1], "", isSystem, columns));
                    else
                        views.Add(new WrView(null, element[1], "", isSystem, columns));
                }
            }
            // The results are assigned only after the connection is closed, so a failed load
            // leaves the earlier metadata in place; stored procedures are always an empty array.
            Tables = tables.ToArray();
            Views = views.ToArray();
            StoredProcedures = new WrStoredProcedure[0];
        }

        private WrColumn[] GetColumns(DbConnection conn, string table, bool keyJoins, WrDatabase.LoadStatus status)
        {
            // Maps a column to the "table.column" it references, ignoring case.
            Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (keyJoins)
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select \"from\", \"table\", \"to\" from " + Name + ".pragma_foreign_key_list(@table)";
                    AddParameter(cmd, table);
                    using (DbDataReader rdr = cmd.ExecuteReader())
                        while (rdr.Read())
                            keys[rdr.GetString(0)] = rdr.GetString(1) + "." + (rdr.IsDBNull(2) ? "" : rdr.GetString(2));
                }
            List<WrColumn> columns = new List<WrColumn>();
            using (DbCommand cmd = conn.CreateCommand())
            {
                // Ordering by cid keeps the declared column order.
                cmd.CommandText = "select name, type from " + Name + ".pragma_table_info(@table) order by cid";
                AddParameter(cmd, table);
                using (DbDataReader rdr = cmd.ExecuteReader())
                    while (rdr.Read())
                    {
                        string name = rdr.GetString(0);
                        // Without a foreign key, the value passed on is null.
                        keys.TryGetValue(name, out string primaryKey);
                        // A null declared type is treated as empty and maps to Object.
                        columns.Add(new WrColumn(name, "", ToDbType(rdr.IsDBNull(1) ? "" : rdr.GetString(1)), primaryKey));
                        status?.Invoke(WrDatabase.TYPE.TABLE_COLUMN, table + "." + name);
                    }
            }
            return columns.ToArray();
        }

        private static void AddParameter(DbCommand cmd, string table)
        {
            DbParameter param = cmd.CreateParameter();
            param.ParameterName = "@table";
            param.Value = table;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// The DbType of a declared column type, by SQLite's affinity rules (plus dates and booleans).
        /// </summary>
        private static DbType ToDbType(string declared)
        {
            // The checks run in order and the first match wins: "BIGINT" gives Int64,
            // "VARCHAR(20)" gives String, "FLOATING POINT" gives Int64 because it contains INT,
            // and "DATETIME" gives DateTime.
            string type = declared.ToUpperInvariant();
            if (type.Contains("INT"))
                return DbType.Int64;
            if (type.Contains("CHAR") || type.Contains("CLOB") || type.Contains("TEXT"))
                return DbType.String;
            // An empty declaration, that is none at all, gives Object.
            if (type.Length == 0)
                return DbType.Object;
            if (type.Contains("BLOB"))
                return DbType.Binary;
            if (type.Contains("REAL") || type.Contains("FLOA") || type.Contains("DOUB"))
                return DbType.Double;
            if (type.Contains("DATE") || type.Contains("TIME"))
                return DbType.DateTime;
            if (type.Contains("BOOL"))
                return DbType.Boolean;
            // Anything unmatched, such as NUMERIC or MONEY, falls to Decimal.
            return DbType.Decimal;
        }
    }
}
