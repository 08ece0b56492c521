using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using net.obteren.datasource.abstract_datasource;
using Ixberia.net.obteren.utils;
using net.obteren.env;
using OblaLor.net.obteren.datasource.abstract_datasource;

namespace LorriNex.net.obteren.odata
  {
    /// <summary>
    /// ODataResultRow is an implementation of IDataSourceResultRow for ODataDataSource.
    /// </summary>
    public class ODataResultRow : DataSourceResultRow
      {
        /// <summary>
        /// Array of attribute names managed by this driver.
        /// </summary>
        private readonly string[] fieldNames;

        /// <summary>
        /// The last query executed for this row. This will be used as the unique path to the field relative to
        /// the root node.
        /// </summary>
        private readonly string query;

        // ODataResultRow constructor
        // @param resultEntry ResultEntry
        // @param query String
	    public ODataResultRow(ODataUtilitiesBase.ResultEntry resultEntry, string query)
            {
                // Field names are fixed from the entry's properties at construction, in property
                // order.
                this.ResultEntry = resultEntry;
                this.query = query;
                IList<ODataUtilitiesBase.ResultProperty> props = resultEntry.Properties;
                this.fieldNames = new string[props.Count];
                for (int i = 0; i < props.Count; i++)
                {
                    var prop = props[i];
                    this.fieldNames[i] = prop.Name;
                }
            }

        public ODataUtilitiesBase.ResultEntry ResultEntry { get; private set; }
        /// <summary> returns a Map of all the valid fields in the row and their values. If the row
        /// is infinite, this call should only include the fields currently avaible for
        /// use (yes, this is a little odd considering that's what it will be used for,
        /// but the alternative is nothing able to use an infinite result set).
        /// </summary>
        /// <returns> a Map of all the valid fields in the row and their values
        /// </returns>
        public override java.util.Map getAllFields()
        {
            java.util.Map map = new java.util.HashMap();
            string[] names = getFieldNames();
            for (int i = 0; i < names.Length; i++)
                try
                {
                    // Each value is read in raw mode, and a field that cannot be read is left out
                    // of the map instead of failing the whole call.
                    object val = getFieldEx(names[i], 1, "").getValue();
                    map.put(names[i], val);
                }
                catch (DataSourceException)
                {
                    TRAP.trap();
                }
            return map;
        }

        /// <summary> returns the array of field names that can be used with this Row.</summary>
        /// <returns> an array of valid field names that can be used with this Row
        /// </returns>
        public override string[] getFieldNames() { return fieldNames; }


        /// <summary> returns the value of the field at a node.
        /// Note that field can be Text, Array, or Object. All must be supported.
        /// On an empty query, this returns a result.
        /// </summary>
        /// <param name="fieldName">The field anem to fetch.
        /// </param>
        /// <param name="mode">0 for strict, 1 for raw, 2 for minimal
        /// </param>
        /// <param name="tagType">Tag type we are retriving the field for so we know where to handle formatting issues.
        /// </param>
        /// <returns> the field
        /// </returns>
        /// <throws> DataSourceException if there is an error fetching the field. </throws>
        public override FieldResult getFieldEx(String fieldName, int mode, String tagType)
        {
            // A dotted name walks into nested values, so "Address.City" reads City inside Address.
            // An empty name or one made only of dots becomes a single empty part and is looked up
            // as a property named "".
            List<string> parts = fieldName.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (parts.Count == 0)
                parts.Add("");
            object value = GetProperty(parts, this.ResultEntry, this.query);
            // A nested list is returned as a result set that can be iterated; it keeps this row's
            // query, not a query of its own.
            if (value is ODataUtilitiesBase.EntryList)
                return new FieldResult(new ODataResultSet(((ODataUtilitiesBase.EntryList)value).Entries, this.query), FieldResult.RESULT_SET);

            if (value is DateTime)
            {
                DateTime dateTime = (DateTime)value;
                // A DateTime with no kind is taken to be UTC before conversion; local and UTC
                // values are left unchanged.
                if (dateTime.Kind == DateTimeKind.Unspecified)
                    value = new DateTime(dateTime.Ticks, DateTimeKind.Utc);
            }
            return new FieldResult(ConvertDateTime(value), FieldResult.SIMPLE_VALUE);
        }

        /// <summary> returns the value of the field with the given index at that node.
        /// Note that field can be Text, Array, or Object. All must be supported.
        /// On an empty query, this returns a result.
        /// </summary>
        /// <param name="index">The index of the field to fetch (see getFieldNames()).
        /// </param>
        /// <param name="mode">0 for strict, 1 for raw, 2 for minimal
        /// </param>
        /// <param name="tagType">Tag type we are retriving the field for so we know where to handle formatting issues.
        /// </param>
        /// <returns> the field
        /// </returns>
        /// <throws> DataSourceException if there is an error fetching the field. </throws>
        public override FieldResult getFieldEx(int index, int mode, String tagType)
          {
            // The mode and tag type passed in are ignored; indexed reads always use raw mode.
            return getFieldEx(fieldNames[index], 1, "");
          }
        public override Object getValue(int mode, String tagType)
        {
            if (fieldNames.Length < 1)
                return null;

            return getFieldEx(0, mode, tagType).getValue();
        }

        public override String getQuery() { return query; }

        public override string getUniquePath() { return query; }

        private object GetProperty(IList<string> parts, ODataUtilitiesBase.ResultEntry resultProp, string fullSelect)
          {
            IEnumerable<ODataUtilitiesBase.ResultProperty> props = resultProp.Properties;
            // Lookup is by exact, case-sensitive name, and the first match wins.
            ODataUtilitiesBase.ResultProperty prop = props.FirstOrDefault(prop_ => (prop_.Name == parts[0]));
            if (prop == null)
              {
                // The feed loop searches the same property list again, so it never finds anything
                // new, and an unknown name always ends in the exception below.
                if (resultProp.Feeds != null)
                  {
                    foreach (ODataUtilitiesBase.EntryList feeds in resultProp.Feeds)
                      {
                        foreach (ODataUtilitiesBase.ResultEntry entry in feeds.Entries)
                          {
                            prop = props.FirstOrDefault(prop_ => (prop_.Name == parts[0]));
                            if (prop != null)
                              break;
                          }
                          }
                    }
                // The message lists every property that does exist, to help correct a misspelt
                // field name.
                StringBuilder strBuilder = new StringBuilder("Unknown property " + parts[0] + " in result set " + resultProp.UriEntry + ". Properties in result set are: ");
                foreach (ODataUtilitiesBase.ResultProperty resultProperty in resultProp.Properties)
                {
                    strBuilder.Append(resultProperty.Name + ", ");
                }
                if (strBuilder.ToString().EndsWith(", "))
                    strBuilder.Remove(strBuilder.Length - 2, 2);

                throw new DataSourceException(strBuilder.ToString(), fullSelect, DataSourceException.NO_FIELD);
              }
            if (parts.Count == 1)
                return prop.FlatValue;

            if (prop.Value is ODataUtilitiesBase.EntryList)
              {
                // Only the first entry of a nested list is followed, and an empty list throws
                // here.
                ODataUtilitiesBase.ResultEntry entry = ((ODataUtilitiesBase.EntryList)prop.Value).Entries[0];
                // note that this not only returns just one (the first) row - it continues into that row to the
                // end of the select.
                return GetProperty(parts.Skip(1).ToList(), entry.Properties, fullSelect);
              }
            if (prop.Value is List<ODataUtilitiesBase.ResultEntry>)
              {
                // rare with V4 and not sure if it's ever true with V123 - think it's just for preliminary test of data set.
                ODataUtilitiesBase.ResultEntry entry = ((List<ODataUtilitiesBase.ResultEntry>)prop.Value)[0];
                // note that this not only returns just one (the first) row - it continues into that row to the
                // end of the select.
                return GetProperty(parts.Skip(1).ToList(), entry.Properties, fullSelect);
              }
            if (prop.Value is List<ODataUtilitiesBase.ResultProperty>)
              {
                List<ODataUtilitiesBase.ResultProperty> complex = (List<ODataUtilitiesBase.ResultProperty>)prop.Value;
                // note that this not only returns just one (the first) row - it continues into that row to the
                // end of the select.
                return GetProperty(parts.Skip(1).ToList(), complex, fullSelect);
              }

            Trap.trap();
            return null;
          }
        /// <summary>
        /// Walks a plain property list, used once the path has gone past the entry level; only
        /// complex values can be walked further.
        /// </summary>
        private object GetProperty(IList<string> parts, IEnumerable<ODataUtilitiesBase.ResultProperty> resultProp, string fullSelect)
          {
            ODataUtilitiesBase.ResultProperty prop = resultProp.FirstOrDefault(prop_ => (prop_.Name == parts[0]));
            if (prop == null)
              {
                throw new DataSourceException("unknown property " + parts[0] + " in select " + fullSelect, fullSelect, DataSourceException.NO_FIELD);
              }
            if (parts.Count == 1)
                return prop.FlatValue;

            ODataUtilitiesBase.ResultComplexValue complex = prop as ODataUtilitiesBase.ResultComplexValue;
            if (complex == null)
              {
                Trap.trap();
                return null;
              }
            // note that this not only returns just one (the first) row - it continues into that row to the
            // end of the select.
            return GetProperty(parts.Skip(1).ToList(), complex.Properties, fullSelect);
          }
      }
  }
