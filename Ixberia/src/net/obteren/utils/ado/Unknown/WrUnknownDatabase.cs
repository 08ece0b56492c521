using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using log4net;
using Ixberia.net.obteren.utils;
using WindwardPlatform.net.windward.config;


namespace net.obteren.utils.ado.Unknown
{
    /// <summary>Instance of a database of an unknown vendor.</summary>
    public class WrUnknownDatabase : IWrDatabase, IComparable
    {
        /// <summary>The provider.</summary>
        protected readonly DbProviderFactory providerFactory;
        /// <summary>The server the database exists on.</summary>
        protected readonly string server;
        /// <summary>The database.</summary>
        protected readonly string database;

        /// <summary>Instance of a database of a specific vendor.</summary>
        /// <param name="providerFactory">The provider.</param>
        /// <param name="server">The server the database exists on.</param>
        /// <param name="database">The database.</param>
        public WrUnknownDatabase(DbProviderFactory providerFactory, string server, string database) {
            this.providerFactory = providerFactory;
            this.server = server;
            this.database = database;
        }

        /// <summary>Returns true if metadata has been loaded.</summary>
        public bool MetadataLoaded { get { return tables != null; } }

        /// <summary>The name of the database.</summary>
        public string Name { get { return database; } }

        /// <summary>The default schema to prepend to tables with no clear schema.</summary>
        public string DefaultSchema { get { return null; } }

        /// <summary>List of tables, each with a list of Columns.</summary>
        protected WrTable[] tables;
        /// <summary>List of views, each with a list of Columns.</summary>
        protected WrView[] views;
        /// <summary>List of stored procedures.</summary>
        protected WrStoredProcedure[] procedures;

        private int ordSelectTablesSchema = -1;
        private int ordSelectTablesName = -1;
        private int ordSelectTablesDescription = -1;
        private int ordSelectViewsSchema = -1;
        private int ordSelectViewsName = -1;
        private int ordSelectViewsDescription = -1;
        private int ordSelectColumnName = -1;
        private int ordSelectColumnDataType = -1;
        private int ordSelectColumnDescription = -1;

        // holds providers that we have found out dont support getSchema so we dont bother with the query the next time through.
        private static readonly IDictionary<string, string> useGetSchema = new Dictionary<string, string>();
        /// <summary>
        /// Provider type names whose key-join query has failed once. Later column loads for that
        /// provider skip foreign-key lookup.
        /// </summary>
        private static readonly IDictionary<string, string> noPkFkInfo = new Dictionary<string, string>();
        // note: these are not all the datatypes for any of the servers, just most of them.
        private static readonly Hashtable types = new Hashtable();

        static WrUnknownDatabase() {
            // Setting meta-use-getschema to exactly "true" (case-sensitive) skips all
            // INFORMATION_SCHEMA queries.
            if (ConfigManager.AppSettings["meta-use-getschema"] == "true")
                forceGetSchema = true;

            // Keys must be lowercase because ConvertFromDbType lowercases names before the lookup.
            // Adding a duplicate key here throws in the static constructor.
            types.Add("character", DbType.String);
            types.Add("bigint", DbType.Int64);
            types.Add("tinyint", DbType.Byte);
            types.Add("smallint", DbType.Int16);
            types.Add("mediumint", DbType.Int32);
            types.Add("int", DbType.Int32);
            types.Add("integer", DbType.Int32);
            types.Add("float", DbType.Single);
            types.Add("double", DbType.Double);
            types.Add("decimal", DbType.Decimal);
            types.Add("numeric", DbType.Decimal);
            // Booleans are mapped to Byte, not Boolean.
            types.Add("bool", DbType.Byte);
            types.Add("boolean", DbType.Byte);
            types.Add("datetime", DbType.DateTime);
            types.Add("timestamp", DbType.DateTime);
            types.Add("time", DbType.Object);
            types.Add("year", DbType.Int32);
            types.Add("char", DbType.String);
            types.Add("nchar", DbType.String);
            types.Add("varchar", DbType.String);
            types.Add("nvarchar", DbType.String);
            // binary and varbinary are mapped to String, unlike the blob types, which are mapped
            // to Binary.
            types.Add("binary", DbType.String);
            types.Add("varbinary", DbType.String);
            types.Add("blob", DbType.Binary);
            types.Add("tinyblob", DbType.Binary);
            types.Add("mediumblob", DbType.Binary);
            types.Add("longblob", DbType.Binary);
            types.Add("text", DbType.String);
            types.Add("tinytext", DbType.String);
            types.Add("mediumtext", DbType.String);
            types.Add("longtext", DbType.String);
            types.Add("bit", DbType.Binary);
            types.Add("enum", DbType.Object);
            types.Add("set", DbType.Object);
            types.Add("clob", DbType.String);
            types.Add("nvarchar2", DbType.String);
            types.Add("varchar2", DbType.String);
            types.Add("timestamp(6)", DbType.DateTime);
            types.Add("binary_float", DbType.Single);
            types.Add("binary_double", DbType.Double);
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(WrUnknownDatabase));

        //force this to always go through the GetSchema method
        private static readonly bool forceGetSchema = false;

