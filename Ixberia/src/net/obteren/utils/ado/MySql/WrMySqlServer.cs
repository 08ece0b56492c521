using System;
using System.Data;
using System.Data.Common;
using Ixberia.net.obteren.utils;
using net.obteren.utils.ado.Unknown;

namespace net.obteren.utils.ado.MySql
{
    /// <summary>
    /// A MySql (or MariaDB) server; its databases and metadata come from INFORMATION_SCHEMA.
    /// </summary>
    public class WrMySqlServer : WrUnknownServer
    {
        public WrMySqlServer(DbProviderFactory providerFactory, string name)
            : base(providerFactory, name)
        {
        }

        public override IWrDatabase[] GetDatabases(string connStr)
        {
            return Array.ConvertAll(base.GetDatabases(connStr), db => (IWrDatabase)new WrMySqlDatabase(providerFactory, name, db.Name));
        }

        public override IWrDatabase CreateDatabase(string database, WrCredentials credentials)
        {
            return new WrMySqlDatabase(providerFactory, name, database);
        }
    }

    /// <summary>
    /// The SQL dialect of MySql.
    /// </summary>
    public class WrMySqlSyntax : WrSyntax
    {
        private static readonly string[] reservedWords = { "ADD", "ALL", "ALTER", "AND", "AS", "ASC", "BETWEEN", "BY", "CASE", "CHECK",
            "COLUMN", "CONSTRAINT", "CREATE", "CROSS", "DATABASE", "DEFAULT", "DELETE", "DESC", "DISTINCT", "DROP", "ELSE", "EXISTS",
            "FOR", "FOREIGN", "FROM", "GROUP", "HAVING", "IN", "INDEX", "INNER", "INSERT", "INTO", "IS", "JOIN", "KEY", "KEYS", "LEFT",
            "LIKE", "LIMIT", "NOT", "NULL", "ON", "OR", "ORDER", "OUTER", "PRIMARY", "REFERENCES", "RIGHT", "SELECT", "SET", "TABLE",
            "THEN", "TO", "UNION", "UNIQUE", "UPDATE", "USING", "VALUES", "WHEN", "WHERE", "WITH" };

        private readonly DbProviderFactory provider;

        public WrMySqlSyntax(DbProviderFactory provider)
        {
            this.provider = provider;
        }

        public override string[] ReservedKeyWords()
        {
            return reservedWords;
        }

        public override string EncodeSelect(string select)
        {
            return select.Replace("\\", "\\\\").Replace("'", "''");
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
            return QuoteName(columnName, '`', '`', reservedWords);
        }

        public override string SafeTableColumnName(string tableName, string columnName)
        {
            return SafeTableName(tableName) + "." + SafeColumnName(columnName);
        }
    }

    /// <summary>
    /// A MySql reader.
    /// </summary>
    public class WrMySqlDataReader : WrDataReader
    {
        public WrMySqlDataReader(IDataReader data)
            : base(data)
        {
        }

        public override long GetTimestamp(int ordinal)
        {
            return reader.GetDateTime(ordinal).Ticks;
        }
    }
}
