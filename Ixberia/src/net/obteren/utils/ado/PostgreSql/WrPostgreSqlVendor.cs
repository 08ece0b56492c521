using System.Data.Common;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.PostgreSql
{
    /// <summary>
    /// PostgreSQL through Npgsql.
    /// </summary>
    public class WrPostgreSqlVendor : WrVendor
    {
        /// <summary>
        /// Db provider used in the constructors.
        /// </summary>
        public const string FactoryClass = "Npgsql";

        /// <summary>
        /// Name (not unique) of the provider.
        /// </summary>
        public const string FactoryName = "PostgreSQL";

        public WrPostgreSqlVendor()
            : this(FactoryName, "The standard PostgreSQL connector", FactoryClass)
        {
        }

        public WrPostgreSqlVendor(string name, string description, string providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
        {
            syntax = new WrPostgreSqlSyntax(providerFactory);
        }

        public override bool CanEnumerateDatabases => true;

        public override bool CanQueryMetadata => true;

        public override string GUID => "C3E2A7B4-5D1F-4E8A-9B6C-0F4D2A7E9C13";


        /// <summary>
        /// Get a string to be used to connect to the database.
        /// </summary>
        /// <param name="provider">The Npgsql provider.</param>
        /// <param name="server">The host.</param>
        /// <param name="database">The database.</param>
        /// <param name="credentials">The login.</param>
        /// <param name="showPassword">If false the password is written as "*****".</param>
        public static new string ConnectionString(DbProviderFactory provider, string server, string database, WrCredentials credentials, bool showPassword)
        {
            return WrVendor.ConnectionString(provider, server, database, credentials, showPassword);
        }

        public override IWrServer CreateServer(string server)
        {
            return new WrPostgreSqlServer(providerFactory, server);
        }
    }

    /// <summary>
    /// The SQL dialect of PostgreSQL.
    /// </summary>
    public class WrPostgreSqlSyntax : WrSyntax
    {
        private static readonly string[] reservedWords = { "ALL", "AND", "ANY", "ARRAY", "AS", "ASC", "BETWEEN", "BOTH", "CASE", "CAST", "CHECK",
            "COLUMN", "CONSTRAINT", "CREATE", "CROSS", "DEFAULT", "DESC", "DISTINCT", "DO", "ELSE", "END", "EXCEPT", "FALSE", "FOR",
            "FOREIGN", "FROM", "FULL", "GRANT", "GROUP", "HAVING", "IN", "INNER", "INTERSECT", "INTO", "IS", "JOIN", "LEFT", "LIKE",
            "LIMIT", "NOT", "NULL", "OFFSET", "ON", "OR", "ORDER", "OUTER", "PRIMARY", "REFERENCES", "RIGHT", "SELECT", "TABLE",
            "THEN", "TO", "TRUE", "UNION", "UNIQUE", "USER", "USING", "WHEN", "WHERE", "WITH" };

        private readonly DbProviderFactory provider;

        public WrPostgreSqlSyntax(DbProviderFactory provider)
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
        /// " top N" becomes a LIMIT clause; " count" a count of the rows of the select.
        /// </summary>
        public override string ConvertSelect(string select)
        {
            WrSelectParts parts = new WrSelectParts(select);
            if (parts.HasCount)
                return string.Format("select count(*) from ({0}) as numrows", parts.SelectBody);
            if (parts.HasTop)
                return string.Format("{0} {1} limit {2}", parts.SelectStart, parts.SelectBody, parts.NumTop);
            return select;
        }

        public override string SafeTableName(string tableName)
        {
            return QuoteTableName(tableName, SafeColumnName);
        }

        public override string SafeColumnName(string columnName)
        {
            // unquoted names are folded to lower case, so a name with upper case letters is quoted too.
            if (columnName != columnName.ToLowerInvariant() && columnName[0] != '"')
                return '"' + columnName + '"';
            return QuoteName(columnName, '"', '"', reservedWords);
        }

        public override string SafeTableColumnName(string tableName, string columnName)
        {
            return SafeTableName(tableName) + "." + SafeColumnName(columnName);
        }
    }
}
