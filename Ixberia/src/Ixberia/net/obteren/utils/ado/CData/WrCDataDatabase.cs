/*
 * Reads schema metadata through a provider factory: table and view names, their columns with
 * foreign-key targets, and stored procedures with their parameters. LoadMetadata is the entry
 * point. It lists tables, then loads each table's columns, does the same for views, and finally
 * reads procedures. Each private query method opens its own connection from cdataVendor and runs
 * SQL text that app settings can replace. Column ordinals are looked up once per instance and
 * cached in the ord fields. Native type names are turned into DbType values through a static map
 * shared by all instances.
 */
#region usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using log4net;
using WindwardPlatform.net.windward.config;
using net.obteren.utils;
using net.obteren.utils.ado;

#endregion usings

namespace Ixberia.net.obteren.utils.ado.CData
{
    ///<summary>
    /// CData metadata.
    ///</summary>
    ///<threadsafety static="true" instance="false"/>
    public class WrCDataDatabase : IWrDatabase, IComparable
    {
        ///<summary>
        /// Returns true if metadata is loaded.
        ///</summary>
        public bool MetadataLoaded => tables != null;

        ///<summary>
        /// Name of database.
        ///</summary>
        public string Name => database;

        ///<summary>
        /// Default schema (in Metadata, not as prefix).
        ///</summary>
        public string DefaultSchema => null;

        /// <summary>
        /// Convert from DB's name of a type to a cross DB DbType.
        /// </summary>
        /// <param name="columnType">the native name/type.</param>
        /// <returns>the cross DB DbType.</returns>
        private DbType ConvertFromDbType(string columnType)
        {
            // The map's keys are all lowercase, so the lookup is case-insensitive. For example,
            // "VARCHAR" becomes "varchar" and maps to DbType.String.
            string ltype = columnType.ToLower();
            if (types.Contains(ltype))
                return (DbType) types[ltype];

            // This branch handles names the map does not know. They are parsed as DbType names and
            // then checked against what the provider accepts.
            try
            {
                Trap.trap();
                // The parse ignores case and uses the original text. "Guid" or "guid" gives
                // DbType.Guid. A name like "geometry" matches no DbType member, so the parse
                // throws and control goes to the catch below.
                DbType type = (DbType) Enum.Parse(typeof(DbType), columnType, true);
                DbParameter p = providerFactory.CreateParameter();
                // If the factory gives no parameter, the name is reported as Object. It is not
                // added to the map, so the same name takes this path again next time.
                if (p == null)
                    return DbType.Object;

                // the next line will throw an Exception if DbType can't be given to the database.
                p.DbType = type;
                // The value returned is what the provider's parameter holds after the assignment.
                // A successful parse is not added to the map, so each later call with that name
                // repeats the parse and the parameter test.
                return p.DbType;
            }
            catch (Exception)
            {
                // Names that fail to parse, or that the provider rejects, are stored as Object.
                // Later calls then return at the map lookup without throwing. The Contains check
                // above means this key is not present when Add runs.
                types.Add(ltype, DbType.Object);
                return DbType.Object;
            }
        }

        /// <summary>
        /// The tables available in this database.
        /// </summary>
        public WrTable[] Tables => tables;

        /// <summary>
        /// The views available in this database.
        /// </summary>
        public WrView[] Views => views;

        /// <summary>
        /// The stored procedures available in this database.
        /// </summary>
        public WrStoredProcedure[] StoredProcedures => procedures;

        ///<summary>
        ///Constructor.
        ///</summary>
        ///<param name="providerFactory">Provider for DDM.</param>
        ///<param name="server">The server (or file) for this connection (e.g. "(local)", "mysever.some.place.com").</param>
        ///<param name="database">The database to open.</param>
        public WrCDataDatabase(DbProviderFactory providerFactory, string server, string database)
        {
            this.providerFactory = providerFactory;
            this.server = server;
            this.database = database;

            // The vendor object builds every connection the metadata queries use. It is created
            // from the namespace of the provider factory's type, with the first two arguments
            // empty.
            cdataVendor = new WrCDataVendor(string.Empty, string.Empty, providerFactory.GetType().Namespace);
        }

        ///<summary>
        /// Connects to the database, gets the metadata and stores it in this object.
        ///</summary>
        /// <param name="credentials"> </param>
        /// <param name="owner">How to interpret owner names.</param>
        /// <param name="status">Generic function we call with status - can be null.</param>
        public void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // This overload turns the credentials into a connection string with GetCommandLine and
            // then follows the string-based path.
            LoadMetadata(GetCommandLine(credentials), owner, status);
        }