        /// <summary>Connection string with its password hidden, for logging.</summary>
        internal static string HideSecrets(string connStr) {
            try {
                // Masks only keys named password or pwd. A string that DbConnectionStringBuilder
                // cannot parse is never logged. A fixed placeholder is returned instead.
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = connStr;
                foreach (string key in new[] { "password", "pwd" })
                    if (builder.ContainsKey(key))
                        builder[key] = "*****";
                return builder.ConnectionString;
            } catch (Exception) {
                return "(connection string)";
            }
        }

        // escape a value placed in a quoted SQL literal
        private static string QuoteSql(string value) {
            // Doubles single quotes so a name can sit inside '...'. For example, O'Brien becomes
            // O''Brien. Null stays null, so string.Format renders it as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        // convert a string DbType into a DbType object
        private DbType ConvertFromDbType(string name) {
            // The lookup key is the lowercased name. An unknown name is added to the shared table
            // as Object, so the same name skips the parse and exception path next time.
            string nameLower = name.ToLower();
            if (types.Contains(nameLower))
                return (DbType)types[nameLower];
            try {
                // Enum.Parse ignores case and matches DbType member names such as "Int32" or
                // "Guid". It also accepts numeric strings, so "5" parses to the member with that
                // value.
                DbType dbType = (DbType)Enum.Parse(typeof(DbType), name, true);
                //test get the dbtype out of the parameter object to make sure the parameter object doesnt translate it into something wrong.
                System.Data.Common.DbParameter param = providerFactory.CreateParameter();
                if (param != null) {
                    param.DbType = dbType;
                    return param.DbType;
                }
                // A factory that returns no parameter gives Object. This result is not cached, so
                // the name is parsed again on the next call.
                return DbType.Object;
            } catch (Exception) {
                // Names that are not DbType members land here and are cached as Object. The table
                // is static, so every database instance and provider shares the entry.
                types.Add(nameLower, DbType.Object);
                return DbType.Object;
            }
        }

        /// <summary>List of tables, each with a list of Columns. Metadata is lazily loaded on the first invocation of a metadata routine.</summary>
        /// <returns>List of tables, each with a list of Columns.</returns>
        public WrTable[] Tables { get { return tables; } }

        /// <summary>List of views, each with a list of Columns. Metadata is lazily loaded on the first invocation of a metadata routine.</summary>
        /// <returns>List of views, each with a list of Columns.</returns>
        public WrView[] Views { get { return views; } }

        /// <summary>List of stored procedures - each with a list of WrProcParams.</summary>
        public WrStoredProcedure[] StoredProcedures { get { return procedures; } }

        /// <summary>Populate Tables, Views and StoredProcedures.</summary>
        /// <param name="credentials">Credentials to use to open the database.</param>
        /// <param name="owner">Ownership type.</param>
        /// <param name="status">Object to call to update status. If null, no calls are made.</param>
        public void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status) {
            // Builds the connection string from server, database and credentials, then loads
            // metadata through the string overload.
            LoadMetadata(GetCommandLine(credentials), owner, status);
        }

        /// <summary>Populate Tables, Views and StoredProcedures.</summary>
        /// <param name="connStr">Connection string to use to open the database.</param>
        /// <param name="owner">Ownership type.</param>
        /// <param name="status">Object to call to update status. If null, no calls are made.</param>
        public void LoadMetadata(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status) {
            if (status != null)
                status(WrDatabase.TYPE.START, database);
            // Tables are listed first without columns. Each entry is then rebuilt with its column
            // list, and each GetColumns call opens its own connection. Views follow the same two
            // steps.
            tables = GetTables(connStr, owner, status);
            for (int i = 0; i < tables.Length; i++) {
                WrColumn[] colList = GetColumns(tables[i], connStr, owner);
                tables[i] = new WrTable(tables[i].Schema, tables[i].Name, tables[i].Description, tables[i].IsSystem, colList);
            }

            views = GetViews(connStr, owner, status);
            for (int i = 0; i < views.Length; i++) {
                WrColumn[] colList = GetColumns(views[i], connStr, owner);
                views[i] = new WrView(views[i].Schema, views[i].Name, views[i].Description, views[i].IsSystem, colList);
            }

            // Procedures are loaded last. An exception in any earlier step leaves this array as it
            // was, while tables may already be set, so MetadataLoaded can be true with views and
            // procedures unloaded.
            procedures = GetStoredProcedures(connStr, owner, status);
        }

