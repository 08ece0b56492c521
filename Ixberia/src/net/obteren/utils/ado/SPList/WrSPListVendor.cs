using System;
using System.Collections;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Ixberia.net.obteren.utils;


namespace net.obteren.utils.ado.SPList
{
    /// <summary>
    /// SharePoint List provider override (OleDb).
    /// </summary>
    public class WrSPListVendor : WrVendor
    {
        /// <summary>
        /// Name of the ADO.NET provider factory class.
        /// The provider factory is used to obtain all of the other objects (commands, connections, and so on).
        /// </summary>
        public const string FactoryClass = "System.Data.OleDb";
        /// <summary>
        /// Name of OLE/DB provider factory.
        /// </summary>
        public const string FactoryName = "SharePoint List (OleDb)";

        /// <summary>
        /// Both the syntax and the commands are built from this value, so setting OdbcProvider
        /// after construction affects new commands and servers but not the syntax already created.
        /// </summary>
        private string odbcProvider = "Microsoft.ACE.OLEDB.12.0 (SharePoint List)";

        /// <summary>
        /// The vendor is used to add vendor specifics to datbases generically derived from ADO.NET.
        /// </summary>
        public WrSPListVendor()
            : base(FactoryName, "The standard SharePoint list connector", FactoryClass)
        {
            syntax = new WrSPListSyntax(providerFactory, odbcProvider);
        }

        /// <summary>
        /// The vendor is used to add vendor specifics to datbases generically derived from ADO.NET.
        /// This version is used if the database overrides it's functionality.
        /// </summary>
        /// <param name="name">Vendor's disp name.</param>
        /// <param name="description">Vendor's description.</param>
        /// <param name="providerClass">ADO.NET .Net provider.</param>
        public WrSPListVendor(string name, string description, string providerClass)
            : base(name, description, providerClass)
        {
            syntax = new WrSPListSyntax(providerFactory, odbcProvider);
        }

        /// <summary>
        /// True if the database can enumerate the servers located by the connection dialog.
        /// </summary>
        /// <value></value>
        public override bool CanEnumerateServers
        {
            get { return false; }
        }

        /// <summary>
        /// True if the database can enumerate the databases located by the connection dialog.
        /// </summary>
        /// <value></value>
        public override bool CanEnumerateDatabases
        {
            get { return true; }
        }

        /// <summary>
        /// True if the database has stored procedures.
        /// </summary>
        /// <value>True if SP's are supported.</value>
        public override bool HasStoredProcedures
        {
            get { return false; }
        }

        /// <summary>
        /// True if the database has the ability to start an administrator GUI, like SQL Server's Enterprise Manager.
        /// </summary>
        /// <value></value>
        public override bool CanLaunchAdministrator
        {
            get { return false; }
        }

        /// <summary>
        /// True if the database can execute batch files full of SQL statements.
        /// </summary>
        /// <value></value>
        public override bool CanRunScripts
        {
            get { return false; }
        }

        /// <summary>
        /// True if the database can utilize the trusted connection (also known as server side authentication).
        /// </summary>
        /// <value></value>
        public override bool CanUseTrustedConnection
        {
            get { return false; }
        }

        /// <summary>
        /// True if the database has ID gettable input field.
        /// </summary>
        /// <value>True if has providers.</value>
        public override bool HasProviders
        {
            get { return false; }
        }

