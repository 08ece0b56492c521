using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Ixberia.net.obteren.utils;
using net.obteren.utils.ado.Unknown;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A kind of database (an ADO.NET provider): what it can do, its connection strings, its SQL dialect, and
    /// its servers, commands and connections. A subclass per vendor overrides what differs.
    /// </summary>
    public abstract class WrVendor : IComparable
    {
        /// <summary>
        /// Which elements of a database to read, and what to read of them.
        /// </summary>
        [Flags]
        public enum ELEM_OWNER
        {
            /// <summary>Elements of the database system.</summary>
            SYSTEM = 0x01,
            /// <summary>Elements of the users.</summary>
            USER = 0x02,
            /// <summary>Elements the connected user owns.</summary>
            USER_OWNED = USER | 0x04,
            /// <summary>Elements at user level (whoever owns them).</summary>
            USER_LEVEL = USER | 0x08,
            /// <summary>All elements.</summary>
            ALL = SYSTEM | USER | 0x04 | 0x08,
            /// <summary>Also read the foreign key of each column.</summary>
            KEY_JOINS = 0x10,
            /// <summary>Also read the descriptions (comments).</summary>
            DESCRIPTIONS = 0x20,
            /// <summary>Also read the extra metadata a vendor has.</summary>
            META_DATA = 0x40,
        }

        /// <summary>
        /// Whether a connection names a database.
        /// </summary>
        public enum DATABASE_MODE
        {
            /// <summary>There are no databases (the server is the database).</summary>
            NEVER,
            /// <summary>A database may be named.</summary>
            OPTIONAL,
            /// <summary>A database must be named.</summary>
            REQUIRED,
        }

        /// <summary>
        /// How the results of a stored procedure are read.
        /// </summary>
        public enum SELECT_PARAMS
        {
            /// <summary>ExecuteReader returns the results.</summary>
            RESULT_SET,
            /// <summary>The results are in out parameters, read by a select made for it.</summary>
            OUT_PARAMS,
        }

        /// <summary>
        /// The display name.
        /// </summary>
        protected string name;

        protected string description;

        /// <summary>
        /// The invariant name of the ADO.NET provider, ex: "System.Data.Odbc".
        /// </summary>
        protected string providerClass;

        /// <summary>
        /// The ADO.NET provider (null if it is not installed).
        /// </summary>
        protected DbProviderFactory providerFactory;

        /// <summary>
        /// The SQL dialect (null if not known).
        /// </summary>
        protected IWrSyntax syntax;

        /// <summary>
        /// A vendor without a provider.
        /// </summary>
        protected WrVendor(string name, string description)
        {
            this.name = name;
            this.description = description;
        }

        /// <summary>
        /// A vendor of a provider; providerFactory is null if the provider is not installed.
        /// </summary>
        /// <param name="name">The display name.</param>
        /// <param name="description">The description.</param>
        /// <param name="providerClass">The invariant name of the provider, ex: "System.Data.Odbc".</param>
        protected WrVendor(string name, string description, string providerClass)
            : this(name, description)
        {
            this.providerClass = providerClass;
            try
            {
                providerFactory = WrProviderFactories.GetFactory(providerClass);
            }
            catch (Exception)
            {
                providerFactory = null;
            }
        }

        public virtual string Name => name;

        /// <summary>
        /// The name without what is added to tell vendors of one provider apart.
        /// </summary>
        public virtual string RootName => Name;

        public string Description => description;

        /// <summary>
        /// The invariant name of the provider, ex: "System.Data.Odbc".
        /// </summary>
        public string ProviderClass => providerClass;

        public DbProviderFactory ProviderFactory => providerFactory;

        public IWrSyntax Syntax => syntax;

        public virtual bool CanEnumerateServers => false;

        public virtual bool CanEnumerateDatabases => false;

        public virtual bool CanLaunchAdministrator => false;

        public virtual bool CanQueryMetadata => false;

        public virtual bool CanRunScripts => false;

        /// <summary>
        /// True if the Windows login can be used (integrated security).
        /// </summary>
        public virtual bool CanUseTrustedConnection => false;

        /// <summary>
        /// True if the vendor has several drivers/providers (OdbcProvider, GetOdbcProviders).
        /// </summary>
        public virtual bool HasProviders => false;

        public virtual bool HasStoredProcedures => true;

        /// <summary>
        /// True if a login has a security token besides the password.
        /// </summary>
        public virtual bool HasSecurityToken => false;

        /// <summary>
        /// True if the vendor is a database (not a file or a web service).
        /// </summary>
        public virtual bool IsDatabase => true;

        /// <summary>
        /// True if the provider is installed.
        /// </summary>
        public virtual bool IsInstalled => providerFactory != null;

        /// <summary>
        /// True if the JDBC connection string holds the username and password.
        /// </summary>
        public virtual bool IsJdbcCredentialsInConnectionString => false;

        public virtual DATABASE_MODE DatabaseMode => DATABASE_MODE.REQUIRED;

        /// <summary>
        /// The file dialog filter for a file database (null if the database is not a file).
        /// </summary>
        public virtual string FileFilter => null;

        /// <summary>
        /// A unique id of the vendor (null if it has none).
        /// </summary>
        public virtual string GUID => null;

        /// <summary>
        /// The ODBC driver or OLE DB provider for vendors that have several (HasProviders).
        /// </summary>
        public virtual string OdbcProvider
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// The name of the parameter for a placeholder, {0} is its number.
        /// </summary>
        public virtual string ParameterFormat => "@p{0}";

        public virtual SELECT_PARAMS SelectParams => SELECT_PARAMS.RESULT_SET;

        /// <summary>
        /// Tells vendors of one provider apart (null if there is one vendor for the provider).
        /// </summary>
        public virtual string ProviderSubtype => null;

        /// <summary>
        /// The JDBC driver class for the report engine (null if none).
        /// </summary>
        public virtual string JdbcProviderClass => null;

        /// <summary>
        /// The JDBC connection string for the report engine (null if none).
        /// </summary>
        public virtual string GetJdbcConnectionString(string connStr)
        {
            return null;
        }

        /// <summary>
        /// The connection string to give the ADO.NET provider.
        /// </summary>
        public virtual string GetAdoDotNetConnectionString(string connStr)
        {
            return connStr;
        }

        /// <summary>
        /// Returns the servers of this vendor that can be found.
        /// </summary>
        public virtual IWrServer[] GetServers()
        {
            return new IWrServer[0];
        }

        /// <summary>
        /// Returns the drivers/providers of this vendor installed on this computer.
        /// </summary>
        public virtual OdbcDriverInfo[] GetOdbcProviders()
        {
            return new OdbcDriverInfo[0];
        }

        /// <summary>
        /// Get a string to be used to connect to the database.
        /// </summary>
        /// <param name="server">The server (null for none).</param>
        /// <param name="database">The database (null for none).</param>
        /// <param name="credentials">The login, null for the Windows login.</param>
        /// <param name="showPassword">If false the password is written as "*****".</param>
        public virtual string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
        {
            return ConnectionString(providerFactory, server, database, credentials, showPassword);
        }

        /// <summary>
        /// Splits a connection string into its parts.
        /// </summary>
        public virtual WrConnectionParams ConnectionParams(string connectionString)
        {
            return GetConnectionParams(providerFactory, connectionString);
        }

        /// <summary>
        /// Builds the connection string of a data source from its properties: "connection-string" if given, else
        /// "server", "database", "username" and "password".
        /// </summary>
        public string BuildConnectionString(IDictionary<string, string> properties)
        {
            if (properties.TryGetValue("connection-string", out string connStr) && !string.IsNullOrEmpty(connStr))
                return connStr;
            properties.TryGetValue("server", out string server);
            properties.TryGetValue("database", out string database);
            properties.TryGetValue("username", out string username);
            properties.TryGetValue("password", out string password);
            WrCredentials credentials = string.IsNullOrEmpty(username) ? null : new WrCredentials(username, password);
            return ConnectionString(server, database, credentials, true);
        }

        public virtual WrCommand CreateCommand()
        {
            return new WrUnknownCommand(providerFactory);
        }

        public virtual IWrServer CreateServer(string server)
        {
            return new WrUnknownServer(providerFactory, server);
        }

        public virtual WrConnection CreateConnection()
        {
            return WrConnection.Factory(providerFactory);
        }

        /// <summary>
        /// Runs a script in a database.
        /// </summary>
        /// <returns>True if it ran.</returns>
        public virtual bool RunScript(string server, string database, StreamReader script, WrCredentials credentials)
        {
            return RunScript(ConnectionString(server, database, credentials, true), script);
        }

        /// <summary>
        /// Runs a script in a database (only where CanRunScripts).
        /// </summary>
        /// <returns>True if it ran.</returns>
        public virtual bool RunScript(string connStr, StreamReader script)
        {
            return false;
        }

        /// <summary>
        /// Starts the vendor's administration program (only where CanLaunchAdministrator).
        /// </summary>
        /// <returns>True if it started.</returns>
        public virtual bool RunAdministrator()
        {
            return false;
        }

        /// <summary>
        /// A table name the vendor accepts in a select.
        /// </summary>
        public string SafeTableName(string tableName)
        {
            return syntax == null ? tableName : syntax.SafeTableName(tableName);
        }

        /// <summary>
        /// Builds a connection string with the keys the provider knows.
        /// </summary>
        /// <param name="provider">The provider (null to build a plain connection string).</param>
        /// <param name="server">The server (null for none).</param>
        /// <param name="database">The database (null for none).</param>
        /// <param name="credentials">The login, null for the Windows login.</param>
        /// <param name="showPassword">If false the password is written as "*****".</param>
        public static string ConnectionString(DbProviderFactory provider, string server, string database, WrCredentials credentials, bool showPassword)
        {
            DbConnectionStringBuilder builder = provider?.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
            if (!string.IsNullOrEmpty(server))
                builder[GetKeyServer(builder)] = server;
            if (!string.IsNullOrEmpty(database))
                builder[GetKeyDatabase(builder)] = database;
            if (credentials == null || credentials.UseWindowsIdentity)
            {
                if (builder.ContainsKey("Integrated Security"))
                    builder["Integrated Security"] = true;
            }
            else
            {
                if (!string.IsNullOrEmpty(credentials.Username))
                    builder[GetKeyUsername(builder)] = credentials.Username;
                if (!string.IsNullOrEmpty(credentials.Password))
                    builder[GetKeyPassword(builder)] = showPassword ? credentials.Password : "*****";
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// Splits a connection string into server, database, username and password.
        /// </summary>
        /// <param name="provider">The provider (null to read it as a plain connection string).</param>
        /// <param name="connStr">The connection string.</param>
        public static WrConnectionParams GetConnectionParams(DbProviderFactory provider, string connStr)
        {
            if (string.IsNullOrEmpty(connStr))
                return new WrConnectionParams();
            DbConnectionStringBuilder builder = provider?.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
            builder.ConnectionString = connStr;
            return new WrConnectionParams(GetValue(builder, keysServer), GetValue(builder, keysDatabase),
                GetValue(builder, keysUsername), GetValue(builder, keysPassword));
        }

        private static readonly string[] keysServer = { "Server", "Data Source", "Host", "DataSource" };
        private static readonly string[] keysDatabase = { "Database", "Initial Catalog" };
        private static readonly string[] keysUsername = { "User ID", "Username", "Uid", "User" };
        private static readonly string[] keysPassword = { "Password", "Pwd" };

        /// <summary>
        /// The key the builder uses for the server ("Server" if it knows none of them).
        /// </summary>
        public static string GetKeyServer(DbConnectionStringBuilder builder)
        {
            return GetKey(builder, keysServer);
        }

        /// <summary>
        /// The key the builder uses for the database ("Database" if it knows none of them).
        /// </summary>
        public static string GetKeyDatabase(DbConnectionStringBuilder builder)
        {
            return GetKey(builder, keysDatabase);
        }

        /// <summary>
        /// The key the builder uses for the username ("User ID" if it knows none of them).
        /// </summary>
        public static string GetKeyUsername(DbConnectionStringBuilder builder)
        {
            return GetKey(builder, keysUsername);
        }

        /// <summary>
        /// The key the builder uses for the password ("Password" if it knows none of them).
        /// </summary>
        public static string GetKeyPassword(DbConnectionStringBuilder builder)
        {
            return GetKey(builder, keysPassword);
        }

        /// <summary>
        /// The first key the builder knows; a typed builder knows all its keywords, a plain one only those set.
        /// </summary>
        private static string GetKey(DbConnectionStringBuilder builder, string[] keys)
        {
            foreach (string key in keys)
                if (builder.ContainsKey(key))
                    return key;
            return keys[0];
        }

        private static string GetValue(DbConnectionStringBuilder builder, string[] keys)
        {
            foreach (string key in keys)
                if (builder.TryGetValue(key, out object value) && value != null && value.ToString().Length > 0)
                    return value.ToString();
            return null;
        }

        /// <summary>
        /// Orders by name, ignoring case.
        /// </summary>
        public int CompareTo(object obj)
        {
            WrVendor other = obj as WrVendor;
            if (other == null)
                return 1;
            return string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
