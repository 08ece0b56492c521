/*
 * Result set over Saxon XPath rows with .NET-style access: a sliced array of first-column items
 * for tables, and column count, names and types read from the first row.
 */
using java.util;
using Ixberia.net.obteren.utils;
using net.obteren.datasource.abstract_datasource;
using net.obteren.datasource.xml;
using net.obteren.tags;
using System;
using System.Collections.Generic;
using net.sf.saxon.s9api;
using OblaLor.net.obteren.datasource.abstract_datasource;
using DataSourceNode = net.obteren.datasource.DataSourceNode;

namespace OblaLor.net.obteren.datasource.xml.saxon
{
    public class SaxonResultSetDotNet : SaxonResultSet, IDataSourceDotNetResultSet
    {
        public SaxonResultSetDotNet(XdmNode document, string query, XPathCompiler xpath, List listParams) : base(
            document, query, xpath, listParams)
        {
        }

        /// <summary>
        /// The defaults select only row 0; the result is an XdmItem array returned as object.
        /// </summary>
        public Object GetDataTable(BaseTag tag, IList<DataSourceNode> stack, int begin = 0, int step = 1, int end = 1)
        {
            return GetSelectTable(tag, stack, begin, step, end);
        }

        /// <summary>
        /// Skips rows before begin, then keeps every step-th row up to but excluding end, taking
        /// only column 0. For example, begin 2, step 3 and end 10 keep rows 2, 5 and 8. An end at
        /// or below begin yields an empty array, and a step of 0 throws DivideByZeroException on
        /// the first row in range.
        /// </summary>
        XdmItem[] GetSelectTable(BaseTag tag, IList<DataSourceNode> stack, int begin, int step, int end)
        {
            var rows = new List<XdmItem>();
            var rowNum = 0;
            var iter = getRowIterator();
            while (iter.hasNext() && rowNum < begin)
            {
                iter.next();
                rowNum++;
            }
            while (iter.hasNext() && rowNum < end)
            {
                var row = (SaxonResultRow) iter.next();
                if ((rowNum - begin) % step == 0)
                    rows.Add(row.getNode(0));
                rowNum++;
            }
            return rows.ToArray();
        }

        public int GetNumColumns()
        {
            // Column metadata comes only from the first row; with no rows or no field names the
            // count is 0.
            return getFirst()?.getFieldNames()?.Length ?? 0;
        }

        public string[] GetColumnNames()
        {
            return getFirst()?.getFieldNames() ?? new string[0];
        }

        public System.Type GetColumnType(string fieldName)
        {
            // Uses the runtime type of the first row's value for fieldName, falling back to Object
            // when that value is null or there is no first row.
            return getFirst()?.getFieldEx(fieldName, 1, "").getValue()?.GetType() ??
                   typeof(Object);
        }
    }
}
