/*
 * Supplies Teradata's parts of the vendor model. The server adds no behavior of its own, and the
 * dialect rewrites generic top and count selects and quotes names in double quotes. The command's
 * CommandText setter runs every text through that dialect, and its readers come back wrapped in
 * WrTeradataDataReader.
 */
using System;
using System.Data;
using System.Data.Common;
using net.obteren.utils.ado.Unknown;

namespace net.obteren.utils.ado.Teradata
{
    /// <summary>
    /// A Teradata server.
    /// </summary>
    public class WrTeradataServer : WrUnknownServer
    {
        public WrTeradataServer(DbProviderFactory providerFactory, string name)
            : base(providerFactory, name)
        {
        }
    }

    /// <summary>
    /// The SQL dialect of Teradata.
    /// </summary>
    public class WrTeradataSyntax : WrSyntax
    {
        /// <summary>
        /// Handed to QuoteName together with the double quote pair when names are quoted.
        /// </summary>
        private static readonly string[] reservedWords = { "ALL", "AND", "ANY", "AS", "ASC", "BETWEEN", "BY", "CASE", "CHECK", "COLUMN",
            "CREATE", "DATABASE", "DATE", "DEFAULT", "DELETE", "DESC", "DISTINCT", "DROP", "ELSE", "END", "EXISTS", "FROM", "GROUP",
            "HAVING", "IN", "INNER", "INSERT", "INTO", "IS", "JOIN", "LEFT", "LIKE", "NOT", "NULL", "ON", "OR", "ORDER", "OUTER",
            "RIGHT", "SAMPLE", "SEL", "SELECT", "SET", "TABLE", "THEN", "TITLE", "TOP", "UNION", "UPDATE", "USER", "VALUES",
            "WHEN", "WHERE", "WITH", "YEAR" };

        private readonly DbProviderFactory provider;

        public WrTeradataSyntax(DbProviderFactory provider)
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
        /// " top N" becomes "select top N ..."; " count" a count of the rows of the select.
        /// </summary>
        public override string ConvertSelect(string select)
        {
            WrSelectParts parts = new WrSelectParts(select);
            // Count wins over top, and the derived table gets the alias numrows.
            if (parts.HasCount)
                return string.Format("select count(*) from ({0}) as numrows", parts.SelectBody);
            if (parts.HasTop)
                return string.Format("{0} top {1} {2}", parts.SelectStart, parts.NumTop, parts.SelectBody);
            return select;
        }

        public override string SafeTableName(string tableName)
        {
            return QuoteTableName(tableName, SafeColumnName);
        }

        public override string SafeColumnName(string columnName)
        {
            // Names are wrapped in double quotes.
            return QuoteName(columnName, '"', '"', reservedWords);
        }

        public override string SafeTableColumnName(string tableName, string columnName)
        {
            return SafeTableName(tableName) + "." + SafeColumnName(columnName);
        }
    }

    /// <summary>
    /// A Teradata command: parameters are named ?pN.
    /// </summary>
    internal class WrTeradataCommand : WrCommand
    {
        private readonly DbProviderFactory provider;
        private readonly WrSyntax syntax;

        public WrTeradataCommand(DbProviderFactory provider)
        {
            this.provider = provider;
            // The command owns its own dialect instance, used only by the CommandText setter.
            syntax = new WrTeradataSyntax(provider);
            cmd = provider.CreateCommand();
            cmd.CommandType = CommandType.Text;
        }

        public override void Set(int ind, object value)
        {
            // Each call adds a new parameter: Set(3, x) names it ?p3, and a null value is sent as
            // DBNull.Value.
            DbParameter param = provider.CreateParameter();
            param.ParameterName = "?p" + ind;
            param.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(param);
        }

        public override string CommandText
        {
            get { return cmd.CommandText; }
            // The stored text is the converted one, so the getter may not return what was set.
            set { cmd.CommandText = syntax.ConvertSelect(value); }
        }

        public override IDataReader ExecuteReader()
        {
            // Both overloads wrap the provider's reader, so reads go through WrTeradataDataReader.
            return new WrTeradataDataReader(cmd.ExecuteReader());
        }

        public override IDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new WrTeradataDataReader(cmd.ExecuteReader(behavior));
        }
    }
}
