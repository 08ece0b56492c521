using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.PostgreSql
{
    /// <summary>
    /// Represents the current state of a database instance - its tables and procs.
    /// </summary>
    public class WrPostgreSqlDatabase : IWrDatabase
    {
        /// <summary>
        /// Returns the DataProvider for this database.
        /// </summary>
        private readonly DbProviderFactory provider;

        /// <summary>
        /// The server we are creating an instance for.
        /// </summary>
        private readonly string server;

        /// <summary>
        /// The database we are creating an instance for.
        /// </summary>
        private readonly string database;

        /// <summary>
        /// The mapping of DBTypes to PostgreSql types.
        /// </summary>
        private static readonly Hashtable types;

        /// <summary>
        /// Our vendor-specific syntax.
        /// </summary>
        private readonly WrSyntax syntax;

        /// <summary>
        /// The tables in the database.
        /// </summary>
        private WrTable[] tables;

        /// <summary>
        /// The views in the database.
        /// </summary>
        private WrView[] views;

        /// <summary>
        /// The stored procedures in the database.
        /// </summary>
        private WrStoredProcedure[] procedures;

        /// <summary>
        /// the types we have already tried to find a replacement for and failed.
        /// </summary>
        private static readonly List<string> unknownTypes = new List<string>();

        /// <summary>
        /// Keys are lower-case type names as reported by pg_type.typname or information_schema
        /// data_type; lookups lower-case the name first, so new entries must be lower-case or they
        /// will never match.
        /// </summary>
        static WrPostgreSqlDatabase()
        {
            types = new Hashtable();
            types.Add("bigint", DbType.Int64);
            types.Add("bit", DbType.Boolean);
            types.Add("bool", DbType.Boolean);
            types.Add("bytea", DbType.Binary);
            types.Add("char", DbType.StringFixedLength);
            types.Add("character", DbType.StringFixedLength);
            types.Add("bpchar", DbType.StringFixedLength);
            types.Add("date", DbType.Date);
            types.Add("double precision", DbType.Double);
            types.Add("float4", DbType.Single);
            types.Add("float8", DbType.Double);
            types.Add("int", DbType.Int32);
            types.Add("integer", DbType.Int32);
            types.Add("int2", DbType.Int16);
            types.Add("int4", DbType.Int32);
            types.Add("int8", DbType.Int64);
            types.Add("money", DbType.Decimal);
            types.Add("numeric", DbType.Decimal);
            types.Add("real", DbType.Single);
            types.Add("smallint", DbType.Int16);
            types.Add("text", DbType.String);
            types.Add("time", DbType.Time);
            types.Add("timestamp", DbType.DateTime);
            types.Add("timestamptz", DbType.DateTime);
            types.Add("timetz", DbType.Time);
            types.Add("timestamp without time zone", DbType.DateTime);
            types.Add("timestamp with time zone", DbType.DateTime);
            types.Add("time without time zone", DbType.Time);
            types.Add("time with time zone", DbType.Time);
            types.Add("uuid", DbType.Guid);
            types.Add("character varying", DbType.String);
            types.Add("varchar", DbType.String);
        }

        /// <summary>
        /// Creates a new database instance.
        /// </summary>
        /// <param name="provider">The DataProvider for this database.</param>
        /// <param name="server">The server the database is on.</param>
        /// <param name="database">Our database name.</param>
        public WrPostgreSqlDatabase(DbProviderFactory provider, string server, string database)
        {
            this.provider = provider;
            this.server = server;
            this.database = database;
            syntax = new WrPostgreSqlSyntax(provider);
        }

        /// <summary>
        /// Returns true if LoadMetadata has been called.
        /// </summary>
        public bool MetadataLoaded => tables != null;

        /// <summary>
        /// the name of the database.
        /// </summary>
        public string Name => database;

        public string DefaultSchema => null;

        /// <summary>
        /// Returns our proper PostgreSql type to convert to.
        /// </summary>
        /// <param name="name">the current database type.</param>
        /// <returns>The PostgreSql type to use.</returns>
        private static DbType ConvertFromPostgreSqlDbType(string name)
        {
            // Lower-casing makes the table lookup and the unknownTypes cache case-insensitive,
            // while Enum.Parse below still gets the name as it came in, with ignoreCase set.
            string type = name.ToLower();
            if (types.Contains(type))
                return (DbType)types[type];

            // A name that already failed Enum.Parse is answered from this cache, so each unknown
            // type pays for one thrown exception at most; the list is static and shared by all
            // instances, and it is never locked.
            if (unknownTypes.Contains(type))
                return DbType.Object;

            try
            {
                // This is the fallback for names the table lacks; it only succeeds when the
                // PostgreSQL name matches a DbType member name, for example "date" or "time", and
                // every other name ends up as DbType.Object.
                return (DbType)Enum.Parse(typeof(DbType), name, true);
            }
            catch (Exception)
            {
                unknownTypes.Add(type);
                return DbType.Object;
            }
        }

        /// <summary>
        /// Returns the tables in the database.
        /// <see cref="net.windward.utils.ado.WrDatabase.Tables"/>
        /// </summary>
        public WrTable[] Tables => tables;

        /// <summary>
        /// Returns the views in the database.
        /// <see cref="net.windward.utils.ado.WrDatabase.Tables"/>
        /// </summary>
        public WrView[] Views => views;

        /// <summary>
        /// Returns the stored procedures in the database.
        /// <see cref="net.windward.utils.ado.WrDatabase.Procedures"/>
        /// </summary>
        public WrStoredProcedure[] StoredProcedures => procedures;

        /// <summary>
        /// Returns the metadata for this database. WrDatabase.MetadataLoaded will return false until this is loaded.
        /// WrDatabase.Tables, WrDatabase.Views, and WrDatabase.StoredProcedures will return zero-length arrays until this is called.
        /// <param name="credentials">The information needed to login to the database and server.</param>
        /// <param name="owner">Controls whether the system tables should be included, the user tables included, or both.</param>
        /// <param name="status">If not null, this is a callback class that will be called as processing
        /// progresses through the database - tables, columns, etc.</param>
        /// </summary>
        public void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            LoadMetadata(ConnectionString("postgres", credentials), owner, status);
        }

        /// <summary>
        /// Returns the metadata for this database. WrDatabase.MetadataLoaded will return false until this is loaded.
        /// WrDatabase.Tables, WrDatabase.Views, and WrDatabase.StoredProcedures will return zero-length arrays until this is called.
        /// <param name="connStr">The connection string for the database.</param>
        /// <param name="owner">Controls whether the system tables should be included, the user tables included, or both.</param>
        /// <param name="status">If not null, this is a callback class that will be called as processing
        /// progresses through the database - tables, columns, etc.</param>
        /// </summary>
        public void LoadMetadata(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // get all the tables.
            if (status != null)
                status(WrDatabase.TYPE.TABLES, null);
            // Tables are read first, and each entry is then rebuilt with its columns. If GetTables
            // fails the error reaches the caller and MetadataLoaded stays false.
            tables = GetTables(connStr, owner, status);

            // and all the columns per table.
            for (int ind = 0; ind < tables.Length; ind++)
            {
                WrColumn[] cols = GetColumns(tables[ind], connStr, owner, status);
                // Each entry is replaced rather than changed in place, because the column array is
                // passed in through the constructor; schema, name, description and IsSystem are
                // carried over unchanged.
                tables[ind] = new WrTable(tables[ind].Schema, tables[ind].Name, tables[ind].Description,
                    tables[ind].IsSystem, cols);
            }

            // get all the views.
            if (status != null)
                status(WrDatabase.TYPE.VIEWS, null);
            // Views follow the same two-pass pattern as tables, and every table or view opens its
            // own connection for its columns.
            views = GetViews(connStr, owner, status);

            // and all the columns per view.
            for (int ind = 0; ind < views.Length; ind++)
            {
                WrColumn[] cols = GetColumns(views[ind], connStr, owner, status);
                views[ind] = new WrView(views[ind].Schema, views[ind].Name, views[ind].Description,
                    views[ind].IsSystem, cols);
            }

            // get all the procedures.
            procedures = GetProcedures(connStr, owner, status);
        }

        /// <summary>
        /// Returns details on all the tables that relate to the specified database.
        /// </summary>
        /// <param name="connStr">Our current connection.</param>
        /// <param name="owner">Controls whether the system tables should be included, the user tables included, or both.</param>
        /// <param name="status">If not null, this is a callback class that will be called as processing
        /// progresses through the database - tables, columns, etc.</param>
        /// <returns>The details objects for all the tables in this database.</returns>
        private WrTable[] GetTables(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            try
            {
                using (var conn = provider.CreateConnection())
                {
                    conn.ConnectionString = connStr;
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        // Only the ALL bits decide the filter, so KEY_JOINS or other flags never
                        // change the query. USER and 0 both fall to the default branch, which
                        // excludes the pg_catalog and information_schema schemas.
                        switch ((owner & WrVendor.ELEM_OWNER.ALL))
                        {
                            case WrVendor.ELEM_OWNER.SYSTEM:
                                cmd.CommandText =
                                    "SELECT schemaname, tablename from pg_tables where (schemaname = 'pg_catalog') or (schemaname = 'information_schema') order by tablename";
                                break;
                            case WrVendor.ELEM_OWNER.ALL:
                                cmd.CommandText = "SELECT schemaname, tablename from pg_tables order by tablename";
                                break;
                            default:
                                //						WrVendor.ELEM_OWNER.USER, 0
                                cmd.CommandText =
                                    "SELECT schemaname, tablename from pg_tables where (schemaname != 'pg_catalog') and (schemaname != 'information_schema') order by tablename";
                                break;
                        }
                        // None of the three queries refers to :db, so this parameter does not
                        // affect the rows returned.
                        cmd.Parameters.Add(MakeParameter("db", database));

                        ArrayList list = new ArrayList();
                        using (var r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                string schema = r.GetString(0);
                                // The "public" schema is stored as null, so it lines up with
                                // DefaultSchema, which is also null; names in any other schema
                                // keep their schema.
                                if (schema == "public")
                                    schema = null;
                                string name = r.GetString(1);
                                if (status != null)
                                    status(WrDatabase.TYPE.TABLE, name);
                                list.Add(new WrTable(schema, name, "", false, null));
                            }
                        }
                        // Results come back ordered by name, but they are sorted again with the
                        // list's own comparer before the array is built.
                        list.Sort();
                        return (WrTable[])list.ToArray(typeof(WrTable));
                    }
                }
            }
            catch (Exception e) when (e.Message.Contains("08P01"))
            { // catch bad protocol-state 08P01
                // Only that error gives an empty array; any other failure, from the connection, the
                // query or the reading, reaches the caller.
                return new WrTable[0];
            }
        }

        /// <summary>
        /// Returns details on all the views that relate to the specified database.
        /// </summary>
        /// <param name="connStr">Our current connection.</param>
        /// <param name="owner">Controls whether the system tables should be included, the user tables included, or both.</param>
        /// <param name="status">If not null, this is a callback class that will be called as processing
        /// progresses through the database - tables, columns, etc.</param>
        /// <returns>The details objects for all the views in this database.</returns>
        private WrView[] GetViews(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            try
            {
                using (var conn = provider.CreateConnection())
                {
                    conn.ConnectionString = connStr;
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        switch ((owner & WrVendor.ELEM_OWNER.ALL))
                        {
                            case WrVendor.ELEM_OWNER.SYSTEM:
                                cmd.CommandText =
                                    "SELECT schemaname, viewname from pg_views where (schemaname = 'pg_catalog') or (schemaname = 'information_schema') order by viewname";
                                break;
                            case WrVendor.ELEM_OWNER.ALL:
                                cmd.CommandText = "SELECT schemaname, viewname from pg_views order by viewname";
                                break;
                            default:
                                //						WrVendor.ELEM_OWNER.USER, 0
                                cmd.CommandText =
                                    "SELECT schemaname, viewname from pg_views where (schemaname != 'pg_catalog') and (schemaname != 'information_schema') order by viewname";
                                break;
                        }

                        ArrayList list = new ArrayList();
                        using (var r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                string schema = r.GetString(0);
                                // The same public-to-null mapping as for tables keeps views and
                                // tables consistent for callers that compare schemas.
                                if (schema == "public")
                                    schema = null;
                                string name = r.GetString(1);
                                list.Add(new WrView(schema, name, "", false, null));
                                if (status != null)
                                    status(WrDatabase.TYPE.VIEW, name);
                            }
                        }
                        list.Sort();
                        return (WrView[])list.ToArray(typeof(WrView));
                    }
                }
            }
            catch (Exception e) when (e.Message.Contains("08P01"))
            { // catch bad protocol-state 08P01
                return new WrView[0];
            }
        }

        /// <summary>
        /// Returns the column information on a table or view.
        /// </summary>
        /// <param name="table">the table/view we are looking at.</param>
        /// <param name="connStr">Our current connection.</param>
        /// <param name="owner">Controls whether the system columns should be included, the user columns included, or both (not yet impemented).</param>
        /// <param name="status">If not null, this is a callback class that will be called as processing
        /// progresses through the database - tables, columns, etc.</param>
        private WrColumn[] GetColumns(WrBaseTable table, string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            try
            {
                using (var conn = provider.CreateConnection())
                {
                    conn.ConnectionString = connStr;
                    conn.Open();

                    // This maps each lower-cased local column name to
                    // "referencedTable.referencedColumn". It stays empty unless KEY_JOINS is set
                    // or when the foreign-key query fails.
                    Hashtable keys = new Hashtable();
                    if ((owner & WrVendor.ELEM_OWNER.KEY_JOINS) != 0)
                    {
                        try
                        {
                            using (var cmdFK = provider.CreateCommand())
                            {
                                cmdFK.Connection = conn;
                                cmdFK.CommandType = CommandType.Text;
                                // The regex splits a constraint definition such as "FOREIGN KEY
                                // (cust_id) REFERENCES customers(id)" into fk_info = {cust_id,
                                // customers, id}. Only the first referenced column is captured,
                                // and a composite key gives its whole local list, for example "a,
                                // b", as one key.
                                cmdFK.CommandText =
                                    "SELECT schema_name, table_name, fk_info[1] AS FK, fk_info[2] AS PK_table, fk_info[3] AS PK_column FROM (SELECT n.nspname AS schema_name, c.relname AS table_name, regexp_matches(pg_catalog.pg_get_constraintdef(r.oid)::text, E'FOREIGN KEY \\\\((.*)\\\\) REFERENCES (.*?)\\\\((.*?)[,)].*') AS fk_info FROM pg_catalog.pg_constraint r JOIN pg_catalog.pg_class c ON (c.relname = :table AND c.oid = r.conrelid AND r.contype = 'f' ) JOIN pg_catalog.pg_namespace n ON (n.oid = c.relnamespace) ORDER BY 1) AS bar";
							
                                // The table is matched by relname alone, so tables with the same
                                // name in different schemas merge their constraints.
                                cmdFK.Parameters.Add(MakeParameter("table", table.Name));
                                using (DbDataReader r = cmdFK.ExecuteReader())
                                {
                                    while (r.Read())
                                    {
                                        string myCol = r.GetString(2).ToLower().Trim();
                                        string fgnKey = r.GetString(3).Trim() + "." + r.GetString(4).Trim();
                                        if (!string.IsNullOrEmpty(myCol))
                                            keys.Add(myCol, fgnKey);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // This can crash when having permission issues
                            // Just skip it.
                        }
                    }
		
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText =
                            "SELECT a.attname as colname, t.typname AS type FROM pg_class c, pg_attribute a, pg_type t WHERE c.relname = :table AND a.attnum > 0 AND a.attrelid = c.oid AND a.atttypid = t.oid";
                        cmd.Parameters.Add(MakeParameter("table", table.Name));

                        ArrayList columns = new ArrayList();
                        using (var r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                string typ = r.GetString(1).ToLower();
                                // Anything from "(" onward is cut off, so a name like
                                // "numeric(10,2)" becomes "numeric" before the type lookup.
                                if (typ.IndexOf('(') != -1)
                                    typ = typ.Substring(0, typ.IndexOf('('));
                                DbType type = ConvertFromPostgreSqlDbType(typ);
                                string name = r.GetString(0);
                                // A missing key in a Hashtable returns null, so a column without a
                                // foreign key gets a null fkName.
                                string fkName = (string)keys[name.ToLower()];
                                columns.Add(new WrColumn(name, "", type, fkName));
                                if (status != null)
                                    status(WrDatabase.TYPE.TABLE_COLUMN, table.Name + "." + name);
                            }
                        }
                        return (WrColumn[])columns.ToArray(typeof(WrColumn));
                    }
                }
            }
            catch (Exception e) when (e.Message.Contains("08P01"))
            { // catch bad protocol-state 08P01
                // That error returns an empty array, and the table or view is still listed, just
                // without columns; any other failure reaches the caller.
                return new WrColumn[0];
            }
        }

        /// <summary>
        /// Returns details on all the stored procedures for the specified database.
        /// </summary>
        /// <param name="connStr">Our current connection.</param>
        /// <param name="owner">Controls whether the system procs should be included, the user procs included, or both.</param>
        /// <param name="status">If not null, this is a callback class that will be called as processing
        /// progresses through the database - tables, columns, etc.</param>
        /// <returns>The details objects for all the stored procedures.</returns>
        private WrStoredProcedure[] GetProcedures(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
        {
            // Procedures are gathered completely and the reader is closed before parameters are
            // queried, because each parameter lookup runs its own command.
            List<TableInfo> procsInfo = new List<TableInfo>();
            using (var conn = provider.CreateConnection())
            {
                conn.ConnectionString = connStr;
                conn.Open();
                using (var cmd = provider.CreateCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    // This masks out KEY_JOINS and other flags. Unlike tables and views, an owner
                    // of 0 selects no procedures at all here, because neither bit test below
                    // passes.
                    owner &= WrVendor.ELEM_OWNER.ALL;
                    cmd.CommandText = "SELECT n.nspname, p.proname FROM pg_proc p, pg_namespace n WHERE p.pronamespace = n.oid";

                    using (DbDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // isSys is judged on the trimmed schema name; a null schema counts as
                            // a user procedure.
                            string schema = r.IsDBNull(0) ? null : r.GetString(0).Trim();
                            string name = r.GetString(1).Trim();
                            bool isSys = (schema == "pg_catalog" || schema == "information_schema");
                            if (((isSys) && ((owner & WrVendor.ELEM_OWNER.SYSTEM) != 0))
                                || ((!isSys) && ((owner & WrVendor.ELEM_OWNER.USER) != 0)))
                            {
                                procsInfo.Add(new TableInfo(schema, name, "", isSys));
                                if (status != null)
                                    status(WrDatabase.TYPE.PROCEDURE, name);
                            }
                        }
                    }
                }
            }

            // no nested open datareaders in Dotnet  
            List<WrStoredProcedure> list = new List<WrStoredProcedure>();
            foreach (var p in procsInfo)
            {
                // Each procedure opens a new connection. Overloads share a name, so each overload
                // gets the parameters of every overload with that name.
                WrProcParam[] param = GetParameters(p.Name, connStr, owner, p.Schema, status);
                list.Add(new WrStoredProcedure(p.Schema, p.Name, p.Description, p.IsSystem, param));
            }
            list.Sort();
            return list.ToArray();
        }


        /// <summary>
        /// Returns details on the parameters of a stored procedure.
        /// </summary>
        /// <param name="procedure">The name of the stored procedure.</param>
        /// <param name="connStr">Our current connection.</param>
        /// <param name="owner">Controls whether the system procs should be included, the user procs included, or both.</param>
        /// <param name="schema">The schema of the stored procedure.</param>
        /// <param name="status">If not null, this is a callback class that will be called as processing
        /// progresses through the database - tables, columns, etc.</param>
        private WrProcParam[] GetParameters(string procedure, string connStr, WrVendor.ELEM_OWNER owner, string schema, WrDatabase.LoadStatus status)
        {
            ArrayList list = new ArrayList();
            using (var conn = provider.CreateConnection())
            {
                conn.ConnectionString = connStr;
                conn.Open();
                using (var cmd = provider.CreateCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    owner &= WrVendor.ELEM_OWNER.ALL;
                    cmd.CommandText =
                        "SELECT parameters.parameter_name,parameters.data_type, parameters.character_maximum_length, parameters.parameter_mode FROM information_schema.routines JOIN information_schema.parameters ON      routines.specific_name=parameters.specific_name WHERE routines.specific_schema=:schemaname and routines.routine_name =:paraname ORDER BY routines.routine_name, parameters.ordinal_position";
                    cmd.Parameters.Add(MakeParameter("schemaname", schema));
                    cmd.Parameters.Add(MakeParameter("paraname", procedure));
                    using (DbDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // Unnamed parameters give a null name, and the progress text shows
                            // them as "unnamed".
                            string name = r[0] == DBNull.Value
                                ? null
                                : (r.GetString(0));
                            DbType type = ConvertFromPostgreSqlDbType(r.GetString(1).ToLower());
                            string typeMode = r.GetString(3);
                            // character_maximum_length is null for types that are not character
                            // types, and the size is then 0. The direct cast assumes the provider
                            // returns the value boxed as int.
                            int size = (r[2] == DBNull.Value) ? 0 : (int)r[2];
                            // Input is the default, so any mode not matched below, such as
                            // VARIADIC, is treated as input.
                            var direction = ParameterDirection.Input;
                            if (typeMode.Equals("IN"))
                            {
                                direction = ParameterDirection.Input;
                            }
                            else if (typeMode.Equals("INOUT"))
                            {
                                direction = ParameterDirection.InputOutput;
                            }
                            else if (typeMode.Equals("R"))
                            {
                                direction = ParameterDirection.ReturnValue;
                            }
                            else if (typeMode.Equals("OUT"))
                            {
                                direction = ParameterDirection.Output;
                            }
			
                            list.Add(new WrProcParam(name, type, size, false, direction));
                            if (status != null)
                                status(WrDatabase.TYPE.PARAMETER, string.Format("{0}({1})", procedure, name ?? "unnamed"));
                        }
                    }
                }
            }
		
            return (WrProcParam[])list.ToArray(typeof(WrProcParam));
        }

        /// <summary>
        /// This holds a procedure's identity while the first reader is open, so the parameter
        /// queries run only after that reader has closed.
        /// </summary>
        private class TableInfo
        {
            private readonly string _schema;
            private readonly string _name;
            private readonly string _description;
            private readonly bool _isSystem;

            public TableInfo(string schema, string name, string description, bool isSystem)
            {
                _schema = schema;
                _name = name;
                _description = description;
                _isSystem = isSystem;
            }

            public string Schema => _schema;

            public string Name => _name;

            public string Description => _description;

            public bool IsSystem => _isSystem;
        }

        /// <summary>
        /// Creates a connection string for the specified database with the open credentials.
        /// </summary>
        /// <param name="dbName">Our specific database (never used).</param>
        /// <param name="credentials">The users login information.</param>
        /// <returns>Our built connection string.</returns>
        private string ConnectionString(string dbName, WrCredentials credentials)
        {
            // dbName is ignored and the instance's own database name is used, so LoadMetadata
            // always connects to this database and not to "postgres".
            return WrPostgreSqlVendor.ConnectionString(provider, server, database, credentials, true);
        }


        /// <summary>
        /// Sets a parameter to the proper value, no matter what it is.
        /// </summary>
        /// <param name="cmd">The command to add the parameter to.</param>
        /// <param name="value">The parameter to set.</param>
        private void SetParameter(DbCommand cmd, object value)
        {
            if (value == null)
                value = DBNull.Value;

            DbParameter param = provider.CreateParameter();
            // The parameter is positional with the fixed name "?", unlike MakeParameter, whose
            // names match the ":name" placeholders in the queries.
            param.ParameterName = "?";
            param.Value = value;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Creates a parameter to the proper value, no matter what it is.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The parameter to set.</param>
        private DbParameter MakeParameter(string name, object value)
        {
            // A null value is turned into DBNull.Value, because ADO.NET providers need DBNull, not
            // null, to send SQL NULL.
            if (value == null)
                value = DBNull.Value;

            DbParameter param = provider.CreateParameter();
            param.ParameterName = name;
            param.Value = value;
            return param;
        }
    }
}
