using System;
using System.Data;
using System.Data.Common;
using Ixberia.net.obteren.utils;
using net.obteren.utils.ado.Unknown;

namespace net.obteren.utils.ado.DB2
{
    /// <summary>
    /// IBM DB2 through the IBM.Data.DB2 provider.
    /// </summary>
    public class WrDB2Vendor : WrVendor
    {
        /// <summary>
        /// Db provider used in the constructors.
        /// </summary>
        public const string FactoryClass = "IBM.Data.DB2";

        /// <summary>
        /// Name (not unique) of the provider.
        /// </summary>
        public const string FactoryName = "DB2";

        public WrDB2Vendor()
            : this(FactoryName, "The standard DB2 connector", FactoryClass)
        {
        }

        public WrDB2Vendor(string name, string description, string providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
        {
            syntax = new WrDB2Syntax(providerFactory);
        }

        public override bool CanEnumerateDatabases => false;

        public override bool CanQueryMetadata => true;

        public override string GUID => "0B7E5D2A-91C4-4F68-8E3D-A2F6C5B1D907";

        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
        {
            return ConnectionString(providerFactory, server, database, credentials, showPassword);
        }

        /// <summary>
        /// Get a string to be used to connect to the database.
        /// </summary>
        /// <param name="provider">The DB2 provider (null for a plain connection string).</param>
        /// <param name="server">The server ("host:port").</param>
        /// <param name="database">The database.</param>
        /// <param name="credentials">The login.</param>
        /// <param name="showPassword">If false the password is written as "*****".</param>
        public static new string ConnectionString(DbProviderFactory provider, string server, string database, WrCredentials credentials, bool showPassword)
        {
            DbConnectionStringBuilder builder = provider?.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
            if (!string.IsNullOrEmpty(server))
                builder["Server"] = server;
            if (!string.IsNullOrEmpty(database))
                builder["Database"] = database;
            if (credentials != null && !credentials.UseWindowsIdentity)
            {
                if (!string.IsNullOrEmpty(credentials.Username))
                    builder["UID"] = credentials.Username;
                if (!string.IsNullOrEmpty(credentials.Password))
                    builder["PWD"] = showPassword ? credentials.Password : "*****";
            }
            return builder.ConnectionString;
        }

        public override WrCommand CreateCommand()
        {
            return new WrDB2Command(providerFactory);
        }

        public override IWrServer CreateServer(string server)
        {
            return new WrDB2Server(providerFactory, server);
        }

        /// <summary>
        /// A DB2 server; its databases read their metadata from the DB2 catalog.
        /// </summary>
        private class WrDB2Server : WrUnknownServer
        {
            public WrDB2Server(DbProviderFactory providerFactory, string name)
                : base(providerFactory, name)
            {
            }

            public override IWrDatabase CreateDatabase(string database, WrCredentials credentials)
            {
                return new WrDB2Database(providerFactory, name, database, credentials);
            }
        }
    }

    /// <summary>
    /// The SQL dialect of DB2.
    /// </summary>
    public class WrDB2Syntax : WrSyntax
    {
        private static readonly string[] reservedWords = { "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "BETWEEN", "BY", "CASE", "CHECK",
            "COLUMN", "CREATE", "CURRENT", "DELETE", "DESC", "DISTINCT", "DROP", "ELSE", "END", "EXISTS", "FETCH", "FIRST", "FOR",
            "FROM", "GROUP", "HAVING", "IN", "INNER", "INSERT", "INTO", "IS", "JOIN", "LEFT", "LIKE", "NOT", "NULL", "ON", "ONLY",
            "OR", "ORDER", "OUTER", "RIGHT", "ROWS", "SELECT", "SET", "TABLE", "THEN", "UNION", "UPDATE", "USER", "VALUES", "WHEN",
            "WHERE", "WITH" };

        private readonly DbProviderFactory provider;

        public WrDB2Syntax(DbProviderFactory provider)
        {
            this.provider = provider;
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
        /// " top N" becomes "fetch first N rows only"; " count" a count of the rows of the select.
        /// </summary>
        public override string ConvertSelect(string select)
        {
            WrSelectParts parts = new WrSelectParts(select);
            if (parts.HasCount)
                return string.Format("select count(*) from ({0}) as numrows", parts.SelectBody);
            if (parts.HasTop)
                return string.Format("{0} {1} fetch first {2} rows only", parts.SelectStart, parts.SelectBody, parts.NumTop);
            return select;
        }

        public override string SafeTableName(string tableName)
        {
            return QuoteTableName(tableName, SafeColumnName);
        }

        public override string SafeColumnName(string columnName)
        {
            return QuoteName(columnName, '"', '"', reservedWords);
        }

        public override string SafeTableColumnName(string tableName, string columnName)
        {
            return SafeTableName(tableName) + "." + SafeColumnName(columnName);
        }
    }

    /// <summary>
    /// A DB2 reader.
    /// </summary>
    public class WrDB2DataReader : WrDataReader
    {
        public WrDB2DataReader(IDataReader data)
            : base(data)
        {
        }

        public override long GetTimestamp(int ordinal)
        {
            return reader.GetDateTime(ordinal).Ticks;
        }
    }
}
