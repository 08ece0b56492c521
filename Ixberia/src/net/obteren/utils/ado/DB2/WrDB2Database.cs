using Ixberia.net.obteren.utils;
using Ixberia.net.obteren.utils.ado;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace net.obteren.utils.ado.DB2
{
	public class WrDB2Database : IWrDatabase
	{
		private enum SERVER_TYPE
		{
			UNKNOWN,
			WINDOWS_LINUX,
			Z_OS,
		}
		/// <summary>
		/// Keys must match the config setting names read in SetMetadataSelects, and both
		/// dictionaries need the same key set.
		/// </summary>
		private static readonly IDictionary<string, string> windowsSelects = new Dictionary<string, string>
		{
			{ "db2-select-schema", "select CURRENT SCHEMA from SYSIBM.SYSDUMMY1" },
			{ "db2-select-tables-system", "select TABNAME, REMARKS, TABSCHEMA from SYSCAT.TABLES where TYPE in ('T','N') and (TABSCHEMA = 'SYSCAT' OR TABSCHEMA = 'SYSIBM' OR TABSCHEMA = 'SYSIBMADM' OR TABSCHEMA = 'SYSSTAT' OR TABSCHEMA = 'SYSTOOLS') order by TABSCHEMA, TABNAME" },
			{ "db2-select-tables-user", "select TABNAME, REMARKS, TABSCHEMA from SYSCAT.TABLES where TYPE in ('T','N') and TABSCHEMA <> 'SYSCAT' and TABSCHEMA <> 'SYSIBM' AND TABSCHEMA <> 'SYSIBMADM' AND TABSCHEMA <> 'SYSSTAT' AND TABSCHEMA <> 'SYSTOOLS' order by TABSCHEMA, TABNAME" },
			{ "db2-select-tables-user-owned", "select TABNAME, REMARKS, TABSCHEMA from SYSCAT.TABLES where TYPE in ('T','N') and TABSCHEMA <> 'SYSCAT' and TABSCHEMA <> 'SYSIBM' AND TABSCHEMA <> 'SYSIBMADM' AND TABSCHEMA <> 'SYSSTAT' AND TABSCHEMA <> 'SYSTOOLS' AND USER = OWNER order by TABSCHEMA, TABNAME" },
			{ "db2-select-tables-all", "select TABNAME, REMARKS, TABSCHEMA from SYSCAT.TABLES where TYPE in ('T','N') order by TABNAME" },
			{ "db2-select-views-system", "select VIEWNAME, VIEWSCHEMA from SYSCAT.VIEWS where VIEWSCHEMA = 'SYSCAT' OR VIEWSCHEMA = 'SYSIBM' OR VIEWSCHEMA = 'SYSIBMADM' OR VIEWSCHEMA = 'SYSSTAT' OR VIEWSCHEMA = 'SYSTOOLS' OR VIEWSCHEMA = 'SYSCATV82' order by VIEWSCHEMA, VIEWNAME" },
			{ "db2-select-views-user", "select VIEWNAME, VIEWSCHEMA from SYSCAT.VIEWS where VIEWSCHEMA <> 'SYSCAT' and VIEWSCHEMA <> 'SYSIBM' AND VIEWSCHEMA <> 'SYSIBMADM' AND VIEWSCHEMA <> 'SYSSTAT' AND VIEWSCHEMA <> 'SYSTOOLS' AND VIEWSCHEMA <> 'SYSCATV82' order by VIEWSCHEMA, VIEWNAME" },
			{ "db2-select-views-user-owned", "select VIEWNAME, VIEWSCHEMA from SYSCAT.VIEWS where VIEWSCHEMA <> 'SYSCAT' and VIEWSCHEMA <> 'SYSIBM' AND VIEWSCHEMA <> 'SYSIBMADM' AND VIEWSCHEMA <> 'SYSSTAT' AND VIEWSCHEMA <> 'SYSTOOLS' AND VIEWSCHEMA <> 'SYSCATV82' order by VIEWSCHEMA, VIEWNAME" },
			{ "db2-select-views-all", "select VIEWNAME, VIEWSCHEMA from SYSCAT.VIEWS order by VIEWNAME" },
			{ "db2-select-columns", "select TABSCHEMA, TABNAME, COLNAME, REMARKS, TYPENAME from SYSCAT.COLUMNS where TABSCHEMA <> 'SYSCAT' and TABSCHEMA <> 'SYSIBM' AND TABSCHEMA <> 'SYSIBMADM' AND TABSCHEMA <> 'SYSSTAT' AND TABSCHEMA <> 'SYSTOOLS' order by TABSCHEMA, TABNAME, COLNO" },
			{ "db2-select-procedures-system", "select PROCNAME, REMARKS, PROCSCHEMA from SYSCAT.PROCEDURES where PROCSCHEMA = 'SYSCAT' or PROCSCHEMA = 'SYSIBM' or PROCSCHEMA = 'SYSIBMADM' or PROCSCHEMA = 'SYSSTAT' or PROCSCHEMA = 'SYSTOOLS' or PROCSCHEMA = 'SQLJ' or PROCSCHEMA = 'SYSPROC' or PROCSCHEMA = 'SYSFUN' order by PROCNAME" },
			{ "db2-select-procedures-user", "select PROCNAME, REMARKS, PROCSCHEMA from SYSCAT.PROCEDURES where PROCSCHEMA <> 'SYSCAT' and PROCSCHEMA <> 'SYSIBM' AND PROCSCHEMA <> 'SYSIBMADM' AND PROCSCHEMA <> 'SYSSTAT' AND PROCSCHEMA <> 'SYSTOOLS' AND PROCSCHEMA <> 'SQLJ' AND PROCSCHEMA <> 'SYSPROC' AND PROCSCHEMA <> 'SYSFUN' order by PROCNAME" },
			{ "db2-select-procedures-user-owned", "select PROCNAME, REMARKS, PROCSCHEMA from SYSCAT.PROCEDURES where PROCSCHEMA <> 'SYSCAT' and PROCSCHEMA <> 'SYSIBM' AND PROCSCHEMA <> 'SYSIBMADM' AND PROCSCHEMA <> 'SYSSTAT' AND PROCSCHEMA <> 'SYSTOOLS' AND PROCSCHEMA <> 'SQLJ' AND PROCSCHEMA <> 'SYSPROC' AND PROCSCHEMA <> 'SYSFUN' order by PROCNAME" },
			{ "db2-select-procedures-all", "select PROCNAME, REMARKS, PROCSCHEMA from SYSCAT.PROCEDURES order by PROCNAME" },
			{ "db2-select-parameters", "SELECT TYPENAME, PARMNAME, LENGTH, ROWTYPE FROM SYSIBM.SYSROUTINEPARMS WHERE ROUTINENAME = ?" },
			{ "db2-select-pk-fk", "SELECT SYSIBM.SYSTABCONST.NAME, SYSIBM.SYSTABCONST.CONSTRAINTYP, SYSIBM.SYSKEYCOLUSE.TBCREATOR, SYSIBM.SYSKEYCOLUSE.TBNAME, SYSIBM.SYSKEYCOLUSE.COLNAME, SYSIBM.SYSRELS.REFTBCREATOR, SYSIBM.SYSRELS.REFTBNAME, SYSIBM.SYSRELS.PKCOLNAMES FROM SYSIBM.SYSTABCONST JOIN SYSIBM.SYSKEYCOLUSE ON (SYSIBM.SYSTABCONST.NAME = SYSIBM.SYSKEYCOLUSE.CONSTNAME) AND (SYSIBM.SYSTABCONST.CONSTRAINTYP = 'F') JOIN SYSIBM.SYSRELS ON SYSIBM.SYSTABCONST.NAME = SYSIBM.SYSRELS.RELNAME" },
		};

		/// <summary>
		/// Used for Z_OS servers. Column order must match the Windows/Linux selects, since readers
		/// take values by position: name, remarks, schema for tables and procedures.
		/// </summary>
		private static readonly IDictionary<string, string> iSeriesSelects = new Dictionary<string, string>
		{
			{ "db2-select-schema", "select CURRENT SCHEMA from SYSIBM.SYSDUMMY1" },
			{ "db2-select-tables-system", "SELECT table_name as tabname, table_text as remarks, table_schema as tabschema FROM qsys2.systables WHERE table_type IN ('T', 'V', 'L', 'P') " +
		"AND (table_owner = USER) ORDER BY table_schema, table_name" },
			{ "db2-select-tables-user", "SELECT table_name as tabname, table_text as remarks, table_schema as tabschema FROM qsys2.systables WHERE table_type IN ('T', 'V', 'L', 'P') " +
		"AND (table_owner = USER) ORDER BY table_schema, table_name" },
			{ "db2-select-tables-user-owned", "SELECT table_name as tabname, table_text as remarks, table_schema as tabschema FROM qsys2.systables WHERE table_type IN ('T', 'V', 'L', 'P') " +
		"AND (table_owner = USER) ORDER BY table_schema, table_name" },
			{ "db2-select-tables-all", "SELECT table_name as tabname, table_text as remarks, table_schema as tabschema FROM qsys2.systables WHERE table_type IN ('T', 'V', 'L', 'P') " +
		"AND (table_owner = USER) ORDER BY table_schema, table_name" },
			{ "db2-select-views-system", "select sr.routine_name, sr.routine_text, sr.routine_schema from qsys2.sysroutines sr where sr.routine_definer in ('QSYS', 'QLPINSTALL');" },
			{ "db2-select-views-user", "select sr.routine_name, sr.routine_text, sr.routine_schema from qsys2.sysroutines sr where sr.routine_definer not in ('QSYS', 'QLPINSTALL');" },
			{ "db2-select-views-user-owned", "select sr.routine_name, sr.routine_text, sr.routine_schema from qsys2.sysroutines sr where sr.routine_definer = USER;" },
			{ "db2-select-views-all", "SELECT table_name as tabname, table_text as remarks, table_schema as tabschema FROM qsys2.systables WHERE table_type IN ('V', 'L') ORDER BY table_schema, table_name;" },
			{ "db2-select-columns", "SELECT st.TABLE_SCHEMA AS tabschema, st.TABLE_NAME AS tabname, sc.COLUMN_NAME AS colname, sc.COLUMN_TEXT AS remarks, sc.data_type AS typename FROM qsys2.syscolumns2 sc join qsys2.systables st on sc.table_schema = st.table_schema and sc.table_name = st.table_name where sc.table_owner <> 'QSYS';" },
			{ "db2-select-procedures-system", "select sr.routine_name, sr.routine_text, sr.routine_schema from qsys2.sysroutines sr where sr.routine_definer in ('QSYS', 'QLPINSTALL');" },
			{ "db2-select-procedures-user", "select sr.routine_name, sr.routine_text, sr.routine_schema from qsys2.sysroutines sr where sr.routine_definer not in ('QSYS', 'QLPINSTALL');" },
			{ "db2-select-procedures-user-owned", "select sr.routine_name, sr.routine_text, sr.routine_schema from qsys2.sysroutines sr where sr.routine_definer = USER;" },
			{ "db2-select-procedures-all", "select sr.routine_name, sr.routine_text, sr.routine_schema from qsys2.sysroutines sr;" },
			{ "db2-select-parameters", "select sp.data_type, ?, coalesce(numeric_precision, character_maximum_length) as length,  ' ' as rowtype from qsys2.sysparms sp;" },
			{ "db2-select-pk-fk", "select ' ', ' ', fk.fktable_schem, fk.fktable_name, fk.fkcolumn_name as fk_col, fk.pktable_schem, fk.pktable_name, fk.pkcolumn_name as pk_col "
				+ "from sysibm.SQLFOREIGNKEYS fk;" },
		};

		private string selectSchema;
		private string selectTablesSystem;
		private string selectTablesUser;
		private string selectTablesUserOwned;
		private string selectTablesAll;
		private string selectViewsSystem;
		private string selectViewsUser;
		private string selectViewsUserOwned;
		private string selectViewsAll;
		private string selectColumns;
		private string selectProceduresSystem;
		private string selectProceduresUser;
		private string selectProceduresUserOwned;
		private string selectProceduresAll;
		private string selectParameters;
		private string selectPkFk;
		private static readonly ILog log = LogManager.GetLogger(typeof(WrDB2Database));
		private static bool loggedSelects = false;

		private readonly string server;
		private readonly string database;
		private readonly DbProviderFactory provider;
		private readonly WrDB2Syntax syntax;
		private readonly WrCredentials credentials;
		private string schema;
		private bool gotSchema;
		private bool gotServerType;

		private WrTable[] tables;
		private WrView[] views;
		private WrStoredProcedure[] procedures;

		/// <summary>
		/// Keys are lower case DB2 type names; readers lower-case the catalogue type first and map
		/// unknown types to DbType.Object.
		/// </summary>
		private static readonly Hashtable types;

		static WrDB2Database()
		{
			types = new Hashtable();
			types.Add("xml", DbType.Xml);
			types.Add("char", DbType.String);
			types.Add("character", DbType.String);
			types.Add("varchar", DbType.String);
			types.Add("decimal", DbType.Decimal);
			types.Add("smallint", DbType.Int16);
			types.Add("integer", DbType.Int32);
			types.Add("bigint", DbType.Int64);
			types.Add("real", DbType.Single);
			types.Add("double", DbType.Double);
			types.Add("date", DbType.Date);
			types.Add("time", DbType.Time);
			types.Add("timestamp", DbType.DateTime);
			types.Add("float", DbType.Double);
			types.Add("numeric", DbType.Decimal);
			types.Add("long varchar", DbType.String);
		}

		public WrDB2Database(DbProviderFactory provider, string server, string database, WrCredentials credentials)
		{
			this.provider = provider;
			this.server = server;
			this.database = database;
			this.credentials = credentials;
			this.syntax = new WrDB2Syntax(provider);
			// Only sets the Windows/Linux defaults plus config overrides; no connection is opened
			// here, and server detection waits for first use.
			SetMetadataSelects(SERVER_TYPE.WINDOWS_LINUX, false);
		}
		/// <summary>
		/// Lazy call to determine server type for selects. MUST NOT be called from constructor
		/// because it returns wrong result if called before ConfigManager populated.
		/// </summary>
		private void LazyGetServerType()
		{
			if (this.gotServerType)
				return;

			DetermineServerType(this.provider, this.server, this.credentials);
			this.gotServerType = true;
		}
		/// <summary>
		/// Determines the DB2 server type from the connection's ServerType property and sets the metadata selects for it.
		/// </summary>
		private void DetermineServerType(DbProviderFactory provider, string server, WrCredentials credentials)
		{
			// Stays UNKNOWN when the server is empty, the connection is not DB2, the ServerType
			// property is missing or unrecognised, or any step throws; UNKNOWN then falls back to
			// the Windows/Linux selects.
			SERVER_TYPE serverType = SERVER_TYPE.UNKNOWN;
			try
			{
				if (!string.IsNullOrEmpty(server))
				{
					using (DbConnection conn = provider.CreateConnection())
					{
						string connectionType = conn.GetConnectionTypeName();
						if (connectionType.ToUpper().Contains("DB2"))
						{
							conn.ConnectionString = ConnectionString(credentials);
							conn.Open();

							// ServerType is read by reflection so that a DB2 provider without this
							// property still works; a null property leaves the type UNKNOWN.
							PropertyInfo prop = conn.GetType().GetProperty("ServerType");
							if (prop != null)
							{
								string s = prop.GetValue(conn, null) as string;
                                if (s != null)
                                {
                                    switch (s.ToUpper().Trim())
                                    {
                                        // A plain "DB2" server string picks the Z_OS branch, which
                                        // uses the qsys2 catalogue selects.
                                        case "DB2":
                                            serverType = SERVER_TYPE.Z_OS;
                                            break;
                                        case "DB2/LINUXX8664":
                                        case "DB2/NT":
                                        case "DB2/NT64":
                                            serverType = SERVER_TYPE.WINDOWS_LINUX;
                                            break;
                                        default:
                                            if (log.IsInfoEnabled)
                                                log.Info(string.Format("Unknown DB2 Server Type {0}", s));
                                            break;
                                    }
                                }
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}

			// Runs even after a failure, so the config overrides are always read again once the
			// config is available.
			SetMetadataSelects(serverType, true);
		}

		/// <summary>
		/// Determines query select statements based on server type. Config settings override the defaults.
		/// </summary>
		private void SetMetadataSelects(SERVER_TYPE serverType, bool logSelects)
		{
			// The UNKNOWN type is not logged, and the constructor call passes false, so only the
			// lazy detection logs which set of selects is in use.
			if (logSelects && (serverType != SERVER_TYPE.UNKNOWN) && log.IsDebugEnabled)
				log.Debug(string.Format("Initializing DB2 connector for {0} metadata selects", serverType));

			// Any type other than Z_OS, UNKNOWN included, uses the Windows/Linux queries.
			IDictionary<string, string> defaultSelects = (serverType == SERVER_TYPE.Z_OS) ? iSeriesSelects : windowsSelects;

			GetAppSettingValue(defaultSelects, "db2-select-schema", ref selectSchema, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-tables-system", ref selectTablesSystem, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-tables-user", ref selectTablesUser, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-tables-user-owned", ref selectTablesUserOwned, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-tables-all", ref selectTablesAll, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-views-system", ref selectViewsSystem, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-views-user", ref selectViewsUser, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-views-user-owned", ref selectViewsUserOwned, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-views-all", ref selectViewsAll, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-columns", ref selectColumns, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-procedures-system", ref selectProceduresSystem, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-procedures-user", ref selectProceduresUser, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-procedures-user-owned", ref selectProceduresUserOwned, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-procedures-all", ref selectProceduresAll, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-parameters", ref selectParameters, logSelects);
			GetAppSettingValue(defaultSelects, "db2-select-pk-fk", ref selectPkFk, logSelects);
			// loggedSelects is static, so the overrides are logged only for the first instance
			// that detects its server type in this process.
			if (logSelects)
				loggedSelects = true;
		}

		private static void GetAppSettingValue(IDictionary<string, string> defaultSelects, string key, ref string select, bool logSelects)
		{
			// A setting that is null or empty keeps the built-in default; any non-empty value
			// replaces it word for word.
			String value = WindwardPlatform.net.windward.config.ConfigManager.AppSettings[key];
			if (!string.IsNullOrEmpty(value))
			{
				select = value;
				if (logSelects && log.IsDebugEnabled && !loggedSelects)
					log.Debug(string.Format("DB2 set select {0} to {1}", key, select));
			}
			else
				select = defaultSelects[key];
		}

		#region IWrDatabase
		/// <summary>
		/// Returns true if the metadata has been loaded.
		/// </summary>
		public bool MetadataLoaded
		{
			// True only after LoadMetadata has set tables; a failed table query still sets an
			// empty array, so this becomes true.
			get
			{
				return tables != null;
			}
		}

		/// <summary>
		/// Returns the database name.
		/// </summary>
		public string Name
		{
			get
			{
				return database;
			}
		}

		/// <summary>
		/// Returns the default schema in the database.
		/// </summary>
		public string DefaultSchema
		{
			get
			{
				// A failed lookup also sets gotSchema, so after an error this returns null and
				// does not query again.
				if (gotSchema)
					return schema;
				try
				{
					LazyGetServerType();
					using (DbConnection conn = provider.CreateConnection())
					{
						conn.ConnectionString = ConnectionString(credentials);
						conn.Open();
						using (DbCommand cmd = conn.CreateCommand())
						{
							cmd.CommandType = System.Data.CommandType.Text;
							cmd.CommandText = selectSchema;
							String sch = null;
							using (IDataReader rdr = cmd.ExecuteReader())
							{
								// The last row wins if the query returns several.
								while (rdr.Read())
								{
									sch = rdr.GetString(0);
								}
							}
							gotSchema = true;
							// sch stays null when the query gives no row; Trim then throws, which
							// the catch logs, and null is returned.
							return schema = sch.Trim();
						}
					}
				}
				catch (Exception e)
				{
					log.Warn("DefaultSchema", e);
				}
				gotSchema = true;
				return null;
			}
		}


		/// <summary>
		/// Returns the array of <see cref="WrTable"/> contained in this database. MetadataLoaded will return true on entry. If you wish to
		/// load the metadata, <see cref="LoadMetadata(WrCredentials, WrVendor.ELEM_OWNER, WrDatabase.LoadStatus)"/> (recommended - load all metadata at once) or 
		/// GetTables().
		/// </summary>
		public WrTable[] Tables
		{
			get
			{
				return tables;
			}
		}

		/// <summary>
		/// If views are supported, returns the array of <see cref="WrView"/> contained in this database. If unsupported or none are in 
		/// the database, returns a empty array. MetadataLoaded will return true on entry. If you wish to
		/// load the metadata, <see cref="LoadMetadata(WrCredentials, WrVendor.ELEM_OWNER, WrDatabase.LoadStatus)"/> (recommended - load all metadata at once) or 
		/// GetViews().
		/// </summary>
		public WrView[] Views
		{
			get
			{
				return views;
			}
		}

		/// <summary>
		/// If stored procedures are supported, returns the array of <see cref="WrStoredProcedure"/> contained in this database. 
		/// If unsupported or none are in the database, returns a empty array. MetadataLoaded will return true on entry. If you wish to
		/// load the metadata, <see cref="LoadMetadata(WrCredentials, WrVendor.ELEM_OWNER, WrDatabase.LoadStatus)"/> (recommended - load all metadata at once) or 
		/// GetStoredProcedures.
		/// </summary>
		public WrStoredProcedure[] StoredProcedures
		{
			get
			{
				return procedures;
			}
		}
		#endregion

		#region Load
		/// <summary>
		/// Load all the metadata (tables, views, stored procedures, etc). This method is to support load progress monitoring.
		/// </summary>
		/// <param name="status">If non-null, an object which will get called with progress updates.</param>
		public void LoadMetadata(WrCredentials _credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			// Builds the connection string from the credentials given here, not the ones passed to
			// the constructor.
			LoadMetadata(ConnectionString(_credentials), owner, status);
		}

		/// <summary>
		/// Load all the metadata (tables, views, stored procedures, etc) via the connection string. 
		/// This is provided to support callers who wish to load multiple databases (schemas) on the same server.
		/// This method is to support load progress monitoring.
		/// </summary>
		/// <param name="status">If non-null, an object which will get called with progress updates.</param>
		public void LoadMetadata(String connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			// make sure we notify we are starting so they can create progress bar,etc.
			if (status != null)
				status.Invoke(WrDatabase.TYPE.START, database);

			// first, do any one-time VERY slow queries in one blast.
			LazyGetServerType();
			// Columns are loaded first because tables and views look up their columns in this one
			// map by full schema.name.
			Dictionary<string, List<WrColumn>> cols = GetColumns(connStr, owner, status);
			tables = GetTables(connStr, owner, cols, status);
			views = GetViews(connStr, owner, cols, status);
			procedures = GetStoredProcedures(connStr, owner, status);
			// One parameter query and connection per procedure; each entry is rebuilt because the
			// procedure query gives no parameters.
			for (int ii = 0; ii < procedures.Length; ii++)
			{
				// Parameters are looked up by bare procedure name, so procedures with the same
				// name in different schemas get the same rows.
				WrProcParam[] parms = GetParameters(procedures[ii].Name, connStr, owner, status);
				procedures[ii] = new WrStoredProcedure(procedures[ii].Schema, procedures[ii].Name, procedures[ii].Description, procedures[ii].IsSystem, parms);
			}
		}

		/// <summary>
		/// Returns an array of <see cref="WrTable"/>, which represents all the tables in this database 
		/// which match the owner mask. Only matching columns are included in each table.
		/// </summary>
		/// <returns>All the tables in this database, or an empy array if no tables or the query is not supported.</returns>
		private WrTable[] GetTables(String connStr, WrVendor.ELEM_OWNER owner, Dictionary<string, List<WrColumn>> allCols, WrDatabase.LoadStatus status)
		{
			try
			{
				string tableColHasNo = "";
				// need to do this outside the next command
				if (status != null)
					status.Invoke(WrDatabase.TYPE.TABLES, null);
				using (DbConnection conn = provider.CreateConnection())
				{
					conn.ConnectionString = connStr;
					conn.Open();
					using (IDbCommand cmd = conn.CreateCommand())
					{
						cmd.CommandType = System.Data.CommandType.Text;
						// Masking with ALL drops other flags such as META_DATA before picking the
						// query; any combination with no case of its own uses the "all" query.
						switch (owner & WrVendor.ELEM_OWNER.ALL)
						{
							case WrVendor.ELEM_OWNER.SYSTEM:
								cmd.CommandText = selectTablesSystem;
								break;

							case WrVendor.ELEM_OWNER.USER_LEVEL:
							case WrVendor.ELEM_OWNER.USER:
								cmd.CommandText = selectTablesUser;
								break;

							case WrVendor.ELEM_OWNER.USER_OWNED:
								cmd.CommandText = selectTablesUserOwned;
								break;

							case WrVendor.ELEM_OWNER.ALL:
							default:
								cmd.CommandText = selectTablesAll;
								break;
						}
						if (log.IsDebugEnabled)
							log.Debug(string.Format("GetTables() select = {0}", cmd.CommandText));
						List<WrTable> tablex = new List<WrTable>();
						using (IDataReader rdr = cmd.ExecuteReader())
						{
							while (rdr.Read())
							{
								// Column 2 is the schema, column 1 the remarks; a null schema
								// gives a bare name key such as "ORDERS" and not "SALES.ORDERS".
								String schemaName = (rdr.IsDBNull(2)) ? "" : rdr.GetString(2).Trim();
								String tableName = rdr.GetString(0).Trim();
								// Rows with a blank table name are skipped.
								if (tableName.Length == 0)
									continue;
								String tableName2 = MakeFullName(schemaName, tableName);
								// Null when no column rows match; the table is still added with a
								// null column array.
								WrColumn[] cols = allCols.ContainsKey(tableName2) ? allCols[tableName2].ToArray() : null;
								if (cols == null || cols.Length == 0)
									tableColHasNo += string.Format("{0}, ", tableName);
								tablex.Add(new WrTable(schemaName, tableName, (rdr.IsDBNull(1)) ? "" : rdr.GetString(1), false, cols));
								if (status != null)
									status.Invoke(WrDatabase.TYPE.TABLE, tableName2);
							}
						}
						if (log.IsDebugEnabled)
						{
							if (tableColHasNo.Length > 0)
								log.Debug(string.Format(@"The following tables had no columns: {0}", tableColHasNo.Substring(0, tableColHasNo.Length - 2)));
							log.Debug(string.Format("Returning {0} tables", tablex.Count));
						}
						return tablex.ToArray();
					}
				}
			}
			catch (Exception e)
			{
				// Tables not supported or connection error.
				log.Warn("GetTables()", e);
				// Any failure, including a failed connection, gives an empty array, so callers
				// cannot tell a failure from no tables.
				return new WrTable[0];
			}
		}

		/// <summary>
		/// Returns an array of <see cref="WrView"/>, which represents all the tables in this database.
		/// Returns an empty array if not supported.
		/// </summary>
		/// <returns>All the views in this database, or an empy array if no views or the query is not supported.</returns>
		private WrView[] GetViews(String connStr, WrVendor.ELEM_OWNER owner, Dictionary<string, List<WrColumn>> allCols, WrDatabase.LoadStatus status)
		{
			try
			{
				string viewColHasNo = "";
				if (status != null)
					status.Invoke(WrDatabase.TYPE.VIEWS, null);
				using (DbConnection conn = provider.CreateConnection())
				{
					conn.ConnectionString = connStr;
					conn.Open();
					using (DbCommand cmd = conn.CreateCommand())
					{
						cmd.CommandType = System.Data.CommandType.Text;
						switch (owner & WrVendor.ELEM_OWNER.ALL)
						{
							case WrVendor.ELEM_OWNER.SYSTEM:
								cmd.CommandText = selectViewsSystem;
								break;

							case WrVendor.ELEM_OWNER.USER_LEVEL:
							case WrVendor.ELEM_OWNER.USER:
								cmd.CommandText = selectViewsUser;
								break;

							case WrVendor.ELEM_OWNER.USER_OWNED:
								cmd.CommandText = selectViewsUserOwned;
								break;

							case WrVendor.ELEM_OWNER.ALL:
							default:
								cmd.CommandText = selectViewsAll;
								break;
						}
						if (log.IsDebugEnabled)
							log.Debug(string.Format("GetViews() select = {0}", cmd.CommandText));
						List<WrView> viewsx = new List<WrView>();
						using (IDataReader rdr = cmd.ExecuteReader())
						{
							while (rdr.Read())
							{
								// For views column 1 is the schema, unlike tables where it is the
								// remarks.
								String schemaName = (rdr.IsDBNull(1)) ? "" : rdr.GetString(1).Trim();
								String viewName = rdr.GetString(0).Trim();
								String viewName2 = MakeFullName(schemaName, viewName);
								WrColumn[] cols = allCols.ContainsKey(viewName2) ? allCols[viewName2].ToArray() : null;
								if (cols == null || cols.Length == 0)
									viewColHasNo += string.Format("{0}, ", viewName);
								// Views always get an empty description.
								viewsx.Add(new WrView(schemaName, viewName, "", false, cols));
								if (status != null)
									status.Invoke(WrDatabase.TYPE.VIEW, viewName2);
							}
						}
						if (log.IsDebugEnabled)
						{
							if (viewColHasNo.Length > 0)
								log.Debug(string.Format(@"The following views had no columns: {0}", viewColHasNo.Substring(0, viewColHasNo.Length - 2)));
							log.Debug(string.Format("Returning {0} views", viewsx.Count));
						}
						return viewsx.ToArray();
					}
				}
			}
			catch (Exception e)
			{
				// Views not supported or connection error.
				log.Warn("GetViews()", e);
				return new WrView[0];
			}
		}

		/// <summary>
		/// Returns all the columns in all tables and views in this database, keyed by the full table or view name.
		/// Returns an empty dictionary if not supported.
		/// </summary>
		/// <returns>All the columns in this database, or an empty dictionary if none or the query is not supported.</returns>
		private Dictionary<string, List<WrColumn>> GetColumns(String connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			try
			{
				Dictionary<string, List<WrColumn>> columnsx = new Dictionary<string, List<WrColumn>>();
				using (DbConnection conn = provider.CreateConnection())
				{
					conn.ConnectionString = connStr;
					conn.Open();

					// add FK/PK relationships
					Dictionary<string, string> fkMap = null;
					// FK lookups run only when the META_DATA flag is set; failures leave an empty
					// map and columns are still loaded.
					if ((owner & WrVendor.ELEM_OWNER.META_DATA) != 0)
					{
						try
						{
							fkMap = FkPkMappings(conn);
						}
						catch (Exception e)
						{
							// Trap.trap is called before logging the failure.
							Trap.trap();
							log.Warn("FkPkMappings()", e);
						}
					}
					if (fkMap == null)
						fkMap = new Dictionary<string, string> { };
					if (log.IsDebugEnabled)
						log.Debug(string.Format("Returning {0} FK:PK mappings", fkMap.Count));

					// now a giant select to get all columns in all tables (only valid ones)
					using (DbCommand cmd = conn.CreateCommand())
					{
						cmd.CommandType = System.Data.CommandType.Text;
						cmd.CommandText = selectColumns;

						if (log.IsDebugEnabled)
							log.Debug(string.Format("GetColumns() select = {0}", cmd.CommandText));
						using (IDataReader rdr = cmd.ExecuteReader())
						{
							while (rdr.Read())
							{
								String schema = (rdr.IsDBNull(0)) ? "" : rdr.GetString(0).Trim();
								String tableName = rdr.GetString(1).Trim();
								String colName = rdr.GetString(2).Trim();
								String desc = (rdr.IsDBNull(3)) ? "" : rdr.GetString(3).Trim();
								// Lower-cased to match the type table keys, for example "VARCHAR"
								// to "varchar".
								String type = rdr.GetString(4).ToLower();
								DbType dbType = (types.Contains(type) ? (DbType)types[type] : DbType.Object);
								String tableNameFull = MakeFullName(schema, tableName);
								WrColumn col;
								// The key has the form schema.table.column, matching the keys
								// built in FkPkMappings.
								string fk = tableNameFull + "." + colName;
								if (fkMap.ContainsKey(fk))
									col = new WrColumn(colName, desc, dbType, fkMap[fk]);
								else
									col = new WrColumn(colName, desc, dbType);

								if (columnsx.ContainsKey(tableNameFull))
									columnsx[tableNameFull].Add(col);
								else
								{
									List<WrColumn> cols = new List<WrColumn>();
									cols.Add(col);
									columnsx.Add(tableNameFull, cols);
								}
								if (status != null)
									status.Invoke(WrDatabase.TYPE.TABLE_COLUMN, tableNameFull + "." + colName);
							}
						}
						if (log.IsDebugEnabled)
							log.Debug(string.Format("Returning {0} columns (across all tables)", columnsx.Count));
						return columnsx;
					}
				}
			}
			catch (Exception e)
			{
				// Columns not supported or connection error.
				log.Warn("GetColumns()", e);
				return new Dictionary<string, List<WrColumn>>();
			}
		}

		/// <summary>
		/// Concatenates schema and name.
		/// </summary>
		static string MakeFullName(string schema, string name)
		{
			// Example: ("SALES", "ORDERS") gives "SALES.ORDERS"; a null or empty schema gives
			// "ORDERS".
			return string.IsNullOrEmpty(schema) ? name : (schema + "." + name);
		}

		/// <summary>
		/// Returns an array of <see cref="WrProcParam"/> for all the parameters in a given stored procedure in this database.
		/// If unsupported or none fo the represents procedure are in the database, returns an empty array.
		/// </summary>
		/// <param name="procedure">Name of the procedure to return parameters for. </param>
		/// <returns>All the parameters in the requested procedure, or an empty array on error or if none are present.</returns>
		public WrProcParam[] GetParameters(String procedure, String connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			try
			{
				using (DbConnection conn = provider.CreateConnection())
				{
					conn.ConnectionString = connStr;
					conn.Open();
					using (DbCommand cmd = conn.CreateCommand())
					{
						cmd.CommandType = System.Data.CommandType.Text;
						cmd.CommandText = selectParameters;
						if (log.IsDebugEnabled)
							log.Debug(string.Format("GetParameters() select = {0}", cmd.CommandText));
						// Binds the procedure name to the single "?" placeholder, so an override
						// of this select must keep exactly one placeholder.
						SetParameter(cmd, procedure);
						List<WrProcParam> procParams = new List<WrProcParam>();
						using (IDataReader rdr = cmd.ExecuteReader())
						{
							while (rdr.Read())
							{
								String type = rdr.GetString(0).ToLower();
								DbType dbType = (types.Contains(type) ? (DbType)types[type] : DbType.Object);
								// Column 3 holds a direction code; any code not listed below stays
								// Input.
								String direction = rdr.GetString(3);
								ParameterDirection paramDirection = ParameterDirection.Input;
								if (direction.Equals("B"))
									paramDirection = ParameterDirection.InputOutput;
								else if (direction.Equals("C")) // return code
									paramDirection = ParameterDirection.ReturnValue;
								else if (direction.Equals("R"))
									paramDirection = ParameterDirection.ReturnValue;
								else if (direction.Equals("O"))
									paramDirection = ParameterDirection.Output;
								else if (direction.Equals("P"))
									paramDirection = ParameterDirection.Input;
								String parmName = rdr.GetString(1);
								// rdr[2] must box an Int32; a null or other numeric type throws,
								// and the catch then returns no parameters for this procedure.
								procParams.Add(new WrProcParam(parmName, dbType, (int)rdr[2], false, paramDirection));
								if (status != null)
									status.Invoke(WrDatabase.TYPE.PARAMETER, parmName);
							}
						}
						return procParams.ToArray();
					}
				}
			}
			catch (Exception e)
			{
				// Stored procedures not supported or connection error.
				log.Warn("GetParameters()", e);
				return new WrProcParam[0];
			}
		}

		/// <summary>
		/// Returns an array of <see cref="WrStoredProcedure"/>, which represents all the stored procedures in this database.
		/// Returns an empty array if not supported.
		/// </summary>
		/// <returns>All the stored procedures in this database, or an empy array if no stored procedures or the query is not supported.</returns>
		private WrStoredProcedure[] GetStoredProcedures(String connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			try
			{
				if (status != null)
					status.Invoke(WrDatabase.TYPE.PROCEDURES, null);
				using (DbConnection conn = provider.CreateConnection())
				{
					conn.ConnectionString = connStr;
					conn.Open();
					using (DbCommand cmd = conn.CreateCommand())
					{
						cmd.CommandType = System.Data.CommandType.Text;
						switch (owner & WrVendor.ELEM_OWNER.ALL)
						{
							case WrVendor.ELEM_OWNER.SYSTEM:
								cmd.CommandText = selectProceduresSystem;
								break;

							case WrVendor.ELEM_OWNER.USER_LEVEL:
							case WrVendor.ELEM_OWNER.USER:
								cmd.CommandText = selectProceduresUser;
								break;

							case WrVendor.ELEM_OWNER.USER_OWNED:
								cmd.CommandText = selectProceduresUserOwned;
								break;

							case WrVendor.ELEM_OWNER.ALL:
							default:
								cmd.CommandText = selectProceduresAll;
								break;
						}
						if (log.IsDebugEnabled)
							log.Debug(string.Format("GetStoredProcedures() select = {0}", cmd.CommandText));
						List<WrStoredProcedure> storedProcs = new List<WrStoredProcedure>();
						using (IDataReader rdr = cmd.ExecuteReader())
						{
							while (rdr.Read())
							{
								String schema = rdr.GetString(2).Trim();
								// The name is not trimmed, unlike the schema, and a null schema
								// throws, so the whole procedure list is lost.
								String procName = rdr.GetString(0);
								storedProcs.Add(new WrStoredProcedure(schema, procName, (rdr.IsDBNull(1)) ? "" : rdr.GetString(1), false, null));
								if (status != null)
									status.Invoke(WrDatabase.TYPE.PROCEDURE, MakeFullName(schema, procName));
							}
						}
						if (log.IsDebugEnabled)
							log.Debug(string.Format("Returning {0} stored procedures", storedProcs.Count));
						return storedProcs.ToArray();
					}
				}
			}
			catch (Exception e)
			{
				// Stored procedures not supported or connection error.
				log.Warn("GetStoredProcedures()", e);
				return new WrStoredProcedure[0];
			}
		}
		#endregion

		#region Support methods
		private string ConnectionString(WrCredentials _credentials)
		{
			// The final argument is passed as true for every connection this class opens.
			return WrDB2Vendor.ConnectionString(provider, server, database, _credentials, true);
		}

		private void SetParameter(DbCommand cmd, object value)
		{
			// setting value to null doesn't actually work for parameters
			if (value == null)
				value = DBNull.Value;
			DbParameter parm = provider.CreateParameter();
			parm.ParameterName = "?";
			// bool fails in sql, convert
			if (value is byte || value is bool || value is sbyte)
				parm.Value = Convert.ToInt16(value);
			else
				parm.Value = value;
			cmd.Parameters.Add(parm);
		}

		/// <summary>
		/// Returns a dictionary with FK:PK schema.table.column names. The key is the FK name, and the value is the PK name.
		/// </summary>
		private Dictionary<string, string> FkPkMappings(DbConnection conn)
		{
			Dictionary<string, string> ret = new Dictionary<string, string>();
			// The command comes from the provider and is attached to the open connection the
			// caller owns; this method never closes it.
			using (DbCommand cmd = provider.CreateCommand())
			{
				cmd.Connection = conn;
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandText = selectPkFk;
				if (log.IsDebugEnabled)
					log.Debug(string.Format("FkPkMappings() select = {0}", cmd.CommandText));
				using (var rdr = cmd.ExecuteReader())
				{
					while (rdr.Read())
					{
						String fkSchemaName = (rdr.IsDBNull(2)) ? "" : rdr.GetString(2).Trim();
						String fkTableName = rdr.GetString(3).Trim();
						String fkTableColumn = rdr.GetString(4).Trim();
						String pkSchemaName = (rdr.IsDBNull(5)) ? "" : rdr.GetString(5).Trim();
						String pkTableName = rdr.GetString(6).Trim();
						String pkTableColumn = rdr.GetString(7).Trim();
						String fkTableNameFull = MakeFullName(fkSchemaName, fkTableName);
						String pkTableNameFull = MakeFullName(pkSchemaName, pkTableName);
						// self references and PK column lists holding several columns are skipped
						if (fkTableNameFull == pkTableNameFull || pkTableColumn.IndexOf(' ') != -1 || pkTableColumn.IndexOf('\t') != -1)
							continue;
						// Dictionary.Add throws on a repeated FK column, which fails the whole
						// map; GetColumns then logs it and carries on with no FK links at all.
						ret.Add(fkTableNameFull + "." + fkTableColumn, pkTableNameFull + "." + pkTableColumn);
					}
				}
			}
			return ret;
		}

		private DbParameter MakeParameter(String name, object value)
		{
			// setting value to null doesn't actually work
			if (value == null)
				value = DBNull.Value;
			DbParameter keyProperty = provider.CreateParameter();
			keyProperty.ParameterName = name;
			keyProperty.Value = value;
			return keyProperty;
		}
		#endregion
	}
}
