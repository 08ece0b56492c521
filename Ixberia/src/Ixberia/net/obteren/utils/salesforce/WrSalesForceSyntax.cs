/*
 * SQL syntax rules for this data source. It rewrites selects that need a count or a top limit,
 * escapes text for pattern matches, and bracket-quotes names. A name is quoted when it is a
 * reserved word or holds characters other than letters, digits and underscore. The static
 * constructor loads the reserved words into a hashtable once. MakeNameSafe does the lookup in
 * upper case and is the shared step behind the table, column and table.column helpers.
 * ConvertSelect splits the statement with WrSelectParts and returns it unchanged when it has
 * neither a count nor a top.
 */
using System;
using System.Collections;
using net.obteren.utils.ado;

namespace Ixberia.net.obteren.utils.salesforce;

public class WrSalesForceSyntax : WrSyntax
{
    public override string ConvertSelect(string select)
    {
        WrSelectParts parts = new(select);

        if (parts.HasCount)
        {
            // A count request wraps the select body as a subquery aliased numrows and counts its
            // rows.
            return string.Format("select count (*) from ({0}) as numrows", parts.SelectBody);
        }

        if (parts.HasTop)
        {
            // A body that already begins with "top " is kept as it is, so no second top clause is
            // added. Otherwise "top N" goes between the select start and the body.
            if (!parts.SelectBody.ToLower().StartsWith("top "))
                return $"{parts.SelectStart} top {parts.NumTop} {parts.SelectBody}";
            return $"{parts.SelectStart} {parts.SelectBody}";
        }

        return select;
    }

    public override string EncodeSelect(string select)
    {
        // The "[" replacement must run first. If it ran last, the brackets added for % and _ would
        // be escaped again, turning "a[_]b" into "a[[]_]b" instead of leaving "a_b" as "a[_]b".
        select = select.Replace("[", "[[]");
        // Single quotes are doubled, so "O'Neil" becomes "O''Neil".
        select = select.Replace("'", "''");
        select = select.Replace("%", "[%]");
        select = select.Replace("_", "[_]");

        return select;
    }

    /// <summary>
    /// returns something that will be safe as a table name.
    /// </summary>
    /// <param name="tableName">suggested table name.</param>
    /// <returns>safe name to use.</returns>
    public override string SafeTableName(string tableName)
    {
        // Only the first dot splits the name. For example, "s.t.u" gives "s" and "t.u", and the
        // dot in "t.u" makes MakeNameSafe bracket it, producing "s.[t.u]".
        int ind = tableName.IndexOf('.');
        return ind == -1 ? MakeNameSafe(tableName) : MakeNameSafe(tableName.Substring(0, ind)) + "." + MakeNameSafe(tableName.Substring(ind + 1));
    }

    /// <summary>
    /// returns something that will be safe as a column name.
    /// </summary>
    /// <param name="columnName">suggested column name.</param>
    /// <returns>safe name to use.</returns>
    public override string SafeColumnName(string columnName)
    {
        return MakeNameSafe(columnName);
    }

    /// <summary>
    /// returns something that will be safe as a table/column name.
    /// </summary>
    /// <param name="tableName">suggested table name.</param>
    /// <param name="columnName">suggested column name.</param>
    /// <returns>safe name to use.</returns>
    public override string SafeTableColumnName(string tableName, string columnName)
    {
        return $"{SafeTableName(tableName)}.{SafeColumnName(columnName)}";
    }

    /// <summary>
    /// Keys are the upper-case reserved words, and each value repeats its key. Only membership is
    /// checked.
    /// </summary>
    private static readonly Hashtable reservedWords = new();

