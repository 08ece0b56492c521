using System;
using System.Data;
using System.Data.Common;
using Ixberia.net.obteren.utils;
using net.obteren.utils.ado.Unknown;

namespace net.obteren.utils.ado.Oracle
{
    /// <summary>
    /// An Oracle server (a TNS name or "host/service"); it is itself the database, whose metadata the provider's
    /// GetSchema gives.
    /// </summary>
    public class WrOracleServer : WrUnknownServer
    {
        public WrOracleServer(DbProviderFactory providerFactory, string name)
            : base(providerFactory, name)
        {
        }

        /// <summary>
        /// The one database of the server.
        /// </summary>
        public override IWrDatabase[] GetDatabases(string connStr)
        {
            return new[] { CreateDatabase(null, null) };
        }
    }

    /// <summary>
    /// The SQL dialect of Oracle.
    /// </summary>
    public class WrOracleSyntax : WrSyntax
    {
        private static readonly string[] reservedWords = { "ACCESS", "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "BETWEEN", "BY",
            "CHAR", "CHECK", "COLUMN", "COMMENT", "CREATE", "CURRENT", "DATE", "DECIMAL", "DEFAULT", "DELETE", "DESC", "DISTINCT",
            "DROP", "ELSE", "EXISTS", "FILE", "FLOAT", "FOR", "FROM", "GROUP", "HAVING", "IN", "INDEX", "INSERT", "INTEGER", "INTO",
            "IS", "LEVEL", "LIKE", "NOT", "NULL", "NUMBER", "OF", "ON", "OPTION", "OR", "ORDER", "ROW", "ROWNUM", "ROWS", "SELECT",
            "SESSION", "SET", "SIZE", "START", "TABLE", "THEN", "TO", "UID", "UNION", "UNIQUE", "UPDATE", "USER", "VALUES",
            "VARCHAR", "VARCHAR2", "VIEW", "WHERE", "WITH" };

        private readonly DbProviderFactory provider;

        public WrOracleSyntax(DbProviderFactory provider)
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
        /// " top N" becomes a ROWNUM limit around the select; " count" a count of the rows of the select.
        /// </summary>
        public override string ConvertSelect(string select)
        {
            WrSelectParts parts = new WrSelectParts(select);
            if (parts.HasCount)
                return string.Format("select count(*) from ({0})", parts.SelectBody);
            if (parts.HasTop)
                return string.Format("select * from ({0} {1}) where ROWNUM <= {2}", parts.SelectStart, parts.SelectBody, parts.NumTop);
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
    /// An Oracle command: parameters are named :pN.
    /// </summary>
    internal class WrOracleCommand : WrCommand
    {
        private readonly DbProviderFactory provider;
        private readonly WrSyntax syntax;

        public WrOracleCommand(DbProviderFactory provider)
        {
            this.provider = provider;
            syntax = new WrOracleSyntax(provider);
            cmd = provider.CreateCommand();
            cmd.CommandType = CommandType.Text;
        }

        public override void Set(int ind, object value)
        {
            DbParameter param = provider.CreateParameter();
            param.ParameterName = ":p" + ind;
            param.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Runs the insert and returns the key it created (through "returning ... into").
        /// </summary>
        public override long ExecuteInsert(string pkName)
        {
            DbParameter param = provider.CreateParameter();
            param.ParameterName = ":pk";
            param.DbType = DbType.Int64;
            param.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(param);
            cmd.CommandText += " returning " + pkName + " into :pk";
            cmd.ExecuteNonQuery();
            return Convert.ToInt64(param.Value);
        }

        public override string CommandText
        {
            get { return cmd.CommandText; }
            set { cmd.CommandText = syntax.ConvertSelect(value); }
        }
    }

    /// <summary>
    /// Oracle parameter settings that are not in DbParameter.
    /// </summary>
    public static class WrOracleParameter
    {
        /// <summary>
        /// Makes a parameter of System.Data.OracleClient (OracleType) or Oracle's own providers (OracleDbType) a ref cursor.
        /// </summary>
        public static void SetTypeAsRefCursor(IDbDataParameter param)
        {
            var prop = param.GetType().GetProperty("OracleType") ?? param.GetType().GetProperty("OracleDbType");
            if (prop == null)
                throw new ArgumentException("Not an Oracle parameter: " + param.GetType().FullName);
            prop.SetValue(param, Enum.Parse(prop.PropertyType, prop.Name == "OracleType" ? "Cursor" : "RefCursor"), null);
        }
    }
}