        /// <summary>Get a list of the names of all the tables in a database.</summary>
        /// <param name="connStr">Connection string to use to open the database.</param>
        /// <param name="owner">Ownership type.</param>
        /// <param name="status">Object to call to update status. If null, no calls are made.</param>
        /// <returns>Array of the names of all tables in order of name.</returns>
        private WrTable[] GetTables(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status) {
            // The provider's type name is the key into the shared fallback dictionaries.
            string vendor = providerFactory.GetType().FullName;
            List<WrTable> tableList = new List<WrTable>();
            using (DbConnection myConnection = providerFactory.CreateConnection()) {
                myConnection.ConnectionString = connStr;
                myConnection.Open();

                /// this uses the INFORMATION_SCHEMA method because for some reason I didnt seem to be 
                /// able to get the column_description using the GetSchema method.

                //try INFORMATION_SCHEMA first without junk text in WHERE clause
                if (!forceGetSchema && !useGetSchema.ContainsKey(vendor)) {
                    try {
                        using (DbCommand cmd = providerFactory.CreateCommand()) {
                            cmd.Connection = myConnection;
                            cmd.CommandType = CommandType.Text;
                            // Each row is treated as a base table. The schema comes from the
                            // optional table_schema column, and the description from the optional
                            // table_comment column.
                            cmd.CommandText = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE (table_type = 'BASE TABLE') ORDER BY table_name";

                            using (DbDataReader myReader = cmd.ExecuteReader()) {
                                GetTableOrdinals(myReader);
                                while (myReader.Read()) {
                                    string tblName = myReader.GetString(ordSelectTablesName);
                                    // A missing ordinal or a DBNull value both give an empty
                                    // string.
                                    string tblSchema = ordSelectTablesSchema == -1 ? "" : myReader.IsDBNull(ordSelectTablesSchema) ? "" : (myReader.GetString(ordSelectTablesSchema) ?? "").Trim();
                                    string tblDescription = ordSelectTablesDescription == -1 ? "" : myReader.IsDBNull(ordSelectTablesDescription) ? "" : (myReader.GetString(ordSelectTablesDescription) ?? "").Trim();
                                    // The dbo schema is treated as the default and stored as
                                    // empty. The comparison ignores case.
                                    if (tblSchema.ToLower() == "dbo")
                                        tblSchema = "";
                                    tableList.Add(new WrTable(tblSchema, tblName, tblDescription, false, null));
                                    if (status != null)
                                        status(WrDatabase.TYPE.TABLE, tblName);
                                }
                            }
                        }
                        // Sorted with WrTable's own comparison, whatever order the query returned.
                        tableList.Sort();
                        return tableList.ToArray();
                    } catch (Exception e) {
                        log.Info("INFORMATION_SCHEMA.TABLES failed on GetTables(" + HideSecrets(connStr) + ")", e);
                        // Records that this provider failed. It then falls through to GetSchema on
                        // the same open connection. Add throws if another call has already
                        // recorded the same vendor.
                        useGetSchema.Add(vendor, vendor);
                    }
                }

                try {
                    // The restrictions are catalog, schema, table and type, so only BASE TABLE
                    // rows come back. A DBNull schema reads as empty; a DBNull name or comment
                    // throws on its cast, which ends in the rethrow below.
                    DataTable schemaTable = myConnection.GetSchema("Tables", new[] { null, null, null, "BASE TABLE" });
                    bool descr = schemaTable.Columns.Contains("table_comment");
                    foreach (DataRow row in schemaTable.Rows) {
                        string tblName = ((string)row["table_name"]).Trim();
                        string tblSchema = (row["table_schema"] as string ?? "").Trim();
                        if (tblSchema.ToLower() == "dbo")
                            tblSchema = "";
                        // table_comment is read only when the provider's schema table has that
                        // column.
                        string tblDescription = descr ? ((string)row["table_comment"] ?? "").Trim() : "";
                        tableList.Add(new WrTable(tblSchema, tblName, tblDescription, false, null));
                        if (status != null)
                            status(WrDatabase.TYPE.TABLE, tblName);
                    }
                    tableList.Sort();
                    return tableList.ToArray();
                } catch (Exception e) {
                    log.Warn("GetSchema() failed on GetTables(" + HideSecrets(connStr) + ")", e);
                    throw;
                }
            }
        }


        /// <summary>Get a list of the names of all the tables in a database.</summary>
        /// <param name="connStr">Connection string to use to open the database.</param>
        /// <param name="owner">Ownership type.</param>
        /// <param name="status">Object to call to update status. If null, no calls are made.</param>
        /// <returns>Array of the names of all tables in order of name.</returns>
        private WrView[] GetViews(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status) {
            string vendor = providerFactory.GetType().FullName;
            List<WrView> viewList = new List<WrView>();
            using (DbConnection myConnection = providerFactory.CreateConnection()) {
                myConnection.ConnectionString = connStr;
                myConnection.Open();

                /// this uses the INFORMATION_SCHEMA method because for some reason I didnt seem to be 
                /// able to get the column_description using the GetSchema method.

                //try INFORMATION_SCHEMA first without junk text in WHERE clause
                if (!forceGetSchema && !useGetSchema.ContainsKey(vendor)) {
                    try {
                        using (DbCommand cmd = providerFactory.CreateCommand()) {
                            cmd.Connection = myConnection;
                            cmd.CommandType = CommandType.Text;
                            // Same as GetTables, except the query keeps table_type = 'VIEW'.
                            cmd.CommandText = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE (table_type = 'VIEW') ORDER BY table_name";

                            using (DbDataReader myReader = cmd.ExecuteReader()) {
                                GetViewOrdinals(myReader);
                                while (myReader.Read()) {
                                    string viewName = myReader.GetString(ordSelectViewsName);
                                    string viewSchema = ordSelectViewsSchema == -1 ? "" : myReader.IsDBNull(ordSelectViewsSchema) ? "" : (myReader.GetString(ordSelectViewsSchema) ?? "").Trim();
                                    string viewDescription = ordSelectViewsDescription == -1 ? "" : myReader.IsDBNull(ordSelectViewsDescription) ? "" : (myReader.GetString(ordSelectViewsDescription) ?? "").Trim();
                                    if (viewSchema.ToLower() == "dbo")
                                        viewSchema = "";
                                    viewList.Add(new WrView(viewSchema, viewName, viewDescription, false, null));
                                    if (status != null)
                                        status(WrDatabase.TYPE.VIEW, viewName);
                                }
                            }
                        }
                        viewList.Sort();
                        return viewList.ToArray();
                    } catch (Exception e) {
                        log.Info("INFORMATION_SCHEMA.TABLES failed on GetViews(" + HideSecrets(connStr) + ")", e);
                        useGetSchema.Add(vendor, vendor);
                    }
                }

                try {
                    // Unlike the tables call, there are no restrictions here, so every view the
                    // provider reports is listed.
                    DataTable schemaTable = myConnection.GetSchema("Views");
                    bool descr = schemaTable.Columns.Contains("table_comment");
                    foreach (DataRow row in schemaTable.Rows) {
                        string tblName = ((string)row["table_name"]).Trim();
                        string tblSchema = (row["table_schema"] as string ?? "").Trim();
                        if (tblSchema.ToLower() == "dbo")
                            tblSchema = "";
                        string tblDescription = descr ? ((string)row["table_comment"] ?? "").Trim() : "";
                        viewList.Add(new WrView(tblSchema, tblName, tblDescription, false, null));
                        if (status != null)
                            status(WrDatabase.TYPE.VIEW, tblName);
                    }
                    viewList.Sort();
                    return viewList.ToArray();
                } catch (Exception e) {
                    log.Warn("GetSchema() failed on GetViews(" + HideSecrets(connStr) + ")", e);
                    throw;
                }
            }
        }

