using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Net;
using log4net;
using Ixberia.net.obteren.utils;
using WindwardPlatform.net.windward.config;
using net.obteren.utils.ado.Access;
using net.obteren.utils.ado.DB2;
using net.obteren.utils.ado.MySql;
using net.obteren.utils.ado.Oracle;
using net.obteren.utils.ado.SqlServer;
using net.obteren.utils.ado.Unknown;

namespace net.obteren.utils.ado.ODBC {
	/// <summary>
	/// The vendor for an ODBC connection.
	/// </summary>
	public class WrOdbcVendor : WrVendor {
		/// <summary>
		/// The log file.
		/// </summary>
		static  readonly ILog log = LogManager.GetLogger (typeof (WrOdbcVendor));

		/// <summary>
		/// The name of the underlying ADO.net factory.
		/// </summary>
		public const string FactoryClass = "System.Data.Odbc";

		/// <summary>
		/// The friendly name of the driver.
		/// </summary>
		public const string FactoryName = "ODBC";

		/// <summary>
		/// The friendly name of the driver.
		/// </summary>
		public const string ShortName = "ODBC";

		/// <summary>
		/// The ODBC provider/driver.
		/// </summary>
		private string odbcProvider;

		/// <summary>
		/// Constructs the standard ODBC vendor.
		/// </summary>
		public WrOdbcVendor () : base (ShortName, "The standard ODBC connector", FactoryClass)
		{
		}

		/// <summary>
		/// Constructs for name, description & provider class (other than FactoryClass).
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="description">The descripion.</param>
		/// <param name="providerClass">The provider, ex "System.Data.Odbc".</param>
		public WrOdbcVendor (string name, string description, string providerClass) : base (string.IsNullOrEmpty(name) ? ShortName : name, description, providerClass)
		{
		}

		/// <summary>
		/// Flag if vendor supports getServers
		/// </summary>
		public override bool CanEnumerateServers => true;
		/// <summary>
		/// Flag if vendor supports getDatabases
		/// </summary>
		public override bool CanEnumerateDatabases => false;
		/// <summary>
		/// Flag if vendor supports launchAdministrator
		/// </summary>
		public override bool CanLaunchAdministrator => false;
		/// <summary>
		/// Flag if vendor supports querying metadata.
		/// </summary>
		public override bool CanQueryMetadata => true;

		/// <summary>
		/// Returns the file dialog filter for the files supported by the current ODBC driver.
		/// </summary>
		public override string FileFilter {
			// A null provider gives the all-files filter. Access is tested before Excel, so a
			// driver name that contains both gets the Access filter.
			get {
				if (odbcProvider == null)
					return "All Files (*.*)|*.*";
				if (odbcProvider.ToLower().Contains("access"))
					return "Access Files (*.mdb, *.accdb)|*.mdb;*.accdb|All Files (*.*)|*.*";
				if (odbcProvider.ToLower().Contains("excel"))
					return "Excel Files (*.xlsx, *.xlsb, *.xlsm)|*.xlsx;*.xlsb;*.xlsm|Spreadsheet Files (*.xls, *.csv)|*.xls;*.csv|All Files (*.*)|*.*";
				return "All Files (*.*)|*.*";
			}
		}

		/// <summary>
		/// Flag if vendor supports running scripts.
		/// </summary>
		public override bool CanRunScripts => false;
		/// <summary>
		/// Flag if vendor supports using the current login for access (also known as integrated security).
		/// </summary>
		public override bool CanUseTrustedConnection => true;

		/// <summary>
		/// Flag if the drive supports multiple ODBC drivers.
		/// </summary>
		public override bool HasProviders => true;

		/// <summary>
		/// Returns if the database is server, file or other mode.
		/// </summary>
		public override DATABASE_MODE DatabaseMode => DATABASE_MODE.OPTIONAL;

