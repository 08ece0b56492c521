/*
 * Holds one Salesforce record as a dictionary from field name to value and exposes it through the
 * DataSourceResultRow API. A row is built either by copying the columns of a DataRow or by
 * adopting a caller's dictionary. Lookups by name or by position read that dictionary and pass the
 * value through ConvertDateTime. Position follows the dictionary's key enumeration order.
 */
using System;
using System.Linq;
using Ixberia.net.obteren.utils;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using String = System.String;

namespace TalbeRix.net.obteren.datasource.salesforce.SFQueryHelper
{
    /// <summary>
    /// An implementation of DataSourceResultRow using a map
    /// </summary>
    public class SalesforceResultRow : DataSourceResultRow
    {
        /// <summary>
        /// row data / one salesforce object. keys will be field names, values will be the objects values
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<String, Object> row;

        /// <summary>
        /// Copies each column under its column name; a database null arrives here as DBNull.Value.
        /// </summary>
        public SalesforceResultRow(System.Data.DataRow toBuildFrom)
        {
            row = new System.Collections.Generic.Dictionary<String, Object>();
            foreach (System.Data.DataColumn k in toBuildFrom.Table.Columns)
            {
                row[k.ColumnName] = toBuildFrom[k];
            }
        }

        /// <summary>
        /// Keeps the caller's dictionary itself, so any later change to it shows up in this row.
        /// </summary>
        public SalesforceResultRow(System.Collections.Generic.Dictionary<String, Object> toBuildFrom)
        {
            row = toBuildFrom;
        }

        /// <summary>
        /// Builds a new array on each call, in the dictionary's key enumeration order;
        /// getFieldEx(int) and getValue both depend on this order.
        /// </summary>
        public override String[] getFieldNames()
        {
            return row.Keys.ToArray();
        }

        public override FieldResult getFieldEx(String fieldName, int mode, String tagType)
        {
            try
            {
                Trap.trap(mode != 1);
                // A missing key throws KeyNotFoundException, which the catch wraps in a
                // DataSourceException naming the field.
                return new FieldResult(ConvertDateTime(row[fieldName]), 1);
            }
            catch (System.Exception e)
            {
                throw new DataSourceException("Could not find " + fieldName, e, 0);
            }
        }

        public override FieldResult getFieldEx(int index, int mode, String tagType)
        {
            var names = getFieldNames();
            // Index 2 of the keys {Id, Name} fails this check and throws instead.
            if (index < names.Length)
            {
                return getFieldEx(names[index], mode, tagType);
            }
                throw new DataSourceException("Could not find field at index " + index, 0);
        }

        /// <summary>
        /// The row's value is its first field's value (null when it has none).
        /// </summary>
        public override Object getValue(int mode, String tagType)
        {
            var names = getFieldNames();
            return names.Length == 0 ? null : ConvertDateTime(row[names[0]]);
        }

        public override String getQuery()
        {
            return "";
        }
        public override String getUniquePath()
        {
            return "";
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy.
        /// </summary>
        public System.Collections.Generic.Dictionary<String, Object> GetRow()
        {
            return row;
        }

        /// <summary>
        /// Gives text such as " Id = '001', Name = 'Acme'": each pair adds " k = 'v',", then the
        /// last comma is cut off. The leading space is kept.
        /// </summary>
        public String ToString()
        {
            System.Text.StringBuilder ans = new System.Text.StringBuilder();
            foreach (System.Collections.Generic.KeyValuePair<String, Object> kvp in row)
            {
                ans.Append(String.Format(" {0} = '{1}',", kvp.Key, kvp.Value));
            }
            if (ans.Length > 0)
                ans.Remove(ans.Length - 1, 1);
            return ans.ToString();
        }

        /// <summary>
        /// Copies into a new HashMap with the raw values, which do not go through ConvertDateTime
        /// the way getFieldEx values do.
        /// </summary>
        public override java.util.Map getAllFields()
        {
            var ret = new java.util.HashMap();
            foreach (System.Collections.Generic.KeyValuePair<String, Object> kvp in row)
            {
                ret.put(kvp.Key, kvp.Value);
            }
            return ret;
        }
    }
}
