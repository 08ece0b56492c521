using System.Collections.Generic;
using System.Data;
using System.Linq;
using ikvm.extensions;
using ObterenInterfaces.net.obteren.datasource;
using OblaLor.net.obteren.datasource.abstract_datasource;
using OblaLor.net.obteren.util;

using HashMap=java.util.HashMap;
using Iterator=java.util.Iterator;
using IDataSourceResultRow = net.obteren.datasource.abstract_datasource.IDataSourceResultRow;

namespace OblaLor.net.obteren.datasource.ado
{
    using Locale=java.util.Locale;

    /// <summary>
    /// Wraps one open data reader as a report row set. The first row is read in the constructor, so
    /// the schema and first row are fixed before any iteration starts.
    /// </summary>
    internal class AdoResultSet : IDataSourceDotNetResultSet
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(AdoResultSet));
        private readonly string _query;
        private readonly List<MetaDataElement> columnMetaData;
        private readonly AdoResultRow firstRow;
        private readonly AdoResult result;
        private readonly DataTable schemaTable;

        public AdoResultSet(AdoResult result, string query)
        {
            this.result = result;
            _query = query;

            // The schema must be taken before the first Read call, because each schema row
            // describes one returned column in ordinal order.
            var schemaTable = Reader.GetSchemaTable();
            this.schemaTable = schemaTable;
            columnMetaData = new List<MetaDataElement>();

            try
            {
                // Try using the new approach first
                var fullColumnNames = AdoUtils.GetFullColumnNamesFromQuery(query);
                // An empty list from the query means no qualified names were found, so the legacy
                // naming is used. An exception raised before any column metadata is added also falls
                // back to legacy, so a query that cannot be parsed never stops the result set from being built.
                if (fullColumnNames.Count > 0)
                {
                    firstRow = createResultSet(schemaTable, fullColumnNames);
                }
                else
                {
                    // Fall back to legacy approach
                    firstRow = createResultSetLegacy(schemaTable);
                }
            }
            catch (System.Exception ex) when (columnMetaData.Count == 0)
            {
                log.Error("Failed to extract column names and create result set. Using legacy approach: " + ex.Message);
                // Fall back to legacy approach
                firstRow = createResultSetLegacy(schemaTable);
            }
        }

        /// <summary>
        /// Builds column metadata from the schema and then reads the first row. It returns null
        /// when the reader has no rows. When a column name repeats, the duplicate is added too, so
        /// ordinals stay aligned.
        /// </summary>
        private AdoResultRow createResultSet(DataTable table, List<string> fullColumnNames)
        {
            if (table != null)
                foreach (DataRow row in table.Rows)
                {
                    var columnName = (string) row["ColumnName"];
                    // The unique name is table plus column, so "ID" from "Orders" becomes
                    // "Orders_ID". This keeps same-named columns from different tables apart.
                    var name = string.Format("{0}_{1}", row["BaseTableName"], columnName);
                    System.Type dataType = row.IsNull("DataType") ? typeof(object) : (System.Type) row["DataType"];
                    var usingFullName = false;

                    // Find the duplicated columns from either table and set the flag to use the full name. 
                    // We don't set a flag for the non-duplicate names because they will return true on the TryGetValue even when full name exist
                    var found = columnMetaData.FindAll(cmd => cmd.Name == columnName);
                    // Here the duplicate is added unflagged, whether or not a qualified name from the
                    // select matches it, so the metadata keeps one entry per schema column.
                    if (found.Count > 0 && fullColumnNames.Count > 0)
                    {
                        columnMetaData.Add(new MetaDataElement(columnName, name, false, dataType));

                        // The continue leaves earlier same-named entries unflagged in this path,
                        // so the loop below runs only for the first occurrence of a name.
                        continue;
                    }

                    // In the legacy path every earlier entry with the same name, and the new one,
                    // switch to the full name, so both copies end up flagged.
                    foreach (var existingCmd in found)
                    {
                        existingCmd.UseFullName = true;
                        usingFullName = true;
                    }

                    columnMetaData.Add(new MetaDataElement(columnName, name, usingFullName, dataType));
                }
            // Reading here moves the reader onto row one. The iterator returns this cached row
            // first and must not read it again.
            if (Reader.Read())
                return new AdoResultRow(GetRowMap(Reader, fullColumnNames), columnMetaData, getResultSetQuery());
            return null;
        }

        private AdoResultRow createResultSetLegacy(DataTable table)
        {
            // Legacy implementation using original column name logic
            if (table != null)
                foreach (DataRow row in table.Rows)
                {
                    var columnName = (string) row["ColumnName"];
                    var name = string.Format("{0}_{1}", row["BaseTableName"], columnName);

                    System.Type dataType = row.IsNull("DataType") ? typeof(object) : (System.Type) row["DataType"];
                    var usingFullName = false;

                    // Find the duplicated columns from either table and set the flag to use the full name. 
                    // We don't set a flag for the non-duplicate names because they will return true on the TryGetValue even when full name exist
                    var found = columnMetaData.FindAll(cmd => cmd.Name == columnName);
                    foreach (var existingCmd in found)
                    {
                        existingCmd.UseFullName = true;
                        usingFullName = true;
                    }

                        columnMetaData.Add(new MetaDataElement(columnName, name, usingFullName, dataType));
                }
            if (Reader.Read())
                return new AdoResultRow(GetRowMapLegacy(Reader), columnMetaData, getResultSetQuery());
            return null;
        }

        private IDataReader Reader
        {
            get { return result.DataReader; }
        }

        #region IDataSourceDotNetResultSet Implementation

        public void Dispose()
        {
            close();
        }

        /// <summary>
        /// The position in columnMetaData is used as the reader ordinal. This stays right only
        /// while metadata holds exactly one entry per schema column, in order.
        /// </summary>
        private Dictionary<string, object> GetRowMap(IDataReader reader, List<string> fullColumnNamesFromSelect)
        {
            // Keys are case-insensitive, so "NAME" and "name" collide and only the first value is
            // kept.
            var map = new Dictionary<string, object>(System.StringComparer.InvariantCultureIgnoreCase);
            for (var i = 0; i < columnMetaData.Count; i++)
            {
                var key = columnMetaData[i].UniqueName;
                var name = columnMetaData[i].Name;
                // The table name is the text before the first underscore, so a table called
                // "my_tab" gives "my".
                var tableName = key.Split('_')[0];
                object value;
                try
                {
                    value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }
                catch (System.IO.FileNotFoundException fnfe)
                {
                    var filename = fnfe.FileName ?? "";
                    // The part of the file name before the first comma is kept, which reduces an
                    // assembly display name to its simple name.
                    var index = filename.indexOf(',');
                    if (index != -1)
                        filename = filename.Substring(0, index).Trim();
                    throw new global::net.obteren.env.DataSourceException(
                        "Could not load class " + filename + " required for reading the column " + key +
                        ". \nError: " + fnfe.Message, fnfe, 25);
                }
                catch (System.Exception e)
                {
                    throw new global::net.obteren.env.DataSourceException(
                        "The connector cannot read the column " + key + " due to: " + e.Message, e, 25);
                }

                //Oracle returns DateTime created from string with Kind property set to Unspecified. This produce errors while
                //exporting to JRXML and DateTime values are shifted 1 hour. To avoid this we just need to set Kind property to Utc
                if (value is System.DateTime)
                {
                    var d = (System.DateTime) value;
                    if (d.Kind == System.DateTimeKind.Unspecified)
                        value = new System.DateTime(d.Ticks, System.DateTimeKind.Utc);
                }

                // Add with the column name as key
                if (fullColumnNamesFromSelect.Count > 0 || name != key)
                {
                    if (!map.ContainsKey(name))
                    {
                        map.Add(name, global::net.obteren.env.ObterenWrapper.unbox(value));
                    }
                    else if (name != key && map[name] != value && log.IsWarnEnabled)
                    {
                        log.Warn(
                            string.Format(
                                "Possible naming conflict for key: {0}. Values:\n\r{1},\n\r{2}",
                                name, map[name], value));
                    }
                }

                // Try adding the unique name as well
                if (!map.ContainsKey(key) && fullColumnNamesFromSelect.Count == 0)
                {
                    map.Add(key, global::net.obteren.env.ObterenWrapper.unbox(value));
                }
            }
            return map;
        }

        private Dictionary<string, object> GetRowMapLegacy(IDataReader reader)
        {
            var map = new Dictionary<string, object>(System.StringComparer.InvariantCultureIgnoreCase);
            for (var i = 0; i < columnMetaData.Count; i++)
            {
                var key = columnMetaData[i].UniqueName;
                var name = columnMetaData[i].Name;
                object value;
                try
                {
                    value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }
                catch (System.IO.FileNotFoundException fnfe)
                {
                    var filename = fnfe.FileName ?? "";
                    var index = filename.indexOf(',');
                    if (index != -1)
                        filename = filename.Substring(0, index).Trim();
                    throw new global::net.obteren.env.DataSourceException(
                        "Could not load class " + filename + " required for reading the column " + key +
                        ". \nError: " + fnfe.Message, fnfe, 25);
                }
                catch (System.Exception e)
                {
                    throw new global::net.obteren.env.DataSourceException(
                        "The connector cannot read the column " + key + " due to: " + e.Message, e, 25);
                }

                //Oracle returns DateTime created from string with Kind property set to Unspecified. This produce errors while
                //exporting to JRXML and DateTime values are shifted 1 hour. To avoid this we just need to set Kind property to Utc
                if (value is System.DateTime)
                {
                    var d = (System.DateTime) value;
                    if (d.Kind == System.DateTimeKind.Unspecified)
                        value = new System.DateTime(d.Ticks, System.DateTimeKind.Utc);
                }

                // In the legacy path, the plain name goes in only when it differs from the unique
                // key and is not yet present, so the first column with a given name wins.
                if (name != key && !map.ContainsKey(name))
                {
                    map.Add(name, global::net.obteren.env.ObterenWrapper.unbox(value));
                }
                else if (name != key && map[name] != value && log.IsWarnEnabled)
                {
                    log.Warn(
                        string.Format(
                            "Possible naming conflict for key: {0}. Values:\n\r{1},\n\r{2}",
                            name, map[name], value));
                }

                // The unique key is always stored, so lookups by table-qualified name also work in
                // the legacy path.
                if (!map.ContainsKey(key))
                {
                    map.Add(key, global::net.obteren.env.ObterenWrapper.unbox(value));
                }
            }
            return map;
        }

        #endregion

        #region IDataSourceObjectResultSet Implementation

        /// <summary>
        /// Closes the current reader and runs the command again, so the whole result is reloaded
        /// from the start; the table keeps the rows from begin up to end (not included), every
        /// step-th.
        /// </summary>
        public object GetDataTable(
            global::net.obteren.tags.BaseTag tag,
            IList<global::net.obteren.datasource.DataSourceNode> stack,
            int begin = 0, int step = 1, int end = 1)
        {
            var dt = new DataTable();
            result.DataReader.Close();
            result.DataReader = result.Cmd.ExecuteReader();
            global::net.obteren.utils.ado.WrDataReader.LoadTable(result.DataReader, dt);
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
                if (i < begin || i >= end || (i - begin) % System.Math.Max(1, step) != 0)
                    dt.Rows.RemoveAt(i);
            return dt;
        }

        #endregion

        #region IDataSourceResultSet Implementation

        public int GetNumColumns()
        {
            return columnMetaData.Count;
        }

        public string[] GetColumnNames()
        {
            return columnMetaData.Select(metaData => metaData.UniqueName).ToArray();
        }

        /// <summary>
        /// Returns null when no column has this unique name, so callers must handle a missing type.
        /// </summary>
        public System.Type GetColumnType(string fieldName)
        {
            var metadata = columnMetaData.FirstOrDefault(cmd => cmd.UniqueName == fieldName);
            if (metadata == null)
            {
                global::net.obteren.env.TRAP.trap();
                return null;
            }

            return metadata.DataType;
        }

        private IDataSourceResultRow CurrentRow
        {
            // Builds a map for the row the reader is on now, with no qualified names. Each access
            // makes a new row object.
            get { return new AdoResultRow(GetRowMap(Reader, new List<string>()), columnMetaData, _query); }
        }

        #endregion

        #region IDataSourceJavaResultSet Implementation

        public Iterator getRowIterator()
        {
            return new AdoResultIterator(this);
        }

        public void close()
        {
            schemaTable?.Dispose();
            result.Close();
        }

        public bool isEmpty()
        {
            // Always false, even for a query with no rows; use getFirst for null to tell if the
            // set is empty.
            return false;
        }

        public IDataSourceResultRow getFirst()
        {
            return firstRow;
        }

        public string getResultSetQuery()
        {
            return _query;
        }

        #endregion

        /// <summary>
        ///     ADO iterator wrapper blaaah.
        /// </summary>
        private class AdoResultIterator : java.util.Iterator
        {
            private readonly AdoResultSet resultSet;
            private bool hasReturnedFirst;
            //Return the first row on the first call to next() to avoid duplicates since first
            // row is already read it in beginning.
            private IDataSourceResultRow nextRow;

            public AdoResultIterator(AdoResultSet resultSet)
            {
                this.resultSet = resultSet;
            }

            #region Iterator Members

            /// <summary>
            /// The first call only reports whether the cached first row exists. Later calls read at
            /// most one row ahead and keep it in nextRow, so calling hasNext again does not skip
            /// rows.
            /// </summary>
            public bool hasNext()
            {
                try
                {
                if (!hasReturnedFirst)
                {
                    return resultSet.firstRow != null;
                }
                else if (nextRow != null)
                {
                    return true;
                }

                // Only read one row ahead to avoid skipping rows while
                // processing potentially long results.
                bool result = resultSet.Reader.Read();
                if (result)
                    nextRow = resultSet.CurrentRow;

                return result;
                }
                catch (global::net.obteren.env.DataSourceException)
                {
                    throw;
                }                
            }

            public object next()
            {
                try
                {
                    if (!hasReturnedFirst)
                    {
                        hasReturnedFirst = true;
                        return resultSet.firstRow;
                    }
                    else if (nextRow != null)
                    {
                        IDataSourceResultRow tempResultSet = nextRow;
                        nextRow = null;
                        return tempResultSet;
                    }
                    // This handles next() called without hasNext(). When the reader is done it
                    // returns null instead of throwing.
                    return resultSet.Reader.Read() ? resultSet.CurrentRow : null;
                }
                catch (System.Exception ex)
                {
                    throw new global::net.obteren.env.ObterenRuntimeException(ex.getMessage(), ex);
                }
            }

            public void remove()
            {
                throw new java.lang.UnsupportedOperationException("AdoResultSetIterator does not support remove");
            }
            
            public void forEachRemaining(java.util.function.Consumer action)
            {
                while (hasNext())
                {
                    action.accept(next());
                }
            }
            
            #endregion
        }
    }
}