        /// <summary>
        /// True if the database is actually installed on this machine (ignored for ODBC databases).
        /// </summary>
        /// <value></value>
        public override bool IsInstalled
        {
            get
            {
                // Any exception, including a missing OleDb factory registration, reports not
                // installed rather than propagating.
                try
                {
                    DbProviderFactories.GetFactory(FactoryClass);
                    OdbcDriverInfo[] odbcProviders = _GetOdbcProviders();
                    return odbcProviders.Length > 0 ? true : false;
                }
                catch (Exception )
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The subtype of the provider.
        /// </summary>
        /// <value></value>
        public override string ProviderSubtype
        {
            get { return "SharePointLists"; }
        }

        /// <summary>
        /// ODBC provider used to open this database (if ODBBC is the providerfactory).
        /// </summary>
        /// <value>The ODBC provider used.</value>
        public override string OdbcProvider
        {
            get { return odbcProvider; }
            set { odbcProvider = value; }
        }

        #region Server Connection Routines

        /// <summary>
        /// Connect to the server and get connectionstring.
        /// </summary>
        /// The connection string points to the server (not the database).
        /// Thus doesnt include catalog/database name.
        ///
        /// <param name="server">The server name.</param>
        /// <param name="database">The database name.</param>
        /// <param name="credentials">The credentials used to login.</param>
        /// <param name="showPassword">If true, show the password in the connection string (for the user editing), else mask it.</param>
        /// <returns>The connection string.</returns>
        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
        {
            return ConnectionString(providerFactory, database, server, credentials, showPassword);
        }

        internal static string ConnectionString(DbProviderFactory providerFactory, string database, string server, 
            WrCredentials credentials, bool showPassword)
        {
            if (string.IsNullOrEmpty(server))
            {
                return "";
            }
            // database must be non-null when server is non-empty.
            int index = database.LastIndexOf(',');
            string listSpec = database.Substring(index + 1);
            return "Provider=Microsoft.ACE.OLEDB.12.0;WSS;IMEX=1;RetrieveIds=Yes;DATABASE=" + server + ";LIST=" + listSpec;
        }

        /// <summary>
        /// Create a ConnectionParams object of this vendor's type populated using the passed string. It is assumed
        /// to be the string returned from a prior call to ConnectionString.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>The ConnectionParams object.</returns>
        public override WrConnectionParams ConnectionParams(string connectionString)
        {
            // An empty string gives empty params before providerFactory is touched.
            if (string.IsNullOrEmpty(connectionString))
            {
                return new WrConnectionParams();
            }
            Ixberia.net.obteren.utils.Trap.trap();
            DbConnectionStringBuilder builder = providerFactory.CreateConnectionStringBuilder();
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                builder[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
            }

            string connection = null;
            string selectCommand = null;
            if (builder.ContainsKey("DATABASE"))
            {
                connection = (string)builder["DATABASE"];
            }
            if (builder.ContainsKey("LIST"))
            {
                selectCommand = (string)builder["LIST"];
            }

            // Credentials are not part of this connection string, so user and password are always
            // null.
            return new WrConnectionParams(connection, selectCommand, null, null);
        }

        /// <summary>
        /// Get a list of ODBC DSN drivers (workbooks are the database owners) from the database.
        /// </summary>
        /// <returns>List of DSN drivers.</returns>
        public override OdbcDriverInfo[] GetOdbcProviders()
        {
            return _GetOdbcProviders();
        }

        /// <summary>
        /// Returns either an empty array or the single ACE SharePoint List entry, depending on
        /// whether ACECORE.dll is present for the detected Office version.
        /// </summary>
        private static OdbcDriverInfo[] _GetOdbcProviders()
        {
            string[] drivers = new string[0];
            ArrayList ret = new ArrayList();

            //== If no OfficeVersion installed, no OBDC shareList provider
            bool has64Version = false;
            int officeVersion = OfficeVersion.getOfficeVersion();
            string sovStr = officeVersion.ToString();
            // On a 64-bit OS the file is looked for under ProgramFiles(x86), otherwise under
            // ProgramFiles; the path is built from the OfficeVersion text, e.g. "...\Microsoft
            // Shared\OFFICE" + version + "\ACECORE.dll".
            if (Is64BitOS())
            {
                has64Version = File.Exists(System.Environment.GetEnvironmentVariable("ProgramFiles(x86)") + @"\Common Files\Microsoft Shared\OFFICE" + sovStr + @"\ACECORE.dll");
            }
            else
            {
                has64Version = File.Exists(System.Environment.GetEnvironmentVariable("ProgramFiles") + @"\Common Files\Microsoft Shared\OFFICE" + sovStr + @"\ACECORE.dll");
            }

            if (has64Version)
                drivers = new string[] { "Microsoft.ACE.OLEDB.12.0 (SharePoint List)" };

            foreach (string driver in drivers)
            {
                ret.Add(new OdbcDriverInfo(driver, driver));
            }

            OdbcDriverInfo[] info = (OdbcDriverInfo[])ret.ToArray(typeof(OdbcDriverInfo));
            Array.Sort(info);
            return info;
        }

        static private bool Is64BitOS()
        {
            // True for a 64-bit process (8-byte pointers) or a 32-bit process under WOW64, which
            // sets PROCESSOR_ARCHITEW6432.
            if ((8 == IntPtr.Size) || (!string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Data Engine Stuff

        /// <summary>
        /// Creates a command object for use by the other methods (because each uses different providers).
        /// </summary>
        /// <returns>The new command object.</returns>
        public override WrCommand CreateCommand()
        {
            return new WrSPListCommand(providerFactory, odbcProvider);
        }

        /// <summary>
        /// Create an empty database server.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns></returns>
        public override IWrServer CreateServer(string server)
        {
            return new WrSPListServer(providerFactory, odbcProvider, server);
        }

        #endregion
    }
}