        /// <summary>Get a list of the names of all the tables in a database.</summary>
        /// <param name="table">Table or View to get columns for.</param>
        /// <param name="connStr">Connection string to use to open the database.</param>
        /// <param name="owner">Ownership type.</param>
        /// <returns>Array of the names of all tables in order of name.</returns>
        private WrColumn[] GetColumns(WrBaseTable table, string connStr, WrVendor.ELEM_OWNER owner) {
            string vendor = providerFactory.GetType().FullName;
            List<WrColumn> colList = new List<WrColumn>();
            try {
                using (DbConnection myConnection = providerFactory.CreateConnection()) {
                    myConnection.ConnectionString = connStr;
                    myConnection.Open();

                    if (!forceGetSchema && !useGetSchema.ContainsKey(vendor)) {
                        // Maps a lowercased foreign-key column name to
                        // "referencedTable.referencedColumn". A column without an entry gets a
                        // null fk.
                        Hashtable pkfk = new Hashtable();
                        //First try to get pk/fk data
                        //Note it is allowed to have both pk and fk info
                        if (!noPkFkInfo.ContainsKey(vendor) && (owner & WrVendor.ELEM_OWNER.KEY_JOINS) != 0) {
                            try {
                                using (DbCommand cmd = providerFactory.CreateCommand()) {
                                    cmd.Connection = myConnection;
                                    cmd.CommandType = CommandType.Text;
                                    cmd.CommandText = string.Format("SELECT ccu1.TABLE_NAME as fkTable, ccu1.COLUMN_NAME as fkColumn, ccu2.TABLE_NAME as referencedTable, ccu2.COLUMN_NAME as referencedColumn " +
                                        "FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE ccu1, INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE ccu2, INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc " +
                                        "WHERE rc.CONSTRAINT_NAME = ccu1.CONSTRAINT_NAME AND rc.UNIQUE_CONSTRAINT_NAME = ccu2.CONSTRAINT_NAME" +
                                        " AND ccu1.TABLE_NAME = '{0}'", QuoteSql(table.FullName));

                                    using (DbDataReader myReader = cmd.ExecuteReader()) {
                                        while (myReader.Read()) {
                                            // the fk part of the key has to be lowercase to work so we set that here.
                                            string key = myReader.GetString(1).ToLower().Trim();
                                            string value = myReader.GetString(2).Trim() + "." + myReader.GetString(3).Trim();
                                            if (!string.IsNullOrEmpty(key))
                                                pkfk[key] = value;
                                        }
                                    }
                                }
                            } catch (Exception e) {
                                // A failure here marks only the key-join query as unsupported.
                                // Columns are still read from INFORMATION_SCHEMA.
                                log.Info("INFORMATION_SCHEMA.TABLES failed on GetViews(" + HideSecrets(connStr) + ")", e);
                                noPkFkInfo.Add(vendor, vendor);
                            }
                        }

                        //try INFORMATION_SCHEMA first without junk text in WHERE clause
                        using (DbCommand cmd = providerFactory.CreateCommand()) {
                            cmd.Connection = myConnection;
                            cmd.CommandType = CommandType.Text;
                            // Only the table name is filtered, so two tables with the same name in
                            // different schemas return their columns together.
                            cmd.CommandText = string.Format("SELECT * from INFORMATION_SCHEMA.COLUMNS where table_name='{0}'", QuoteSql(table.Name));

                            using (DbDataReader myReader = cmd.ExecuteReader()) {
                                // The column ordinals are cached per instance on the first reader
                                // and reused for every later table and view. This assumes
                                // INFORMATION_SCHEMA.COLUMNS has the same layout on each call.
                                GetColumnOrdinals(myReader);
                                while (myReader.Read()) {
                                    string colName = myReader.GetString(ordSelectColumnName);
                                    DbType colType = ConvertFromDbType(myReader.GetString(ordSelectColumnDataType));
                                    string description = ordSelectColumnDescription == -1 ? "" : myReader.IsDBNull(ordSelectColumnDescription) ? "" : (myReader.GetString(ordSelectColumnDescription) ?? "").Trim();
                                    // the fk needs to be lowercase when retrieving from the psedo hashtable.  pk/fk are paired together.
                                    string fk = (string)pkfk[colName.ToLower()];

                                    colList.Add(new WrColumn(colName, description, colType, fk));
                                }
                            }
                        }
                        return colList.ToArray();
                    }

                    // Restrictions are catalog, schema, table and column. An empty schema becomes
                    // null so it matches any schema, which covers the dbo case mapped to empty
                    // earlier.
                    DataTable schemaTable = myConnection.GetSchema("Columns", new[] { null, string.IsNullOrEmpty(table.Schema) ? null : table.Schema, table.Name, null });
                    bool descr = schemaTable.Columns.Contains("column_comment");
                    foreach (DataRow row in schemaTable.Rows) {
                        string colName = ((string)row["column_name"]).Trim();
                        string description = descr ? ((string)row["column_comment"] ?? "").Trim() : "";
                        DbType colType = ConvertFromDbType(((string)row["data_type"]).Trim());
                        // The GetSchema path never reports foreign keys.
                        colList.Add(new WrColumn(colName, description, colType, null));
                    }
                    return colList.ToArray();
                }
            } catch (Exception e) {
                // Any failure while reading columns is logged with the table name and then
                // rethrown. This aborts the whole metadata load.
                log.Warn(string.Format("GetColumns({0}, {1})", table.FullName, HideSecrets(connStr)), e);
                throw;
            }
        }

