/*
 * Adapts SQL text and identifiers to the CData dialect. ConvertSelect splits a query with
 * WrSelectParts, then rewrites a count request as count(*) over the body as a subquery, or a top
 * request as a trailing LIMIT. The table and column methods all end in MakeNameSafe, which
 * brackets names that are reserved words or contain anything besides letters, digits and
 * underscores.
 */
using System;
using System.Collections;
using net.obteren.utils.ado;
namespace Ixberia.net.obteren.utils.ado.CData
{
  class WrCDataSyntax : WrSyntax
  {
    override public string ConvertSelect(string query)
    {
      WrSelectParts parts = new WrSelectParts( query);
	  if (parts.HasCount)
		return string.Format("select count (*) as numrows from ({0})", parts.SelectBody);
	  if (parts.HasTop)
	  {
        // The check ignores case and needs a space on both sides, so a body that already has "
        // limit " keeps its own limit and the top count is dropped.
        if (!parts.SelectBody.ToLower().Contains(" limit "))
    	  return string.Format("{0} {1} LIMIT {2}", parts.SelectStart, parts.SelectBody, parts.NumTop);
        return string.Format("{0} {1}", parts.SelectStart, parts.SelectBody);
      }
      return query;
    }

	override public string EncodeSelect(string select) {
	  Ixberia.net.obteren.utils.Trap.trap();
	  // SQL escape characters
	  select = select.Replace("[", "[[]");
      // JavaScript escape characters
	  select = select.Replace("\"", "[\"]");
	  return select;
	}

    override public string SafeTableName(string tableName)
    {
      int ifind = tableName.IndexOf('.');
      if (ifind == -1)
        return MakeNameSafe(tableName);
      // Splits at the first dot only: "dbo.my.table" becomes "dbo" and "my.table", which gives
      // "dbo.[my.table]".
      return MakeNameSafe(tableName.Substring(0, ifind)) + "." + MakeNameSafe(tableName.Substring( ifind + 1));
    }

    override public string SafeColumnName(string columnName)
    {
      return MakeNameSafe(columnName);
    }

	override public string SafeTableColumnName(string tableName, string columnName) {
		return SafeTableName(tableName) + "." + SafeColumnName(columnName);
	}

	// from https://help.cdata.com/oledb/html/doc_sqlLangRef.htm "Reserved Words"
	private static readonly Hashtable reservedWords = new Hashtable();
    private static readonly string[] _reservedWords = new string[] { 
                "AS","AVG","BY","CACHE","COUNT","COUNT_DISTINCT","DELETE","EXEC","EXECUTE","FROM","GROUP",
        "HAVING","INNER","INSERT","INTO","JOIN","LEFT","LIMIT","MAX","MIN","ORDER","OUTER","REPLICATE","SCHEMA","SELECT","SUM",
        "UNION","UPDATE","WHERE","WITH" };
    /// <summary>
    /// Fills the lookup table before any name is checked; a duplicate entry in the array would make
    /// Add throw here.
    /// </summary>
    static WrCDataSyntax() {
		foreach (string s in _reservedWords)
			reservedWords.Add(s, s);
	}

	private static string MakeNameSafe(string columnName)
	{
	  // Expects a non-empty name. A name that is already wrapped in brackets is returned
	  // unchanged.
	  if (columnName[0] == '[' && columnName[columnName.Length - 1] == ']')
		return columnName;

	  // Upper-casing makes the lookup ignore case, so "order" becomes "[order]".
	  bool reserved = reservedWords.ContainsKey(columnName.ToUpper());
	  if (!reserved)
	  {
		foreach (char c in columnName)
		{
		  if (!Char.IsLetterOrDigit(c) && c != '_')
		  {
			reserved = true;
			break;
		  }
		}
	  }

	  if (reserved)
	  {
		// A half-bracketed name gets only the missing bracket: "[my col" becomes "[my col]".
		if (columnName[0] == '[')
		  return columnName + "]";
		if (columnName[columnName.Length - 1] == ']')
		  return "[" + columnName;
		return "[" + columnName + "]";
	  }

	  return columnName;
	}

    public override string[] ReservedKeyWords()
    {
      return _reservedWords;
    }
  }
}
