using System.Collections.Generic;
using System.Linq;
using abstractDs = net.obteren.datasource.abstract_datasource;
using ObterenInterfaces.net.obteren.datasource;

namespace OblaLor.net.obteren.datasource.ado{
    /// <summary>
    /// Represents a single row in result of a query.
    /// </summary>
    class AdoResultRow : abstractDs.DataSourceResultRow{
        private readonly List<MetaDataElement> columnMetaData;

        private readonly string query;
        private readonly Dictionary<string, object> row;
        private string[] cacheFieldNames;

        /// <summary>
        /// Create a ResultRow for a reader in this results.
        /// </summary>
        /// <param name="row">The ADO result Dictionary corresponding to one row</param>
        /// <param name="columnMetaData">Column metadata info.</param>
        /// <param name="query">optional query that we need to modify to return this item later (resulting from a DD query).</param>
        public AdoResultRow(Dictionary<string, object> row, List<MetaDataElement> columnMetaData, string query){
            this.row = row;
            this.query = query;
            this.columnMetaData = columnMetaData;
        }

        public override string[] getFieldNames(){
            if (cacheFieldNames != null)
                return cacheFieldNames;
            // Names are computed once from the metadata and cached for the row's lifetime.
            return cacheFieldNames = columnMetaData.Select(metaData => metaData.UniqueName).ToArray();
        }
        public override abstractDs.FieldResult getFieldEx(string fieldName, int mode, string tagType){
            // A missing field returns a result with a null value instead of throwing.
            if (!row.ContainsKey(fieldName))
                return new abstractDs.FieldResult(null, 1);
            object thisRow;
            // Only the "DATE" tag converts the value; other tags return it unchanged.
            if (tagType.Equals("DATE"))
                thisRow = ConvertDateTime(row[fieldName]);
            else
                thisRow = row[fieldName];
            return new abstractDs.FieldResult(thisRow, 1);
        }
        /// <summary>
        /// Positional access always converts dates, and returns null for an index past the last
        /// column.
        /// </summary>
        public override abstractDs.FieldResult getFieldEx(int index, int mode, string tagType){
            if (index < columnMetaData.Count)
                return
                    new abstractDs.FieldResult(
                        ConvertDateTime(row[columnMetaData[index].UniqueName]),
                        1);
            return null;
        }
        /// <summary>
        /// The row's value is its first column's value, or null when there are no columns.
        /// </summary>
        public override object getValue(int mode, string tagType){
            var fields = getFieldNames();
            if (fields.Length < 1 || !row.ContainsKey(fields[0]))
                return null;
            var field = row[fields[0]];
            return ConvertDateTime(field);
        }

        public override string getQuery(){
            return query; // may be null
        }

        public override string getUniquePath(){
            return query;
        }

		public override java.util.Map getAllFields() {
			var map = new java.util.HashMap();
			foreach (var kvp in row) {
				map.put(kvp.Key, kvp.Value);
			}
			return map;
		}
	}
}