        /// <summary>
        /// Connects to the database, gets the metadata and stores it in this object.
        /// </summary>
        /// <param name="connStr">Connection string for connecting to the server.</param>
        /// <param name="owner">How to interpret owner names.</param>
        /// <param name="status">Generic function we call with status - can be null.</param>
        public void LoadMetadata(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // The status callback is optional. When it is given, it receives START once, then
            // TABLE for each table both while listing and while its columns load, VIEW the same
            // way, and then PROCEDURE and PARAMETER events from the procedure read.
            if (status != null)
                status(WrDatabase.TYPE.START, database);

            // The tables field is set before any columns are read, so MetadataLoaded is already
            // true during the loop below. If GetColumns throws, the exception propagates and
            // tables keeps entries without columns from that point on.
            tables = GetTables(connStr, owner, status);
            for (int i = 0; i < tables.Length; i++)
            {
                if (status != null)
                    status(WrDatabase.TYPE.TABLE, tables[i].Name);
                WrColumn[] cols = GetColumns(tables[i], connStr, owner);
                // GetTables returns entries with null columns. Each one is replaced by a new
                // WrTable that copies its schema, name, description and system flag and adds the
                // columns just read.
                tables[i] = new WrTable(tables[i].Schema, tables[i].Name, tables[i].Description, tables[i].IsSystem,
                                        cols);
            }

            // Views follow the same two steps as tables: first list them without columns, then
            // rebuild each one with its columns. Both use the same GetColumns query, which takes a
            // WrBaseTable.
            views = GetViews(connStr, owner, status);
            for (int i = 0; i < views.Length; i++)
            {
                if (status != null)
                    status(WrDatabase.TYPE.VIEW, views[i].Name);
                WrColumn[] cols = GetColumns(views[i], connStr, owner);
                views[i] = new WrView(views[i].Schema, views[i].Name, views[i].Description, views[i].IsSystem, cols);
            }

            // Procedures come last. Any failure while reading parameters is logged inside
            // GetStoredProcedures, so this assignment still receives the procedure list.
            procedures = GetStoredProcedures(connStr, owner, status);
        }

        /// <summary>
        /// Each constant names a column in a metadata result set. The int field after it holds that
        /// column's ordinal: -1 until first read, and it stays -1 when an optional column is
        /// missing from the result. Tables and views use the same column names.
        /// </summary>
        private const string selectTablesSchema = "SchemaName";

        private int ordSelectTablesSchema = -1;

        private const string selectTablesName = "TableName";

        private int ordSelectTablesName = -1;

        private const string selectTablesDescription = "Description";

        private int ordSelectTablesDescription = -1;

        private const string selectViewsSchema = "SchemaName";

        private int ordSelectViewsSchema = -1;

        private const string selectViewsName = "TableName";

        private int ordSelectViewsName = -1;

        private const string selectViewsDescription = "Description";

        private int ordSelectViewsDescription = -1;

        private const string selectColumnName = "ColumnName";

        private int ordSelectColumnName = -1;

        private const string selectColumnDataType = "DataTypeName";

        private int ordSelectColumnDataType = -1;

        private const string selectColumnDescription = "Description";

        private int ordSelectColumnDescription = -1;

        /// <summary>
        /// These columns come from the key-columns query. The foreign-key side uses "ColumnName",
        /// the same name the columns query uses, but each keeps its own cached ordinal.
        /// </summary>
        private const string selectForeignKeyColumnName = "ColumnName";

        private int ordSelectForeignKeyColumnName = -1;

        private const string selectPrimaryKeySchemaName = "ReferencedSchemaName";

        private int ordSelectPrimaryKeySchemaName = -1;

        private const string selectPrimaryKeyTableName = "ReferencedTableName";

        private int ordSelectPrimaryKeyTableName = -1;

        private const string selectPrimaryKeyColumnName = "ReferencedColumnName";

        private int ordSelectPrimaryKeyColumnName = -1;

        private const string selectStoredProceduresSchema = "SchemaName";

        private int ordSelectStoredProceduresSchema = -1;

        private const string selectStoredProceduresName = "ProcedureName";

        private int ordSelectStoredProceduresName = -1;

        private const string selectStoredProceduresDescription = "Description";

        private int ordSelectStoredProceduresDescription = -1;

        /// <summary>
        /// These columns come from the procedure-parameters query. The Length ordinal is looked up
        /// but is not read when parameters are built.
        /// </summary>
        private const string selectParameterName = "ColumnName";

        private int ordSelectParameterName = -1;

        private const string selectParameterDirection = "Direction";

        private int ordSelectParameterDirection = -1;

        private const string selectParameterDataType = "DataTypeName";

        private int ordSelectParameterDataType = -1;

        private const string selectParameterLength = "Length";

        private int ordSelectParameterLength = -1;

        private const string selectParameterDescription = "Description";

        private int ordSelectParameterDescription = -1;
        
