/*
 * Plugs the SharePoint list connector into the WrVendor framework. Construction sets the
 * WrSPListSyntax2 syntax and an SPListProviderFactory. The capability properties tell the
 * connection dialog what it may offer. It builds and parses semicolon-separated key=value
 * connection strings with URL, LIST, DOMAIN, USER and PASSWORD entries. Commands it creates
 * receive the same provider factory, and servers it creates receive only the URL.
 */
using System;
using System.Text;
using System.Data.Common;
using net.obteren.utils.ado;


namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
    public class WrSPListVendor2 : WrVendor
    {
        /// <summary>
        /// Passed to the base class as the provider class, and FactoryDispName as the display name.
        /// </summary>
        public const string FactoryClass = "Ixberia.net.obteren.utils.ado.SPList.custom.SPListProviderFactory";
        public const string FactoryDispName = "SharePoint List";
        public const string PROVIDER_SUBTYPE = "SPList";


        public WrSPListVendor2() 
            : base(FactoryDispName, "SharePoint list connector", FactoryClass)
        {
            syntax = new WrSPListSyntax2();
            loadSPListProviderFactory();
        }

        /// <summary>
        /// The factory always comes from loadSPListProviderFactory.
        /// </summary>
        public WrSPListVendor2(string name, string description, string providerClass) 
            : base(name, description, providerClass)
        {
            syntax = new WrSPListSyntax2();
            loadSPListProviderFactory();
        }

        /// <summary>
        /// If constructing the factory throws, providerFactory is left null and CreateCommand later
        /// passes that null to WrSPListCommand2.
        /// </summary>
        private void loadSPListProviderFactory()
        {
            try
            {
                providerFactory = GetSPListDbProviderFactory();
            }
            catch (Exception )
            {
                providerFactory = null;
            }
        }

        public override bool CanEnumerateServers
        {
            get { return false; }
        }

        /// <summary>
        /// Each SharePoint list is offered as a database, which is why this returns true.
        /// </summary>
        public override bool CanEnumerateDatabases
        {
            get { return true; }
        }

        public override bool CanLaunchAdministrator
        {
            get { return false; }
        }

        public override  bool CanRunScripts
        {
            get { return false; }
        }

        public override  bool CanUseTrustedConnection
        {
            get { return false; }
        }

        public override  string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
        {
            return CreateConnStr(server, database, credentials, showPassword);
        }

        /// <summary>
        /// Returns an empty string when no server is given. The database spec is "title,id", and
        /// only the text after the last comma becomes LIST. With no comma, LastIndexOf gives -1, so
        /// the whole string is used.
        /// </summary>
        internal static string CreateConnStr(string server, string database, WrCredentials credentials, bool showPassword)
        {
            if (string.IsNullOrEmpty(server))
            {
                return string.Empty;
            }
            string url = server;
            string dbStr = database ;
            int index = dbStr.LastIndexOf(',');
            string listSpec = dbStr.Substring(index + 1);
            StringBuilder csb = new StringBuilder();
            {
                // URL always comes first, and the other keys are appended only when non-empty.
                // Example: server "S", database "Tasks,42", empty domain, user "u", password "p",
                // showPassword false gives "URL=S;LIST=42;USER=u;PASSWORD=****;".
                csb.AppendFormat(@"URL={0};", url);
            }
            if (!string.IsNullOrEmpty(listSpec))
            {
                csb.AppendFormat(@"LIST={0};", listSpec);
            }
            if (!string.IsNullOrEmpty(credentials.Domain))
            {
                csb.AppendFormat(@"DOMAIN={0};", credentials.Domain);
            }
            if (!string.IsNullOrEmpty(credentials.Username))
            {
                csb.AppendFormat(@"USER={0};", credentials.Username);
            }
            if (!string.IsNullOrEmpty(credentials.Password))
            {
                if (showPassword)
                {
                    csb.AppendFormat(@"PASSWORD={0};", credentials.Password);
                }
                else
                {
                    // The format string has no placeholder, so the password argument is ignored
                    // and the mask is the same for any length.
                    csb.AppendFormat(@"PASSWORD=****;", credentials.Password);
                }
            }
            return csb.ToString();
        }

        /// <summary>
        /// URL is read without a key check. Both USER and PASSWORD must be present to get populated
        /// params; otherwise empty params are returned, discarding URL and LIST.
        /// </summary>
        public override  WrConnectionParams ConnectionParams(string connectionString)
        {
            System.Collections.Hashtable hash = SPListConnection.ParseConnectionString(connectionString);
            WrSPListConnectionParams connectionParams = new WrSPListConnectionParams();
            string url = (string)hash[SPListConnection.URL];
            string list = null;
            if (hash.ContainsKey(SPListConnection.LIST))
            {
                list = (string)hash[SPListConnection.LIST];
            }
            string user = null;
            string password = null;
            if (hash.ContainsKey(SPListConnection.USER))
            {
                user = (string)hash[SPListConnection.USER];
            }
            if (hash.ContainsKey(SPListConnection.PASSWORD))
            {
                password = (string)hash[SPListConnection.PASSWORD];
            }

            if ((user != null) && (password != null))
            {
                return new WrSPListConnectionParams(url, list, user, password);
            }
            return new WrSPListConnectionParams();
        }
        
        public override  WrCommand CreateCommand()
        {
            return new WrSPListCommand2(providerFactory);
        }

        public override IWrServer CreateServer(string url)
        {
            return new WrSPListServer2(url);
        }

        public override  DATABASE_MODE DatabaseMode
        {
            get { return DATABASE_MODE.NEVER; }
        }

        /// <summary>
        /// Reports installed unconditionally, because the factory is constructed directly and not
        /// looked up.
        /// </summary>
        public override  bool IsInstalled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Creates the factory directly, not through a DbProviderFactories registration.
        /// </summary>
        private static System.Data.Common.DbProviderFactory GetSPListDbProviderFactory()
        {
            return new SPListProviderFactory();
        }

        public override string ProviderSubtype
        {
            get { return PROVIDER_SUBTYPE; }
        }

    }
}
