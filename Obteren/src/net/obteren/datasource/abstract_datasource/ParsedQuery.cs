using System;
using System.Collections.Generic;
using java.util;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.macro;

namespace net.obteren.datasource.abstract_datasource
{
 
    /// This class represents a parsed query of any variety.
    public class ParsedQuery
    {
        /// <summary>
        /// Placeholder for a substituted variable in querytext; a text equal to the marker alone
        /// means the whole query is one variable.
        /// </summary>
        public const String PARAM_MARKER = "~^|";
 
        public const int RETURN_RESULTSET = 0;
 
        public const int RETURN_ROW = 1;
 
        // from base class
        private AbstractDataSource abstractDataSource;
 
        private AbstractDataSourceNode node;
 
        // the raw unsubstituted text we are querying on
        public String querytext;
 
        // if any of the variables used have multiple values, we need this to be able to
        // change them for each iteration.
        private List parameters;
 
        public VarResults.VarResultsMode mode;
 
        private String tagType;
 
        /// <summary>
        /// Every result set handed out by getResult is recorded here so close() can release them
        /// together.
        /// </summary>
        private List listResultSets;
 
        public ParsedQuery(AbstractDataSource abstractDataSource, AbstractDataSourceNode node, String text, List parameters, 
            VarResults.VarResultsMode mode, String tagType)  
        {
            this.abstractDataSource = abstractDataSource;
            querytext = text;
            this.parameters = parameters;
            this.mode = mode;
            this.node = node;
            this.tagType = tagType;
            listResultSets = new java.util.ArrayList();
        }
 
        /// <summary>
        /// Execute a statement with variables in it.
        /// </summary>
        /// <param name="completeSelect"></param>
        public virtual Object getResult(bool completeSelect) 
        {
            // Only result sets are tracked; strings, rows and null are returned untracked.
            object result = _getResult (completeSelect);
            if (result is IDataSourceResultSet)
                listResultSets.add(result);
            return result;
        }

        /// <summary>
        /// close any open result sets (returned from getResult). Use whenever we are done with a set
        /// of results/data. May be null safe.
        /// </summary>
        public virtual void close() {
            for (Iterator iter = listResultSets.iterator(); iter.hasNext(); ) {
                IDataSourceResultSet dsrs = (IDataSourceResultSet) iter.next();
                dsrs.close();
            }
            // Clearing after closing stops a second close() call from closing the same sets again.
            listResultSets.clear();
        }

		/// <summary>	  
		/// Check if a node exists. Most sources will return a result, on the off chance the data source doesn't we need this flag.
		/// </summary>
        public virtual bool nodeExists() {
            // The result is tracked, so the caller still has to call close() afterwards.
            object result = getResult(false);
		  
            if (result != null)
            {
                // Any non-null value other than a result set counts as an existing node.
                if (!(result is IDataSourceResultSet))
                    return true;
                IDataSourceResultRow row = ((IDataSourceResultSet)result).getFirst();
                // A first row with no field names is treated as missing data.
                if (row == null || row.getFieldNames().Length == 0)
                    return false;
                return true;
            }
		  
            // check if whole node doesn't exist
            VarResults vr = (VarResults)parameters.get(0);
            AbstractDataSourceNode node = vr.getNode();
            if (node == null)
                return false;
            IDataSourceResultSet rs = node.@data;
            if (rs == null)
                return false;
            return rs.getFirst() != null;
        }
	  
		/// <summary>
		/// If this is a query, return the result set.
		/// </summary>
        public virtual IDataSourceResultSet getResultSet(bool completeSelect) 
        {
            object result = getResult(completeSelect);
            return result is IDataSourceResultSet ? (IDataSourceResultSet)result : null;
        }

        public virtual List getParameters() 
        {
            return parameters;
        }
   
        public virtual String getText() 
        {
            return querytext;
        }
 
        /// <summary>
        /// Execute a statement with variables in it.
        /// </summary>
        /// <param name="completeSelect"></param>
        private Object _getResult(bool completeSelect) {
		  
		  
            if (querytext.Equals(PARAM_MARKER)) {
                Object ret = ((VarResults)parameters.get(0)).getResult();
                // Only QUERY mode with completeSelect and a string value runs the value as a
                // query; otherwise the raw value is returned.
                if (mode != VarResults.VarResultsMode.QUERY || !completeSelect || !(ret is String))
                    return ret;
			
                String query = (String) ret;
                // A string that is not a valid query is returned as a literal value instead of
                // being run.
                if (!abstractDataSource.getQueryHelper().isValidQuery(query))
                    return ret;
			
                return abstractDataSource.getQueryHelper().getQueryResults(query, tagType);
            }
		  
		  
            // For example "a~^|b~^|c" splits into three pieces with two gaps, so varargs has two
            // slots, one per marker.
            String[] substrings = querytext.Split(new String[] { PARAM_MARKER }, StringSplitOptions.None);
		  
            Object[] varargs = new Object[substrings.Length - 1];
            int i = 0;
            // Parameters fill the slots in list order, so there must be no more parameters than
            // markers or the array index overflows.
            for (Iterator iterator = parameters.iterator(); iterator.hasNext(); ) {
                VarResults var = (VarResults) iterator.next();
                Object result = var.getResult();
                varargs[i] = ObterenWrapper.box(result);
                i++;
            }
		  
            String queryWithSubstitutions = abstractDataSource.getQueryHelper().substituteVariables(substrings, varargs, querytext, parameters);
            // A null substitution result is passed straight through as a null result.
            if (queryWithSubstitutions == null)
                return null;

            // Outside QUERY mode the substituted text is converted to a string result and not run.
            if (mode != VarResults.VarResultsMode.QUERY)
                return abstractDataSource.getQueryHelper().resultSetToString(queryWithSubstitutions);
		  
            String fixedStr = abstractDataSource.getQueryHelper().fixQuery(queryWithSubstitutions, node.resultRow);
            String[] strings = fixedStr.Split(',');
            // Text with placeholders still unresolved on both sides of the first comma is treated
            // as a string, not a query.
            if (fixedStr.Contains(",") &&  strings[0].Contains("${") && strings[1].Contains("${")) {
                TRAP.trap();
                return abstractDataSource.getQueryHelper().resultSetToString(fixedStr);
            }
		  
            return abstractDataSource.getQueryHelper().getQueryResults(fixedStr, tagType);
		  
        }
    }
}
