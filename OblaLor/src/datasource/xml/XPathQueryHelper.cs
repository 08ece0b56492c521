using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Xml.Xsl;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.util;
using OblaLor.net.obteren.datasource.abstract_datasource;

namespace OblaLor.net.obteren.datasource.xml
{
    /// <summary>
    /// Runs the selects of an XPathDataSource: the values of a select's ${var}s are bound to the
    /// XPath variables $p1, $p2... (a node is put in the select as its path), and the select is
    /// evaluated from the data source's root.
    /// </summary>
    public class XPathQueryHelper : IDataSourceDotNetQueryHelper
    {
        private readonly XPathNavigator xmlRoot;

        private readonly XPathCustomContext context;

        /// <summary>The values of $p1, $p2... set by the last substituteVariables.</summary>
        private readonly List<object> @params = new List<object>();

        /// <summary>The var name each of @params came from.</summary>
        private readonly List<string> paramNames = new List<string>();

        public XPathQueryHelper(XPathNavigator root, XPathCustomContext context)
        {
            xmlRoot = root;
            this.context = context;
        }

        /// <summary>The rows of the select; null for no select.</summary>
        /// <exception cref="DataSourceException">the select is not XPath 1.0 or fails.</exception>
        public virtual IDataSourceResultSet getQueryResults(string query, string tagType)
        {
            if (query == null)
                return null;
            try
            {
                XsltArgumentList args = new XsltArgumentList();
                for (int i = 0; i < @params.Count; i++)
                    args.AddParam("p" + (i + 1), "", XPathResultSet.ToXPathValue(@params[i]));
                return new XPathResultSet(xmlRoot, context, query, args);
            }
            catch (DataSourceException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataSourceException("Evaluating query returned error " + ex.Message, query, ex, 1);
            }
        }

        /// <summary>
        /// The select with its parts joined by the values of its ${var}s: a node as its path, a
        /// result set as its query, a literal value as its text, any other value as a variable
        /// $pN. Null when a value is an empty result set.
        /// </summary>
        public virtual string substituteVariables(string[] queryParts, object[] toInsert, string querytext, java.util.List parameters)
        {
            StringBuilder text = new StringBuilder();
            @params.Clear();
            paramNames.Clear();
            for (int i = 0; i < queryParts.Length; i++)
            {
                text.Append(queryParts[i]);
                if (parameters == null || i >= parameters.size())
                    continue;
                VarResults vr = (VarResults) parameters.get(i);
                if (vr.getResultValue() is DataSourceResultSetEmpty)
                    return null;
                object value = vr.getResult();
                if (value is XPathResultRow)
                {
                    XPathResultRow row = (XPathResultRow) value;
                    if (row.Item is XPathNavigator)
                    {
                        text.Append(row.getUniquePath());
                        continue;
                    }
                    value = row.Item;
                }
                else if (value is XPathResultSet)
                {
                    text.Append(((XPathResultSet) value).getResultSetQuery());
                    continue;
                }
                if (vr.isLiteralSubstitution())
                {
                    text.Append(value);
                    continue;
                }
                // A list gives one variable per item, comma separated (for a function's arguments).
                object[] values = value is java.util.List ? ((java.util.List) value).toArray() : new[] { value };
                for (int j = 0; j < values.Length; j++)
                {
                    @params.Add(values[j]);
                    paramNames.Add(vr.getVarName());
                    text.Append(j == 0 ? "$p" : ",$p").Append(@params.Count);
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// The select as text with the values put in place of $p1, $p2... (a boolean as true() or
        /// false()).
        /// </summary>
        /// <exception cref="DataSourceException">a value is null.</exception>
        public virtual object resultSetToString(string query)
        {
            // From the last, so $p1 is not replaced inside $p10.
            for (int i = @params.Count - 1; i >= 0; i--)
            {
                object value = @params[i];
                string name = "$p" + (i + 1);
                if (value == null)
                    throw new DataSourceException("Query parameter " + paramNames[i] + " is null", query.Replace(name, "${" + paramNames[i] + "}"), 8);
                if (value is java.lang.Boolean || value is bool)
                    value = value.ToString().ToLower() + "()";
                query = query.Replace(name, value.ToString());
            }
            return query;
        }

        /// <summary>
        /// A select "./a" runs from the row's node; a leading "!" is dropped.
        /// </summary>
        public virtual string fixQuery(string query, IDataSourceResultRow resultRow)
        {
            if (resultRow != null && query.StartsWith(".", StringComparison.Ordinal) && query.IndexOf('/') == 1)
            {
                string path = resultRow.getUniquePath();
                query = (path.EndsWith("/", StringComparison.Ordinal) ? path.Substring(0, path.Length - 1) : path) + query.Substring(1);
            }
            if (query.StartsWith("!", StringComparison.Ordinal))
                query = query.Substring(1);
            return query;
        }

        public virtual string valueToString(object obj)
        {
            if (obj == null)
                return null;
            if (obj is string)
                return (string) obj;
            if (obj is IDataSourceResultSet)
                obj = ((IDataSourceResultSet) obj).getFirst();
            if (obj is XPathResultRow)
                return ((XPathResultRow) obj).getValue(1, "")?.ToString();
            return obj?.ToString();
        }

        public virtual java.util.Iterator selectNodes(IDataSourceResultSet resultSet)
        {
            if (resultSet != null)
                return resultSet.getRowIterator();
            return java.util.Collections.emptyList().iterator();
        }

        /// <summary>A set is valid when its first value (or the value) is not empty.</summary>
        public virtual bool isValidSet(object value)
        {
            if (value is XPathResultSet)
                value = valueToString(value);
            return value != null && !"".Equals(value);
        }

        public virtual string getValueFromKey(object o)
        {
            if (o is XPathResultSet)
                return ((XPathResultSet) o).getResultSetQuery();
            return o.ToString();
        }

        /// <summary>"." or a select that has a "/" or starts with "." and compiles.</summary>
        public virtual bool isValidQuery(string query)
        {
            if (query == ".")
                return true;
            if (!query.StartsWith(".", StringComparison.Ordinal) && !query.Contains("/"))
                return false;
            try
            {
                XPathResultSet.Compile(query, context);
                return true;
            }
            catch (InvalidXPathException)
            {
                return false;
            }
        }

        public bool IsSelect(string query)
        {
            return StringUtils.isXPathSelect(query, false);
        }
    }
}
