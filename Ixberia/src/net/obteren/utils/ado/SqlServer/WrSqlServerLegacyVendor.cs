/*
 * Describes the System.Data.SqlClient SQL Server connector. When the provider class names
 * SqlServerCe, it also covers SQL Server Compact. It reports capabilities, builds and parses
 * connection strings, converts them for JDBC, lists servers from the provider's enumerator and
 * finds a locally installed administration tool through the registry. Scripts are read into one
 * string with '\n' line ends, split on lines that hold only GO, and each piece runs on a single
 * opened connection. Commands it creates get this vendor's provider factory, while servers keep a
 * reference to the vendor itself.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Ixberia.net.obteren.utils;
using net.obteren.utils;
using WindwardPlatform.net.windward.config;
using WindwardPlatform.net.windward.data;

namespace net.obteren.utils.ado.SqlServer {

    public class WrSqlServerLegacyVendor : WrSqlServerVendor {
        public const string FactoryClass = "System.Data.SqlClient";
        public const string FactoryName = "Sql Server (Legacy)";
        public const string ShortName = "SqlServerLegacy";


        public WrSqlServerLegacyVendor() : base(FactoryName, "The legacy Sql Server connector", FactoryClass) {
        }

        /// <summary>
        /// A null or empty name falls back to FactoryName; the description and provider class pass
        /// through unchanged.
        /// </summary>
        public WrSqlServerLegacyVendor(string name, string description, string providerClass) : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass) {
        }

        public override bool CanEnumerateServers { get { return true; } }


        public override bool CanEnumerateDatabases { get { return true; } }

        public override bool CanQueryMetadata { get { return true; } }

        public override bool CanLaunchAdministrator {
            // this is only for sqlserver proper (not compact)
            get {
                // Searches the registry and the file system on every read, so the answer follows
                // the current installation.
                return AdminFilename() != null;
            }
        }

        public override bool CanRunScripts { get { return true; } }

        public override bool CanUseTrustedConnection { get { return true; } }

        public override string FileFilter {
            get {
                // Label and pattern pairs separated by '|', in the form that file dialogs expect.
                return "Express Edition (*.mdf)|*.mdf|Compact Edition (*.sdf)|*.sdf|All Files (*.*)|*.*";
            }
        }

        public override string ParameterFormat { get { return "@p{0}"; } }

        public override string GUID {
            get {
                return "D3D6008F-08C1-4d8e-B43F-280B61B63F56";
            }
        }

        public override string Name {
            get {
                string name = this.name;
                // Example: a compact provider named 'Microsoft SQL Server Compact Data Provider'
                // loses 'Microsoft ' and 'Data Provider', and then 'SQL Server' becomes the base
                // class's ShortName rather than this class's SqlServerLegacy. Other providers keep
                // their name as given.
                if (IsCompactSqlProvider() && name != null) {
                    // so we don't get ETL.MicrosoftSqlServerCompactDataProviderSqlCeServerDataProvider
                    name = name.Replace("Microsoft ", "").Replace("Data Provider", "");
                    // cleanup and give shorter name for compact SQL Server.
                    name = name.Replace(@"SQL Server", WrSqlServerVendor.ShortName);
                }
                return name;
            }
        }

        public override DATABASE_MODE DatabaseMode {
            get {
                // Compact edition takes no database name, which matches ConnectionString leaving
                // Initial Catalog off for it. Every other provider class requires one.
                return ProviderClass.Contains("System.Data.SqlServerCe") ? DATABASE_MODE.NEVER : DATABASE_MODE.REQUIRED;
            }
        }


        public override string JdbcProviderClass { get { return "com.microsoft.sqlserver.jdbc.SQLServerDriver"; } }

        /// <summary>
        /// This returns a Connection String (typically not the same as is passed to the Foo.Connection object) which
        /// can be used by the JDBC data adapter.
        /// </summary>
        public override string GetJdbcConnectionString(string connStr) {
            DbConnectionStringBuilder dbcs = providerFactory.CreateConnectionStringBuilder();
            dbcs.ConnectionString = connStr;

            return string.Format("jdbc:sqlserver://{0};DatabaseName={1}", dbcs["Data Source"], dbcs["Initial Catalog"]);
        }

        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword) {
            // isCe decides which keys are left out below; it is worked out once from the
            // lowercased provider class.
            bool isCe = ProviderClass.ToLower().Contains("system.data.sqlserverce");
            // Without a factory, or if the factory gives no builder, the string is assembled by
            // hand in StandardConnStr using the same credential rules.
            if (providerFactory == null)
                return StandardConnStr(server, database, credentials, showPassword, isCe);
            DbConnectionStringBuilder connBuilder = providerFactory.CreateConnectionStringBuilder();
            if (connBuilder == null)
                return StandardConnStr(server, database, credentials, showPassword, isCe);

            if (!string.IsNullOrEmpty(server)) {
                connBuilder.Add("Data Source", server);
                // if server is a direct IP address (no port) then we must add "Network Library=DBMSSOCN" to use TCP/IP instead of named pipes.
                IPAddress test;
                if (IPAddress.TryParse(server, out test))
                    connBuilder.Add("Network Library", "DBMSSOCN");
            }

            // can't specify initial catalog on Compact edition.
            if ((!string.IsNullOrEmpty(database)) && (!isCe))
                connBuilder.Add("Initial Catalog", database);

            // This would make SaveSchema hang in native mode 
            // saying the file is in use. http://www.devnewsgroups.net/group/microsoft.public.sqlserver.ce/topic27659.aspx
            if (((credentials == null) || credentials.UseWindowsIdentity) && (!isCe)) {
                // Null credentials count as a Windows login. Compact edition never gets Integrated
                // Security or a User ID, but it can still get a Password.
                connBuilder.Add("Integrated Security", "true");
            } else if (credentials != null) {
                // User ID is filled from FullName, not Username.
                if (!string.IsNullOrEmpty(credentials.Username) && (!isCe))
                    connBuilder.Add("User ID", credentials.FullName);

                // Unless showPassword is set, the password is written as *****, so that string is
                // only for display and cannot log in. RunScript passes true for this reason.
                if (!string.IsNullOrEmpty(credentials.Password))
                    connBuilder.Add("Password", showPassword ? credentials.Password : "*****");
            }
            return connBuilder.ConnectionString;
        }

        /// <summary>
        /// Hand-built fallback that appends 'key=value;' pairs in order. Initial Catalog is added
        /// whenever a database is given, even for Compact, and Trusted_Connection takes the place
        /// of Integrated Security.
        /// </summary>
        static string StandardConnStr(string server, string database, WrCredentials credentials, bool showPassword, bool isCe) {
            StringBuilder connBuilder = new StringBuilder();

            if (!string.IsNullOrEmpty(server))
                connBuilder.AppendFormat("Data Source={0};", server);

            if (!string.IsNullOrEmpty(database))
                connBuilder.AppendFormat("Initial Catalog={0};", database);

            // This would make SaveSchema hang in native mode 
            // saying the file is in use. http://www.devnewsgroups.net/group/microsoft.public.sqlserver.ce/topic27659.aspx
            if (((credentials == null) || credentials.UseWindowsIdentity) && (!isCe)) {
                connBuilder.AppendFormat("Trusted_Connection=True;");
            } else if (credentials != null) {
                if (!string.IsNullOrEmpty(credentials.Username) && (!isCe))
                    connBuilder.AppendFormat("User ID={0};", credentials.FullName);

                if (!string.IsNullOrEmpty(credentials.Password))
                    connBuilder.AppendFormat("Password={0};", showPassword ? credentials.Password : "*****");
            }
            return connBuilder.ToString();
        }

        public override WrConnectionParams ConnectionParams(string connectionString) {
            // Empty input gives an empty WrConnectionParams, and any exception inside the try
            // gives one too, so this method does not throw.
            if (string.IsNullOrEmpty(connectionString))
                return new WrConnectionParams();

            try {
                DbConnectionStringBuilder conn;
                try {
                    conn = providerFactory.CreateConnectionStringBuilder();
                    conn.ConnectionString = connectionString;
                } catch (Exception) {
                    // dang! can't recognize a bad connection string...
                    conn = providerFactory.CreateConnectionStringBuilder();
                    // Runs when the builder rejects the string. Each ';' part is split on '=' and
                    // copied if the builder knows the key; otherwise the aliases username, userid,
                    // uid and pwd are mapped, and any other unknown key is dropped. Example:
                    // 'foo=1;username=sa;pwd=x' yields User ID=sa and Password=x. A part with no
                    // value makes subElem[1] throw, and the outer catch turns that into empty
                    // params.
                    foreach (string part in connectionString.Split(new[] {
                                                   ';'}, StringSplitOptions.RemoveEmptyEntries)) {
                        string[] subElem = part.Split(new[] {
                                                          '='}, StringSplitOptions.RemoveEmptyEntries);
                        if (conn.ContainsKey(subElem[0]))
                            conn[subElem[0]] = subElem[1];
                        else {
                            switch (subElem[0].ToLower()) {
                                case "username":
                                case "userid":
                                case "uid":
                                    conn["User ID"] = subElem[1];
                                    break;
                                case "pwd":
                                    conn["Password"] = subElem[1];
                                    break;
                            }
                        }
                    }
                }

                // if this is a native app, we store integrated security in "trust".
                if (Convert.ToBoolean(conn["Integrated Security"]))
                    return new WrConnectionParams((string) conn["Data Source"], (string) conn["Initial Catalog"]);
                // Reached only when Integrated Security is false. When it is true, the params
                // carry just the server and catalog, so no credentials come back.
                return new WrConnectionParams((string) conn["Data Source"], (string) conn["Initial Catalog"],
                                              (string) conn["User ID"], (string) conn["Password"]);
            } catch (Exception) {
                return new WrConnectionParams();
            }
        }

        public override IWrServer[] GetServers() {
            // A provider without an enumerator yields an empty array. Each row becomes 'server' or
            // 'server\instance', so ServerName SQL1 with InstanceName EXPRESS gives SQL1\EXPRESS.
            // The list is sorted using the ordering that WrSqlServerServer defines, then copied
            // into a typed array returned as IWrServer[].
            ArrayList serverList = new ArrayList();

            System.Data.Common.DbDataSourceEnumerator dbe = providerFactory.CreateDataSourceEnumerator();

            if (dbe != null) {
                System.Data.DataTable servers = dbe.GetDataSources();
                int nameCol = servers.Columns.IndexOf("ServerName");
                int instanceCol = servers.Columns.IndexOf("InstanceName");

                foreach (System.Data.DataRow row in servers.Rows) {
                    string server = (string)row[nameCol];
                    string instance = (row.IsNull(instanceCol) ? null : (string)row[instanceCol]);
                    if (!string.IsNullOrEmpty(instance))
                        server = server + @"\" + instance;
                    serverList.Add(new WrSqlServerServer(this, server));
                }
            }

            // sort list.
            serverList.Sort();
            return (IWrServer[])serverList.ToArray(typeof(WrSqlServerServer));
        }


        // special running scripts for SQL Server.
        public override bool RunScript(string server, string database, System.IO.StreamReader script, WrCredentials credentials) {
            // The whole script is read before connecting. The connection string is built with
            // showPassword true, because a masked ***** password would not log in.
            string full = CleanUpScript(script);

            using (IDbConnection sc = providerFactory.CreateConnection()) {
                sc.ConnectionString = ConnectionString(server, database, credentials, true);
                _RunScript(sc, full);
            }
            // Always returns true. A failing statement surfaces as WrDbException from
            // ExecuteStatement, and the using block still disposes the connection.
            return true;
        }

        public override bool RunScript(string connStr, System.IO.StreamReader script) {
            string full = CleanUpScript(script);

            using (IDbConnection sc = providerFactory.CreateConnection()) {
                sc.ConnectionString = connStr;
                _RunScript(sc, full);
            }
            return true;
        }


        #region RunScript

        /// <summary>
        /// States for spotting a GO separator. SPC means only whitespace since the last line break,
        /// FIRST_G means a G seen in that position, and FIRST_O means an O right after it.
        /// </summary>
        enum State {
            UNKNOWN,
            SPC,
            FIRST_G,
            FIRST_O,
        }

        /// <summary>
        /// Opens the connection and reuses one command for every statement. A statement ends when
        /// whitespace follows a GO that had only whitespace before it on its line; the text from
        /// start up to the character before the G is then trimmed and run. Example: in 'select
        /// 1\nGO\n', '\n' is at 8, G at 9 and O at 10. The '\n' at 11 runs Substring(0, 11-3-0),
        /// which is 'select 1', and start moves to 12.
        /// </summary>
        private static void _RunScript(IDbConnection sc, string full) {
            sc.Open();

            using (IDbCommand cmd = sc.CreateCommand()) {
                cmd.CommandType = CommandType.Text;

                int start = 0;
                for (int ind = 0, state = (int)State.UNKNOWN; ind < full.Length; ind++) {
                    switch (full[ind]) {
                        // got a space.
                        case '\n':
                        case '\r':
                        case '\t':
                        case ' ':
                            if (state == (int)State.FIRST_O) {
                                // we got a "GO" on a line alone, the end of a statement.
                                ExecuteStatement(cmd, full.Substring(start, Math.Max(0, (ind - 3) - start)).Trim());
                                start = (ind + 1);
                            }
                            // only whitespace from the start of a line can come before a GO separator.
                            state = (full[ind] == '\n' || full[ind] == '\r' || state == (int)State.SPC) ? (int)State.SPC : (int)State.UNKNOWN;
                            break;

                        // go is case insensitive, ignore state.
                        case 'g':
                        case 'G':
                            // 'goto' at the start of a line reaches FIRST_O, but its 't' resets
                            // the state to UNKNOWN, so only a GO followed by whitespace splits.
                            state = (state == (int)State.SPC ? (int)State.FIRST_G : (int)State.UNKNOWN);
                            break;
                        case 'o':
                        case 'O':
                            state = (state == (int)State.FIRST_G ? (int)State.FIRST_O : (int)State.UNKNOWN);
                            break;

                        // any other char, unknown.
                        default:
                            state = (int)State.UNKNOWN;
                            break;
                    }
                }

                // the last statement may have no "GO" after it.
                ExecuteStatement(cmd, full.Substring(start).Trim());
            }
        }

        /// <summary>
        /// ReadLine drops '\r\n', '\r' or '\n', and each line gets a single '\n'. The splitter
        /// therefore sees uniform line ends, and a GO on the last line is still followed by
        /// whitespace.
        /// </summary>
        private static string CleanUpScript(TextReader script) {
            StringBuilder full = new StringBuilder();
            for (string line; (line = script.ReadLine()) != null; )
                full.Append(line + "\n");
            return full.ToString();
        }

        private static void ExecuteStatement(IDbCommand cmd, string statement) {
            if (statement.Length == 0) return; // Ignore empty statements
            // Any failure is rethrown as WrDbException, whose message carries the original message
            // and the statement text. This stops the rest of the script.
            try {
                cmd.CommandText = statement;
                cmd.ExecuteNonQuery();
            } catch (Exception e) {
                throw new WrDbException(string.Format("Exception: {0}\nExecuting script statement: {1}", e.Message, statement));
            }
        }
        #endregion

        // launch the admin app.
        public override bool RunAdministrator() {
            // create the app.
            Process p = Process.Start(AdminFilename());
            // True only when a process was started and had not yet exited at this check. The path
            // comes from AdminFilename, the same lookup CanLaunchAdministrator uses to report
            // whether a tool exists.
            return ((p != null) && (!p.HasExited));
        }

        private static string AdminFilename() {
            string path;
            // Tools registered under version 90 are tried before version 80. Within 90 the files
            // are checked in the order shown, and the first one that exists wins.
            string dir90 = GetExe("90");
            if (dir90 != null) {
                // see if SQLWB exe is there.
                path = Path.Combine(dir90, @"VSShell\Common7\IDE\SqlWb.exe");
                if (File.Exists(path))
                    return path;

                // see if SQL Express is there.
                path = Path.Combine(dir90, @"VSShell\Common7\IDE\ssmsee.exe");
                if (File.Exists(path))
                    return path;

                // see if SQL 2005 exe is there.
                path = Path.Combine(dir90, @"SQL Server Enterprise Manager.MSC");
                if (File.Exists(path))
                    return path;
            }

            // see if SQL 2000 exe is there.
            string dir80 = GetExe("80");
            if (dir80 != null) {
                path = Path.Combine(dir80, @"SQL Server Enterprise Manager.MSC");
                if (File.Exists(path))
                    return path;
            }

            // don't see file.
            return null;
        }

        /// <summary>
        /// Reads SQLPath from the HKLM ClientSetup key for the given version and returns its Binn
        /// subfolder as a full path; for example, 'C:\Tools' gives 'C:\Tools\Binn'. A missing key
        /// or value gives null.
        /// </summary>
        private static string GetExe(string ver) {
            // get the path for data sources.
            using (RegistryManagerKey key = RegistryManager.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\" + ver + @"\Tools\ClientSetup")) {
                if (key == null)
                    return null;
                string path = key.GetString("SQLPath", null);
                if (path == null)
                    return null;
                path = Path.GetFullPath(Path.Combine(path, "Binn"));
                return path;
            }
        }

        // see if this provider is for SQL Server CE (compact edition)
        private bool IsCompactSqlProvider() {
            // A case-sensitive match on the providerClass field.
            return (providerClass.Contains("System.Data.SqlServerCe"));
        }

        #region factory methods
        // create a server
        public override WrCommand CreateCommand() { return new WrSqlServerCommand(providerFactory); }
        /// <summary>
        /// Servers keep a reference to this vendor, while commands get only the provider factory.
        /// </summary>
        public override IWrServer CreateServer(string server) { return new WrSqlServerServer(this, server); }
        #endregion
    }
}
