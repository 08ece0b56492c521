/*
 * Holds one variable's value for substitution into a query, together with a mode that decides how
 * getResult turns that value into what gets substituted. ParsedQuery reads getResult for each
 * parameter. In QUERY mode, result sets and rows pass through still open, and ParsedQuery.close
 * closes any result sets it collected. In the other modes, a set or row is reduced to a single
 * value, EVAL text goes through the macro evaluator, and non-VALUE strings are run as queries.
 */
using System;
using net.obteren.env;
using java.util;
using net.obteren.util;
using net.obteren.util.macro;

namespace net.obteren.datasource.abstract_datasource
{
    public class VarResults
    {
        /// <summary>
        /// How to treat substituted variables.
        /// </summary>
        public sealed class  VarResultsMode : java.lang.Enum {
            public static readonly VarResultsMode VALUE = new VarResultsMode("VALUE", 0);
            public static readonly VarResultsMode QUERY = new VarResultsMode("QUERY", 1);
            public static readonly VarResultsMode INDEX_PAST_END = new VarResultsMode("INDEX_PAST_END", 2);
            public static readonly VarResultsMode NODE_NOT_EXISTS = new VarResultsMode("NODE_NOT_EXISTS", 3);
            public static readonly VarResultsMode EVAL = new VarResultsMode("EVAL", 4);
            private static VarResultsMode[] allValues = new VarResultsMode[] { VALUE, QUERY, INDEX_PAST_END, NODE_NOT_EXISTS, EVAL };
            private VarResultsMode(String name, int ordinal)  : base(name, ordinal) {
                GC.KeepAlive(this);
            }
            /// <summary>
            /// Returns a clone, so a caller that changes the returned array leaves the shared
            /// allValues order (VALUE through EVAL, ordinals 0 to 4) intact.
            /// </summary>
            public static VarResultsMode[] values() {
                return (VarResultsMode[]) allValues.Clone();
            }
            public static VarResultsMode valueOf(String name) {
                return (VarResultsMode) java.lang.Enum.valueOf(ikvm.runtime.Util.getClassFromTypeHandle(typeof (VarResults.VarResultsMode).TypeHandle), name);
            }
        }
		
        private VarResultsMode mode;
		
        private object result;

        private AbstractDataSourceNode node;

        private String tagType;

        private String varName;
        private AbstractDataSource abstractDataSource;

        public VarResults(AbstractDataSource abstractDataSource, VarResultsMode mode, object result, DataSourceNode node, String tagType, String varName) {
            this.varName = varName;
            this.tagType = tagType;
            // Only the first item of a SelectList, or the value of the first filter of a
            // SelectFilter, is kept. Any later items or filters are dropped.
            if (result is SelectList)
                result = ((SelectList)result).getItems().get(0);
            if (result is SelectFilter)
                result = ((SelectFilter.Filter)((SelectFilter)result).getFilters().get(0)).getValue();
            this.mode = mode;
            {
                // The node is stored only when it is an AbstractDataSourceNode. Any other
                // DataSourceNode leaves the field null, and getNode then returns null.
                if (node is AbstractDataSourceNode)
                    this.node = (AbstractDataSourceNode)node;
            }
            this.result = result;
            this.abstractDataSource = abstractDataSource;
        }
        /// <summary>
        /// Here 0 and 1 match the FieldResult.RESULT_SET and SIMPLE_VALUE constants, so 0 gives
        /// QUERY and 1 gives VALUE. A value of -1 gives NODE_NOT_EXISTS, and any other number, such
        /// as 7, falls back to QUERY.
        /// </summary>
        internal static VarResultsMode SelectModeToVarResultMode(int selectMode) {
            switch (selectMode)
            {
                case 0: 
                    return VarResultsMode.QUERY;
                case 1: 
                    return VarResultsMode.VALUE;
                case -1: 
                    return VarResultsMode.NODE_NOT_EXISTS;
                default: 
                    return VarResultsMode.QUERY;
            }
        }

 
        public virtual object getResult()
        {
            // The order of checks matters: the open result set is handed over only in QUERY mode,
            // before the next branch would reduce it to one value.
            if (result is IDataSourceResultSet && mode == VarResults.VarResultsMode.QUERY)
            {
                // returning the result set expects us to close it
                return result;
            }
            if (result is IDataSourceResultSet)
            {
                if (result is DataSourceResultSetEmpty)
                    return null;
                // Reduces the set to its first row's getValue(1, ""). A DataSourceResultSetEmpty,
                // or a set with no first row, gives null.
                IDataSourceResultRow row = ((IDataSourceResultSet)result).getFirst();
                if (row == null)
                    return null;
                return row.getValue(1, "");
            }
            if (result is DataSourceResultRow && mode == VarResults.VarResultsMode.QUERY)
            {
                // returning the result set expects us to close it
                return result;
            }
            if (result is DataSourceResultRow)
                return ((DataSourceResultRow)result).getValue(1, "");
            // EVAL evaluates the text as a macro against this node and the data source's
            // properties. If the evaluator returns an array, only the string of its first element
            // is used.
            if (mode == VarResultsMode.EVAL)
            {
                object evaluated = MacroEvaluator.evaluate(null, result.ToString(), null, node, null, Locale.getDefault(), abstractDataSource.getProperties());
                if (evaluated is object[])
                    return ((object[])evaluated)[0].ToString();
                return evaluated;
            }
            // Covers QUERY, INDEX_PAST_END and NODE_NOT_EXISTS: the string is treated as query
            // text, adjusted by fixQuery against the node's current row, and run. A null or empty
            // fixed query gives null instead of running.
            if (mode != VarResultsMode.VALUE && result is String)
            {
                if (abstractDataSource.getQueryHelper() == null)
                    throw new DataSourceException("No queryHelper has been created!", DataSourceException.UNKNOWN);
                // The return value of substituteVariables is discarded; fixQuery works on the
                // original string.
                abstractDataSource.getQueryHelper().substituteVariables(new String[] { (String)result }, new String[0], (String)result, new ArrayList());
                String fixedbork = abstractDataSource.getQueryHelper().fixQuery((String)result, node.resultRow);
                if (StringUtils.isNullOrEmpty(fixedbork))
                    return null;
                return abstractDataSource.getQueryHelper().getQueryResults(fixedbork, tagType);
            }
            // Any remaining value, including every VALUE-mode non-row value, is only unboxed.
            return ObterenWrapper.unbox(result);
        }
		
        public virtual VarResultsMode getMode()
        {
            return mode;
        }
 
        public virtual AbstractDataSourceNode getNode()
        {
            return node;
        }

        public virtual String getTagType()
        {
            return tagType;
        }

        public virtual String getVarName()
        {
            return varName;
        }

        public virtual object getResultValue()
        {
            return result;
        }
 
        /// <summary>
        /// The data source's param mode decides first. Only in other modes does the name count:
        /// "_table" is substituted literally, while "id" and a null name are not.
        /// </summary>
        public virtual bool isLiteralSubstitution()
        {
            if (abstractDataSource.getParamMode() == net.obteren.tags.BaseTag.PARAM_MODE_ALWAYS_PARAM)
                return false;
            if (abstractDataSource.getParamMode() == net.obteren.tags.BaseTag.PARAM_MODE_SUBSTITUTION)
                return true;
            return varName != null && varName.StartsWith("_");
        }
    }
}