        /// <summary>Get a list of the names of all the stored procedures and functions in a database.</summary>
        /// <param name="connStr">Connection string to use to open the database.</param>
        /// <param name="owner">Ownership type.</param>
        /// <param name="status">Object to call to update status. If null, no calls are made.</param>
        /// <returns>Array of the names of all stored procedures and functions in order of name.</returns>
        private WrStoredProcedure[] GetStoredProcedures(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status) {
            List<WrStoredProcedure> procList = new List<WrStoredProcedure>();
            using (DbConnection myConnection = providerFactory.CreateConnection()) {
                myConnection.ConnectionString = connStr;
                myConnection.Open();

                //try INFORMATION_SCHEMA first without junk text in WHERE clause
                if (!forceGetSchema && !useGetSchema.ContainsKey(providerFactory.GetType().FullName)) {
                    try {
                        using (DbCommand cmd = providerFactory.CreateCommand()) {
                            cmd.Connection = myConnection;
                            cmd.CommandType = CommandType.Text;
                            // Only routines of type PROCEDURE are read here. Their schema is
                            // stored as null, so the parameter query below filters on
                            // SPECIFIC_NAME alone.
                            cmd.CommandText = "SELECT routine_name FROM INFORMATION_SCHEMA.ROUTINES WHERE routine_type = N'PROCEDURE' order by routine_name";
                            using (DbDataReader myReader = cmd.ExecuteReader()) {
                                while (myReader.Read()) {
                                    string procName = myReader.GetString(0);
                                    procList.Add(new WrStoredProcedure(null, procName, "", false, new WrProcParam[0]));
                                    if (status != null)
                                        status(WrDatabase.TYPE.PROCEDURE, procName);
                                }
                            }
                        }

                        // A parameter failure is logged but not rethrown. Procedures without
                        // parameters loaded yet keep their empty parameter arrays.
                        try {
                            for (int i = 0; i < procList.Count; i++) {
                                using (DbCommand cmd = providerFactory.CreateCommand()) {
                                    cmd.Connection = myConnection;
                                    cmd.CommandType = CommandType.Text;
                                    cmd.CommandText = string.Format("SELECT PARAMETER_NAME, DATA_TYPE, PARAMETER_MODE FROM INFORMATION_SCHEMA.PARAMETERS WHERE {0}",
                                        string.IsNullOrEmpty(procList[i].Schema) ? string.Format("SPECIFIC_NAME = '{0}'", QuoteSql(procList[i].Name)) :
                                        string.Format("SPECIFIC_SCHEMA = '{0}' AND SPECIFIC_NAME = '{1}'", QuoteSql(procList[i].Schema), QuoteSql(procList[i].Name)));
                                    List<WrProcParam> paramList = new List<WrProcParam>();
                                    using (DbDataReader myReader = cmd.ExecuteReader()) {
                                        while (myReader.Read()) {
                                            string name = (myReader.GetString(0) ?? "").Trim();
                                            DbType type = ConvertFromDbType(myReader.GetString(1).Trim());
                                            string mode = (myReader.GetString(2) ?? "").ToUpper().Trim();
                                            ParameterDirection direction;
                                            // A parameter with no name is treated as the return
                                            // value. Any mode other than IN or OUT, including
                                            // INOUT or an empty mode, becomes InputOutput.
                                            if (name.Length == 0)
                                                direction = ParameterDirection.ReturnValue;
                                            else if (mode == "IN")
                                                direction = ParameterDirection.Input;
                                            else if (mode == "OUT")
                                                direction = ParameterDirection.Output;
                                            else
                                                direction = ParameterDirection.InputOutput;
                                            paramList.Add(new WrProcParam(name, type, 0, false, direction));
                                            if (status != null)
                                                status(WrDatabase.TYPE.PARAMETER, procList[i].Name + "." + name);
                                        }
                                    }
                                    // Each procedure entry is replaced with a copy that carries
                                    // its parameters.
                                    procList[i] = new WrStoredProcedure(procList[i], paramList.ToArray());
                                }
                            }
                        } catch (Exception e) {
                            log.Warn(" failed - GetStoredProcedures(" + HideSecrets(connStr) + ")", e);
                        }
                        return procList.ToArray();
                    } catch (Exception e) {
                        log.Warn("select INFORMATION_SCHEMA.ROUTINES failed - GetStoredProcedures(" + HideSecrets(connStr) + ")", e);
                        procList.Clear();
                    }
                }

                try {
                    DataTable procTable = myConnection.GetSchema("Procedures");
                    foreach (DataRow row in procTable.Rows) {
                        // A DBNull or null schema reads as empty.
                        string procSchema = (row["routine_schema"] as string ?? "").Trim();
                        string procName = ((string)row["routine_name"]).Trim();
                        procList.Add(new WrStoredProcedure(procSchema, procName, "", false, new WrProcParam[0]));
                        if (status != null)
                            status(WrDatabase.TYPE.PROCEDURE, procName);
                    }

                    try {
                        for (int i = 0; i < procList.Count; i++) {
                            // Restrictions are catalog, schema, name and parameter. Only the name
                            // is filtered here, so procedures with the same name in different
                            // schemas share results.
                            DataTable paramTable = myConnection.GetSchema("Procedure Parameters", new[] { null, null, procList[i].Name, null });
                            // With no rows, the procedure keeps its empty parameter array.
                            if (paramTable.Rows.Count == 0)
                                continue;
                            List<WrProcParam> paramList = new List<WrProcParam>();
                            foreach (DataRow row in paramTable.Rows) {
                                string name = ((string)row["parameter_name"] ?? "").Trim();
                                DbType type = ConvertFromDbType(((string)row["data_type"]).Trim());
                                string mode = ((string)row["parameter_mode"] ?? "").ToUpper().Trim();
                                ParameterDirection direction;
                                if (name.Length == 0)
                                    direction = ParameterDirection.ReturnValue;
                                else if (mode == "IN")
                                    direction = ParameterDirection.Input;
                                else if (mode == "OUT")
                                    direction = ParameterDirection.Output;
                                else
                                    direction = ParameterDirection.InputOutput;
                                paramList.Add(new WrProcParam(name, type, 0, false, direction));
                            }
                            procList[i] = new WrStoredProcedure(procList[i], paramList.ToArray());
                        }
                    } catch (Exception e) {
                        log.Warn("GetSchema(\"Procedures Parameters\") failed - GetStoredProcedures(" + HideSecrets(connStr) + ")", e);
                    }
                } catch (Exception e) {
                    log.Warn("GetSchema(\"Procedures\") failed - GetStoredProcedures(" + HideSecrets(connStr) + ")", e);
                    throw;
                }
            }
            return procList.ToArray();
        }

