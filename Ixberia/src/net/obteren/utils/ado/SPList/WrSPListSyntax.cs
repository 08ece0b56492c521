using System;
using System.Data.OleDb;
using System.Collections;
using System.Data.Common;

namespace net.obteren.utils.ado.SPList {
  /// <summary>
  ///   Implementation of the IWrSyntax contract for SharePoint lists (OLE DB syntax).
  /// </summary>
  public class WrSPListSyntax : IWrSyntax {
    /// <summary>
    /// The ADO.NET Provider Factory for the database.
    /// </summary>
    private readonly DbProviderFactory provider;
    /// <summary>
    ///   The ODBC provider to use for .NET that does not have an OleDBProvider.
    /// </summary>
    private readonly string odbcProvider;

    /// <summary>
    ///   Content: Reserved Words
    ///   This section contains a list of words that are reserved by Microsoft Jet and should be avoided when naming
    ///   objects such as databases, applications, forms, reports, controls, and fields.
    /// 
    ///   To learn more about RESERVED WORDS in Microsoft Jet databases and about best practices for naming Microsoft Jet
    ///   database objects, click the following link to view the article in the Microsoft Knowledge Base:
    /// 
    /// The Microsoft Access Naming Convention (June 1992)
    /// (http://support.microsoft.com/support/kb/articles/Q110/2/58.ASP)
    /// Note: Objects created using alias names identical to controls, functions, properties, and methods may cause
    /// unexpected results when the object containing the alias is referenced. Also, domain aggregate functions (for
    /// example, DLookup, DCount, etc.) still require quotes for criteria arguments.
    /// 
    /// This list is current as of the date of publication. Additional reserved words for new Access features may not be
    /// reflected below. Click here (http://msdn.microsoft.com/library/en-us/acmortalref/html/acmrefres_0x75u2.asp) for
    /// an up-to-date list.
    /// </summary>
    private static readonly Hashtable reservedWords;
    /// <summary>
    /// The static constructor matches these words in upper case, so the letter case of entries here
    /// does not matter.
    /// </summary>
    private static readonly string[] _reservedWords = {
                                                        "ABSOLUTE", "ANY", "ADD", "ARE", "ADMINDB", "AS", "ALL", "ASC",
                                                        "ALPHANUMERIC", "ASSERTION",
                                                        "ALTER", "AUTHORIZATION", "AUTOINCREMENT", "AND", "AVG", "BEGIN",
                                                        "COLLATION", "BETWEEN", "COLUMN",
                                                        "BINARY", "COMMIT", "BIT", "COMP", "COMPRESSION", "BIT_LENGTH", "CONNECT",
                                                        "BOOLEAN", "CONNECTION", "BOTH",
                                                        "CONSTRAINT", "CONSTRAINTS", "BY", "CONTAINER", "BYTE", "CONTAINS", "CASCADE",
                                                        "CONVERT", "CATALOG", "COUNT",
                                                        "CHAR", "CHARACTER", "COUNTER", "CHAR_LENGTH", "CREATE", "CHARACTER_LENGTH",
                                                        "CURRENCY", "CHECK",
                                                        "CURRENT_DATE", "CLOSE", "CURRENT_TIME", "CLUSTERED", "CURRENT_TIMESTAMP",
                                                        "COALESCE", "CURRENT_USER",
                                                        "COLLATE", "CURSOR", "DATABASE", "DISALLOW", "DATE", "DISCONNECT", "DATETIME",
                                                        "DISTINCT", "DAY", "DISTINCTROW", "DEC",
                                                        "DECIMAL", "DOMAIN", "DECLARE", "DOUBLE", "DELETE", "DROP", "DESC", "EQV",
                                                        "FOREIGN", "EXCLUSIVECONNECT", "FROM",
                                                        "EXEC", "EXECUTE", "CLAUSE", "EXISTS", "GENERAL", "EXTRACT", "GRANT", "FALSE",
                                                        "GROUP", "FETCH", "GUID", "FIRST", "HAVING",
                                                        "FLOAT", "FLOAT8", "HOUR", "FLOAT4", "IDENTITY", "INPUT", "IEEEDOUBLE",
                                                        "INSENSITIVE", "IEEESINGLE", "INSERT",
                                                        "IGNORE", "INTO", "IMAGE", "INT", "INTEGER", "INTEGER4", "IMP", "INTEGER1",
                                                        "INTEGER2", "IN", "INTERVAL", "INDEX",
                                                        "INDEXCREATEDB", "IS", "INNER", "ISOLATION", "JOIN", "LONGTEXT", "KEY", "LOWER",
                                                        "LANGUAGE", "MATCH", "LAST", "MAX", "LEFT",
                                                        "MEMO", "LEVEL", "MIN", "LIKE", "MINUTE", "LOGICAL", "LOGICAL1", "MOD", "LONG",
                                                        "MONEY", "LONGBINARY", "MONTH", "LONGCHAR",
                                                        "NATIONAL", "OUTER", "NCHAR", "OUTPUT", "NONCLUSTERED", "OWNERACCESS", "NOT",
                                                        "PAD", "NTEXT", "PARAMETERS", "NULL",
                                                        "PARTIAL", "NUMBER", "PASSWORD", "NUMERIC", "PERCENT", "NVARCHAR", "PIVOT",
                                                        "OCTET_LENGTH", "POSITION", "OLEOBJECT", "PRECISION",
                                                        "ON", "PREPARE", "OPEN", "PRIMARY", "OPTION", "PRIVILEGES", "OR", "PROC",
                                                        "PROCEDURE", "ORDER", "PUBLIC", "REAL",
                                                        "SMALLDATETIME", "REFERENCES", "SMALLINT", "RESTRICT", "SMALLMONEY", "REVOKE",
                                                        "SOME", "RIGHT", "SPACE", "ROLLBACK", "SQL",
                                                        "SCHEMA", "SQLCODE", "SQLERROR", "SQLSTATE", "SECOND", "STDEV", "SELECT",
                                                        "STDEVP", "SELECTSCHEMA", "STRING", "SELECTSECURITY",
                                                        "SUBSTRING", "SET", "SUM", "SHORT", "SYSNAME", "SINGLE", "SYSTEM_USER", "SIZE",
                                                        "TABLE", "UPDATEOWNER", "TABLEID",
                                                        "UPDATESECURITY", "TEMPORARY", "UPPER", "TEXT", "USAGE", "TIME", "USER",
                                                        "TIMESTAMP", "USING", "TIMEZONE_HOUR",
                                                        "VALUE", "TIMEZONE_MINUTE", "VALUES", "TINYINT", "VAR", "TO", "VARBINARY", "TOP",
                                                        "VARCHAR", "TRAILING", "VARP",
                                                        "TRANSACTION", "VARYING", "TRANSFORM", "VIEW", "TRANSLATE", "WHEN", "TRANSLATION",
                                                        "WHENEVER", "TRIM", "WHERE",
                                                        "TRUE", "WITH", "UNION", "WORK", "UNIQUE", "XOR", "UNIQUEIDENTIFIER", "YEAR",
                                                        "UNKNOWN", "YESNO", "UPDATE", "ZONE",
                                                        "UPDATEIDENTITY"
                                                      };

