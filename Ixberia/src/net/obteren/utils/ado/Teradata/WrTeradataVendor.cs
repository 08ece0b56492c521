/*
 * Describes the Teradata ADO.NET connector. It reports capabilities, lists servers from the
 * provider's enumerator, and converts between connection strings and WrConnectionParams. Both
 * constructors build a WrTeradataSyntax from the provider factory, and commands, servers and
 * connection strings are all made from that same factory. Windows login is not offered, so
 * credentials only ever add a user name and password.
 */
using System.Collections;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Teradata {

    public class WrTeradataVendor : WrVendor {
        public const string FactoryClass = "Teradata.Client.Provider";
        public const string FactoryName = "Teradata";

        public WrTeradataVendor()
            : base(FactoryName, "The standard Teradata connector", FactoryClass) {
            // Runs after the base constructor, so the syntax gets whatever providerFactory the
            // base set up. The named constructor does the same.
            syntax = new WrTeradataSyntax(providerFactory);
        }

        public override bool CanLaunchAdministrator { get { return false; } }

        public WrTeradataVendor(string name, string description, string providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass) {
            syntax = new WrTeradataSyntax(providerFactory);
        }

        public override bool CanEnumerateServers {
            get {
                // With no factory there is no enumeration; otherwise the provider's own
                // CanCreateDataSourceEnumerator decides.
                if (providerFactory == null)
                    return false;
                return providerFactory.CanCreateDataSourceEnumerator;
            }
        }

        public override bool CanQueryMetadata { get { return true; } }

        public override bool CanEnumerateDatabases { get { return true; } }

        public override bool CanRunScripts { get { return true; } }

        public override bool CanUseTrustedConnection { get { return false; } }

        public override IWrServer[] GetServers() {
            ArrayList serverList = new ArrayList();

            System.Data.Common.DbDataSourceEnumerator dbe = providerFactory.CreateDataSourceEnumerator();

            if (dbe != null) {
                System.Data.DataTable servers = dbe.GetDataSources();
                int nameCol = servers.Columns.IndexOf("ServerName");
                int instanceCol = servers.Columns.IndexOf("InstanceName");

                Trap.trap(servers.Rows.Count > 0);
                foreach (System.Data.DataRow row in servers.Rows) {
                    string server = (string)row[nameCol];
                    // A missing InstanceName column, where IndexOf returns -1, is tolerated here
                    // and gives plain server names. Otherwise a name gains '\instance', as in the
                    // SQL Server vendor.
                    string instance = (instanceCol == -1 || row.IsNull(instanceCol) ? null : (string)row[instanceCol]);
                    if (!string.IsNullOrEmpty(instance))
                        server = server + @"\" + instance;
                    // Servers are built from the factory, not from this vendor.
                    serverList.Add(new WrTeradataServer(providerFactory, server));
                }
            }

            // sort list.
            serverList.Sort();
            return (IWrServer[])serverList.ToArray(typeof(WrTeradataServer));
        }

        /// <summary>
        /// This is the params format for commands (SPs).
        /// </summary>
        public override string ParameterFormat { get { return "?p{0}"; } }
        public override WrVendor.SELECT_PARAMS SelectParams { get { return WrVendor.SELECT_PARAMS.OUT_PARAMS; } }


        public override bool IsInstalled {
            get {
                try {
                    // Any exception while looking up the factory, not only a missing factory,
                    // reports the provider as not installed.
                    return WindwardPlatform.net.windward.data.WindwardProviderFactories.GetFactory(FactoryClass) != null;
                } catch (System.Exception) {
                    return false;
                }
            }
        }

        public override string GUID {
            get {
                return "7652b933-9eb7-454f-a9aa-7de51b110032";
            }
        }

        /// <summary>
        /// Take a connection string and turn it into something that we see into params.
        /// </summary>
        /// <returns></returns>
        public override WrConnectionParams ConnectionParams(string connectionString) {
            if (string.IsNullOrEmpty(connectionString))
                return new WrConnectionParams();

            // The builder parses the string first; input it rejects throws out of this method.
            System.Data.Common.DbConnectionStringBuilder dbcs = providerFactory.CreateConnectionStringBuilder();
            dbcs.ConnectionString = connectionString;

            // i hope these are all the same, but I don't know that they are, so code handles all.
            string serv = null, data = null, user = null, pass = null;
            foreach (string key in dbcs.Keys) {
                if (string.IsNullOrEmpty(key))
                    continue;
                // Keys are lowercased and trimmed, so 'DBCName' and 'HostName' both fill the
                // server value. If several aliases appear, the last one in the builder's key order
                // wins. Values that are not strings become null through 'as', and keys not listed
                // are ignored.
                switch (key.ToLower().Trim()) {
                    case "data source":
                    case "dbname":
                    case "server":
                    case "hostname":
                    case "dbcname":
                        serv = dbcs[key] as string;
                        break;
                    case "database":
                    case "DATABASE":
                        data = dbcs[key] as string;
                        break;
                    case "userid":
                    case "username":
                    case "user id":
                    case "uid":
                    case "UID":
                        user = dbcs[key] as string;
                        break;
                    case "password":
                    case "pwd":
                    case "PWD":
                        pass = dbcs[key] as string;
                        break;
                }
            }
            return new WrConnectionParams(serv, data, user, pass);
        }

        /// <summary>
        /// Generate a connection string.
        /// </summary>
        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword) {
            // Delegates to the static overload, passing this vendor's factory.
            return ConnectionString(providerFactory, server, database, credentials, showPassword);
        }

        /// <summary>
        /// Generate a connection string.
        /// </summary>
        internal static string ConnectionString(System.Data.Common.DbProviderFactory provider, string server, string database, WrCredentials credentials, bool showPassword) {
            // Adds Data Source and database when given. User ID, taken from the plain Username,
            // and Password are added only for credentials that are not a Windows identity, so null
            // credentials add neither. Without showPassword the password is written as *****,
            // which can be displayed but cannot log in.
            System.Data.Common.DbConnectionStringBuilder conn = provider.CreateConnectionStringBuilder();

            if (!string.IsNullOrEmpty(server))
                conn.Add("Data Source", server);

            if (!string.IsNullOrEmpty(database))
                conn.Add("database", database);

            if (credentials != null && !credentials.UseWindowsIdentity) {
                if (!string.IsNullOrEmpty(credentials.Username))
                    conn.Add("User ID", credentials.Username);

                if (!string.IsNullOrEmpty(credentials.Password))
                    conn.Add("Password", showPassword ? credentials.Password : "*****");
            }
            return conn.ConnectionString;
        }

        public override WrCommand CreateCommand() {
            Trap.trap();
            // Each command is built on this vendor's factory.
            return new WrTeradataCommand(providerFactory);
        }

        public override IWrServer CreateServer(string server) {
            return new WrTeradataServer(providerFactory, server);
        }
    }
}