        private string GetCommandLine(WrCredentials credentials) {
            return WrVendor.ConnectionString(providerFactory, server, database, credentials, true);
        }

        /// <summary>Compare databases by name.</summary>
        /// <param name="obj">Database to compare to.</param>
        /// <returns>Standard values returned by CompareTo().</returns>
        public int CompareTo(object obj) {
            WrUnknownDatabase other = obj as WrUnknownDatabase;
            if (other == null)
                return 1;
            // Ordering is by database name only. Anything that is not a WrUnknownDatabase,
            // including null, sorts before this one.
            return database.CompareTo(other.database);
        }

        /// <summary>
        /// Resolves the column positions once per instance. Schema and comment columns are optional
        /// and stay -1 when the reader lacks them. table_name is required: GetOrdinal throws if it
        /// is missing, which sends the caller to its GetSchema fallback.
        /// </summary>
        private void GetTableOrdinals(DbDataReader myReader) {
            if (ordSelectTablesName != -1)
                return;
            try {
                ordSelectTablesSchema = myReader.GetOrdinal("table_schema");
            } catch (Exception) {
            }
            try {
                ordSelectTablesDescription = myReader.GetOrdinal("table_comment");
            } catch (Exception) {
            }
            // The name ordinal is set last because it doubles as the "already resolved" flag. If
            // an optional lookup throws, the flag stays -1 and the next call tries again.
            ordSelectTablesName = myReader.GetOrdinal("table_name");
        }

        private void GetViewOrdinals(DbDataReader myReader) {
            if (ordSelectViewsName != -1)
                return;
            try {
                ordSelectViewsSchema = myReader.GetOrdinal("table_schema");
            } catch (Exception) {
            }
            try {
                ordSelectViewsDescription = myReader.GetOrdinal("table_comment");
            } catch (Exception) {
            }
            // Set last for the same reason as in GetTableOrdinals: a set name ordinal means the
            // other ordinals have already been resolved.
            ordSelectViewsName = myReader.GetOrdinal("table_name");
        }

        private void GetColumnOrdinals(DbDataReader myReader) {
            if (ordSelectColumnName != -1)
                return;

            // data_type is required and is resolved before the name flag. If it is missing, the
            // exception leaves the flag unset.
            ordSelectColumnDataType = myReader.GetOrdinal("data_type");
            try {
                ordSelectColumnDescription = myReader.GetOrdinal("column_comment");
            } catch (Exception) {
            }
            // Set last so that a set name ordinal guarantees data_type was found.
            ordSelectColumnName = myReader.GetOrdinal("column_name");
        }
    }

