#define _JAVAIZED_
#undef _STRONG_TYPE_INFO_

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ikvm.extensions;
using java.lang;
using java.util;
using net.obteren.util;
using OblaLor.net.obteren.datasource.abstract_datasource;
using TalbeRix.SalesForce;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.datasource.xml;
using net.obteren.env;
using net.obteren.tags;
using StringUtils = net.obteren.util.StringUtils;
using Object = System.Object;
using Double = System.Double;
using String = System.String;

namespace TalbeRix.net.obteren.datasource.salesforce.SFQueryHelper
{
    /// <summary>
    ///     Helper methods to allow performing queries on .net datasources
    /// </summary>
    public class
        SalesforceQueryHelper : IDataSourceDotNetQueryHelper
    {
        /// <summary>
        /// Marks field entries that stand for a subquery; GetFields emits
        /// "&lt;relationship&gt;-SUBQUERY-&lt;subquery text&gt;" for each.
        /// </summary>
        public static readonly String SUBQUERY_DELIMINATOR = "-SUBQUERY-";
        private readonly SforceService binding;

        public SalesforceQueryHelper(SforceService binding)
        {
            this.binding = binding;
        }

        /// <summary>
        ///     Returns if a given String is an SQL select statement
        /// </summary>
        /// <param name="select"></param>
        /// <returns>true if the String is an SQL select statement</returns>
        public bool IsSelect(String select)
        {
            return StringUtils.isSqlSelect(select);
        }

        /// <summary>
        ///     Selects nodes from a datasources resultsSet
        /// </summary>
        public Iterator selectNodes(IDataSourceResultSet idsrs)
        {
            return idsrs.getRowIterator();
        }

        public String valueToString(Object obj)
        {
            return obj.ToString();
        }

        public bool isValidSet(Object value)
        {
            return true;
        }

        public String getValueFromKey(Object o)
        {
            return o.ToString();
        }

        public bool isValidQuery(String query)
        {
            return true;
        }

        public String fixQuery(String query, IDataSourceResultRow resultRow)
        {
            return query;
        }

        public Object resultSetToString(String query)
        {
            return query;
        }

        /// <summary>
        /// Finds the schema type of the field compared in the last filter of queryPart, so
        /// substituteVariables can format dates.
        /// </summary>
        private fieldType getFilterFieldType(String queryPart, String queryText)
        {
            // The check runs on the whole query part, so at least one comparison operator must
            // appear before the parameter.
            if (!(queryPart.contains("=") || queryPart.contains("<") || queryPart.Contains(">")))
                throw new DataSourceException("cannot find filter field", 1);

            //get the filter field name from the query part
            Regex r =
                new Regex(
                    @"\w[\w\d]* " + @"\s*" + @"[<>=]{1,2}" + @"\s* " + @"( \?|\w[\w\d]*|(\w[\w\d]*)*((?<PR>\()|(?<-PR>\))|[^()])+ )",
                    RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
            // Takes the comparison at the end of the part, just before the parameter; if nothing
            // matches this index throws.
            String filterFieldName = Regex.Matches(queryPart, @"\w[\w\d]*\s*[!<>=]{1,2}\s*$")[0].Value;
            // Order matters: ">=" and "<=" are split on the angle bracket and "!=" on "!", leaving
            // only the field name before the operator.
            if (filterFieldName.Contains(">"))
            {
                filterFieldName = filterFieldName.Split('>')[0];
                filterFieldName = filterFieldName.Trim();
            }
            else if (filterFieldName.Contains("<"))
            {
                filterFieldName = filterFieldName.Split('<')[0];
                filterFieldName = filterFieldName.Trim();
            }
            else if (filterFieldName.Contains("!"))
            {
                filterFieldName = filterFieldName.Split('!')[0];
                filterFieldName = filterFieldName.Trim();
            }
            else if (filterFieldName.Contains("="))
            {
                filterFieldName = filterFieldName.Split('=')[0];
                filterFieldName = filterFieldName.Trim();
            }

            //determine what this filter field type is (as defined in the original schema)
            int selectIndex = getTopLevelFrom(queryText);
            int fromIndex = queryText.ToLower().IndexOf("where", selectIndex);
            // Throws when the query has no "where" after the top-level "from".
            String objectType = queryText.Substring(selectIndex, fromIndex - selectIndex).Split(' ')[1].Trim();
            foreach (Field field in binding.describeSObject(objectType).fields)
            {
                if (field.name == filterFieldName)
                {
                    return field.type;
                }
            }
            // Fields not found on the object count as string, so their values get quoted.
            return fieldType.@string;
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped; in the other order the backslash
        /// added for a quote would be doubled as well.
        /// </summary>
        private static String EscapeSoql(String value)
        {
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// queryParts needs one more entry than toInsert: for 2 values it holds 3 parts, and the
        /// last part is appended after the loop.
        /// </summary>
        public String substituteVariables(String[] queryParts, Object[] toInsert, String querytext,
            System.Collections.Generic.List<global::net.obteren.datasource.abstract_datasource.VarResults> parameters)
        {
            //just recombine everything; must be in a filter
            String r = "";
            for (int i = 0; i < toInsert.Count(); i++)
            {
                r += queryParts[i];

                //get the variable replacements
                String s = toInsert[i] == null ? "" : toInsert[i].ToString();

                //check for a where now; if no where, just do the replacement & continue
                //if there are no '' or it already is in a filter, than skip
                int wherep = r.ToLower().IndexOf("where");
                // The parameter is already inside quotes when the text around it is 'value'; it is
                // then only escaped, never quoted again.
                var isInString = r.Length > 0 && r[r.Length - 1] == '\'' && queryParts[i + 1].Length > 0 && queryParts[i + 1][0] == '\'';
                // With no "where" so far the value goes in unquoted and unescaped, as in select
                // lists or limits.
                if (wherep == -1 || isInString)
                {
                    r += isInString ? EscapeSoql(s) : s;
                    continue;
                }

                //if its true or false boolean skip, don't add id quotes
                if (s == "true" || s == "false")
                {
                    r += s;
                    continue;
                }

                //check if a dateTime or date, need to put in the correct string format
                DateTime dt;
                if (DateTime.TryParse(s, out dt))
                {
                    //if after replacement the filter field is date or dateTime need to put in date format for Saleforce
                    GetFields(querytext);
                    var filterFieldType = getFilterFieldType(queryParts[i], querytext);

                    // A date field gets yyyy-MM-dd of the given date, with no time zone
                    // conversion.
                    if (filterFieldType == fieldType.date)
                    {
                        dt = dt.Date;
                        s = string.Format("{0:yyyy-MM-dd}", dt);
                        r += s;
                        continue;
                    }

                    if (filterFieldType == fieldType.datetime)
                    {
                        dt = dt.ToUniversalTime();
                        // Sortable format plus Z, e.g. 2020-01-02T03:04:05Z, after conversion to
                        // UTC.
                        s = dt.ToString("s") + "Z";
                        r += s;
                        continue;
                    }
                }

                //might be a number; if so leave it & add
                int check;
                double dcheck;
                // ReSharper disable once RedundantAssignment
                if (Int32.TryParse(s, out check) || Double.TryParse(s, out dcheck))
                {
                    r += s;
                    continue;
                }
                //else add the quotes
                else
                    r += "'" + EscapeSoql(s) + "'";
            }
            return r + queryParts[queryParts.Count() - 1];
        }

        //Used in Attentions code when parameters are passed in
        public String substituteVariables(String[] queryParts, Object[] toInsert, String querytext, List parameters)
        {
            System.Collections.Generic.List<global::net.obteren.datasource.abstract_datasource.VarResults> paramList = new System.Collections.Generic.List<global::net.obteren.datasource.abstract_datasource.VarResults>();

            for (var i = 0; i < parameters.size(); i++)
            {
                paramList.Add((global::net.obteren.datasource.abstract_datasource.VarResults)parameters.get(i));
            }
            return substituteVariables(queryParts, toInsert, querytext, paramList);
        }

        /// <summary>
        ///     Runs the given query against the data source
        /// </summary>
        /// <param name="soqlQuery"></param>
        /// <param name="tagType"></param>
        /// <returns> The query results</returns>
        public IDataSourceResultSet getQueryResults(String soqlQuery, String tagType) //throws DataSourceException
        {
            List<sObject> results;
            QueryResult qr = null;
            try
            {
                bool done = false;
                qr = binding.query(soqlQuery);
                // A result with no rows returns at once with the parsed fields and aliases, so the
                // caller still sees the columns.
                results = new List<sObject>(qr.size);

                if (qr.size == 0)
                    return new SalesforceResultSet(binding, GetFields(soqlQuery),
                        GetTableAliases(soqlQuery), soqlQuery, 0);

                if (qr.records != null)
                {
                    results = qr.records.ToList();
                    while (!done)
                    {
                        if (qr.done)
                        {
                            done = true;
                        }
                        else
                        {
                            qr = binding.queryMore(qr.queryLocator);
                            var queryResults = qr.records;
                            // Later pages are added without a null check on records.
                            results.AddRange(queryResults);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new DataSourceException("Could not evaluate the query: " + soqlQuery, e,
                    1);
            }
            var fields = GetFields(soqlQuery);
            var tableAliases = GetTableAliases(soqlQuery);
            // qr.size from the last page is passed on; results.Count is what holds the rows
            // actually loaded.
            var resultSet = new SalesforceResultSet(binding, fields, tableAliases, soqlQuery, qr.size);
            for (var i = 0; i < results.Count; i++)
            {
                resultSet.AddRecord(results[i]);
            }
            return resultSet;
        }

        /// <summary>
        /// Builds a result set from the XML of a nested subquery, keeping only the "records"
        /// children.
        /// </summary>
        public static SalesforceResultSet buildResultSetForSubquery(SforceService connection, System.Xml.XmlElement subQueryResults, String query,
            System.Collections.Generic.Dictionary<String, DescribeSObjectResult> metadataHash)
        {
            var fieldList = SalesforceQueryHelper.GetFields(query);
            var tableAliases = SalesforceQueryHelper.GetTableAliases(query);
            var resultSet = new SalesforceResultSet(connection, fieldList, tableAliases, query, 1, metadataHash);
            foreach (System.Xml.XmlElement node in subQueryResults.ChildNodes)
            {
                if (node.Name.Equals("records"))
                    resultSet.AddRecord(node);
            }
            return resultSet;
        }

        /// <summary>
        /// Maps alias to object name from the FROM list, e.g. "Account a, Contact c" gives {a:
        /// Account, c: Contact}.
        /// </summary>
        private static System.Collections.Generic.Dictionary<String, String> GetTableAliases(String query)
        {
            var queryLower = query.ToLower();
            System.Collections.Generic.Dictionary<String, String> t = new System.Collections.Generic.Dictionary<String, String>();
            // "+ 5" points just past " from"; the space after it is removed by Trim.
            int fromTableIndex = queryLower.IndexOf(" from ") + 5;

            int whereIndex = queryLower.IndexOf(" where ");
            whereIndex = (whereIndex == -1) ? queryLower.IndexOf(" where(") : whereIndex;
            int groupByIndex = queryLower.IndexOf(" group by ");
            int havingIndex = queryLower.IndexOf(" having ");
            int orderByIndex = queryLower.IndexOf(" order by ");
            int limitIndex = queryLower.IndexOf(" limit ");
            int offsetIndex = queryLower.IndexOf(" offset ");
            int viewstatIndex = queryLower.IndexOf(" update viewstat");
            int checkFirst = -1;

            // The first clause found in this order closes the table list, not the earliest one in
            // the text.
            if (whereIndex != -1) checkFirst = whereIndex;
            else if (groupByIndex != -1) checkFirst = groupByIndex;
            else if (havingIndex != -1) checkFirst = havingIndex;
            else if (orderByIndex != -1) checkFirst = orderByIndex;
            else if (limitIndex != -1) checkFirst = limitIndex;
            else if (offsetIndex != -1) checkFirst = offsetIndex;
            else if (viewstatIndex != -1) checkFirst = viewstatIndex;

            String tables;
            if (checkFirst == -1)
                tables = query.Substring(fromTableIndex).Trim();
            else
                tables = query.Substring(fromTableIndex, checkFirst - fromTableIndex).Trim();
            String[] tableSet = tables.Split(',');

            foreach (String tableAlias in tableSet)
            {
                String currAlias = tableAlias.Trim();
                if (currAlias.Contains(" "))
                {
                    var aliasTable = currAlias.Split(' ');
                    // Only "Object alias" entries count; "Object AS alias" splits into three words
                    // and is skipped.
                    if (aliasTable.Length == 2)
                        t[aliasTable[1]] = aliasTable[0];
                }
            }
            return t;
        }

        /// <summary>
        /// Returns the top-level field names, with each "(SELECT ...)" turned into a subquery entry
        /// and removed from the text before the plain fields are read.
        /// </summary>
        private static String[] GetFields(String query) //throws DataSourceException
        {
            //According to the SOQL spec - SELECT has to come before FROM unless there is a subquery
            //in which case there will be SELECTs before the parent SELECT for that subquery
            //So basically give me all the strings that are not part of a subquery
            //then inside the subquery maintain state up until its FROM at which point whatever is left is the fields for that subquery
            int fromIndex = getTopLevelFrom(query);
            // The search for "select" starts at index 5 to skip the leading SELECT and find the
            // nested ones; the index comes from trimmed text, so leading spaces move it.
            int selectIndex = query.ToLower().Trim().indexOf("select", 5);
            System.Collections.Generic.List<String> fieldList = new System.Collections.Generic.List<String>();

            while (selectIndex != -1 && selectIndex < fromIndex)
            {
                // Steps back to the "(" that opens this subquery; the first ")" after it closes
                // the subquery, which is why a subquery cannot contain ")".
                selectIndex = query.ToLower().lastIndexOf('(', selectIndex);
                int endSelectIndex = query.ToLower().indexOf(')', selectIndex);

                //should be no ) in a subquery
                String possibleSubQuery = null;
                if (selectIndex == -1 || endSelectIndex == -1)
                    break; //no more subqueries - if selectIndex != -1 and -1 endSelectIndex we have a chaos anyway

                //if within bounds of subquery then place it on to the stack
                possibleSubQuery = query.substring(selectIndex + 1, endSelectIndex);
                if (possibleSubQuery != null)
                {
                    //can have multiple select subqueries here so need to take into account distinct
                    int subQueryIndex = possibleSubQuery.ToLower().indexOf("from");
                    // What follows FROM in the subquery, the relationship name, names this
                    // subquery entry.
                    String possibleName = possibleSubQuery.substring(subQueryIndex + 4).Trim();
                    possibleName = possibleName + SUBQUERY_DELIMINATOR + possibleSubQuery;
                    fieldList.Add(possibleName);
                    // Removing the subquery moves the positions in the query, so the loop runs
                    // again on the shortened text.
                    query = query.substring(0, selectIndex) + query.substring(endSelectIndex + 1);
                    fromIndex = getTopLevelFrom(query);
                    selectIndex = query.ToLower().Trim().indexOf("select", 5);
                }
            }
            //wasnt a subquery - take out the ( to fix topFrom
            fromIndex = getTopLevelFrom(query);
            int index = query.ToLower().indexOf("select");
            String fields = query.substring(index + 6, fromIndex);
            fields = fields.Trim();
            String[] split = fields.Split(',');
            foreach (String name in split)
            {
                String fieldName = name;

                //fix fields eg. Customer__r.Name Customer__c.Address__c
                int commaIndex = fieldName.IndexOf(',');
                if (commaIndex != -1)
                {
                    fieldName = fieldName.Substring(0, commaIndex);
                }

                fieldName = fieldName.Trim();
                if (fieldName.Contains(" "))
                {
                    // "Name n" keeps only the second word, the alias; three or more words also
                    // keep only the second.
                    fieldName = fieldName.Split(' ')[1];
                }
                if (!fieldName.Equals(""))
                {
                    fieldList.Add(fieldName);
                }
            }
            //convert to String[]
            String[] fieldNames = new String[fieldList.Count];
            for (int i = 0; i < fieldList.Count; i++)
            {
                fieldNames[i] = fieldList[i];
            }
            return fieldNames;
        }

        /// <summary>
        /// Finds the first "from" outside all brackets that stands as a whole word, so a field such
        /// as "fromDate" at top level does not count.
        /// </summary>
        private static int getTopLevelFrom(String query) //throws DataSourceException
        {
            var queryLowerCharArray = query.ToLower().ToCharArray();
            int depth = 0;
            for (int i = 0; i < queryLowerCharArray.Length; i++)
            {
                if (queryLowerCharArray[i] == '(') depth++;
                else if (queryLowerCharArray[i] == ')') depth--;
                else if (depth == 0 && queryLowerCharArray[i] == 'f'
                         && queryLowerCharArray.Length > i + 4 && queryLowerCharArray[i + 1] == 'r'
                         && queryLowerCharArray[i + 2] == 'o' && queryLowerCharArray[i + 3] == 'm'
                         && (i == 0 || !(char.IsLetterOrDigit(queryLowerCharArray[i - 1]) || queryLowerCharArray[i - 1] == '_'))
                         && !(char.IsLetterOrDigit(queryLowerCharArray[i + 4]) || queryLowerCharArray[i + 4] == '_'))
                {
                    return i;
                }
            }
            TRAP.trap();
            // -1 tells the caller no top-level FROM was found; the substring calls in GetFields
            // then throw.
            return -1;
        }
    }
}