    private static readonly string[] _reservedWords = new[]
                                                      {
                                                          "ABSTRACT", "ACTIVATE", "AND", "ANY", "ARRAY", "AS", "ASC", "AUTONOMOUS",
                                                          "BEGIN", "BIGDECIMAL", "BLOB", "BREAK", "BULK", "BY", "BYTE", "CASE", "CAST",
                                                          "CATCH", "CHAR", "CLASS", "COLLECT", "COMMIT", "CONST", "CONTINUE", "CONVERTCURRENCY",
                                                          "DECIMAL", "DEFAULT", "DELETE", "DESC", "DO", "ELSE", "END", "ENUM", "EXCEPTION",
                                                          "EXIT", "EXPORT", "EXTENDS", "FALSE", "FINAL", "FINALLY", "FLOAT", "FOR", "FROM",
                                                          "FUTURE", "GLOBAL", "GOTO", "GROUP", "HAVING", "HINT", "IF", "IMPLEMENTS", "IMPORT",
                                                          "INNER", "INSERT", "INSTANCEOF", "INTERFACE", "INTO", "INT", "JOIN", "LAST_90_DAYS",
                                                          "LAST_MONTH", "LAST_N_DAYS", "LAST_WEEK", "LIKE", "LIMIT", "LIST", "LONG", "LOOP",
                                                          "MAP", "MERGE", "NEW", "NEXT_90_DAYS", "NEXT_MONTH", "NEXT_N_DAYS", "NEXT_WEEK",
                                                          "NOT", "NULL", "NULLS", "NUMBER", "OBJECT", "OF", "ON", "OR", "OUTER", "OVERRIDE",
                                                          "PACKAGE", "PARALLEL", "PRAGMA", "PRIVATE", "PROTECTED", "PUBLIC", "RETRIEVE", "RETURN",
                                                          "RETURNING", "ROLLBACK", "SAVEPOINT", "SEARCH", "SELECT", "SET", "SHORT", "SORT", "STAT",
                                                          "STATIC", "SUPER", "SWITCH", "SYNCHRONIZED", "SYSTEM", "TESTMETHOD", "THEN", "THIS",
                                                          "THIS_MONTH", "THIS_WEEK", "THROW", "TODAY", "TOLABEL", "TOMORROW", "TRANSACTION",
                                                          "TRIGGER", "TRUE", "TRY", "TYPE", "UNDELETE", "UPDATE", "UPSERT", "USING", "VIRTUAL",
                                                          "WEBSERVICE", "WHEN", "WHERE", "WHILE", "YESTERDAY", "AFTER", "BEFORE", "COUNT",
                                                          "EXCLUDES", "FIRST", "INCLUDES", "LAST", "ORDER", "SHARING", "WITH"
                                                      };
    /// <summary>
    /// Hashtable.Add throws on a duplicate key, so every entry in _reservedWords must be unique or
    /// type initialization fails.
    /// </summary>
    static WrSalesForceSyntax()
    {
        foreach (string s in _reservedWords)
            reservedWords.Add(s, s);
    }

    private static string MakeNameSafe(string columnName)
    {
        // The name must be non-empty, since its first character is read. A name already wrapped in
        // brackets is returned untouched.
        if (columnName[0] == '[' && columnName[columnName.Length - 1] == ']')
            return columnName;
        // The lookup ignores case through ToUpper, so "Order" and "order" both match ORDER and get
        // bracketed.
        bool unsafeName = reservedWords.ContainsKey(columnName.ToUpper());
        if (!unsafeName)
        {
            foreach (char ch in columnName)
            {
                // For example, "Unit Price" is unsafe because of its space, and "Unit_Price" is
                // safe.
                if (!(char.IsLetterOrDigit(ch) || ch == '_'))
                {
                    // must be quoted as this column name contains something other than a letter, number or underscore
                    unsafeName = true;
                    break;
                }
            }
        }

        if (unsafeName)
        {
            // A half-bracketed name gets only the missing bracket, so "[col" and "col]" both
            // become "[col]".
            if (columnName[0] == '[')
                return columnName + ']';
            if (columnName[columnName.Length - 1] == ']')
                return '[' + columnName;
            return '[' + columnName + ']';
        }

        return columnName;
    }

    /// <summary>
    /// All keywords reserved by this driver/syntax.
    /// </summary>
    /// <returns>array of keywords.
    ///          Will be empty array if none.</returns>
    public override string[] ReservedKeyWords()
    {
        // This returns the shared static array, not a copy. A caller who edits it changes what
        // later calls return, but not the hashtable that was filled once at type initialization.
        return _reservedWords;
    }
}