        /// <summary>
        /// This maps lowercase native type names to DbType. The static constructor fills it with
        /// the known names, and ConvertFromDbType adds unknown names mapped to Object at run time.
        /// Every instance shares it.
        /// </summary>
        private static readonly Hashtable types;

        private static readonly ILog log = LogManager.GetLogger(typeof(WrCDataDatabase));

        ///<summary>
        /// Provider for DDM.
        ///</summary>
        protected readonly DbProviderFactory providerFactory;

        /// <summary>
        /// Every metadata query method gets a new connection from this vendor, opens it with the
        /// given connection string, and disposes it when the method returns.
        /// </summary>
        private WrCDataVendor cdataVendor;

        ///<summary>
        /// Server name.
        ///</summary>
        protected readonly string server;

        ///<summary>
        /// Database name.
        ///</summary>
        protected readonly string database;
        /// <summary>
        /// Array of tables in this database (null if LoadMetadta has not been called).
        /// </summary>
        protected WrTable[] tables = null;
        /// <summary>
        /// Array of views in this database (null if LoadMetadta has not been called).
        /// </summary>
        protected WrView[] views = null;
        /// <summary>
        /// Array of stored procedures in this database (null if LoadMetadta has not been called).
        /// </summary>
        protected WrStoredProcedure[] procedures = null;

        static WrCDataDatabase()
        {
            types = new Hashtable();
            // The keys must be lowercase because ConvertFromDbType lowercases the name before the
            // lookup. Several native names share one DbType, such as "bool" and "boolean" both
            // giving Boolean.
            types.Add("bigint", DbType.Int64);
            types.Add("bool", DbType.Boolean);
            types.Add("boolean", DbType.Boolean);
            types.Add("date", DbType.DateTime);
            types.Add("datetime", DbType.DateTime);
            types.Add("decimal", DbType.Decimal);
            types.Add("double", DbType.Double);
            types.Add("int", DbType.Int32);
            types.Add("long", DbType.Int64);
            types.Add("real", DbType.Single);
            types.Add("smallint", DbType.Int16);
            types.Add("string", DbType.String);
            types.Add("tinyint", DbType.Byte);
            types.Add("varchar", DbType.String);
            types.Add("binary", DbType.Binary);
            types.Add("time", DbType.Time);

            // Static field initializers run before this body, so the SQL defaults below are
            // already set here. A setting that is missing or empty leaves its default unchanged. A
            // replacement query must keep the same @schema, @table or @name parameter names and
            // the result column names listed above.
            NameValueCollection app = ConfigManager.AppSettings;
            string val = app["cdata-select-tables-metadata"];
            if (!string.IsNullOrEmpty(val))
                selectTablesMetadata = val;
            val = app["cdata-select-views-metadata"];
            if (!string.IsNullOrEmpty(val))
                selectViewsMetadata = val;
            val = app["cdata-select-pkfk-metadata-with-schema"];
            if (!string.IsNullOrEmpty(val))
                selectPK_FKMetadataWithSchema = val;
            val = app["cdata-select-pkfk-metadata-no-schema"];
            if (!string.IsNullOrEmpty(val))
                selectPK_FKMetadataNoSchema = val;
            val = app["cdata-select-columns-metadata-with-schema"];
            if (!string.IsNullOrEmpty(val))
                selectColumnsMetadataWithSchema = val;
            val = app["cdata-select-columns-metadata-no-schema"];
            if (!string.IsNullOrEmpty(val))
                selectColumnsMetadataNoSchema = val;
            val = app["cdata-select-stored-procedures-metadata"];
            if (!string.IsNullOrEmpty(val))
                selectStoredProceduresMetadata = val;
            val = app["cdata-select-stored-procedures-metadata-parameters"];
            if (!string.IsNullOrEmpty(val))
                selectProcParameters = val;
        }

        #region SQL

        /// <summary>
        /// The tables and views queries read the same system table and differ only in the TableType
        /// filter.
        /// </summary>
        private static string selectTablesMetadata =
            "SELECT * FROM sys_tables where TableType = 'TABLE' ORDER BY TableName";

        private static string selectViewsMetadata =
            "SELECT * FROM sys_tables where TableType = 'VIEW' ORDER BY TableName";

        /// <summary>
        /// The with-schema form is used only when the table's schema is non-empty. Tables whose
        /// schema was "dbo" or missing use the no-schema form.
        /// </summary>
        private static string selectPK_FKMetadataWithSchema =
            "SELECT * FROM sys_keycolumns WHERE SchemaName = @schema AND TableName = @table";

        private static string selectPK_FKMetadataNoSchema = "SELECT * FROM sys_keycolumns WHERE TableName = @table";

        private static string selectColumnsMetadataWithSchema =
            "SELECT * from sys_tablecolumns where SchemaName = @schema AND TableName = @table";

