/*
 * Wraps an inner result set and forwards the .NET calls to it. When the inner set is null, it
 * falls back to defaults: null for GetDataTable, 0 columns, object for a column type, and close
 * does nothing.
 */
using System;
using System.Collections.Generic;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.datasource.dataset;
using net.obteren.datasource.json;
using net.obteren.env;
using net.obteren.tags;
using OblaLor.net.obteren.datasource.abstract_datasource;

namespace OblaLor.net.obteren.datasource.dataset
{
    public class DataSetResultSetDotNet : DataSetResultSet, IDataSourceDotNetResultSet
    {
        /// <summary>
        /// Casts the inherited results field on each access; a null field gives null, which the
        /// null-conditional calls below rely on.
        /// </summary>
        private IDataSourceDotNetResultSet Results => (IDataSourceDotNetResultSet)results;

        public DataSetResultSetDotNet(string query, IDataSourceDotNetResultSet results) : base(query, results)
        {
        }

        /// <summary>
        /// Passes the row window (begin, step, end) through unchanged; the defaults select from 0
        /// up to 1 in steps of 1.
        /// </summary>
        public object GetDataTable(BaseTag tag, IList<DataSourceNode> stack, int begin = 0, int step = 1, int end = 1)
        {
            return Results?.GetDataTable(tag, stack, begin, step, end);
        }

        public int GetNumColumns()
        {
            return Results?.GetNumColumns() ?? 0;
        }

        public string[] GetColumnNames()
        {
            return Results.GetColumnNames();
        }

        public Type GetColumnType(string fieldName)
        {
            return Results?.GetColumnType(fieldName) ?? typeof(object);  // In db, custom functions are just causing columns to empty and return object
        }

        /// <summary>
        /// Closes the underlying base field directly, not through the cast property.
        /// </summary>
        public void close()
        {
            results?.close();
        }
    }
}