    internal class WrUnknownDataReader : WrDataReader
    {
        public WrUnknownDataReader(IDataReader data) 
            : base(data) {
        }

        /// <summary>
        /// Returns a timestamp as a tick count. DateTime fields give their own Ticks. Any other
        /// field is read as 8 bytes, with the first byte as the most significant. For example,
        /// bytes 00 00 00 00 00 00 01 02 give 258.
        /// </summary>
        override public long GetTimestamp(int ordinal) {
            Trap.trap();
            if (reader.GetFieldType(ordinal) == typeof(DateTime))
                return reader.GetDateTime(ordinal).Ticks;
            // Exactly 8 bytes are requested, so the result fills a long. If the field holds fewer
            // bytes, the unread trailing entries stay zero.
            byte[] ary = new byte[8];
            reader.GetBytes(ordinal, 0, ary, 0, 8);
            long ticks = 0;
            for (int i = 0; i < 8; i++) {
                // Shifts the previous bytes left before OR-ing in the next one, which builds a
                // big-endian value.
                ticks <<= 8;
                ticks |= ary[i];
            }
            return ticks;
        }
    }

    /// <summary>Find servers, get list of databases, create a database - all for a given vendor.</summary>
    public class WrUnknownServer : IWrServer, IComparable
    {
        /// <summary>Server name.</summary>
        protected readonly string name;
        /// <summary>The provider.</summary>
        protected readonly DbProviderFactory providerFactory;

        /// <summary>Holds providers that we have found out dont support getSchema so we dont bother with the query next time.</summary>
        private static readonly IDictionary<string, string> useGetSchema = new Dictionary<string, string>();

        //log4net logger
        private static readonly ILog log = LogManager.GetLogger(typeof(WrUnknownServer));

        //force this to always go through the GetSchema method
        private static readonly bool forceGetSchema = false;
        static WrUnknownServer() {
            if (ConfigManager.AppSettings["meta-use-getschema"] == "true")
                forceGetSchema = true;
        }

        /// <summary>Create execute connection.</summary>
        /// <param name="providerFactory">The provider.</param>
        /// <param name="name">Server name.</param>
        public WrUnknownServer(DbProviderFactory providerFactory, string name) {
            this.name = name;
            this.providerFactory = providerFactory;
        }

        /// <summary>Returns the name of the server.</summary>
        public string Name { get { return name; } }

        /// <summary>Get list of all accessable databases on this server.</summary>
        /// <param name="credentials">What to use to authenticate to the server.</param>
        /// <returns>An array (alphabetical order) of all databases on this server that the connection can see.</returns>
        public IWrDatabase[] GetDatabases(WrCredentials credentials) {
            // The database is null, so the connection targets the server alone.
            return GetDatabases(WrVendor.ConnectionString(providerFactory, name, null, credentials, true));
        }

        /// <summary>Get list of all accessable databases on this server.</summary>
        /// <param name="connStr">The connection string to use to authenticate to open the connection.</param>
        /// <returns>An array (alphabetical order) of all databases on this server that the connection can see.</returns>
        public virtual IWrDatabase[] GetDatabases(string connStr) {
            // if this provider has not failed before try the schemata method
            string vendor = providerFactory.GetType().FullName;
            List<IWrDatabase> databaseList = new List<IWrDatabase>();

            using (IDbConnection myConnection = providerFactory.CreateConnection()) {
                myConnection.ConnectionString = connStr;
                myConnection.Open();
                try {
                    // Each SCHEMA_NAME row is listed as a database. Names that are empty after
                    // trimming are skipped.
                    if (!forceGetSchema && !useGetSchema.ContainsKey(vendor)) {
                        using (IDbCommand myCommand = myConnection.CreateCommand()) {
                            myCommand.CommandText = "SELECT SCHEMA_NAME FROM INFORMATION_SCHEMA.SCHEMATA";
                            using (IDataReader myReader = myCommand.ExecuteReader()) {
                                while (myReader.Read()) {
                                    string dbName = myReader.GetString(0).Trim();
                                    if (dbName.Length > 0)
                                        databaseList.Add(new WrUnknownDatabase(providerFactory, name, dbName));
                                }
                            }
                        }
                        databaseList.Sort();
                        return databaseList.ToArray();
                    }
                } catch (Exception e) {
                    log.Info("select INFORMATION_SCHEMA.SCHEMATA failed on GetDatabases(" + WrUnknownDatabase.HideSecrets(connStr) + ")", e);
                    // Once the query fails, it is not tried again for this provider. Any rows read
                    // before the failure stay in the list and may be added again by the GetSchema
                    // fallback.
                    useGetSchema.Add(vendor, vendor);
                }

                // GetSchema exists only on DbConnection. For other connections, and when GetSchema
                // fails, this returns whatever was collected, possibly an empty array.
                if (myConnection is DbConnection) {
                    try {
                        foreach (DataRow row in ((DbConnection)myConnection).GetSchema("Databases").Rows) {
                            string dbName = ((string)row["database_name"]).Trim();
                            if (dbName.Length > 0)
                                databaseList.Add(new WrUnknownDatabase(providerFactory, name, dbName));
                        }
                        databaseList.Sort();
                        return databaseList.ToArray();
                    } catch (Exception e) {
                        Trap.trap();
                        log.Info("GetSchema() failed on GetDatabases(" + WrUnknownDatabase.HideSecrets(connStr) + ")", e);
                    }
                }
            }
            return databaseList.ToArray();
        }

