/*
 * Works out what tag-driven queries return, and which fields they expose, for an
 * AbstractDataSourceNode. GetForEach, GetQuery and GetSet clean a tag's query text. They then
 * either evaluate it as a macro expression (query mode 2) or parse it on the node and read the
 * result, closing the parsed query in a finally block. GetMetaData describes the fields a tag
 * makes available. It hands column discovery to GetMetaDataHelper through the node's
 * IAbstractDataSourceMetaData interface, then adds status-variable or chart row elements when the
 * tag's attributes ask for them. The GetDbType overloads map the column types found this way to
 * DbType values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util.macro;
using net.obteren.utils.ado;
using ObterenInterfaces.net.obteren.datasource;
using TRAP=net.obteren.env.TRAP;
using DataTable=System.Data.DataTable;
using DataRow=System.Data.DataRow;
using HashMap=java.util.HashMap;
using Locale=java.util.Locale;

namespace OblaLor.net.obteren.datasource.abstract_datasource
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Stateless helpers; every method takes the data source node and the stack of enclosing
    /// DataSourceNodes, and the stack is passed on as an array to parsing and evaluation.
    /// </summary>
    public static class AbstractDataSourceMetaDataHelper
    {
        /// <summary>
        /// Hands the select text back unchanged, whatever node or stack is given.
        /// </summary>
        public static string AdjustSelect(AbstractDataSourceNode dataSourceNode, string select, IList<DataSourceNode> stack)
        {
            return select;
        }

        /// <summary>
        /// Returns the rows a forEach tag iterates over. A result set is loaded into a DataTable
        /// limited by begin, step and end; any other result is returned as it is.
        /// </summary>
        public static object GetForEach(AbstractDataSourceNode dataSourceNode, ForEachTag tag, IList<DataSourceNode> stack)
        {
            string type = tag.getAttribute("type");
            var queryMode = dataSourceNode.getQueryMode(tag.getNode(), tag);
            var select = BaseTag.cleanQuery(tag.getNode(), queryMode);
            // Missing bounds default to the full range: begin 0, step 1, end Int32.MaxValue. An
            // attribute that is not an integer makes Int32.Parse throw before any query runs.
            int begin = tag.containsAttribute("begin") ? Int32.Parse(tag.getAttribute("begin")) : 0;
            int step = tag.containsAttribute("step") ? Int32.Parse(tag.getAttribute("step")) : 1;
            int end = tag.containsAttribute("end") ? Int32.Parse(tag.getAttribute("end")) : Int32.MaxValue;

            object result;
            // Stays null when the macro path is taken, so the finally block uses a
            // null-conditional close.
            ParsedQuery pq = null;
            try
            {
                // Mode 2 treats the cleaned text as an expression: prefixing "=" makes the
                // evaluator compute it rather than treat it as literal text.
                if (queryMode == 2)
                    result = MacroEvaluator.evaluate(null, "=" + select, null, dataSourceNode, stack.ToArray(), java.util.Locale.getDefault(), dataSourceNode.getDataSourceProvider().getProperties());
                else
                {
                    // The 1 passed here differs from the 0 that GetQuery passes for the same
                    // argument.
                    pq = dataSourceNode.parse(select, stack.ToArray(), queryMode, 1, type, false);
                    result = pq.getResult(true);
                }
                if (!(result is IDataSourceDotNetResultSet))
                {
                    // Must not be a real datasets, return simple data.
                    // This will occur when trying to handle complicated
                    // objects that we want to treat like real datasets
                    // but the driver doesn't support them so just
                    // return it as an object
                    return result;
                }
                // Example: begin=2, step=3 and end=10 keep rows 2, 5 and 8 of the reloaded result.
                return ((IDataSourceDotNetResultSet) result).GetDataTable(tag, stack, begin, step, end);
            }
            finally
            {
                pq?.close();
            }
        }

        /// <summary>
        /// Returns the single record a query tag selects: the first DataRow when the table has
        /// rows, the empty DataTable when it has none, or the raw result when it is not a result
        /// set.
        /// </summary>
        public static object GetQuery(AbstractDataSourceNode dataSourceNode, BaseTag tag, IList<DataSourceNode> stack)
        {
            string type = tag.getAttribute("type");
            var queryMode = dataSourceNode.getQueryMode(tag.getNode(), tag);
            var select = BaseTag.cleanQuery(tag.getNode(), queryMode);
            Ixberia.net.obteren.utils.Trap.trap(queryMode != 0);
            int begin = tag.containsAttribute("begin") ? Int32.Parse(tag.getAttribute("begin")) : 0;
            int step = tag.containsAttribute("step") ? Int32.Parse(tag.getAttribute("step")) : 1;
            int end = tag.containsAttribute("end") ? Int32.Parse(tag.getAttribute("end")) : Int32.MaxValue;

            // Unlike GetForEach there is no macro branch; every query mode goes through parse.
            var pq = dataSourceNode.parse(select, stack.ToArray(), queryMode, 0, type, false);
            try
            {
                object result = pq.getResult(false);
                IDataSourceDotNetResultSet resultSet = result as IDataSourceDotNetResultSet;
                if (resultSet == null)
                    return result;
                result = resultSet.GetDataTable(tag, stack, begin, step, end);

                // if DataTable with one or more rows, return the first row only.
                if (result is System.Data.DataTable && ((System.Data.DataTable) result).Rows.Count > 0)
                    return ((System.Data.DataTable) result).Rows[0];
                return result;
            }
            finally
            {
                pq.close();
            }
        }

        /// <summary>
        /// Produces the string value of a set tag. It evaluates a mode 2 expression, or reads the
        /// parsed result and drills down to a single value of the requested type before calling
        /// ToString.
        /// </summary>
        public static string GetSet(AbstractDataSourceNode dataSourceNode, SetTag tag, IList<DataSourceNode> stack, Locale locale)
        {
            // Never assigned, so the macro evaluation below always receives a null state.
            IMacroState state = null;
            string type = tag.getAttribute("type");
            var queryMode = dataSourceNode.getQueryMode(tag.getNode(), tag);
            var select = BaseTag.cleanQuery(tag.getNode(), queryMode);
            if (queryMode == 2)
                return MacroEvaluator.evaluate(state, "=" + select, null, dataSourceNode, stack.ToArray(), locale, dataSourceNode.getDataSourceProvider().getProperties()).ToString();
            var pq = dataSourceNode.parse(select, stack.ToArray(), queryMode, 1, type, false);
            try
            {
                object obj = pq.getResult(false);
                // A null value left after the drill-down makes the following ToString throw.
                obj = dataSourceNode.drillDownToVal(obj, type);
                return obj.ToString();
            }
            finally
            {
                pq.close();
            }
        }

        /// <summary>
        /// Describes the variables a tag exposes to templates. A non-zero query mode yields one
        /// Reference element. Otherwise the column tree comes from the query, and a chart's series
        /// can be joined by a rows element or a forEach status element.
        /// </summary>
        public static IList<MetaDataElement> GetMetaData(AbstractDataSourceNode dataSourceNode, BaseTag tag, int index, IList<DataSourceNode> stack)
        {
            string type = tag.getAttribute("type");
            try
            {
                string select;
                int queryMode;
                // For a non-chart tag the query is the tag's node text. A chart instead reads an
                // indexed attribute for its series query, falling back to an empty select, which
                // GetMetaDataHelper answers with null.
                if (!(tag is ChartTag))
                {
                    select = tag.getNode();
                    queryMode = dataSourceNode.getQueryMode(select, tag);
                }
                else
                {
                    string attributeName = BaseTag.indexProperty("graph{0}-select", index);
                    if (attributeName != null && tag.containsAttribute(attributeName))
                        select = tag.getAttribute(attributeName);
                    else
                        select = "";
                    queryMode = 0;
                }
                select = BaseTag.cleanQuery(select, queryMode);
                // A query that reads from an object rather than running a select has no columns to
                // list, so the variable is described only as a reference to the whole value.
                if (queryMode != 0)
                {
                    // No rows if you select from an object. Should be a "reference".
                    string varname = tag.getAttribute("var");
                    MetaDataElement dse = new MetaDataElement(varname, null, "${" + varname + "}", "The value of this row in the select.", DbType.Object, MetaDataElement.NODE_TYPE.Reference);
                    if (tag is ForEachTag && tag.containsAttribute("varStatus"))
                        return GetStatusElements(tag, select, dse);
                    return new List<MetaDataElement> { dse };
                }

                // A chart's series columns are addressed as "series", matching the var given to
                // the pseudo forEach below.
                string className = (tag is ChartTag) ? "series" : tag.getAttribute("var");
                var elements = ((IAbstractDataSourceMetaData) dataSourceNode).GetMetaDataHelper(select, className, stack, type, tag.getXmlType());
                // Both null and an empty list come back as null, so callers see no metadata either
                // way.
                if (elements == null || elements.Count == 0)
                    return null;

                string query2Select = null;
                if (tag is ChartTag)
                    query2Select = BaseTag.indexProperty("graph{0}-rows-select", index);
                if (query2Select != null && tag.containsAttribute(query2Select))
                {
                    // Have a select for the actual values. Union the columns from this select and this one.
                    // This is a really ugly create a ForEach tag
                    try
                    {
                        // Slot 0 holds the series tree and slot 1 the row tree, filled in only
                        // once row metadata is found.
                        var retVal = new MetaDataElement[2];
                        retVal[0] = elements[0];
                        HashMap props = new HashMap();
                        props.put("select", select);
                        props.put("var", "series");
                        if (tag.getDatasource().Length > 0)
                            props.put("datasource", tag.getDatasource());
                        // Builds a forEach over the series select so the rows query can be parsed
                        // with a series row on the stack. The depth is one more than the current
                        // stack size.
                        ForEachTag forEach = new ForEachTag(props, false, stack.Count + 1, false);
                        DataSourceIterator dar = null;
                        List<MetaDataElement> rowElements;
                        try
                        {
                            dar = dataSourceNode.iterator(forEach, stack.ToArray());
                            if (dar.hasNext())
                                stack.Add((DataSourceNode) dar.next());
                            rowElements = ((IAbstractDataSourceMetaData) dataSourceNode).GetMetaDataHelper(tag.getAttribute(query2Select), "data", stack, type, tag.getXmlType())?.ToList();
                        }
                        finally
                        {
                            dar?.close();
                        }

                        // When the rows query gives no columns, only the series metadata is
                        // returned instead of a two-slot array.
                        if (rowElements == null || rowElements.Count == 0)
                        {
                            TRAP.trap();
                            return elements;
                        }
                        retVal[1] = rowElements[0];
                        return retVal;
                    }
                    catch (Exception e)
                    {
                        // Any failure here, including a DataSourceException, is wrapped in a new
                        // DataSourceException carrying the series select. The outer catch then
                        // decorates it.
                        TRAP.trap();
                        throw new DataSourceException("Problem with pseudo ForEach tag", select, e, 0);
                    }
                }
                if (tag is ForEachTag && tag.containsAttribute("varStatus"))
                    return GetStatusElements(tag, select, elements[0]);
                return elements;
            }
            catch (DataSourceException dse)
            {
                ((IAbstractDataSourceMetaData) dataSourceNode).SetDseProps(dse, tag, stack.ToArray());
                // SetDseProps adds the tag and stack details to the exception first, and the
                // original exception is rethrown unchanged.
                throw;
            }
        }

        /// <summary>
        /// Appends a status element to the row element for a forEach tag that has varStatus. Any
        /// other tag gets back a one-element list with the existing node.
        /// </summary>
        private static IList<MetaDataElement> GetStatusElements(BaseTag tag, string select, MetaDataElement existingNode)
        {
            if (!(tag is ForEachTag))
                return new List<MetaDataElement> { existingNode };

            var ftag = (ForEachTag) tag;
            MetaDataElement[] retVal = new[] { existingNode, null };

            // Example: varStatus="st" gives a ForEachStatus element "${st}" with Int32 children
            // "${st.index}" and "${st.count}" and Boolean children "${st.first}" and "${st.last}".
            retVal[1] = new MetaDataElement(ftag.getAttribute("varStatus"), null, "${" + ftag.getAttribute("varStatus") + "}", tag.getNode(), DbType.Object, MetaDataElement.NODE_TYPE.ForEachStatus, new[] {
                new MetaDataElement("index", null, "${" + ftag.getAttribute("varStatus") + ".index}", select, DbType.Int32, MetaDataElement.NODE_TYPE.Variable), 
                new MetaDataElement("count", null, "${" + ftag.getAttribute("varStatus") + ".count}", select, DbType.Int32, MetaDataElement.NODE_TYPE.Variable), 
                new MetaDataElement("first", null, "${" + ftag.getAttribute("varStatus") + ".first}", select, DbType.Boolean, MetaDataElement.NODE_TYPE.Variable), 
                new MetaDataElement("last", null, "${" + ftag.getAttribute("varStatus") + ".last}", select, DbType.Boolean, MetaDataElement.NODE_TYPE.Variable)});

            return retVal;
        }

        /// <summary>
        /// Runs the select in query mode 0 and lists its columns as one ForEach element whose
        /// children are the column values. It returns null for an empty select or empty parsed
        /// query text.
        /// </summary>
        public static IList<MetaDataElement> GetMetaDataHelper(AbstractDataSourceNode dataSourceNode, string select, string varName, IEnumerable<DataSourceNode> stack, string tagType, int tagXmlType)
        {
	        string origSelect = select;
            if (string.IsNullOrEmpty(select))
                return null;

            var pq = dataSourceNode.parse(select, stack.ToArray(), 0, 0, tagType, false);
            IDataSourceDotNetResultSet reader = null;
            try
            {
                if (pq.querytext.Length == 0)
                {
                    TRAP.trap();
                    return null;
                }

                // A null var name becomes empty, so templates take the form "${.col}" instead of
                // throwing on concatenation.
                if (varName == null)
                    varName = "";
                bool simpleColumn = false;
                // An XML type of 6 asks the parsed query for its result in the simple-column form.
                if (tagXmlType == 6)
                    simpleColumn = true;
                // The cast assumes a dotnet result set; any other result type makes it throw
                // InvalidCastException.
                reader = (IDataSourceDotNetResultSet) pq.getResult(simpleColumn);
                List<MetaDataElement> cols = new List<MetaDataElement>();

                var cmds = new MetaDataElement[1];

                String columnName;
                String columnReference;
                string queryString;
                Type valueType = typeof(object);
                MetaDataElement.NODE_TYPE nodeType;
                int column = 0;

                foreach (var col in reader.GetColumnNames())
                {
                    columnName = col;
                    columnReference = col;
                    queryString = "";
                    try
                    {
                        // Columns whose type cannot be read are left out entirely, so the child
                        // list can be shorter than GetColumnNames.
                        valueType = reader.GetColumnType(col);
                    }
                    catch (DataSourceException)
                    {
                        // skip ones we cannot read - happens for postgresql views (and maybe other systems too)
                        continue;
                    }
                    nodeType = MetaDataElement.NODE_TYPE.Value;

                    // Example: var "row" and column "price" give the template "${row.price}".
                    string template = "${" + varName + "." + columnName + "}";
                    cols.Add(new MetaDataElement(columnName, columnReference, template, queryString, GetDbType(valueType), nodeType));
                    column++;
                }
                columnName = varName;
                columnReference = null;
                // The element keeps the select as passed in, and its template refers to the whole
                // variable, e.g. "${row}".
                cmds[0] = new MetaDataElement(columnName, columnReference, "${"+varName+"}", origSelect, DbType.Object, MetaDataElement.NODE_TYPE.ForEach, cols);
                

                return cmds;
            }
            finally
            {
                // The reader is closed before the parsed query that produced it; the reader is
                // null if getResult or the cast threw.
                reader?.close();
                pq.close();
            }
        }

        /// <summary>
        /// Matches a type name case-insensitively after removing a leading "system." prefix. Names
        /// not in the table are resolved with Type.GetType using the original spelling.
        /// </summary>
        private static DbType GetDbType(string typeName)
        {
            var lower = typeName.ToLower();

            if (lower.StartsWith("system."))
                lower = lower.Substring(7);

            switch (lower)
            {
                case "boolean":
                    Ixberia.net.obteren.utils.Trap.trap();
                    return DbType.Boolean;
                case "datetime":
                    return DbType.DateTime;
                case "decimal":
                    return DbType.Decimal;
                case "byte":
                    Ixberia.net.obteren.utils.Trap.trap();
                    return DbType.Byte;
                case "int16":
                case "short":
                    return DbType.Int16;
                case "integer":
                case "int32":
                    return DbType.Int32;
                case "long":
                case "int64":
                    Ixberia.net.obteren.utils.Trap.trap();
                    return DbType.Int64;
                case "float":
                    Ixberia.net.obteren.utils.Trap.trap();
                    return DbType.Single;
                case "double":
                    return DbType.Double;
                case "string":
                    return DbType.String;
                case "byte[]":
                    return DbType.Binary;
                default:
                    Ixberia.net.obteren.utils.Trap.trap();
                    return WrColumn.SystemTypeToDbType(Type.GetType(typeName));
            }
        }

        /// <summary>
        /// Matches on the lower-cased short Type.Name, ignoring the namespace. Unlisted types, such
        /// as Nullable`1, go to WrColumn.SystemTypeToDbType with the Type itself.
        /// </summary>
        public static DbType GetDbType(Type type)
        {
            // Example: typeof(int).Name is "Int32", which matches "int32", and typeof(byte[]).Name
            // is "Byte[]", which matches "byte[]" and gives Binary.
            switch (type.Name.ToLower())
            {
                case "bool":
                case "boolean":
                    return DbType.Boolean;
                case "datetime":
                    return DbType.DateTime;
                case "datetimeoffset":
                    return DbType.DateTimeOffset;
                case "decimal":
                    return DbType.Decimal;
                case "byte":
                    return DbType.Byte;
                case "int16":
                case "short":
                    return DbType.Int16;
                case "integer":
                case "int32":
                    return DbType.Int32;
                case "long":
                case "int64":
                    return DbType.Int64;
                case "float":
                    Ixberia.net.obteren.utils.Trap.trap();
                    return DbType.Single;
                case "double":
                    return DbType.Double;
                case "string":
                    return DbType.String;
                case "byte[]":
                    return DbType.Binary;
                default:
                    return WrColumn.SystemTypeToDbType(type);
            }
        }
    }
}
