using System;
using System.Collections.Generic;
using System.Data;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.tags;
using Java = java;
using Ixberia.net.obteren.utils;
using OblaLor.net.obteren.datasource.abstract_datasource;

namespace LorriNex.net.obteren.odata
  {
    /// <summary>
    /// This implements a result set form for our ODataDataSource object.
    /// </summary>
    public class ODataResultSet : IDataSourceDotNetResultSet
      {
        /// <summary>
        /// The query.
        /// </summary>
        private readonly string _query;

        /// <summary>
        /// List of rows from the table.
        /// </summary>
        private readonly List<DataSourceResultRow> rows = new List<DataSourceResultRow>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ODataResultSet"/> class.
        /// </summary>
        /// <param name="readListResult">The read list result.</param>
        /// <param name="query">The query.</param>
        public ODataResultSet(ODataUtilitiesBase.ReadListResult readListResult, string query)
          {
            _query = query;
            // Every page of the read is turned into rows: asking for the entry past the last one held reads
            // the next page.
            var results = new List<ODataUtilitiesBase.ResultEntry>();
            for (int i = 0; readListResult.HasEntryAt(i); i++)
                results.Add(readListResult.FlatResults[i]);
            ctor(results);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ODataResultSet"/> class.
        /// </summary>
        /// <param name="entries">The entries.</param>
        /// <param name="query">The query.</param>
        public ODataResultSet(List<ODataUtilitiesBase.ResultEntry> entries, string query)
        {
            _query = query;
            ctor(entries);
        }

        private void ctor(List<ODataUtilitiesBase.ResultEntry> results)
          {
            foreach (ODataUtilitiesBase.ResultEntry resultEntry in results)
              {
                // Every row gets the set's own query as its query and unique path.
                rows.Add(new ODataResultRow(resultEntry, getResultSetQuery()));
              }
          }

        /// <summary>
        /// Returns first node in results. Used by Speed tag to find the properties.
        /// </summary>
        /// <returns></returns>
        public IDataSourceResultRow getFirst()
        {
            if (rows == null || rows.Count == 0)
                return null;

            return rows[0];
        }

        /// <summary>
        /// Gets the query for this result set.
        /// </summary>
        /// <returns></returns>
        public string getResultSetQuery()
        {
            return _query;
        }


        /// <summary> Returns a Iterator of IDataSourceResultRow</summary>
        /// <returns> an Iterator of IDataSourceResultRow
        /// </returns>
        public Java.util.Iterator getRowIterator()
          {
            // Iterates the live row list.
            return new global::net.obteren.morph.JavaIterator(rows.GetEnumerator());
          }

        /// <summary>
        /// Fetches the data set as a data table.
        /// </summary>
        /// <param name="tag">The tag used to see how to interpret the data.</param>
        /// <param name="stack">The stack.</param>
        /// <param name="begin">The index to the first row to include in the data set (inclusive) 0 to n-1.</param>
        /// <param name="step">Include every x record where x is value of step. That is, if step is set to 2, every other row is returned. Used for transpose ROWS. Default is 1.</param>
        /// <param name="end">Stop including at row before the one indicated (exclusive) 0 to n.</param>
        /// <returns>Returns the value of a ForEachTag's 'select' attribute as a set.</returns>
        public object GetDataTable(BaseTag tag, IList<DataSourceNode> stack, int begin = 0, int step = 1,
          int end = 1)
          {
            DataTable table = new DataTable();
            // Columns come from the first row, then from any property that a later row adds.
            foreach (string columnName in this.GetColumnNames())
              {
                table.Columns.Add(new DataColumn(columnName, typeof(object)));
              }
            foreach (var rowEx in rows)
                foreach (var propEx in ((ODataResultRow)rowEx).ResultEntry.Properties)
                    if (!table.Columns.Contains(propEx.Name))
                        table.Columns.Add(new DataColumn(propEx.Name, typeof(object)));
            for (int i = begin; i < rows.Count && i < end; i += Math.Max(1, step))
              {
                DataRow row = table.NewRow();
                ODataResultRow row2 = (ODataResultRow)rows[i];
                foreach (var prop1 in row2.ResultEntry.Properties)
                  {
                    string columnName = prop1.Name;
                    object value = prop1.Value;
                    ODataUtilitiesBase.EntryList entryList = value as ODataUtilitiesBase.EntryList;
                    if (entryList != null)
                        row[columnName] = String.Format("EntryList: {0}[{1}]", entryList.Name, entryList.Entries.Count); 
                    else
                        row[columnName] = value; 
                  }
                table.Rows.Add(row);
              }
            return table;
          }

        
        #region IDataSourceDotNetResultSet Members

        /// <summary>
        /// Counts the number of columns in the data set.
        /// </summary>
        /// <returns>Returns number of columns in the data set.</returns>
        public int GetNumColumns()
          {
            if (rows != null && rows.Count > 0)
                return rows[0].getFieldNames().Length;

            return 0;
          }
        /// <summary>
        /// Returns an array of columns names in the collection.
        /// </summary>
        /// <returns>column names.</returns>
        public string[] GetColumnNames() 
          {
            if (rows != null && rows.Count > 0)
                return rows[0].getFieldNames();

            return new string[0];
          }

        /// <summary>
        /// Returns the underlying type of the column to allow a decision on the meta data for the column.
        /// </summary>
        /// <param name="fieldName">Name of the column for which to get the type.</param>
        /// <returns>Returns the type of the column.</returns>
        public Type GetColumnType(string fieldName) 
          {
            if (rows != null && rows.Count > 0)
                return rows[0].getFieldEx(fieldName, 1, "").getValue()?.GetType() ?? typeof(object);

            return typeof(object);
          }

        /// <summary> Returns a IEnumerator of IDataSourceResultRow. Added to support LINQ for database providers.</summary>
        /// <returns> an IEnumerator of IDataSourceResultRow
        /// </returns>
        public IEnumerator<IDataSourceResultRow> GetRowEnumerator()
          {
                return this.rows.GetEnumerator();
          }
        #endregion

        #region IDataSourceResultSet Members

        /// <summary>
        /// There is nothing to release; the rows are held in memory.
        /// </summary>
        public void close()
        {
        }

        public bool isEmpty()
        {
            return rows.Count == 0;
        }
        #endregion

    }
  }
