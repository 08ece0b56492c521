using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using log4net;
using WindwardPlatform.net.windward.config;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Oracle
{
	/// <summary>
	/// Database "vendor."
	/// </summary>
	public class WrOracleVendor : WrVendor
	{
        /// <summary>
        /// The fully qualified class name of the DbProviderFactory class.
        /// </summary>
        public const string FactoryClassFat = "Oracle.DataAccess.Client";

        /// <summary>
        /// The lighter qualified class name of the DbProviderFactory class.
        /// </summary>
        public const string FactoryClass = "Oracle.ManagedDataAccess.Client";

        /// <summary>
        /// The fully qualified class name of the DbProviderFactory class.
        /// </summary>
        public const string FactoryClassFramework = "System.Data.OracleClient";
        
        /// <summary>
		/// This specific vendor's normal display name.
		/// </summary>
		public const string FactoryName = "Oracle Client";

		/// <summary>
		/// This specific vendor's short display name - not aggregated with any other vendors.
		/// </summary>
		public const string ShortName = "Oracle";

		/// <summary>
		/// Create this vendor's generic version.
		/// </summary>
		public WrOracleVendor()
			: base(FactoryName, "The Oracle Client connector", FactoryClassFramework)
		{
			// The syntax object is built from the factory the base constructor resolved, so it
			// must be created after base() has run.
			this.syntax = new WrOracleSyntax(providerFactory);
		}

        /// <summary>
        /// Create this particular vendor.
        /// </summary>
        /// <param name="name">Name  (or absolute classname we map to) of the implementation class (.NET, jdbc, etc).</param>
        /// <param name="description">Description of this vendor.</param>
        /// <param name="providerClass">Underlyling data provider factory fully qualified class name.</param>
        public WrOracleVendor(string name, string description, string providerClass) : 
            base(string.IsNullOrEmpty(name) ? GetFactoryName(providerClass) : name, description, providerClass)
        {
            this.syntax = new WrOracleSyntax(providerFactory);
        }

        /// <summary>
        /// Given the factory class name, calculate the factory name. This is not trapped.
        /// </summary>
        /// <param name="factoryClass"></param>
        /// <returns>Factory name (if anything is invalid, this is "new Oracle Client".</returns>
        public static string GetFactoryName(string factoryClass)
        {
            // The prefix match is case-insensitive, so "System.Data.OracleClient" and
            // "system.data.oracleclient" both map to the Microsoft name. A null factoryClass
            // throws here because nothing is trapped.
            factoryClass = factoryClass.ToLower();
            if (factoryClass.StartsWith("system.data"))
                return "Microsoft Oracle Client";
            if (factoryClass.StartsWith("oracle.manageddataaccess"))
                return "Oracle Managed Client";
            // Any class that matches neither prefix, including Oracle.DataAccess.Client, falls
            // back to the generic display name.
            return FactoryName;
        }

		/// <summary>
		/// Returns true if this "vendor" can enumerate servers.
		/// </summary>
		public override bool CanEnumerateServers
		{
			get
			{
                // The provider enumerator counts only when it actually returns at least one row.
                // Otherwise the answer depends on whether the TNS file lists any entries.
                if (providerFactory != null && providerFactory.CanCreateDataSourceEnumerator)
                {
                    DbDataSourceEnumerator dsEnum = providerFactory.CreateDataSourceEnumerator();
                    if (dsEnum != null && dsEnum.GetDataSources().Rows.Count > 0)
                    {
                        Trap.trap();
						return true;
                    }
                }
			    // This falls through both when the factory is missing and when its enumerator
			    // comes back empty.
			    return TNSParser.GetAllEntries().Length > 0;
		    }
		}

		/// <summary>
		/// Returns true if this "vendor" can enumerate databases on servers.
		/// </summary>
		public override bool CanEnumerateDatabases
		{
		    get { return false; }
		}

		/// <summary>
		/// Returns true if this "vendor" reads metadata.
		/// </summary>
		public override bool CanQueryMetadata
		{
		    get { return true; }
		}

        /// <summary>
        /// Returns true if we have an administrator program we can launch.
        /// </summary>
        public override bool CanLaunchAdministrator
        {
            get { return GetAdminFilename() != null; }
        }

		/// <summary>
		/// Returns true if this "vendor" runs scripts.
		/// </summary>
		public override bool CanRunScripts
		{
		    get { return false; }
		}

		/// <summary>
		/// Returns true if this "vendor" supports taking credentials from the user's connection.
		/// </summary>
		public override bool CanUseTrustedConnection
		{
		    get { return false; }
		}

		/// <summary>
		/// Get the servers (if any) we can access. Returns null if not supported.
		/// </summary>
		/// <returns>The list of servers we can access.</returns>
		public override IWrServer[] GetServers()
		{
			ArrayList servers = new ArrayList();

            // The enumerator path is tried first. If it exists and returns rows, those are used;
            // otherwise the TNS entries are consulted.
            DbDataSourceEnumerator dsEnum = providerFactory.CreateDataSourceEnumerator();
            if (dsEnum != null)
            {
                DataTable dataSources = dsEnum.GetDataSources();
                int servCol = dataSources.Columns.IndexOf("ServerName");
                int instCol = dataSources.Columns.IndexOf("InstanceName");

                Trap.trap(dataSources.Rows.Count > 0);
                foreach (DataRow row in dataSources.Rows)
                {
                    string serv = (string) row[servCol];
                    // Some enumerators have no InstanceName column (IndexOf returns -1), and some
                    // rows leave it DBNull. Both cases leave the plain server name.
                    string inst = instCol == -1 || row.IsNull(instCol) ? null : (string) row[instCol];
                    if (!string.IsNullOrEmpty(inst))
                        serv = serv + "\\" + inst;
                    servers.Add(new WrOracleServer(providerFactory, serv));
                }
                if (servers.Count > 0)
                {
                    servers.Sort();
                    return (WrOracleServer[]) servers.ToArray(typeof (WrOracleServer));
                }
            }

            // it it isn't supported - manually find them.
            TNSParser.TNSEntry[] instances = TNSParser.GetAllEntries();
            // One server per TNS alias. Sorting depends on WrOracleServer's own comparison.
            foreach (TNSParser.TNSEntry entry in instances)
                servers.Add(new WrOracleServer(providerFactory, entry.Name));
            servers.Sort();

            return (WrOracleServer[]) servers.ToArray(typeof (WrOracleServer));
		}

        /// <summary>
        /// When can we select databases: never, always, or when not using windows id.
        /// </summary>
        public override DATABASE_MODE DatabaseMode
        {
            get { return DATABASE_MODE.NEVER; }
        }

        /// <summary>
        /// Returns true if this database is installed on the local machine.
        /// </summary>
        public override bool IsInstalled
        {
            get { return providerFactory != null; }
        }

	    /// <summary>
	    /// Normal display name for this vendor.
	    /// </summary>
		public override string Name
		{
			get
			{
                // Only the System.Data.OracleClient provider is marked deprecated. The word
                // "Database" is removed first, so "Oracle Database" becomes "Oracle (deprecated)".
                if (providerClass.ToLower().StartsWith("system.data."))
                    return name.Replace("Database", "").Trim() + " (deprecated)";
			    return name;
			}
		}

        /// <summary>
        /// This "group name" for this type of vendor (all vendors need to share the same group name for grouping to work).
        /// </summary>
        public override string RootName
        {
            get { return name; }
        }

        /// <summary>
        /// {0} (or whatever number) is the parameter number.
        /// </summary>
        public override string ParameterFormat
        {
            // Parameter 3 is formatted as ":p3", which is the Oracle bind-variable syntax, not the
            // "@p" form used by OLE DB.
            get { return ":p{0}"; }
        }
        /// <summary>
        /// The unique ID of this implementation.
        /// </summary>
        public override string GUID
        {
            // This identifier keys the vendor, so it must stay constant across builds.
            get { return "DECA1861-20A9-423f-BB11-2C15990F945E"; }
        }

		/// <summary>
		/// To use the JDBC Bridge the server side in java needs to specify the classname of the JDBC Provider Class.
		/// If the vendor cannot use the bridge this should return null.
		/// </summary>
		public override string JdbcProviderClass
		{
		    get { return "oracle.jdbc.driver.OracleDriver"; }
		}

		/// <summary>
		/// Returns the connection string for talking to this server using the ODBC-JDBC bridge.
		/// If the vendor cannot use the bridge this should return null.
		/// </summary>
		/// <param name="connStr"></param>
		/// <returns>the connection string for talking to this server using the ODBC-JDBC bridge.</returns>
		public override string GetJdbcConnectionString(string connStr)
		{
			DbConnectionStringBuilder dbcsb = providerFactory.CreateConnectionStringBuilder();
			dbcsb.ConnectionString = connStr;
			// The Data Source value is used as the host, with port 1521 and SID orcl fixed. A Data
			// Source of "dbhost" gives "jdbc:oracle:thin:@dbhost:1521:orcl".
			return string.Format("jdbc:oracle:thin:@{0}:1521:orcl", dbcsb["Data Source"]);
		}

        /// <summary>
		/// Returns a connection string for accessing the database on the server from this class and credentials.
		/// </summary>
		/// <param name="server">Which server we are using.</param>
		/// <param name="database">Which database (null if none).</param> 
		/// <param name="credentials"></param>
        /// <param name="showPassword"></param>
        /// <returns>A ConnectionString to use for a SqlConnection.</returns>
        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
		{
		    return ConnectionString(providerFactory, server, database, credentials, showPassword);
		}

        /// <summary>
        /// Returns a connection string for accessing the database on the server from this class and credentials.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="server">Which server we are using.</param>
        /// <param name="database">Which database (null if none).</param>
        /// <param name="credentials"></param>
        /// <param name="showPassword"></param>
        /// <returns>A ConnectionString to use for a SqlConnection.</returns>
        internal static string ConnectionString(DbProviderFactory provider, string server, string database, WrCredentials credentials, bool showPassword)
        {
            // Keys are added only when they have values, so an empty server or username produces
            // no key at all rather than an empty one.
            DbConnectionStringBuilder builder = provider.CreateConnectionStringBuilder();
            if (!string.IsNullOrEmpty(server))
                builder.Add("Data Source", server);
            // Persist Security Info is always set, so the password can be read back from the
            // connection string after the connection opens.
            builder.Add("Persist Security Info", "True");
			if (credentials != null && !credentials.UseWindowsIdentity)
			{
				if (!string.IsNullOrEmpty(credentials.Username))
					builder.Add("User ID", credentials.Username);
				if (!string.IsNullOrEmpty(credentials.Password))
					builder.Add("Password", showPassword ? credentials.Password : "*****");
			}
            return builder.ConnectionString;
		}

        /// <summary>
        /// Get the parameters used to make the connection (creds, database, etc).
        /// </summary>
        /// <param name="connectionString">A connection string we are splitting up.</param>
        /// <returns>Server, database, and credentials that make up this particular connection.</returns>
	    public override WrConnectionParams ConnectionParams(string connectionString)
        {
			if (string.IsNullOrEmpty(connectionString))
		        return new WrConnectionParams();

            DbConnectionStringBuilder builder = providerFactory.CreateConnectionStringBuilder();
            // A provider that yields no builder gets an all-null result instead of an exception.
            if (builder == null || builder.Keys == null)
		    {
                Trap.trap();
                return new WrConnectionParams(null, null, null, null);
		    }
            builder.ConnectionString = connectionString;

            string serv = null;
            string username = null;
            string password = null;

            foreach (string key in builder.Keys)
            {
                if (string.IsNullOrEmpty(key))
                    continue;
                // Keys are matched case-insensitively and after trimming, so "Data Source",
                // "SERVER" and " uid" are all recognised. If several aliases are present, the last
                // one enumerated wins.
                switch (key.ToLower().Trim())
                {
                    case "server": 
                    case "data source": 
                        serv = builder[key] as string;
                        break;
                    case "username": 
                    case "user id":
                    case "uid":
                        username = builder[key] as string;
                        break;
                    case "password":
                    case "pwd":
                        password = builder[key] as string;
                        break;
                }
            }

            // Oracle has no separate database, so the database slot is always null.
            return new WrConnectionParams(serv, null, username, password);
        }

        /// <summary>
        /// Create an instance of a WrCommand
        /// </summary>
        /// <returns>The specialized WrCommand</returns>
        public override WrCommand CreateCommand()
        {
            Trap.trap();
            return new WrOracleCommand(providerFactory);
        }

        /// <summary>
        /// Create a server using this vendor's software.
        /// </summary>
        /// <param name="server">Name of this server to create.</param>
        /// <returns>The new server.</returns>
        public override IWrServer CreateServer(string server)
        {
            return new WrOracleServer(providerFactory, server);
        }

        /// <summary>
        /// Start the vendor's administrator program, if one exists. 
        /// </summary>
        /// <returns>True if we appear to have started it.</returns>
        public override bool RunAdministrator()
        {
            // A null path from GetAdminFilename makes Process.Start throw. Callers should check
            // CanLaunchAdministrator first.
            Process proc = Process.Start(GetAdminFilename());
            // A launcher that exits immediately (for example a .bat that hands off work) reports
            // false even though the program may have started.
            return proc != null && !proc.HasExited;
        }

	    /// <summary>
	    /// Figure out the name of the administrator exe by looking in the registry.
	    /// </summary>
	    /// <returns></returns>
	    private static string GetAdminFilename()
	    {
            // Registry keys are tried in array order, and the first home that contains either file
            // wins. oemapp.bat is preferred over the homepage shortcut.
            foreach (string path in keys)
            {
                string folder = GetExe(path);
                if (folder != null)
                {
                    string file = System.IO.Path.Combine(folder, "BIN\\oemapp.bat");
                    if (System.IO.File.Exists(file))
                        return file;
                    file = System.IO.Path.Combine(folder, "Database_homepage.url");
                    if (System.IO.File.Exists(file))
                        return file;
                }
            }
            return null;
	    }

        /// <summary>
        /// Get the name of the exe to run as administrator.
        /// </summary>
        /// <param name="path">Path to read key from.</param>
        /// <returns>The name of the exe (or null if not installed).</returns>
        private static string GetExe(string path)
        {
            using (RegistryManagerKey key = RegistryManager.LocalMachine.OpenSubKey(path))
            {
                if (key == null)
                    return null;

                string home = key.GetString("ORACLE_HOME", null);
                // A key without ORACLE_HOME is treated the same as a missing key.
                if (home == null)
                    return null;

                return home;
            }
        }

        /// <summary>
        /// Keys to look for with install paths.
        /// </summary>
        private static readonly string[] keys = new[]
             {
                    "SOFTWARE\\ORACLE\\KEY_OraClient10g_home1",
                    "SOFTWARE\\ORACLE\\KEY_OraClient10g_home2",
                    "SOFTWARE\\ORACLE\\KEY_OraClient10g_home3",
                    "SOFTWARE\\ORACLE\\KEY_OraClient10g_home4",
                    "SOFTWARE\\ORACLE\\KEY_OraClient10g_home5",
                    "SOFTWARE\\ORACLE\\KEY_OraClient10g_home6",
                    "SOFTWARE\\ORACLE\\KEY_OraClient10g_home7",
                    "SOFTWARE\\ORACLE\\KEY_XE"
                };
    }
}
