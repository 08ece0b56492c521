/*
 * Pulls column and table names out of SQL text using regular expressions alone.
 * GetFullColumnNamesFromQuery builds an alias-to-table map from FROM, JOIN and INTO clauses, reads
 * the column list between SELECT and FROM, and rewrites each alias-qualified column to use its
 * table name. Both helpers collapse runs of whitespace to single spaces before matching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace OblaLor.net.obteren.util
{
    public static class AdoUtils
    {
        /// <summary>
        /// Takes a query and returns the column names. There may be dupes.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static List<String> GetFullColumnNamesFromQuery(String query)
        {
            Dictionary<string, string> tableNameMap = CreateTableNameMapFromQuery(query);
            // With no table found the result is empty, even if the query has columns.
            if (tableNameMap.Count == 0)
                return new List<string>();
            List<string> sColNames = GetColumnNamesFromQuery(query);
            List<string> fullName = new List<string>();
            foreach (var sColName in sColNames)
            {
                // Only the first two dot-separated parts are used. Example: with o mapped to
                // Orders, "o.id" becomes "Orders.id", while "x.id" with x unmapped and "cname"
                // stay as written.
                string[] sColName2 = sColName.Split('.');
                if (sColName2.Length == 1)
                {
                    fullName.Add(sColName2[0]);
                    continue;
                }

                String tableAlias = sColName2[0];
                String sColOnlyName = sColName2[1];

                if (tableNameMap.ContainsKey(tableAlias))
                {
                    String tableName = String.Empty;
                    if (!tableNameMap.TryGetValue(tableAlias, out tableName))
                    {
                        fullName.Add(sColName);
                        continue;
                    }
                    String fullColName = tableName + "." + sColOnlyName;

                    fullName.Add(fullColName);
                }
                else
                {
                    fullName.Add(sColName);
                }
            }
            return fullName;
        }

        /// <summary>
        /// Words that may sit between a table name and its alias; compared after lowercasing.
        /// </summary>
        static string[] ALIAS_IDENTIFIERS = new string[] { "as" };
        private static Dictionary<string, string> CreateTableNameMapFromQuery(string query)
        {
            string replaced = Regex.Replace(query, @"\s+", " ");

            Dictionary<string, string> tableNameMap = new Dictionary<string, string>();
            var start = "from|join|into";
            var end = "group|order|where|cross|intersect|having|distinct|union|limit|inner|by|on";

            // Group 2 captures the table name, whether bracketed, backquoted, dotted or plain;
            // group 5 the following word unless it is an end keyword; group 6 the word after that.
            // Example: "FROM Orders AS o" gives Orders, AS, o.
            var re = new Regex(String.Format(@"(?i)({0})\s+([`]\w+.+\w+\s*[`]|(\[)\w+.+\w+\s*(\])|\w+\s*\.+\s*\w*|\w+\b)\s+(\w+\b(?<!\b(?:{1})))(?:\s+)?((?!{0})\w+)?", start, end));
            var matchCollection = re.Matches(replaced);



            foreach (Match result in matchCollection)
            {
                var tableName = result.Groups[2].Value;

                // Remove unneeded DBO
                tableName = tableName.Replace("dbo.", "");

                var alias = result.Groups[5].Value;

                if (ALIAS_IDENTIFIERS.Contains( alias.ToLower()))
                {
                    alias = result.Groups[6].Value;
                }
                // A repeated alias maps to the table from its latest match.
                tableNameMap[alias] = tableName;
            }

            return tableNameMap;
        }

        private static List<string> GetColumnNamesFromQuery(string query)
        {
            var replaced = Regex.Replace(query, @"\s+", " ");

            // Takes the first SELECT and the first following FROM not touching a double quote;
            // group 1 is the column list. A query without SELECT yields an empty list.
            Regex regX = new Regex(@"(?is)SELECT(.*?)(?<!\w*"")FROM(?!\w*?"")(.*?)(?=WHERE|ORDER|$)");

            var colNameString = regX.Match(replaced).Groups[1].Value;

            var columnNames = colNameString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(colName =>
            {
                // Keeps only the text after the last " as ", so "c.name AS cname" becomes "cname".
                if (colName.ToLower().Contains(" as "))
                    colName = colName.Substring(colName.LastIndexOf(" as ", StringComparison.OrdinalIgnoreCase) + " as ".Length);

                // Example: " DISTINCT a" from "SELECT DISTINCT a" becomes "a".
                if (colName.ToLower().Contains(" distinct "))
                    colName = Regex.Replace(colName, " distinct ", "", RegexOptions.IgnoreCase);

                return colName.Trim();
            }).ToList();
            return columnNames;
        }
    }
}
