using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using log4net;
using WindwardPlatform.net.windward.data;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.OleDb
{
	/// <summary>
	/// The implementation of WrDatabase that works against OLE DB databases.
	/// </summary>
	public class WrOleDbDatabase : IWrDatabase
	{
		/// <summary>
		/// Another conversion type map we need for this specific class.
		/// </summary>
		private static readonly Hashtable types;

        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly ILog log;
 
        /// <summary>
		/// Static constructor - populate the hashtable once.
		/// </summary>
        static WrOleDbDatabase()
        {
            // The logger is assigned first so it exists before any other static setup runs.
            WrOleDbDatabase.log = LogManager.GetLogger(typeof(WrOleDbDatabase));

            WrOleDbDatabase.types = new Hashtable();
			// Keys are boxed ints. Lookups in _GetColumns succeed only when DATA_TYPE comes back
			// as a boxed Int32 with the same value.
			types.Add(WrOleDbDatabase.SmallInt, System.Data.DbType.Int16); 
			types.Add(WrOleDbDatabase.Int, System.Data.DbType.Int32); 
			types.Add(WrOleDbDatabase.Double, System.Data.DbType.Double); 
			types.Add(WrOleDbDatabase.Single, System.Data.DbType.Single); 
			types.Add(WrOleDbDatabase.Decimal, System.Data.DbType.Decimal);
			types.Add(WrOleDbDatabase.Boolean, System.Data.DbType.Boolean); 
			types.Add(WrOleDbDatabase.UnsignedTinyInt, System.Data.DbType.Byte); 
			types.Add(WrOleDbDatabase.BigInt, System.Data.DbType.Int64); 
			types.Add(WrOleDbDatabase.ADOLEGUID, System.Data.DbType.Guid); 
			types.Add(WrOleDbDatabase.ADOLEDBBINARY, System.Data.DbType.Binary); 
			types.Add(WrOleDbDatabase.ADOLECHAR, System.Data.DbType.String); 
			types.Add(WrOleDbDatabase.ADOLEWCHAR, System.Data.DbType.String); 
			types.Add(WrOleDbDatabase.ADOLENUMERIC, System.Data.DbType.Decimal); 
			types.Add(WrOleDbDatabase.TimeStamp, System.Data.DbType.DateTime);
		}

        const int	SmallInt = 2;
        const int	Int = 3;
        const int	Double = 4;
        const int	Single = 5;
        const int	Decimal = 6;
        const int	Boolean = 11;
        const int	UnsignedTinyInt = 17;
        const int   BigInt = 20;
        const int	ADOLEGUID = 72;
        const int   ADOLEDBBINARY = 128;
        const int   ADOLECHAR = 129;
        const int   ADOLEWCHAR = 130;
        const int   ADOLENUMERIC = 131;
        const int   TimeStamp = 135;

        private readonly DbProviderFactory provider;
        private readonly string oledbProvider;
		private readonly string server;
		private readonly string database;
		private WrTable[] tables;
		private WrView[] views;
		private WrStoredProcedure[] procedures;

        /// <summary>
        /// Create a SQL server database that we have not loaded.
        /// </summary>
        public WrOleDbDatabase(DbProviderFactory provider, string oledbProvider, string server, string database)
		{
            this.provider = provider;
            this.oledbProvider = oledbProvider;
			this.server = server;
			this.database = database;
		}

		/// <summary>
		/// Does this container have the metadata loaded?
		/// </summary>
		public bool MetadataLoaded
		{
			// Loaded status is tracked only through tables. Views or procedures can still be null
			// if a later load step threw.
			get { return tables != null; }
		}

        /// <summary>
        /// Returns the default schema we were able to calculate. Null if none.
        /// </summary>
        public string DefaultSchema
        {
            get { return null; }
        }

        /// <summary>
		/// Name of this element (display name).
		/// </summary>
		public string Name
		{
			get { return database; }
		}

		/// <summary>
		/// (Always current) - connectors that don't share tables return null here (query is the only one yet).
		/// If not loadMetadata(); will be empty arrays. Tables are sorted. 
		/// </summary>
		public WrTable[] Tables
		{
			get { return tables; }
		}

		/// <summary>
		/// (Always current) - connectors that don't share views return null here (query is the only one yet).
		/// If not loadMetadata(); will be empty arrays. Sorted.
		/// </summary>
		public WrView[] Views
		{
			get { return views; }
		}

		/// <summary>
		/// Only some connectors (adds, sql server) have stored procedures.
		/// If not loadMetadata(); will be empty arrays. Sorted. Must be called before being rendered.
		/// </summary>
		public WrStoredProcedure[] StoredProcedures
		{
			get { return procedures; }
		}

    	/// <summary>
		/// Load all the metadata for this container (tables, views, or procedures).
		/// </summary>
		/// <param name="credentials"></param>
		/// <param name="status">Caller interested in being informed of the progress (to update the user) - may be null</param>
		/// <param name="owner"></param>
		public void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			LoadMetadata(GetCommandLine(credentials), owner, status);
		}

		/// <summary>
		/// Load all the metadata for this container (tables, views, or procedures).
		/// </summary>
		/// <param name="connStr">Connection to retrieve data from database</param>
		/// <param name="owner"></param>
		/// <param name="status">Caller interested in being informed of the progress (to update the user) - may be null</param>
		public void LoadMetadata(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			if (status != null)
				status.Invoke(WrDatabase.TYPE.START, database);
			// Tables, views and procedures each open their own connection. Every table and view
			// then opens one more to read its columns, so N objects cost about N+3 connections.
			tables = _GetTables(connStr, owner, status);
			
            //Getting Columns for each Table
            for (int i = 0; i < tables.Length; i++)
            {
                WrColumn[] columns = _GetColumns(tables[i], connStr);
            	// The entry is rebuilt because WrTable takes its columns at construction. Schema,
            	// name, description and system flag are copied across.
            	tables[i] = new WrTable(tables[i].Schema, tables[i].Name, tables[i].Description, tables[i].IsSystem, columns);
            }
			
            views = _GetViews(connStr, owner, status);

            //Getting columns for each VIEW
            for (int i = 0; i < views.Length; i++)            {
                WrColumn[] columns = _GetColumns(views[i], connStr);
                views[i] = new WrView(views[i].Schema, views[i].Name, views[i].Description, views[i].IsSystem, columns);
            }

            // Procedures load last. Unlike tables and views, a failure here leaves an empty array
            // instead of aborting the load.
            procedures = _GetStoredProcedures(connStr, owner, status);
		}

        /// <summary>
        /// Get all the tables on this database.
        /// </summary>
        /// <returns>All the tables; array sizes should be 0.</returns>
		private WrTable[] _GetTables(String connectionString, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
            try
            {
                if (status != null)
                    status.Invoke(WrDatabase.TYPE.TABLES, null);
                ArrayList tableList = new ArrayList();

                using (DbConnection conn = provider.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    conn.Open();
                
                    // Owner is a bit set, so USER and SYSTEM can both be requested, and each
                    // selected kind appends to the same list.
                    if ((owner & WrVendor.ELEM_OWNER.USER) != 0)
				    {
					    DataTable tables = OleDbUtils.GetTables(conn, "TABLE");
					    // When the provider has no DESCRIPTION column, descCol is -1.
					    int descCol = tables.Columns.IndexOf("DESCRIPTION");

					    foreach (DataRow row in tables.Rows)
					    {
						    string tname = (string) row["TABLE_NAME"];
					        if (status != null)
					            status.Invoke(WrDatabase.TYPE.TABLE, tname);
						    tableList.Add(new WrTable(null, tname, row.IsNull(descCol) ? "" : (string) row[descCol], false, null));
					    }
				    }

					if ((owner & WrVendor.ELEM_OWNER.SYSTEM) != 0)
				    {
					    Trap.trap();
					    DataTable tables = OleDbUtils.GetTables(conn, "SYSTEM TABLE");
					    int descCol = tables.Columns.IndexOf("DESCRIPTION");

					    foreach (DataRow row in tables.Rows)
					    {
						    string tname = (string) row["TABLE_NAME"];
					        if (status != null)
					            status.Invoke(WrDatabase.TYPE.TABLE, tname);
						    // System tables are still created with IsSystem false.
						    tableList.Add(new WrTable(null, tname, row.IsNull(descCol) ? "" : (string) row[descCol], false, null));
					    }
				    }
                }

			    // Sorting relies on WrTable's IComparable.
			    tableList.Sort();
			    return (WrTable[]) tableList.ToArray(typeof(WrTable));
            }
                catch(Exception ex)
            {
                log.Warn(string.Format("_GetTables({0}, {1})", database, owner), ex);
                throw;
            }
        }

        /// <summary>
        /// Get all the views on this database.
        /// </summary>
        /// <returns>All the views; array sizes should be 0.</returns>
		private WrView[] _GetViews(String connectionString, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
            try
            {
                if (status != null)
                    status.Invoke(WrDatabase.TYPE.VIEWS, null);
                ArrayList tableList = new ArrayList();

                using (DbConnection conn = provider.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    conn.Open();
                
                    if ((owner & WrVendor.ELEM_OWNER.USER) != 0)
				    {
					    DataTable cols = OleDbUtils.GetTables(conn, "VIEW");
					    int descCol = cols.Columns.IndexOf("DESCRIPTION");

					    foreach (DataRow row in cols.Rows)
					    {
						    string name = (string) row["TABLE_NAME"];
					        if (status != null)
					            status.Invoke(WrDatabase.TYPE.VIEW, name);
						    tableList.Add(new WrView(null, name, row.IsNull(descCol) ? "" : (string) row[descCol], false, null));
					    }
				    }

					if ((owner & WrVendor.ELEM_OWNER.SYSTEM) != 0)
				    {
					    Trap.trap();
					    // The SYSTEM branch of views reads system tables, not system views, and
					    // wraps them as WrView.
					    DataTable cols = OleDbUtils.GetTables(conn, "SYSTEM TABLE");
					    int descCol = cols.Columns.IndexOf("DESCRIPTION");

					    foreach (DataRow row in cols.Rows)
					    {
						    string name = (string) row["TABLE_NAME"];
					        if (status != null)
					            status.Invoke(WrDatabase.TYPE.VIEW, name);
						    tableList.Add(new WrView(null, name, row.IsNull(descCol) ? "" : (string) row[descCol], false, null));
					    }
				    }
                }

			    tableList.Sort();
			    return (WrView[]) tableList.ToArray(typeof(WrView));
            }
            catch(Exception ex)
            {
                log.Warn(string.Format("_GetViews({0}, {1})", database, owner), ex);
                throw;
            }
        }

        /// <summary>
        /// Get the columns (in order) on a specific table/view.
        /// </summary>
        /// <param name="table">The table to query.</param>
        /// <returns>array of columns</returns>
		private WrColumn[] _GetColumns(WrBaseTable table, string connectionString)
		{
            try
            {
                ArrayList colList = new ArrayList();

                using (DbConnection conn = provider.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    conn.Open();
                    Trap.trap();
                    DataTable columns = OleDbUtils.GetColumns(conn, table.FullName);
                    int descCol = columns.Columns.IndexOf("DESCRIPTION");

                    foreach (DataRow row in columns.Rows)
                    {
                        object o = row["DATA_TYPE"];
                        // Any provider type code missing from the map becomes DbType.Object
                        // instead of failing.
                        DbType dbType = types.Contains(o) ? (DbType) types[o] : DbType.Object;
                        colList.Add(new WrColumn((string) row["COLUMN_NAME"], row.IsNull(descCol) ? "" : (string) row[descCol], dbType));
                    }
                }

                // Columns keep the provider's row order and are deliberately not sorted.
                return (WrColumn[]) colList.ToArray(typeof(WrColumn));
            }
            catch(Exception ex)
            {
                log.Warn(string.Format("_GetColumns({0})", table.FullName), ex);
                throw;
            }
        }

		/// <summary>
		/// Get all the stored procedures on this database. Some vendors might not have stored procedures.
		/// </summary>
		/// <returns>A list of stored procedures; if vendor doesn't support stored procedures, then return a zero length array.</returns>
		private WrStoredProcedure[] _GetStoredProcedures(String connectionString, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			if (status != null)
				status.Invoke(WrDatabase.TYPE.PROCEDURES, null);
			List<WrStoredProcedure> procedures = new List<WrStoredProcedure>();

            try
            {
                using(DbConnection conn = provider.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    conn.Open();
                    Trap.trap();
                    DataTable procs = OleDbUtils.GetProcedures(conn);
                    int descCol = procs.Columns.IndexOf("DESCRIPTION");

                    foreach (DataRow row in procs.Rows)
                    {
                        string procName = (string)row["PROCEDURE_NAME"];
                        // Anything from the first ';' onward is cut from the name, so "proc;1"
                        // becomes "proc".
                        if (procName.IndexOf(';') != -1)
                            procName = procName.Substring(0, procName.IndexOf(';'));
                        if (status != null)
                            status.Invoke(WrDatabase.TYPE.PROCEDURE, procName);
                        // A null PROCEDURE_SCHEMA reads as empty, a user procedure.
                        string procSchema = (row["PROCEDURE_SCHEMA"] as string ?? "").ToUpper();
                        bool system = procSchema == "INFORMATION_SCHEMA" || procSchema == "SYS";
                        // A "dt_" name prefix also marks the procedure as system.
                        if (procName.StartsWith("dt_"))
                            system = true;
                        // A procedure is kept only when its system or user kind was requested in
                        // owner.
                        if (!system || (owner & WrVendor.ELEM_OWNER.SYSTEM) != 0)
                            if (system || (owner & WrVendor.ELEM_OWNER.USER) != 0)
                            {
                                Trap.trap();
                                DataTable parms = OleDbUtils.GetProcParameters(conn, procName);
                                DataColumn nameCol = parms.Columns["PARAMETER_NAME"];
                                DataColumn typeCol = parms.Columns["PARAMETER_TYPE"];
                                DataColumn datatypeCol = parms.Columns["TYPE_NAME"];
                                DataColumn precCol = parms.Columns["NUMERIC_PRECISION"];
                                List<WrProcParam> args = new List<WrProcParam>();
                                foreach (DataRow parm in parms.Rows)
                                {
                                    ParameterDirection direction;
                                    // The parameter type code is parsed from text. Codes other
                                    // than 1, 2 and 4 map to InputOutput.
                                    switch (int.Parse(parm[typeCol].ToString()))
                                    {
                                        case 1:
                                            direction = ParameterDirection.Input;
                                            break;
                                        case 2:
                                            direction = ParameterDirection.Output;
                                            break;
                                        case 4:
                                            direction = ParameterDirection.ReturnValue;
                                            break;
                                        default:
                                            Trap.trap();
                                            direction = ParameterDirection.InputOutput;
                                            break;
                                    }
                                    // NUMERIC_PRECISION becomes the size. A null value becomes 0.
                                    int size = parm.IsNull(precCol) ? 0 : int.Parse(parm[precCol].ToString());
                                    args.Add(new WrProcParam(parm[nameCol].ToString(), DataUtils.ConvertFromOdbcType(provider, parm[datatypeCol].ToString()), size, false, direction));
                                }

                                procedures.Add(new WrStoredProcedure(null, procName, row.IsNull(descCol) ? "" : (string)row[descCol], false, args.ToArray()));
                            }
                    }
                }
                procedures.Sort();
                }
            catch(Exception ex)
            {
                // Errors are logged and swallowed, so callers get whatever procedures were
                // gathered before the failure, left unsorted.
                log.Warn(string.Format("_GetStoredProcedures({0}, {1})", database, owner), ex);
            }
            
            return procedures.ToArray();
		}

        /// <summary>
        /// Get the connection string for this server.
        /// </summary>
        /// <param name="credentials"></param>
        /// <returns>Connection string for this server</returns>
        private string GetCommandLine(WrCredentials credentials)
		{
            // The password is embedded in plain form because this string is used to connect.
            return WrOleDbVendor.ConnectionString(provider, oledbProvider, server, database, credentials, true);
		}
	}
}