        /// <summary>Override this method in a subclass to return a more descriptive implementation.</summary>
        /// <param name="database">Database to use.</param>
        /// <param name="credentials">What to use to authenticate to the database.</param>
        /// <returns>A database object.</returns>
        public virtual IWrDatabase CreateDatabase(string database, WrCredentials credentials) {
            return new WrUnknownDatabase(providerFactory, name, database);
        }

        /// <summary>Compare connections by name.</summary>
        /// <param name="obj">Server to compare to.</param>
        /// <returns>Standard values returned by CompareTo().</returns>
        public int CompareTo(object obj) {
            // Ordering is by server name only. A non-server object, including null, sorts before
            // this one.
            WrUnknownServer other = obj as WrUnknownServer;
            if (other == null)
                return 1;
            return name.CompareTo(other.name);
        }
    }

    /// <summary>Provides SQL syntax for differences between SQL databases.</summary>
    class WrUnknownSyntax : WrSyntax
    {
        private readonly DbProviderFactory providerFactory;
        private readonly string odbcProvider;

        /// <summary>Instance of the database engine.</summary>
        public WrUnknownSyntax(DbProviderFactory providerFactory, string odbcProvider) {
            this.providerFactory = providerFactory;
            this.odbcProvider = odbcProvider;
        }

        /// <summary>Used to convert the intermediate "select*from table" into a native select statement.</summary>
        /// <param name="select">Intermediate select statement, in the form "select* from table..."</param>
        /// <returns>Native select statement. </returns>
        public override string EncodeSelect(string select) {
            return select;
        }

        /// <summary>Create a connection string.</summary>
        /// <param name="server">The server to attempt to connect to.</param>
        /// <param name="database">The database to attempt to connect to.</param>
        /// <param name="credentials">Credentials to pass to the server.</param>
        /// <returns>The newly generated connection string.</returns>
        public string ConnectionString(string server, string database, WrCredentials credentials) {
            Trap.trap();
            DbConnectionStringBuilder builder = providerFactory.CreateConnectionStringBuilder();
            if (!string.IsNullOrEmpty(odbcProvider))
                builder.Add("Driver", odbcProvider);
            // A database that is missing or empty, together with a dot in the server name, is
            // treated as a file path. The dot check runs before the null check, so a null server
            // throws here.
            if (string.IsNullOrEmpty(database) && server.IndexOf('.') != -1) {
                Trap.trap();
                // For SQLXPRESS, we need to point to an MDF file
                // don't make something up if no name was given
                if (!string.IsNullOrEmpty(server)) {
                    builder.Add("Server", server);
                    // FileUtils.FullPath is applied to the server value, and the result is used as
                    // the attached file.
                    builder.Add("AttachDbFilename", FileUtils.FullPath(server));
                }
            } else {
                builder.Add("Server", server);
                if (!string.IsNullOrEmpty(database))
                    builder.Add("Database", database);
            }
            // Windows identity adds Trusted_Connection=yes and sends no user or password.
            if (credentials.UseWindowsIdentity)
                builder.Add("Trusted_Connection", "yes");
            else {
                builder.Add("Uid", credentials.Username);
                builder.Add("Pwd", credentials.Password);
            }
            return builder.ConnectionString;
        }

        /// <summary>Convert a select string with TOP or COUNT in it to a more standard count.</summary>
        /// <param name="select">Original SQL select statement. This is a "receipt" and will be appended to in the actual sql Query.</param>
        /// <returns>New select statement - with TOP or COUNT removed.</returns>
        public override string ConvertSelect(string select) {
            WrSelectParts parts = new WrSelectParts(select);
            if (parts.HasCount) {
                Trap.trap();
                // A count query wraps the body as a derived table. For example, a body of "select
                // * from t" gives "select count(*) from (select * from t) as numrows".
                return "select count(*) from (" + parts.SelectBody + ") as numrows";
            }
            //top
            if (parts.HasTop) {
                Trap.trap();
                // Rebuilt as the select start, then "top N", then the body. For example, "select
                // top 10 a from t".
                return parts.SelectStart + ' ' + "top " + parts.NumTop + ' ' + parts.SelectBody;
            }
            Trap.trap();
            return select;
        }

        /// <summary>Convert a reference to a table to a safe (not quoted) form.</summary>
        /// <param name="tableName">Name of the table. Existing schema in the name (e.g. "dbo.mytable") is kept intact.</param>
        /// <returns>New name - cleaned up for use in the SQL engine.</returns>
        public override string SafeTableName(string tableName) {
            return tableName;
        }

        /// <summary>Convert a reference to a column to a safe (not quoted) form.</summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>New name - cleaned up for use in the SQL engine.</returns>
        public override string SafeColumnName(string columnName) {
            return columnName;
        }

        /// <summary>Combine a safe table name and column name into a "table.column" form.</summary>
        /// <param name="tableName">Name of the table (already safed).</param>
        /// <param name="columnName">Name of the column (already safed).</param>
        /// <returns>New name - cleaned up and merged for use in the SQL engine.</returns>
        public override string SafeTableColumnName(string tableName, string columnName) {
            // No quoting is applied. Both parts are joined with a dot exactly as given.
            return tableName + '.' + columnName;
        }
    }
}