		/// <summary>
		/// The ODBC driver/provider to use.
		/// </summary>
		public override string OdbcProvider {
			get { return odbcProvider; }
			// The SQL dialect depends on the driver name, so setting the provider always
			// recomputes syntax.
			set {
				odbcProvider = value;
				syntax = CalcSyntax(providerFactory, odbcProvider);
			}
		}

		/// <summary>
		/// Returns a list of servers (or an empty list) supported by this driver (class).
		/// </summary>
		/// <returns>List of servers (or an empty list).</returns>
		public override IWrServer[] GetServers ()
		{
			return GetServers(providerFactory);
		}

		/// <summary>
		/// Each data source name is used as both the name and the description of its server.
		/// </summary>
		private static IWrServer[] GetServers (DbProviderFactory provider)
		{
			string[] curDataSources;
			string[] sysDataSources;
			// A missing registry key gives an empty list, not an error.
			using (RegistryManagerKey key = RegistryManager.LocalMachine.OpenSubKey (@"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources\")) {
				sysDataSources = key == null ? new string[0] : key.GetValueNames ();
				Array.Sort (sysDataSources);
			}
			using (RegistryManagerKey key = RegistryManager.CurrentUser.OpenSubKey (@"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources\")) {
				curDataSources = key == null ? new string[0] : key.GetValueNames ();
				Array.Sort (curDataSources);
			}

			// Current-user sources are listed first and machine-wide ones after, each group
			// sorted. A name defined in both places appears twice.
			IWrServer[] servers = new IWrServer[curDataSources.Length + sysDataSources.Length];
			for (int i = 0; i < curDataSources.Length; i++)
				servers[i] = new WrOdbcServer (provider, curDataSources[i], curDataSources[i]);
			for (int i = 0; i < sysDataSources.Length; i++)
				servers[curDataSources.Length + i] = new WrOdbcServer (provider, sysDataSources[i], sysDataSources[i]);
			return servers;
		}

		/// <summary>
		/// Returns a unique GUID for this type of vendor.
		/// </summary>
		public override string GUID => "910C8993-9D58-4d98-84CF-89C77D925E70";

		/// <summary>
		/// Returns the SQL syntax for these connections.
		/// </summary>
		/// <param name="provider">The underlying ADO driver.</param>
		/// <param name="odbcProvider">The underlying provider for ODBC connections.</param>
		/// <returns>Return the SQL syntax for this vendor.</returns>
		public static WrSyntax CalcSyntax (DbProviderFactory provider, string odbcProvider)
		{
			if (string.IsNullOrEmpty(odbcProvider))
				return new WrUnknownSyntax(provider, "");
			// DB2 and IBM are tested first, so a driver name that also contains another vendor
			// word gets DB2 syntax. Any name that matches nothing gets the generic syntax.
			odbcProvider = odbcProvider.ToLower ();
			if (odbcProvider.Contains ("db2") || odbcProvider.Contains ("ibm")) 
			    return new WrDB2Syntax(provider);
			if (odbcProvider.Contains ("mysql"))
				return new WrMySqlSyntax (provider);
			if (odbcProvider.Contains ("oracle"))
				return new WrOracleSyntax (provider);
			// Only SQL Server syntax is built without the provider factory.
			if (odbcProvider.Contains ("sql server") || odbcProvider.Contains("sqlserver") || odbcProvider.Contains("sql native client"))
				return new WrSqlServerSyntax ();
			if (odbcProvider.Contains ("access"))
				return new WrAccessSyntax (provider, odbcProvider);
			return new WrUnknownSyntax (provider, odbcProvider);
		}

		/// <summary>
		/// Called to create a new connection.
		/// </summary>
		/// <param name="server">The server to connect to.</param>
		/// <param name="database">The database to connect to.</param>
		/// <param name="credentials">The credentials (usually user/password) to use to connect.</param>
		/// <param name="showPassword">True to include the password in the string, false to exclude (set to "*****").</param>
		/// <returns>The connection string to use for this connection.</returns>
		public override string ConnectionString (string server, string database, WrCredentials credentials, bool showPassword)
		{
			return ConnectionString(providerFactory, odbcProvider, server, database, credentials, showPassword);
		}

		internal static string ConnectionString(DbProviderFactory providerFactory, string odbcProvider, string server, string database, WrCredentials credentials, bool showPassword) {
            try
			{
				// Nothing useful can be built without a driver name, or with neither a server nor
				// a database, so an empty string is returned instead of a partial string.
				if (string.IsNullOrEmpty (odbcProvider) || (string.IsNullOrEmpty (server) && string.IsNullOrEmpty (database)))
					return "";

				DbConnectionStringBuilder csb = providerFactory.CreateConnectionStringBuilder ();
				// When showPassword is false the Pwd value becomes the "*****" mask, so the
				// returned string is for display only and cannot open a connection.
				string pwd = !showPassword ? "*****" : credentials?.Password;

				// With no database, a server name that matches a registered data source is treated
				// as a DSN, and the driver-specific keys below are skipped.
				if (string.IsNullOrEmpty (database)) {
					IWrServer[] servers = GetServers (providerFactory);
					foreach (IWrServer s in servers) {
						// Names come from the registry, so a server typed with different case from
						// the DSN entry does not match and falls through to the driver branches.
						if (s.Name == server) {
							if (!string.IsNullOrEmpty (server))
								csb.Add ("DSN", server);
							if (null != credentials && !credentials.UseWindowsIdentity) {
								if (!string.IsNullOrEmpty(credentials.Username))
									csb.Add("Uid", credentials.Username);
								if (!string.IsNullOrEmpty (credentials.Password))
									csb.Add ("Pwd", pwd);
							}
							return csb.ConnectionString;
						}
					}
				}

				// each driver has its own connection string syntax so we build it per kind of driver.
				if (!string.IsNullOrEmpty (odbcProvider))
					csb.Add ("Driver", odbcProvider);

				// Branches are tested in this order and the first match wins, so a driver name
				// that contains two of these words takes the earlier branch.
				string prov = odbcProvider.ToLower ();
				if (prov.Contains ("access"))
					return WrAccessVendor.ConnectionString (providerFactory, odbcProvider, server, credentials, showPassword);
				// DB2 always gets Protocol=TCPIP, even when no host is given.
				if (prov.Contains ("db2")) {
					if (!string.IsNullOrEmpty (server))
						csb.Add ("Hostname", server);
					if (!string.IsNullOrEmpty (database))
						csb.Add ("Database", database);
					csb.Add ("Protocol", "TCPIP");
					if (!string.IsNullOrEmpty (credentials?.Username))
						csb.Add ("Uid", credentials.Username);
					if (!string.IsNullOrEmpty (credentials?.Password))
						csb.Add ("Pwd", pwd);
					return csb.ConnectionString;
				}
				if (prov.Contains ("excel")) {
					Ixberia.net.obteren.utils.Trap.trap ();
					if (!string.IsNullOrEmpty (server)) {
						string dfName = Ixberia.net.obteren.utils.FileUtils.FullPath (server);
						csb.Add ("Dbq", dfName);
						csb.Add ("DefaultDir", Path.GetDirectoryName(dfName));
					}
					// Every Excel string gets this fixed DriverId, with Dbq pointing at the
					// workbook and DefaultDir at its folder.
					csb.Add ("DriverId", "790");
					return csb.ConnectionString;
				}
				if (prov.Contains ("firebird")) {
					Ixberia.net.obteren.utils.Trap.trap ();
					if (!string.IsNullOrEmpty (server))
						csb.Add ("DbName", Ixberia.net.obteren.utils.FileUtils.FullPath (server));
					if (null != credentials) {
						if (!credentials.UseWindowsIdentity) {
							if (!string.IsNullOrEmpty (credentials.Username))
								csb.Add ("Uid", credentials.Username);
							if (!string.IsNullOrEmpty(credentials.Password))
								csb.Add("Pwd", pwd);
						}
					}
					return csb.ConnectionString;
				}
				if (prov.Contains ("informix")) {
					Ixberia.net.obteren.utils.Trap.trap ();
					if (!string.IsNullOrEmpty (server))
						csb.Add ("Server", server);
					if (!string.IsNullOrEmpty (database))
						csb.Add ("Database", database);
					if (!string.IsNullOrEmpty (credentials?.Username))
						csb.Add ("Uid", credentials.Username);
					if (!string.IsNullOrEmpty(credentials?.Password))
						csb.Add("Pwd", pwd);
					return csb.ConnectionString;
				}
				if (prov.Contains ("mysql")) {
					if (!string.IsNullOrEmpty(server))
						csb.Add("Server", server);
					if (!string.IsNullOrEmpty(database))
						csb.Add("Database", database);
					if (!string.IsNullOrEmpty (credentials?.Username))
						csb.Add ("User", credentials.Username);
					if (!string.IsNullOrEmpty(credentials?.Password))
						csb.Add("Password", pwd);
					return csb.ConnectionString;
				}
				if (prov.Contains ("oracle")) {
					// For Oracle, Dbq holds the database when one is given; otherwise the server
					// value goes into Dbq and no Server key is added.
					if (!string.IsNullOrEmpty (database)) {
						if (!string.IsNullOrEmpty (server))
							csb.Add ("Server", server);
						if (!string.IsNullOrEmpty (database))
							csb.Add ("Dbq", database);
					} else if (!string.IsNullOrEmpty (server))
						csb.Add ("Dbq", server);
					if (!string.IsNullOrEmpty (credentials?.Username))
						csb.Add ("Uid", credentials.Username);
					if (!string.IsNullOrEmpty (credentials?.Password))
						csb.Add ("Pwd", pwd);
					return csb.ConnectionString;
				}
				if (prov.Contains ("postgre")) {
					if (!string.IsNullOrEmpty (server))
						csb.Add ("Server", server);
					if (!string.IsNullOrEmpty (database))
						csb.Add ("Database", database);
					if (!string.IsNullOrEmpty (credentials?.Username))
						csb.Add ("Uid", credentials?.Username);
					if (!string.IsNullOrEmpty (credentials?.Password))
						csb.Add ("Pwd", pwd);
					return csb.ConnectionString;
				}
				if (prov.Contains ("progress")) {
					Ixberia.net.obteren.utils.Trap.trap ();
					if (!string.IsNullOrEmpty (server))
						csb.Add ("HOST", server);
					if (!string.IsNullOrEmpty (database))
						csb.Add ("DB", database);
					if (!string.IsNullOrEmpty (credentials?.Username))
						csb.Add ("UID", credentials?.Username);
					if (!string.IsNullOrEmpty (credentials?.Password))
						csb.Add ("PWD", pwd);
					return csb.ConnectionString;
				}
				if (prov.Contains ("sybase")) {
					Ixberia.net.obteren.utils.Trap.trap ();
					if (!string.IsNullOrEmpty (server))
						csb.Add ("Srvr", server);
					if (!string.IsNullOrEmpty (database))
						csb.Add ("Database", database);
					if (!string.IsNullOrEmpty (credentials?.Username))
						csb.Add ("Uid", credentials.Username);
					if (!string.IsNullOrEmpty (credentials?.Password))
						csb.Add ("Pwd", pwd);
					return csb.ConnectionString;
				}

				// With no database and a dotted server name, the value may be a file path or a
				// host name. An existing file is attached by full path; anything else, such as
				// "db.example.local", is used as the server.
				if (string.IsNullOrEmpty(database) && server != null && server.IndexOf('.') != -1) {
					if (File.Exists(Ixberia.net.obteren.utils.FileUtils.FullPath(server)))
						csb.Add("AttachDbFilename", Ixberia.net.obteren.utils.FileUtils.FullPath(server));
					else
						csb.Add("Server", server);
				} else {
					if (!string.IsNullOrEmpty(server))
						csb.Add("Server", server);
					if (!string.IsNullOrEmpty(database))
						csb.Add("Database", database);
				}

				// if it's just an IP no instance then add this to ensure our chance of success.
				if (!string.IsNullOrEmpty (server) && IPAddress.TryParse (server, out _))
					csb.Add ("Network Library", "TCPIP");

				// if we don't know the credentials, just get out with what we have.
				if (credentials != null) {
					// With integrated security, any user name and password in the credentials are
					// left out.
					if (credentials.UseWindowsIdentity)
						csb.Add("Trusted_Connection", "yes");
					else {
						if (!string.IsNullOrEmpty(credentials.Username))
							csb.Add("Uid", credentials.Username);
						if (!string.IsNullOrEmpty(credentials.Password))
							csb.Add("Pwd", pwd);
					}
				}

				return csb.ConnectionString;
			} catch (Exception e) {
				// The log line holds the arguments but not the password, and the exception is
				// rethrown unchanged.
				log.Warn ($"ConnectionString({providerFactory}, {odbcProvider}, {server}, {database}, {credentials})", e);
				throw;
			}
		}

		/// <summary>
		/// This splits the connection string into the pieces.
		/// </summary>
		/// <param name="connectionString">The connection string for the database.</param>
		/// <returns>The pieces of the database as a WrConnectionParams.</returns>
		public override WrConnectionParams ConnectionParams(string connectionString) {
			try {
                if (string.IsNullOrEmpty(connectionString))
					return new WrConnectionParams ();

				DbConnectionStringBuilder csb = providerFactory.CreateConnectionStringBuilder ();
				csb.ConnectionString = connectionString;

				string server = null;
				string catalog = null;
				string user = null;
				string password = null;

				// While there is a standard for this - it's entered by the user!
				foreach (string key in csb.Keys) {
					if (string.IsNullOrEmpty (key))
						continue;
					switch (key.ToLower ().Trim ()) {
						case "data source":
						case "dbname":
						case "server":
						case "dbq":
						case "hostname":
						case "srvr":
							server = csb[key] as string;
							break;
						case "database":
						case "initial catalog":
							catalog = csb[key] as string;
							break;
						case "uid":
						case "user":
						case "username":
						case "user id":
							user = csb[key] as string;
							break;
						case "pwd":
						case "password":
							password = csb[key] as string;
							break;
					}
				}

				// This indexer throws when the string has no Driver key; the catch logs that and
				// rethrows.
				return new WrConnectionParams ((string)csb["Driver"], server, catalog, user, password);
			} catch (Exception e) {
				log.Warn ($"ConnectionParams({StringUtils.ScrubPassword(connectionString)})", e);
				throw;
			}
		}

		/// <summary>
		/// Returns all ODBC drivers/providers installed on this computer.
		/// </summary>
		/// <returns>An array the drivers installed.</returns>
		public override OdbcDriverInfo[] GetOdbcProviders()
		{
			using (RegistryManagerKey key = RegistryManager.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers\"))
			{
				if (null == key)
					return new OdbcDriverInfo[0];

				string[] names = key.GetValueNames();
				OdbcDriverInfo[] providers = new OdbcDriverInfo[names.Length];
				// Each driver name is used as both its name and its description. Sorting relies on
				// OdbcDriverInfo comparing itself.
				for (int i = 0; i < names.Length; i++)
					providers[i] = new OdbcDriverInfo(names[i], names[i]);
				Array.Sort (providers);
				return providers;
			}
		}

		/// <summary>
		/// Creates the splecific factory this vendor produces.
		/// </summary>
		/// <returns>The WrCommand.</returns>
		public override WrCommand CreateCommand()
		{
			return new WrOdbcCommand(providerFactory, odbcProvider);
		}

		/// <summary>
		/// Creates the server object for this vendor.
		/// </summary>
		/// <param name="server">The server for the connection.</param>
		/// <returns>The IWrServer.</returns>
		public override IWrServer CreateServer(string server)
		{
			return new WrOdbcServer(providerFactory, odbcProvider, server);
		}
	}
}
