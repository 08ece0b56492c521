using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.XPath;
using System.Xml.Xsl;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.tags;
using OblaLor.net.obteren.datasource.abstract_datasource;

namespace OblaLor.net.obteren.datasource.xml
{
    /// <summary>
    /// The rows of an XPath 1.0 select, evaluated when it is made: a row per node of a node-set,
    /// or one row holding the number, string or boolean the select gives.
    /// </summary>
    public class XPathResultSet : IDataSourceDotNetResultSet
    {
        private readonly XPathCustomContext context;

        private readonly string query;

        /// <summary>The nodes (XPathNavigator) or the one value.</summary>
        private readonly List<object> items = new List<object>();

        /// <exception cref="InvalidXPathException">the select is not XPath 1.0.</exception>
        internal XPathResultSet(XPathNavigator root, XPathCustomContext context, string query, XsltArgumentList args)
        {
            this.context = context;
            this.query = query;
            object result = Evaluate(root, context, query, args);
            if (result is List<XPathNavigator>)
                items.AddRange((List<XPathNavigator>) result);
            else
                items.Add(ToJava(result));
        }

        /// <exception cref="InvalidXPathException">the text is not XPath 1.0 or names an unknown prefix.</exception>
        internal static XPathExpression Compile(string xpath, XPathCustomContext context)
        {
            try
            {
                XPathExpression expression = XPathExpression.Compile(xpath);
                expression.SetContext(context);
                return expression;
            }
            catch (Exception ex) when (ex is XPathException || ex is ArgumentException)
            {
                throw new InvalidXPathException(xpath, ex);
            }
        }

        /// <summary>
        /// The select evaluated from a node, its variables from args (none when null): the nodes
        /// (List of XPathNavigator), a double, a string or a bool.
        /// </summary>
        /// <exception cref="InvalidXPathException">the select is not XPath 1.0, or uses an unknown prefix, function or variable, or a function wrongly.</exception>
        internal static object Evaluate(XPathNavigator from, XPathCustomContext context, string xpath, XsltArgumentList args)
        {
            XPathExpression expression = Compile(xpath, context);
            context.ArgList = args ?? new XsltArgumentList();
            try
            {
                object result = from.Evaluate(expression);
                if (!(result is XPathNodeIterator))
                    return result;
                // The nodes are read here: a name's prefix is resolved as they are.
                var nodes = new List<XPathNavigator>();
                XPathNodeIterator iter = (XPathNodeIterator) result;
                while (iter.MoveNext())
                    nodes.Add(iter.Current.Clone());
                return nodes;
            }
            catch (Exception ex) when (ex is XPathException || ex is ArgumentException)
            {
                throw new InvalidXPathException(xpath, ex);
            }
        }

        /// <summary>A number or boolean of XPath as the engine's value (java.lang.Double, java.lang.Boolean).</summary>
        internal static object ToJava(object value)
        {
            if (value is double)
                return java.lang.Double.valueOf((double) value);
            if (value is bool)
                return java.lang.Boolean.valueOf((bool) value);
            return value;
        }

        /// <summary>
        /// A value as an XPath variable: a number as a double, a boolean as a bool, a node as
        /// itself, null as "" and anything else as its text.
        /// </summary>
        internal static object ToXPathValue(object value)
        {
            if (value == null)
                return "";
            if (value is string || value is bool || value is double || value is XPathNavigator)
                return value;
            if (value is java.lang.Boolean)
                return ((java.lang.Boolean) value).booleanValue();
            if (value is java.lang.Number)
                return ((java.lang.Number) value).doubleValue();
            if (value is int || value is long || value is short || value is float || value is decimal || value is byte)
                return Convert.ToDouble(value);
            return value.ToString();
        }

        public virtual string getResultSetQuery()
        {
            return query;
        }

        public virtual IDataSourceResultRow getFirst()
        {
            return items.Count == 0 ? null : new XPathResultRow(items[0], context, query);
        }

        public virtual java.util.Iterator getRowIterator()
        {
            java.util.ArrayList rows = new java.util.ArrayList();
            foreach (object item in items)
                rows.add(new XPathResultRow(item, context, query));
            return rows.iterator();
        }

        public virtual bool isEmpty()
        {
            return items.Count == 0;
        }

        public virtual void close()
        {
        }

        /// <summary>
        /// The rows from begin up to end (not included), every step-th, with a column per field
        /// of the first row.
        /// </summary>
        public object GetDataTable(BaseTag tag, IList<DataSourceNode> stack, int begin = 0, int step = 1, int end = 1)
        {
            DataTable table = new DataTable();
            string[] names = GetColumnNames();
            foreach (string name in names)
                table.Columns.Add(new DataColumn(name, typeof(object)));
            for (int i = begin; i < items.Count && i < end; i += Math.Max(1, step))
            {
                XPathResultRow row = new XPathResultRow(items[i], context, query);
                DataRow dataRow = table.NewRow();
                for (int col = 0; col < names.Length; col++)
                    dataRow[col] = row.getFieldEx(names[col], 1, "").getValue() ?? DBNull.Value;
                table.Rows.Add(dataRow);
            }
            return table;
        }

        public int GetNumColumns()
        {
            return GetColumnNames().Length;
        }

        public string[] GetColumnNames()
        {
            return getFirst()?.getFieldNames() ?? new string[0];
        }

        /// <summary>The type of the field's value in the first row (object when there is none).</summary>
        public Type GetColumnType(string fieldName)
        {
            return getFirst()?.getFieldEx(fieldName, 1, "").getValue()?.GetType() ?? typeof(object);
        }
    }
}
