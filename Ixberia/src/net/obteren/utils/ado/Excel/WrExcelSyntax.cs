using System.Collections;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Excel
{
	/// <summary>
	/// Excel version of the command - using an ODBC driver which is lacking in some areas.
	/// </summary>
	public class WrExcelSyntax : WrSyntax
	{
		/// <summary>
		/// Instantiate an object.
		/// </summary>
		/// <param name="provider">Provider to use (ADO.Net provider factory).</param>
		/// <param name="odbcProvider">ODBC provider to be used.</param>
		public WrExcelSyntax(System.Data.Common.DbProviderFactory provider, string odbcProvider)
		{
			// The provider and ODBC name are stored only; conversion below does not depend on
			// them.
			this.provider = provider;
			this.odbcProvider = odbcProvider;
		}

		/// <summary>
		/// Encode the SQL as a constant.
		/// </summary>
		/// <param name="select">SQL statement to be executed. The select must use
		/// "join x on y" not "x join y" or "where x.id = y.id" (which will not work with all databases, particularly when using ODBC drivers),
		/// all outer joins must be "left join" and the text cannot be a procedure.</param>
		/// <returns>SQL converted to an SQL constant.</returns>
		public override string EncodeSelect(string select) { return select.Replace("'", "''"); }

		/// <summary>
		/// Convert the select into something the database understands.
		/// </summary>
		/// <param name="select">SQL statement to be executed. The select must use
		/// "join x on y" not "x join y" or "where x.id = y.id" (which will not work with all databases, particularly when using ODBC drivers),
		/// all outer joins must be "left join" and the text cannot be a procedure.</param>
		/// <returns>SQL with any vendor specific changes made.</returns>
		public override string ConvertSelect(string select)
		{
			var parts = new WrSelectParts(select);
			// A count query wraps the body as a subquery aliased "numrows".
			if (parts.HasCount)
				return string.Format("select count (*) from ({0}) as numrows", parts.SelectBody);
			else if (parts.HasTop)
				return string.Format("{0} top {1} {2}", parts.SelectStart, parts.NumTop, parts.SelectBody);
			Trap.trap();
			// Other statements are passed through unchanged.
			return select;
		}


		/// <summary>
		/// Returns a version of the table name that is safe to be used in SQL statements (in some
		/// vendors, certain nams are reserved and cannot be used - using this call may help mitigate this).
		/// </summary>
		/// <param name="tableName">Table to operate against.</param>
		/// <returns>Safe version.</returns>
		public override string SafeTableName(string tableName) { return MakeNameSafe(tableName, true); }

		/// <summary>
		/// Returns a version of the column name that is safe to be used in SQL statements (in some
		/// vendors, certain names are reserved and cannot be used - using this call may help mitigate this).
		/// </summary>
		/// <param name="columnName">Column to operate against.</param>
		/// <returns>Safe version.</returns>
		public override string SafeColumnName(string columnName) { return MakeNameSafe(columnName, false); }

		/// <summary>
		/// Returns a version of the table.column name that is safe to be used in SQL statements (in some
		/// vendors, certain names are reserved and cannot be used - using this call may help mitigate this).
		/// </summary>
		/// <param name="tableName">Table to operate against.</param>
		/// <param name="columnName">Column to operate against.</param>
		/// <returns>Safe version.</returns>
		public override string SafeTableColumnName(string tableName, string columnName)
		{
			// Each part is quoted on its own, for example "Sheet 1" and "Name" give "[Sheet
			// 1].Name".
			return SafeTableName(tableName) + "." + SafeColumnName(columnName);
		}

		private static string MakeNameSafe(string name, bool isTable)
		{
			// Already bracketed names are returned as is; an empty name throws here.
			if (name[0] == '[' && name[name.Length - 1] == ']')
				return name;
			// The lookup is case-insensitive because keys are stored upper-case.
			var unsafeCode = reservedWords.ContainsKey(name.ToUpper());
			if (!unsafeCode)
			{
				foreach (var c in name)
				{
					// Any character other than letters, digits and "_" forces bracketing, for
					// example "Sheet1$" gives "[Sheet1$]".
					if (!char.IsLetterOrDigit(c) && c != '_')
					{
						unsafeCode = true;
						break;
					}
				}
			}
			if (unsafeCode)
			{
				// A name with only one bracket gets the missing one added instead of being wrapped
				// again.
				if (name[0] == '[')
					return name + "]";
				else if (name[name.Length - 1] == ']')
					return "[" + name;
				return "[" + name + "]";
			}
			return name;
		}

		/// <summary>
		/// A string array of all the reserved words in generated SQL statements.
		/// </summary>
		/// <returns>All the words reserved by this vendor.</returns>
		public override string[] ReservedKeyWords()
		{
			// Returns the shared array itself, so callers must not change it.
			return _reservedWords;
		}

		private static readonly Hashtable reservedWords = new Hashtable();
		private readonly System.Data.Common.DbProviderFactory provider;
		private readonly string odbcProvider;

		private static readonly string[] _reservedWords =
		{ "ABSOLUTE", "ANY", "ADD", "ARE", "ADMINDB", "AS", "ALL", "ASC", "ALPHANUMERIC", "ASSERTION", "ALTER", "AUTHORIZATION",
		  "AUTOINCREMENT", "AND", "AVG", "BEGIN", "COLLATION", "BETWEEN", "COLUMN", "BINARY", "COMMIT", "BIT",
		  "COMP", "COMPRESSION", "BIT_LENGTH", "CONNECT", "BOOLEAN", "CONNECTION", "BOTH", "CONSTRAINT",
		  "CONSTRAINTS", "BY", "CONTAINER", "BYTE", "CONTAINS", "CASCADE", "CONVERT", "CATALOG", "COUNT", "CHAR",
		  "CHARACTER", "COUNTER", "CHAR_LENGTH", "CREATE", "CHARACTER_LENGTH", "CURRENCY", "CHECK", "CURRENT_DATE",
		  "CLOSE", "CURRENT_TIME", "CLUSTERED", "CURRENT_TIMESTAMP", "COALESCE", "CURRENT_USER", "COLLATE",
		  "CURSOR", "DATABASE", "DISALLOW", "DATE", "DISCONNECT", "DATETIME", "DISTINCT", "DAY", "DISTINCTROW",
		  "DEC", "DECIMAL", "DOMAIN", "DECLARE", "DOUBLE", "DELETE", "DROP", "DESC", "EQV", "FOREIGN",
		  "EXCLUSIVECONNECT", "FROM", "EXEC", "EXECUTE", "CLAUSE", "EXISTS", "GENERAL", "EXTRACT", "GRANT", "FALSE",
		  "GROUP", "FETCH", "GUID", "FIRST", "HAVING", "FLOAT", "FLOAT8", "HOUR", "FLOAT4", "IDENTITY", "INPUT",
		  "IEEEDOUBLE", "INSENSITIVE", "IEEESINGLE", "INSERT", "IGNORE", "INTO", "IMAGE", "INT", "INTEGER",
		  "INTEGER4", "IMP", "INTEGER1", "INTEGER2", "IN", "INTERVAL", "INDEX", "INDEXCREATEDB", "IS", "INNER",
		  "ISOLATION", "JOIN", "LONGTEXT", "KEY", "LOWER", "LANGUAGE", "MATCH", "LAST", "MAX", "LEFT", "MEMO",
		  "LEVEL", "MIN", "LIKE", "MINUTE", "LOGICAL", "LOGICAL1", "MOD", "LONG", "MONEY", "LONGBINARY", "MONTH",
		  "LONGCHAR", "NATIONAL", "OUTER", "NCHAR", "OUTPUT", "NONCLUSTERED", "OWNERACCESS", "NOT", "PAD", "NTEXT",
		  "PARAMETERS", "NULL", "PARTIAL", "NUMBER", "PASSWORD", "NUMERIC", "PERCENT", "NVARCHAR", "PIVOT",
		  "OCTET_LENGTH", "POSITION", "OLEOBJECT", "PRECISION", "ON", "PREPARE", "OPEN", "PRIMARY", "OPTION",
		  "PRIVILEGES", "OR", "PROC", "PROCEDURE", "ORDER", "PUBLIC", "REAL", "SMALLDATETIME", "REFERENCES",
		  "SMALLINT", "RESTRICT", "SMALLMONEY", "REVOKE", "SOME", "RIGHT", "SPACE", "ROLLBACK", "SQL", "SCHEMA",
		  "SQLCODE", "SQLERROR", "SQLSTATE", "SECOND", "STDEV", "SELECT", "STDEVP", "SELECTSCHEMA", "STRING",
		  "SELECTSECURITY", "SUBSTRING","SET", "SUM", "SHORT", "SYSNAME", "SINGLE", "SYSTEM_USER", "SIZE", "TABLE",
		  "UPDATEOWNER", "TABLEID", "UPDATESECURITY", "TEMPORARY", "UPPER", "TEXT", "USAGE", "TIME", "USER",
		  "TIMESTAMP", "USING", "TIMEZONE_HOUR", "VALUE", "TIMEZONE_MINUTE", "VALUES", "TINYINT", "VAR", "TO",
		  "VARBINARY", "TOP", "VARCHAR", "TRAILING", "VARP", "TRANSACTION", "VARYING", "TRANSFORM", "VIEW",
		  "TRANSLATE", "WHEN", "TRANSLATION", "WHENEVER", "TRIM", "WHERE", "TRUE", "WITH", "UNION", "WORK",
		  "UNIQUE", "XOR", "UNIQUEIDENTIFIER", "YEAR", "UNKNOWN", "YESNO", "UPDATE", "ZONE", "UPDATEIDENTITY" };

		/// <summary>
		/// Entries are added as upper-case keys; a duplicate word in the list would make the type
		/// initializer throw.
		/// </summary>
		static WrExcelSyntax()
		{
			foreach (var s in _reservedWords)
				reservedWords.Add(s.ToUpper(), s.ToUpper());
		}
	}
}
