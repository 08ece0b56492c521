using System;
using System.Data.Common;
using Ixberia.net.obteren.utils;
using net.obteren.utils.ado.ODBC;

namespace net.obteren.utils.ado.Access
{
    /// <summary>
    /// Microsoft Access files through its ODBC driver.
    /// </summary>
    public class WrAccessVendor : WrVendor
    {
        /// <summary>
        /// Db provider used in the constructors.
        /// </summary>
        public const string FactoryClass = "System.Data.Odbc";

        /// <summary>
        /// Name (not unique) of the provider.
        /// </summary>
        public const string FactoryName = "Access (ODBC)";

        private string odbcProvider;

        public WrAccessVendor(string name, string description, string providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
        {
            OdbcDrivers = GetAccessDrivers();
            OdbcProvider = OdbcDrivers.Length == 0 ? null : OdbcDrivers[0].Name;
        }

        /// <summary>
        /// The Access ODBC drivers installed.
        /// </summary>
        private OdbcDriverInfo[] OdbcDrivers { get; }

        public override bool CanQueryMetadata => true;

        public override bool HasProviders => true;

        public override DATABASE_MODE DatabaseMode => DATABASE_MODE.NEVER;

        public override string FileFilter => "Access Files (*.mdb, *.accdb)|*.mdb;*.accdb|All Files (*.*)|*.*";

        public override string GUID => "A7D3E91C-64B2-4F0E-8C5A-19B7E2D4F6A3";

        /// <summary>
        /// Installed only if the ODBC provider and an Access ODBC driver are.
        /// </summary>
        public override bool IsInstalled => providerFactory != null && OdbcDrivers.Length > 0;

        public override string OdbcProvider
        {
            get { return odbcProvider; }
            set
            {
                odbcProvider = value;
                syntax = new WrAccessSyntax(providerFactory, odbcProvider);
            }
        }

        public override OdbcDriverInfo[] GetOdbcProviders()
        {
            return OdbcDrivers;
        }

        private OdbcDriverInfo[] GetAccessDrivers()
        {
            return Array.FindAll(new WrOdbcVendor().GetOdbcProviders(), d => d.Name.IndexOf("access", StringComparison.OrdinalIgnoreCase) != -1);
        }

        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
        {
            return ConnectionString(providerFactory, odbcProvider, server, credentials, showPassword);
        }

        /// <summary>
        /// Get a string to be used to connect to an Access file.
        /// </summary>
        /// <param name="providerFactory">The ODBC provider.</param>
        /// <param name="odbcProvider">The Access ODBC driver.</param>
        /// <param name="server">The Access file.</param>
        /// <param name="credentials">The login (may be null).</param>
        /// <param name="showPassword">If false the password is written as "*****".</param>
        internal static string ConnectionString(DbProviderFactory providerFactory, string odbcProvider, string server, WrCredentials credentials, bool showPassword)
        {
            if (string.IsNullOrEmpty(server))
                return "";
            DbConnectionStringBuilder csb = providerFactory?.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
            if (!string.IsNullOrEmpty(odbcProvider))
                csb["Driver"] = odbcProvider;
            csb["Dbq"] = FileUtils.FullPath(server);
            if (credentials != null && !credentials.UseWindowsIdentity)
            {
                if (!string.IsNullOrEmpty(credentials.Username))
                    csb["Uid"] = credentials.Username;
                if (!string.IsNullOrEmpty(credentials.Password))
                    csb["Pwd"] = showPassword ? credentials.Password : "*****";
            }
            return csb.ConnectionString;
        }

        public override WrCommand CreateCommand()
        {
            return new WrOdbcCommand(providerFactory, odbcProvider);
        }

        public override IWrServer CreateServer(string server)
        {
            return new WrOdbcServer(providerFactory, odbcProvider, server);
        }
    }

    /// <summary>
    /// The SQL dialect of Access.
    /// </summary>
    public class WrAccessSyntax : WrSyntax
    {
        private static readonly string[] reservedWords = { "ADD", "ALL", "ALTER", "AND", "AS", "ASC", "BETWEEN", "BY", "COLUMN", "COUNT",
            "CREATE", "DATE", "DELETE", "DESC", "DISTINCT", "DROP", "EXISTS", "FROM", "GROUP", "HAVING", "IN", "INNER", "INSERT",
            "INTO", "IS", "JOIN", "KEY", "LEFT", "LIKE", "NAME", "NOT", "NULL", "ON", "OR", "ORDER", "PASSWORD", "RIGHT", "SELECT",
            "SET", "TABLE", "TIME", "TOP", "UNION", "UPDATE", "USER", "VALUE", "VALUES", "WHERE", "YEAR" };

        private readonly DbProviderFactory provider;
        private readonly string odbcProvider;

        public WrAccessSyntax(DbProviderFactory provider, string odbcProvider)
        {
            this.provider = provider;
            this.odbcProvider = odbcProvider;
        }

        public override string[] ReservedKeyWords()
        {
            return reservedWords;
        }

        public override string EncodeSelect(string select)
        {
            return select.Replace("'", "''");
        }

        /// <summary>
        /// " top N" becomes "select top N ..."; " count" a count of the rows of the select.
        /// </summary>
        public override string ConvertSelect(string select)
        {
            WrSelectParts parts = new WrSelectParts(select);
            if (parts.HasCount)
                return string.Format("select count(*) from ({0}) as numrows", parts.SelectBody);
            if (parts.HasTop)
                return string.Format("{0} top {1} {2}", parts.SelectStart, parts.NumTop, parts.SelectBody);
            return select;
        }

        public override string SafeTableName(string tableName)
        {
            return SafeColumnName(tableName);
        }

        public override string SafeColumnName(string columnName)
        {
            return QuoteName(columnName, '[', ']', reservedWords);
        }

        public override string SafeTableColumnName(string tableName, string columnName)
        {
            return SafeTableName(tableName) + "." + SafeColumnName(columnName);
        }
    }
}