        private static string selectColumnsMetadataNoSchema =
            "SELECT * from sys_tablecolumns where TableName = @table";


        private static string selectStoredProceduresMetadata =
            "SELECT * FROM sys_procedures order by ProcedureName";

        private static string selectProcParameters =
            "SELECT * FROM sys_procedureparameters WHERE ProcedureName = @name";

        #endregion
        
        #region Private functions

        /// <summary>
        /// Gets a list of tables from the specified database (does not read in all the columns for the tables).
        /// </summary>
        /// <param name="connStr">Connection string to access the server</param>
        /// <returns>Array of Tables (does not read the columns)</returns>
        private WrTable[] GetTables(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // This method runs one query and builds one WrTable per row, with null columns. The
            // status callback gets TABLE for each row as it is read.
            List<WrTable> rettab = new List<WrTable>();
            using (var myConnection = cdataVendor.CreateConnection())
            {
                myConnection.ConnectionString = connStr;
                myConnection.Open();

                try
                {
                    using (var mySelectCommand = myConnection.CreateCommand())
                    {
                        // The command is bound to the inner connection reached through the
                        // wrapper's Connection property, not to the wrapper itself.
                        mySelectCommand.Connection = myConnection.Connection.Connection;
                        mySelectCommand.CommandType = CommandType.Text;
                        mySelectCommand.CommandText = selectTablesMetadata;

                        using (IDataReader myReader = mySelectCommand.ExecuteReader())
                        {
                            // Ordinals are resolved from the first reader only. Later calls on
                            // this instance reuse them, which assumes the query returns the same
                            // column layout each time.
                            GetTableOrdinals(myReader);

                            while (myReader.Read())
                            {
                                string tableName = myReader.GetString(ordSelectTablesName);
                                // Schema and description are optional. A missing column or a DB
                                // null both give "". Otherwise the value is trimmed, so " Sales "
                                // becomes "Sales".
                                string schema = ordSelectTablesSchema == -1
                                                    ? ""
                                                    : myReader.IsDBNull(ordSelectTablesSchema)
                                                          ? ""
                                                          : (myReader.GetString(ordSelectTablesSchema) ?? "").Trim();
                                string description = ordSelectTablesDescription == -1
                                                         ? ""
                                                         : myReader.IsDBNull(ordSelectTablesDescription)
                                                               ? ""
                                                               : (myReader.GetString(ordSelectTablesDescription) ?? "")
                                                                    .Trim();
                                // A schema of "dbo", in any case, is stored as empty. GetColumns
                                // then picks the query that filters by table name only.
                                if (schema.ToLower() == "dbo")
                                    schema = "";
                                rettab.Add(new WrTable(schema, tableName, description, false, null));
                                if (status != null)
                                    status(WrDatabase.TYPE.TABLE, tableName);
                            }
                        }
                    }

                    // Sorting uses WrTable's own comparison. The array is returned while the
                    // connection is still open, and the using block closes it on the way out.
                    rettab.Sort();
                    return rettab.ToArray();
                }
                catch (Exception e)
                {
                    // The failure is logged with the database name and rethrown. LoadMetadata does
                    // not catch it, so the whole load stops.
                    log.Info("sys_tables failed on GetTables(" + database + ")", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets a list of views from the specified database (does not read in all the columns for the tables).
        /// </summary>
        /// <param name="connStr">Connection string to access the server</param>
        /// <returns>Array of Views (does not read the columns)</returns>
        private WrView[] GetViews(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // This mirrors GetTables for rows whose TableType is VIEW. It uses its own set of
            // cached ordinals even though the column names are the same.
            List<WrView> rettab = new List<WrView>();
            using (var myConnection = cdataVendor.CreateConnection())
            {
                myConnection.ConnectionString = connStr;
                myConnection.Open();

                try
                {
                    using (var mySelectCommand = myConnection.CreateCommand())
                    {
                        mySelectCommand.Connection = myConnection.Connection.Connection;
                        mySelectCommand.CommandType = CommandType.Text;
                        mySelectCommand.CommandText = selectViewsMetadata;

                        using (IDataReader myReader = mySelectCommand.ExecuteReader())
                        {
                            GetViewOrdinals(myReader);

                            while (myReader.Read())
                            {
                                string tableName = myReader.GetString(ordSelectViewsName);
                                string schema = ordSelectViewsSchema == -1
                                                    ? ""
                                                    : myReader.IsDBNull(ordSelectViewsSchema)
                                                          ? ""
                                                          : (myReader.GetString(ordSelectViewsSchema) ?? "").Trim();
                                string description = ordSelectViewsDescription == -1
                                                         ? ""
                                                         : myReader.IsDBNull(ordSelectViewsDescription)
                                                               ? ""
                                                               : (myReader.GetString(ordSelectViewsDescription) ?? "")
                                                                    .Trim();
                                // As with tables, "dbo" becomes empty so that the no-schema column
                                // query is used for this view.
                                if (schema.ToLower() == "dbo")
                                    schema = "";
                                rettab.Add(new WrView(schema, tableName, description, false, null));
                                if (status != null)
                                    status(WrDatabase.TYPE.VIEW, tableName);
                            }
                        }
                    }

                    rettab.Sort();
                    return rettab.ToArray();
                }
                catch (Exception e)
                {
                    log.Info("sys_views failed on GetViews(" + database + ")", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets a list of columns for the specified table or view.
        /// </summary>
        /// <param name="table">The table or view to get the columns for.</param>
        /// <param name="connStr">Connection string to access the server</param>
        /// <returns>Array of WrColumns</returns>
        private WrColumn[] GetColumns(WrBaseTable table, string connStr, WrVendor.ELEM_OWNER owner)
        {
            // Two queries run on one connection. First the key columns build a map from
            // foreign-key column to its target. Then each table column is read and gets its
            // target, if any.
            List<WrColumn> rettab = new List<WrColumn>();
            try
            {
                using (var myConnection = cdataVendor.CreateConnection())
                {
                    myConnection.ConnectionString = connStr;
                    myConnection.Open();

                    // The map key is the lowercased, trimmed foreign-key column name. The value is
                    // "schema.table.column", or "table.column" when there is no referenced schema.
                    Hashtable fks = new Hashtable();
                    try
                    {
                        using (var mySelectCommand = myConnection.CreateCommand())
                        {
                            mySelectCommand.Connection = myConnection.Connection.Connection;
                            mySelectCommand.CommandType = CommandType.Text;

                            // The query is chosen by whether the schema is empty. Both forms bind
                            // @table, and only the with-schema form also binds @schema.
                            if (!string.IsNullOrEmpty(table.Schema))
                            {
                                mySelectCommand.CommandText = selectPK_FKMetadataWithSchema;
                                mySelectCommand.Parameters.Add(MakeParameter("@schema", table.Schema));
                                mySelectCommand.Parameters.Add(MakeParameter("@table", table.Name));
                            }
                            else
                            {
                                Trap.trap();
                                mySelectCommand.CommandText = selectPK_FKMetadataNoSchema;
                                mySelectCommand.Parameters.Add(MakeParameter("@table", table.Name));
                            }

                            using (IDataReader myReader = mySelectCommand.ExecuteReader())
                            {
                                GetFkPkOrdinals(myReader);

                                while (myReader.Read())
                                {
                                    // Rows without a foreign-key column, target table or target
                                    // column are skipped. The target schema alone may be null.
                                    if (myReader.IsDBNull(ordSelectForeignKeyColumnName) ||
                                        myReader.IsDBNull(ordSelectPrimaryKeyTableName) ||
                                        myReader.IsDBNull(ordSelectPrimaryKeyColumnName)
                                        )
                                        continue;

                                    // For example, ColumnName " OrderId ", ReferencedSchemaName
                                    // "Sales", ReferencedTableName "Orders" and
                                    // ReferencedColumnName "Id" give the key "orderid" and the
                                    // value "Sales.Orders.Id".
                                    string keyFk = myReader.GetString(ordSelectForeignKeyColumnName).ToLower().Trim();
                                    string keyPk =
                                        myReader.GetString(ordSelectPrimaryKeyTableName).Trim() + "." +
                                        myReader.GetString(ordSelectPrimaryKeyColumnName).Trim();
                                    string keyPsc = myReader.IsDBNull(ordSelectPrimaryKeySchemaName)
                                                        ? null
                                                        : myReader.GetString(ordSelectPrimaryKeySchemaName);
                                    if (!string.IsNullOrEmpty(keyPsc))
                                        keyPk = keyPsc + "." + keyPk;
                                    // If the same foreign-key column appears twice, Hashtable.Add
                                    // throws. The catch below logs it, and the map keeps only the
                                    // entries added before that row.
                                    if (!string.IsNullOrEmpty(keyFk))
                                        fks.Add(keyFk, keyPk);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed key query does not stop column loading. Columns are still
                        // returned, with no foreign-key target for any column not already in the
                        // map.
                        log.Info("read PK:FK failed on GetColumns(" + table.FullName + ", " + database + ")", e);
                    }

                    using (var mySelectCommand = myConnection.CreateCommand())
                    {
                        mySelectCommand.Connection = myConnection.Connection.Connection;
                        mySelectCommand.CommandType = CommandType.Text;

                        if (!string.IsNullOrEmpty(table.Schema))
                        {
                            mySelectCommand.CommandText = selectColumnsMetadataWithSchema;
                            mySelectCommand.Parameters.Add(MakeParameter("@schema", table.Schema));
                            mySelectCommand.Parameters.Add(MakeParameter("@table", table.Name));
                        }
                        else
                        {
                            Trap.trap();
                            mySelectCommand.CommandText = selectColumnsMetadataNoSchema;
                            mySelectCommand.Parameters.Add(MakeParameter("@table", table.Name));
                        }

                        using (IDataReader myReader = mySelectCommand.ExecuteReader())
                        {
                            GetColumnOrdinals(myReader);

                            while (myReader.Read())
                            {
                                string columnName = myReader.GetString(ordSelectColumnName);
                                // The type name goes through the shared map or the parse fallback.
                                // An unrecognised type becomes DbType.Object instead of failing
                                // the column.
                                DbType columnType = ConvertFromDbType(myReader.GetString(ordSelectColumnDataType));
                                string description = ordSelectColumnDescription == -1
                                                         ? ""
                                                         : myReader.IsDBNull(ordSelectColumnDescription)
                                                               ? ""
                                                               : (myReader.GetString(ordSelectColumnDescription) ?? "")
                                                                    .Trim();
                                // The lookup lowercases the column name to match the map's keys.
                                // If a column has no entry, the indexer returns null and the
                                // column has no target.
                                string pkTable = (string) fks[columnName.ToLower()];
                                rettab.Add(new WrColumn(columnName, description, columnType, pkTable));
                            }
                        }
                    }

                    return rettab.ToArray();
                }
            }
            catch (Exception e)
            {
                // Unlike the key query, a failure here is logged as a warning and rethrown to
                // LoadMetadata.
                log.Warn("GetColumns("+ table.FullName + ", " + database + ")", e);
                throw;
            }
        }

        /// <summary>
        /// Gets a list of stored procedures from the specified database.
        /// </summary>
        /// <param name="connStr">Connection string to access the server</param>
        /// <returns>Array of WrStoredProcedures</returns>
        private WrStoredProcedure[] GetStoredProcedures(String connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // This works in two passes on one connection. First it lists procedures with empty
            // parameter arrays. After that reader is disposed, it runs one parameter query per
            // procedure and swaps in a filled copy.
            List<WrStoredProcedure> rettab = new List<WrStoredProcedure>();
            using (var myConnection = cdataVendor.CreateConnection())
            {
                myConnection.ConnectionString = connStr;
                myConnection.Open();

                try
                {
                    using (var mySelectCommand = myConnection.CreateCommand())
                    {
                        mySelectCommand.Connection = myConnection.Connection.Connection;
                        mySelectCommand.CommandType = CommandType.Text;
                        mySelectCommand.CommandText = selectStoredProceduresMetadata;
                        using (IDataReader myReader = mySelectCommand.ExecuteReader())
                        {
                            GetStoredProceduresOrdinals(myReader);

                            while (myReader.Read())
                            {
                                string iname = myReader.GetString(ordSelectStoredProceduresName);
                                string desc = ordSelectStoredProceduresDescription == -1
                                                  ? ""
                                                  : myReader.IsDBNull(ordSelectStoredProceduresDescription)
                                                        ? ""
                                                        : (myReader.GetString(ordSelectStoredProceduresDescription) ??
                                                           "")
                                                             .Trim();
                                // Here a missing or null schema gives null, not "". Procedures do
                                // not get the "dbo" mapping that tables and views get.
                                string schema = ordSelectStoredProceduresSchema == -1 ||
                                                myReader.IsDBNull(ordSelectStoredProceduresSchema)
                                                    ? null
                                                    : (myReader.GetString(ordSelectStoredProceduresSchema) ?? "").Trim();
                                // Procedures are stored with their schema (null if none) and empty
                                // parameters until the second pass fills them in.
                                rettab.Add(new WrStoredProcedure(schema, iname, desc, false, new WrProcParam[0]));
                                if (status != null)
                                    status(WrDatabase.TYPE.PROCEDURE, iname);
                            }
                        }
                    }

                    // next we need the parameters.
                    try
                    {
                        // Parameters are read in list order. If one query fails, the catch below
                        // ends the loop. Procedures already processed keep their parameters and
                        // the rest keep empty arrays.
                        for (int i = 0; i < rettab.Count; i++)
                        {
                            using (var mySelectCommand = myConnection.CreateCommand())
                            {
                                mySelectCommand.Connection = myConnection.Connection.Connection;
                                mySelectCommand.CommandType = CommandType.Text;
                                mySelectCommand.CommandText = selectProcParameters;
                                mySelectCommand.Parameters.Add(MakeParameter("@name", rettab[i].Name));

                                List<WrProcParam> parms = new List<WrProcParam>();
                                using (IDataReader myReader = mySelectCommand.ExecuteReader())
                                {
                                    GetParameterOrdinals(myReader);

                                    while (myReader.Read())
                                    {
                                        // An empty or whitespace-only parameter name is always
                                        // treated as the return value, whatever the direction
                                        // column says.
                                        string pname = (myReader.GetString(ordSelectParameterName) ?? "").Trim();
                                        DbType dt =
                                            ConvertFromDbType(myReader.GetString(ordSelectParameterDataType).Trim());

                                        string direction = (myReader.GetString(ordSelectParameterDirection) ?? "")
                                            .ToUpper().Trim();
                                        ParameterDirection pdir;
                                        // For named parameters the direction is a code compared as
                                        // text. For example, "2" gives InputOutput and "5" gives
                                        // ReturnValue. Anything else, including an empty string,
                                        // becomes Input.
                                        if (pname.Length == 0)
                                            pdir = ParameterDirection.ReturnValue;
                                        else if (direction == "1")
                                            pdir = ParameterDirection.Input;
                                        else if (direction == "2")
                                            pdir = ParameterDirection.InputOutput;
                                        else if (direction == "4")
                                            pdir = ParameterDirection.Output;
                                        else if (direction == "5")
                                            pdir = ParameterDirection.ReturnValue;
                                        else
                                            pdir = ParameterDirection.Input;
                                        // Every parameter is built with size 0 and the flag false,
                                        // whatever the length column holds.
                                        parms.Add(new WrProcParam(pname, dt, 0, false, pdir));
                                        if (status != null)
                                            status(WrDatabase.TYPE.PARAMETER,
                                                   rettab[i].Name + "." + pname);
                                    }
                                }

                                // This builds a new WrStoredProcedure from the existing entry and
                                // the parameters just read, and replaces the entry at the same
                                // index.
                                rettab[i] = new WrStoredProcedure(rettab[i], parms.ToArray());
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Parameter failures are logged and swallowed, so the procedure list is
                        // still returned.
                        log.Warn(" failed - GetStoredProcedures(" + database + ")", e);
                    }

                    return rettab.ToArray();
                }
                catch (Exception e)
                {
                    // This catch sees failures from the first pass only, since the parameter pass
                    // has its own handler. The error is logged as a warning and rethrown.
                    log.Warn("select INFORMATION_SCHEMA.ROUTINES failed - GetStoredProcedures(" + database + ")", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Return the "command line" (connection extension) for this connection - if Credentials are passed in, use them.
        /// </summary>
        /// <param name="credentials">If not null, credentials should be used in the connection.</param>
        private string GetCommandLine(WrCredentials credentials)
        {
            // The connection string is built by WrVendor from the factory, server, database and
            // credentials. Credentials may be null.
            return WrVendor.ConnectionString(providerFactory, server, database, credentials, true);
        }
        #endregion // Private functions
        #region IComparable Members

        /// <summary>
        /// Orders the objects.
        /// </summary>
        /// <param name="obj">Object to be compared to.</param>
        /// <returns>Less than 0 if this object is before <c>obj</c>, 0 if equal, 
        /// greater than 0 if this object is after <c>obj</c>.</returns>
        public int CompareTo(object obj)
        {
            // A null or non-WrCDataDatabase argument returns 1. Otherwise instances are ordered by
            // the culture-sensitive comparison of their database names.
            WrCDataDatabase odb = obj as WrCDataDatabase;
            if (odb == null)
                return 1;
            return database.CompareTo(odb.database);
        }

        #endregion

        /// <summary>
        /// An ugly internal utility - gets all the ordinals from the database -it is much much more
        /// efficient to access then by ordinal than by name.
        /// </summary>
        /// <param name="myReader">The DataReader with the columns in it.</param>
        private void GetTableOrdinals(IDataReader myReader)
        {
            // The name ordinal is resolved last, so the guard only skips work after a full,
            // successful lookup. If the name lookup throws, the next call tries again.
            if (ordSelectTablesName != -1)
                return;

            try
            {
                // This column is optional: if GetOrdinal throws, the ordinal stays -1 and
                // GetTables reads the schema as "".
                ordSelectTablesSchema = myReader.GetOrdinal(selectTablesSchema);
            }
            catch (Exception)
            {
            }

            try
            {
                ordSelectTablesDescription = myReader.GetOrdinal(selectTablesDescription);
            }
            catch (Exception)
            {
            }

            ordSelectTablesName = myReader.GetOrdinal(selectTablesName);
        }

        /// <summary>
        /// An ugly internal utility - gets all the ordinals from the database -it is much much more
        /// efficient to access then by ordinal than by name.
        /// </summary>
        /// <param name="myReader">The DataReader with the columns in it.</param>
        private void GetViewOrdinals(IDataReader myReader)
        {
            if (ordSelectViewsName != -1)
                return;

            try
            {
                ordSelectViewsSchema = myReader.GetOrdinal(selectViewsSchema);
            }
            catch (Exception)
            {
            }

            try
            {
                ordSelectViewsDescription = myReader.GetOrdinal(selectViewsDescription);
            }
            catch (Exception)
            {
            }

            ordSelectViewsName = myReader.GetOrdinal(selectViewsName);
        }

        /// <summary>
        /// An ugly internal utility - gets all the ordinals from the database -it is much much more
        /// efficient to access then by ordinal than by name.
        /// </summary>
        /// <param name="myReader">The DataReader with the columns in it.</param>
        private void GetColumnOrdinals(IDataReader myReader)
        {
            if (ordSelectColumnName != -1)
                return;
            // The data type column is required, so a failure here throws out to GetColumns.
            // Description is optional and stays -1 when it is absent.
            ordSelectColumnDataType = myReader.GetOrdinal(selectColumnDataType);
            try
            {
                ordSelectColumnDescription = myReader.GetOrdinal(selectColumnDescription);
            }
            catch (Exception)
            {
            }

            ordSelectColumnName = myReader.GetOrdinal(selectColumnName);
        }

        /// <summary>
        /// An ugly internal utility - gets all the ordinals from the database -it is much much more
        /// efficient to access then by ordinal than by name.
        /// </summary>
        /// <param name="myReader">The DataReader with the columns in it.</param>
        private void GetFkPkOrdinals(IDataReader myReader)
        {
            if (ordSelectForeignKeyColumnName != -1)
                return;
            // All four key columns are required. If any lookup throws, the exception reaches the
            // key-query catch in GetColumns. Because the foreign-key ordinal is set last, it stays
            // -1 and the lookup is retried on the next call.
            ordSelectPrimaryKeySchemaName = myReader.GetOrdinal(selectPrimaryKeySchemaName);
            ordSelectPrimaryKeyTableName = myReader.GetOrdinal(selectPrimaryKeyTableName);
            ordSelectPrimaryKeyColumnName = myReader.GetOrdinal(selectPrimaryKeyColumnName);
            ordSelectForeignKeyColumnName = myReader.GetOrdinal(selectForeignKeyColumnName);
        }

        /// <summary>
        /// An ugly internal utility - gets all the ordinals from the database -it is much much more
        /// efficient to access then by ordinal than by name.
        /// </summary>
        /// <param name="myReader">The DataReader with the columns in it.</param>
        private void GetStoredProceduresOrdinals(IDataReader myReader)
        {
            if (ordSelectStoredProceduresName != -1)
                return;
            try
            {
                // Schema and description are optional for procedures. Only the name column,
                // resolved last, is required and marks the lookup as done.
                ordSelectStoredProceduresSchema = myReader.GetOrdinal(selectStoredProceduresSchema);
            }
            catch (Exception)
            {
            }

            try
            {
                ordSelectStoredProceduresDescription = myReader.GetOrdinal(selectStoredProceduresDescription);
            }
            catch (Exception)
            {
            }

            ordSelectStoredProceduresName = myReader.GetOrdinal(selectStoredProceduresName);
        }

        /// <summary>
        /// An ugly internal utility - gets all the ordinals from the database -it is much much more
        /// efficient to access then by ordinal than by name.
        /// </summary>
        /// <param name="myReader">The DataReader with the columns in it.</param>
        private void GetParameterOrdinals(IDataReader myReader)
        {
            if (ordSelectParameterName != -1)
                return;
            // Direction and data type are required, while length and description are optional. A
            // missing required column throws into the parameter catch in GetStoredProcedures.
            ordSelectParameterDirection = myReader.GetOrdinal(selectParameterDirection);
            ordSelectParameterDataType = myReader.GetOrdinal(selectParameterDataType);
            try
            {
                ordSelectParameterLength = myReader.GetOrdinal(selectParameterLength);
            }
            catch (Exception)
            {
            }

            try
            {
                ordSelectParameterDescription = myReader.GetOrdinal(selectParameterDescription);
            }
            catch (Exception)
            {
            }

            ordSelectParameterName = myReader.GetOrdinal(selectParameterName);
        }
        #region Internal util functions

        /// <summary>
        /// Internal util - a convenience function (saves a little typing).
        /// </summary>
        private DbParameter MakeParameter(string name, object value)
        {
            // A null value is sent as DBNull.Value so that the provider receives a database null.
            // The parameter comes from the same factory that builds the connections.
            if (value == null)
                value = DBNull.Value;
            DbParameter ret = providerFactory.CreateParameter();
            ret.ParameterName = name;
            ret.Value = value;
            return ret;
        }

        #endregion // Internal util functions
    }
}
