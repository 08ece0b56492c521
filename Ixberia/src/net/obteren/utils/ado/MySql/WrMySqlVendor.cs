using System.Text;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.MySql
{
	/// <summary>
	/// Works with all supported versions of MySql (.NET provider).
	/// </summary>
	public class WrMySqlVendor : WrVendor
	{
		/// <summary>
		/// Uses the default provider name and class; the syntax helper is built here because the
		/// base constructor only resolves the provider factory.
		/// </summary>
		public WrMySqlVendor()
			: base(FactoryName, "The standard MySql connector", FactoryClass)
		{
			syntax = new WrMySqlSyntax(providerFactory);
		}

		/// <summary>
		/// An empty or null name falls back to FactoryName, so a vendor always has a display name.
		/// </summary>
		public WrMySqlVendor(string name, string description, string providerClass)
			: base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
		{
			syntax = new WrMySqlSyntax(providerFactory);
		}

		/// <summary>
		/// Reports false when the provider factory could not be resolved instead of throwing.
		/// </summary>
		public override bool CanEnumerateServers { get { return providerFactory == null ? false : providerFactory.CanCreateDataSourceEnumerator; } }
		public override bool CanQueryMetadata { get { return true; } }
		public override bool CanEnumerateDatabases { get { return true; } }
		/// <summary>
		/// True only when a known MySQL Administrator install is found in the registry and its
		/// executable exists on disk.
		/// </summary>
		public override bool CanLaunchAdministrator { get { return GetAdminFilename() != null; } }
		public override bool CanRunScripts { get { return true; } }
		public override bool CanUseTrustedConnection { get { return false; } }

		/// <summary>
		/// Get all SQL servers which we can see on the network.
		/// </summary>
		/// <returns>List of all the servers we can see on the network.</returns>
		public override IWrServer[] GetServers()
		{
			// Rows are gathered first and sorted afterwards, so the result order is by server
			// name, not enumeration order.
			var servers = new System.Collections.ArrayList();
			// A provider may return null here; the result is then an empty array, not an error.
			var sqlEnumDs = providerFactory.CreateDataSourceEnumerator();
			if (sqlEnumDs != null)
			{
				var table = sqlEnumDs.GetDataSources();
				// IndexOf returns -1 for a missing column; InstanceName is allowed to be absent,
				// but ServerName is read without a check.
				var columnServerName = table.Columns.IndexOf("ServerName");
				var columnInstanceName = table.Columns.IndexOf("InstanceName");
				Trap.trap(table.Rows.Count > 0);
				foreach (System.Data.DataRow row in table.Rows)
				{
					var server = (string)row[columnServerName];	// ServerName
					// A missing InstanceName column, a null value or an empty string all give a
					// bare server name.
					var instanceName = columnInstanceName == -1 || row.IsNull(columnInstanceName) ? null : (string)row[columnInstanceName];	// InstanceName
					// A named instance is appended as "server\instance", for example "db01\prod".
					if (!string.IsNullOrEmpty(instanceName))
						server = server + "\\" + instanceName;
					servers.Add(new WrMySqlServer(providerFactory, server));
				}
			}
			// Sorting relies on WrMySqlServer implementing IComparable; mixed element types would
			// throw here.
			servers.Sort();
			return (WrMySqlServer[])servers.ToArray(typeof(WrMySqlServer));
		}
		/// <summary>
		/// What type of standard string we use when parameterizing input fields.
		/// </summary>
		public override string ParameterFormat { get { return "?p{0}"; } }

		/// <summary>
		/// If true, we can retrieve a 'stored procedure' result by calling ExecuteReader as the results
		/// are loaded into a system table (like a select).  If false, we have to construct additional
		/// sql to pose as a select and access the out parameters.
		/// </summary>
		public override SELECT_PARAMS SelectParams { get { return SELECT_PARAMS.OUT_PARAMS; } }

		public override bool IsInstalled
		{
			get
			{
				try
				{
					// Any failure while looking up the factory is treated as not installed, so
					// this getter never throws.
					return WindwardPlatform.net.windward.data.WindwardProviderFactories.GetFactory(FactoryClass) != null;
				}
				catch (System.Exception)
				{ }
				return false;
			}
		}

		/// <summary>
		/// A unique identifier.
		/// </summary>
		public override string GUID { get { return "3A12C6B6-4619-464f-8EE5-7A180D62A711"; } }

		/// <summary>
		/// The JDBC provider class (used by the report engine).
		/// </summary>
		public override string JdbcProviderClass { get { return "com.mysql.cj.jdbc.Driver"; } }

		/// <summary>
		/// Get the JDBC connection string (used by the report engine).
		/// </summary>
		/// <param name="connStr">The is the ConnectionString</param>
		public override string GetJdbcConnectionString(string connStr)
		{
			// Only server and database are carried over; user, password and any other options are
			// dropped from the JDBC URL.
			var conn = providerFactory.CreateConnectionStringBuilder();
			conn.ConnectionString = connStr;
			return string.Format("jdbc:mysql://{0}/{1}", conn["server"], conn["database"]);
		}

		/// <summary>
		/// Convert a connection string into its various parameters.
		/// </summary>
		public override WrConnectionParams ConnectionParams(string connectionString)
		{
			// An empty string yields empty parameters without touching the provider factory.
			if (string.IsNullOrEmpty(connectionString))
				return new WrConnectionParams();

			var conn = providerFactory.CreateConnectionStringBuilder();
			conn.ConnectionString = connectionString;
			string server = null;
			string database = null;
			string username = null;
			string password = null;
			// Keys are matched case-insensitively against every alias the connector accepts, and a
			// later alias overwrites an earlier one.
			foreach (var s in conn.Keys)
			{
				var key = s as string;
				if (string.IsNullOrEmpty(key))
					continue;
				switch (key.ToLower().Trim())
				{
				case "data source":
				case "server":
					// The "as string" cast gives null for a value that is not a string rather than
					// throwing.
					server = conn[key] as string;
					break;
				case "database":
					database = conn[key] as string;
					break;
				case "userid":
				case "username":
				case "user id":
				case "uid":
					username = conn[key] as string;
					break;
				case "password":
				case "pwd":
					password = conn[key] as string;
					break;
				}
			}
			return new WrConnectionParams(server, database, username, password);
		}

		/// <summary>
		/// Get a string to be used to connect to the database.
		/// </summary>
		/// <returns>Connection string for a data source given the server and database name. </returns>
		public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
		{
			return ConnectionString(providerFactory, server, database, credentials, showPassword);
		}

		/// <summary>
		/// Get a string to be used to connect to the database.
		/// </summary>
		/// <param name="server">Server name or null to connect with no server.</param>
		/// <param name="database">Database name or null to connect with no database.</param>
		/// <param name="credentials">User and passwords or null to use windows security.</param>
		/// <param name="showPassword">If true, show password in result - for internal use only.</param>
		/// <returns>Connection string for a database given the server and database name.</returns>
		internal static string ConnectionString(System.Data.Common.DbProviderFactory provider, string server, string database,
			WrCredentials credentials, bool showPassword)
		{
			// Keys are looked up through the builder so they match the spelling this provider
			// expects; null or empty parts are left out entirely.
			var conn = provider.CreateConnectionStringBuilder();
			if (!string.IsNullOrEmpty(server))
				conn.Add(GetKeyServer(conn), server);
			if (!string.IsNullOrEmpty(database))
				conn.Add(GetKeyDatabase(conn), database);
			// A null credentials object or Windows identity adds no user or password.
			if (credentials != null && !credentials.UseWindowsIdentity)
			{
				if (!string.IsNullOrEmpty(credentials.Username))
					conn.Add(GetKeyUsername(conn), credentials.Username);
				if (!string.IsNullOrEmpty(credentials.Password))
					conn.Add(GetKeyPassword(conn), showPassword ? credentials.Password : "*****");
			}

			return conn.ConnectionString;
		}

		/// <summary>
		/// Get vendor specific command.
		/// </summary>
		/// <returns>Command.</returns>
		public override WrCommand CreateCommand()
		{
			Trap.trap();
			return new WrMySqlCommand(providerFactory);
		}

		/// <summary>
		/// Create and return an DatabaseServer for the vendor.
		/// </summary>
		/// <returns>DatabaseServer for the vendor.</returns>
		public override IWrServer CreateServer(string server)
		{
			return new WrMySqlServer(providerFactory, server);
		}

		/// <summary>
		/// Run a script.
		/// </summary>
		/// <param name="server">The server to connect to.</param>
		/// <param name="database">The database the script is to be run in.</param>
		/// <param name="script">The script to be run.</param>
		/// <param name="credentials">Credentials to use to run it (required for some vendors). </param>
		public override bool RunScript(string server, string database, System.IO.StreamReader script, WrCredentials credentials)
		{
			// Lines are rejoined with "\n", so the original line endings are normalised before
			// splitting into statements.
			var strb = new StringBuilder();
			string line;
			while ((line = script.ReadLine()) != null)
				strb.Append(line + "\n");
			var scriptStr = strb.ToString();
			using (var conn = providerFactory.CreateConnection())
			{
				// Always connects to the "MYSQL" database whatever database was passed in, and
				// with the real password so the connection can open.
				conn.ConnectionString = ConnectionString(server, "MYSQL", credentials, true);
				conn.Open();
				using (var cmd = conn.CreateCommand())
				{
					cmd.CommandType = System.Data.CommandType.Text;

					// start is where the next statement begins; end is the next current delimiter;
					// delim is the next "delimiter " directive.
					var start = 0;
					var delimit = ";";
					// The first search is always for ";", the default delimiter.
					var end = scriptStr.IndexOf(';');
					var delim = scriptStr.IndexOf("delimiter ", System.StringComparison.OrdinalIgnoreCase);
					// Loops until neither another delimiter nor another directive remains;
					// trailing text with no delimiter is never executed.
					while (end != -1 || delim != -1)
					{
						// if we have both look at which front (sanity check)
						if (end != -1)
						{
							// A statement runs only when its delimiter comes before the next
							// directive, so text after a directive is read with the new delimiter.
							if (end < delim || delim == -1)
							{
								ExecuteStatement(cmd, scriptStr.Substring(start, end - start).Trim());
								start = end + delimit.Length;
								end = scriptStr.IndexOf(delimit, start);
								continue;
							}
						}

						// we are changing the delimiter
						delim += 10;
						for (; delim < scriptStr.Length && scriptStr[delim] <= ' '; delim++);
						var tokenEnd = delim;
						for (; tokenEnd < scriptStr.Length && scriptStr[tokenEnd] > ' '; tokenEnd++);
						delimit = scriptStr.Substring(delim, tokenEnd - delim);
						end = scriptStr.IndexOf(delimit, tokenEnd);
						delim = scriptStr.IndexOf("delimiter ", tokenEnd, System.StringComparison.OrdinalIgnoreCase);
						// The directive line itself is not executed; the next statement starts
						// just after the new delimiter token.
						start = tokenEnd;
					}
				}
			}
			return true;
		}
		private static void ExecuteStatement(System.Data.IDbCommand cmd, string statement)
		{
			// Empty pieces, such as those from ";;" or blank text between delimiters, are skipped.
			if (statement.Length == 0)
				return;
			cmd.CommandText = statement;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Run the administerator (must have IsInstalled true).
		/// </summary>
		/// <returns>True is started.</returns>
		public override bool RunAdministrator()
		{
			// Throws if no administrator executable is found, so callers should check
			// CanLaunchAdministrator first.
			var proc = System.Diagnostics.Process.Start(GetAdminFilename());
			// True only if a process was started and is still running when checked.
			return proc != null && !proc.HasExited;
		}

		private static string GetAdminFilename()
		{
			// Versions are tried newest first, so the newest installed copy wins.
			foreach (var ver in versions)
			{
				var s = GetExe(ver);
				if (s != null)
				{
					s = System.IO.Path.Combine(s, "MySQLAdministrator.exe");
					if (System.IO.File.Exists(s))
						return s;
				}
			}
			return null;
		}
		private static string GetExe(string ver)
		{
			using (var regKey = WindwardPlatform.net.windward.config.RegistryManager.LocalMachine.OpenSubKey("SOFTWARE\\MySQL AB\\MySQL Administrator " + ver))
			{
				if (regKey == null)
					return null;
				var loc = regKey.GetString("Location", null);
				if (loc == null)
					return null;
				return loc;
			}
		}
		/// <summary>
		/// Order matters: GetAdminFilename returns the first match in this list.
		/// </summary>
		private static readonly string[] versions = { "2.1", "2.0", "1.4", "1.3", "1.2", "1.1", "1.0" };

		/// <summary>
		/// Db provider used in the constructors and Initialization.
		/// </summary>
		public const string FactoryClass = "MySql.Data.MySqlClient";
		/// <summary>
		/// Name (not unique) provider used in the constructors and Initialization.
		/// </summary>
		public const string FactoryName = "MySql";
		/// <summary>
		/// Short display name (not unique) provider used in the constructors and Initialization.
		/// </summary>
		public const string ShortName = "MySql";

	}
}