    static WrSPListSyntax() {
      reservedWords = new Hashtable();
      // Hashtable.Add throws on a duplicate, so a repeated word in the list would make type
      // initialisation fail.
      foreach (string name in _reservedWords)
        reservedWords.Add(name.ToUpper(), name.ToUpper());
    }

    /// <summary>
    /// Create a new SPList (OleDB syntax) database.
    /// </summary>
    public WrSPListSyntax(DbProviderFactory provider, string odbcProvider) {
      this.provider = provider;
      this.odbcProvider = odbcProvider;
    }

    /// <summary>
    ///   Moves the last TOP clause of a SQL statement to directly after SELECT.
    /// </summary>
    /// <param name="select">The select statment.</param>
    /// <returns>The converted SQL statement.</returns>
    public string ConvertSelect(string select) {
      // The search uses a lower-case copy but keeps its indexes. This works because ToLower keeps
      // the string length the same for these ASCII keywords.
      int topStart = select.ToLower().LastIndexOf(" top ");
      if (topStart == -1)
        return select;

      // A missing "select " gives -1. The Substring arithmetic below then goes wrong or throws, so
      // the input must contain a SELECT.
      int selectStart = select.ToLower().IndexOf("select ");
      if (topStart <= selectStart + 6)
        return select;
      // This skips " top" so that countStart is the space before the count. The search for the end
      // then starts at the count itself.
      int countStart = topStart + 4;
      // topEnd is the space after the count. For example, "select a top 5 from t" becomes "select
      // top 5 a from t".
      int topEnd = select.IndexOf(' ', countStart + 1);
      if (topEnd == -1)
        topEnd = select.Length;

      // Parts are joined with single spaces. If the TOP clause ends the statement, the result ends
      // with a trailing space.
      return select.Substring(0, selectStart + 7).Trim() + " " +
             select.Substring(topStart, topEnd - topStart).Trim() + " " +
             select.Substring(selectStart + 7, topStart - selectStart - 7).Trim() + " " +
             select.Substring(topEnd).Trim();
    }

    /// <summary>
    ///   Safes makes a table name - if it contains reserved names or special chars, it wraps them with brackets.
    /// </summary>
    /// <param name="tableName">The table name.</param>
    /// <returns>The name to use in a SQL statement.</returns>
    public string SafeTableName(string tableName) {
      return MakeNameSafe(tableName, true);
    }

    /// <summary>
    ///   Safes makes a column name - if it contains special chars, it wraps them with brackets.
    /// </summary>
    /// <param name="columnName">The table name.</param>
    /// <returns>The name to use in a SQL statement.</returns>
    public string SafeColumnName(string columnName) {
      return MakeNameSafe(columnName, false);
    }

    /// <summary>
    ///   Create a SQL formatted name for this table/column.
    /// </summary>
    /// <param name="tableName">The table name.</param>
    /// <param name="columnName">The column name.</param>
    /// <returns>The extended name.</returns>
    public string SafeTableColumnName(string tableName, string columnName) {
      return SafeTableName(tableName) + '.' + SafeColumnName(columnName);
    }

    /// <summary>
    ///   Converts a name into a safe name for this database.
    /// </summary>
    /// <param name="name">The string to convert.</param>
    /// <param name="isTable">If true, this is a table name</param>
    /// <returns></returns>
    private static string MakeNameSafe(string name, bool isTable) {
      // A name already wrapped in brackets is returned unchanged. An empty name throws
      // IndexOutOfRangeException on name[0].
      if ((name[0] == '[') && (name[name.Length - 1] == ']'))
        return name;

      // Table and column names follow the same rules. isTable is not used, so columns named like
      // reserved words get brackets too.
      bool needMunging = reservedWords.ContainsKey(name.ToUpper());
      if (!needMunging)
        foreach (char c in name)
          if ((!char.IsLetterOrDigit(c) && (c != '_')) || (c == ' ')) {
            needMunging = true;
            break;
          }
      if (!needMunging)
        return name;

      // A name bracketed on one side only is completed, not bracketed twice. For example, "[a b"
      // becomes "[a b]".
      if (name[0] == '[')
        return name + ']';

      if (name[name.Length - 1] == ']')
        return '[' + name;

      return '[' + name + ']';
    }
  }
}
