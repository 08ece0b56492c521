using System;
using ikvm.extensions;
using System.Collections.Generic;
using net.obteren.util;
using net.obteren.util.datetime;

namespace net.obteren.datasource.json
{

	/// <summary>
	/// Restructured to fit the model of other data sources' structures.
	/// <p/>
	/// What doesn't fit the old restructuring is objects within arrays. Because JSON has the capability to look like:
	/// { "Value":[{}{}] }, or even just "Value":[{}{}] this restructure will break out these objects into a List or
	/// ResultSet.
	/// <p/>
	/// This will also accomodate objects that are sitting inside of arrays by adding the index of the array to the
	/// unique node path. Please see JsonResultRow.getUniquePath() for more information.
	/// <p/>
	/// The restructure will also accommodate the cases when a "root" object is an array. Root objects that are arrays
	/// will not have any property or field names associated to them so it will establish filters by the index location
	/// of which record it's on. An example would be a JSON string that looked like this: [{StreetName:"Paradise Way"}].
	/// <p/>
	/// Structure of these newly accommodated objects:
	/// <p/>
	/// The key in the LinkedHashMap will be stored as its actual index in the original JSON. For example... j(0) where j
	/// was a JSONArray will have a LinkedHashMap containing {"[0]", theZeroedIndexedObject}. The key will look like
	/// "[0]", so upon drilling down to this object the selector "[0]" would be applied.
	/// </summary>
	public class JsonResultSet : java.lang.Object, net.obteren.datasource.abstract_datasource.IDataSourceResultSet
	{

		/// <summary>
		/// <para>A list of the records in this ResultSet.</para>
		/// <para>Each entry in the list is a <code>JsonResultRow</code>.</para>
		/// </summary>
		internal java.util.List rows;

		internal string query;

		/// <summary>
		///  A regex representing a suffix to an xml marker Element Name indicating that
		/// the marker Element Name refers to an element accessed by numeric index (with
		/// the suffix "[n]"). 
		/// </summary>
		public const string NUMERIC_INDEX_SUFFIX_REGEX = ".*\\[\\d+\\]$";

		/// <summary>
		///   <para>When we are dealing with a ForEach loop that is selecting an array
		///   from the JSON data source, we always need to have edge case handling when
		///   the query ends in ".", something that could mean "SELECT ALL". For example,
		///   we envoke an array as "$.People." for the root of this dataset. If it matches
		///   "$.People", we know that it is a ForEach loop. By checking the last index
		///   of the unique path, that path will most be ".*[0-9999+]. For these rows...
		///   which we know will be multiple rows (coming from a ForEach), we need to
		///   adjust add the query to include the actual index again. What's tricky is
		///   that we need not only need to check the last instance, we also determined
		///   if the query used was possibly "$.People........" like instances
		///   like this usually fit pattern ".*\\[[0-9]+\\]\\[[0-9]+\\]$", however because
		///   it may end with multiple dots, we're dealing with unknown numbers. You may
		///   notice that we are only checking the unique path of the first element because
		///   they will no doubt all be the same because of how ForEach loops deal with data
		///   sources.</para></summary>
		public virtual void  fixPathForEach()
		{
			for (int i = 0; i < rows.size(); i++)
			{
				JsonResultRow row = (JsonResultRow)rows.get(i);
				// Rows whose path lacks a trailing index get their position, so "$.People" for row
				// 2 becomes "$.People[2]".
				if (!(row.query.endsWith("]")))
				{
					row.query = row.query + "[" + i + "]";
				}
			}
			if (!rows.isEmpty())
			{
				string value = ((JsonResultRow)rows.get(0)).getUniquePath();
				// Only the first row is read, since rows from one ForEach share the same prefix;
				// its trailing "[n]" is cut to give the set's query.
				if (value != null && value.matches(NUMERIC_INDEX_SUFFIX_REGEX))
				{
					int lastIndex = value.lastIndexOf('[');
					// A path that starts with "[" is left as it is, so the query never becomes
					// empty.
					if (lastIndex > 0)
					{
						query = value.substring(0, lastIndex);
					}
				}
			}
		}

		/// <summary>
		///   <para>
		///     Returns the next row or null.
		///   </para>
		/// </summary>
		/// <returns> The next <code>DataSourceResultRow</code> if any or null. 
		///  </returns>
		public virtual net.obteren.datasource.abstract_datasource.IDataSourceResultRow getFirst()
		{
			if (rows.size() < 1)
			{
				return null;
			}
			return (net.obteren.datasource.abstract_datasource.IDataSourceResultRow)rows.get(0);
		}

		/// <summary>
		/// JSONArray, List of JsonResultRows, or a query and JSONObject to create a single entry JsonResultRow
		/// </summary>
		public JsonResultSet(java.util.List resultList, java.util.List pathList, string query, string tagType)
		{
			this.query = query;
			this.rows = new java.util.ArrayList();
			for (int i = 0; i < resultList.size(); i++)
			{
				// Null records are skipped, so row positions can differ from positions in
				// resultList.
				if (resultList.get(i) != null)
				{
					string path;
					// When there are fewer paths than records, the last path is reused for the
					// rest; a single path therefore serves every record, and an empty pathList
					// with a non-null record throws.
					if (i < pathList.size())
					{
						path = pathList.get(i).ToString();
					}
					else
					{
						path = pathList.get(pathList.size() - 1).ToString();
					}
					rows.add(createJsonResultRow(resultList.get(i), path, tagType));
				}
			}
		}

		/// <summary>
		///   <para>This is protected to give custom classes a chance to instantiate their own
		///   data source result objects instead of the default one.</para>
		///   <para>If this is called directly by a constructor, no instance data will
		///   be accessible as it has not been set up yet.</para>
		/// </summary>
		/// <param name="o">
		/// The JSON object. It's required that a query be provided in conjunction with a LinkedHashMap.
		/// </param>
		/// <param name="query">
		/// The path down to the JSON object.
		/// </param>
		/// <returns> New instance of JsonResultRow. 
		///  </returns>
		protected internal virtual JsonResultRow createJsonResultRow(object o, string query, string tagType)
		{
			return new JsonResultRow(o, query, tagType);
		}

		protected internal JsonResultSet(java.util.List records, string query, string tagType)
		{
			this.query = query;
			rows = new java.util.ArrayList();
			java.util.Iterator it = records.iterator();
			while (it.hasNext())
			{
				net.obteren.util.TwoTuple pair = (net.obteren.util.TwoTuple) it.next();
				// Null pairs are skipped; pair.second must be the row's path string.
				if (pair == null)
				{
					continue;
				}
				rows.add(createJsonResultRow(pair.first, (string)pair.second, tagType));
			}
		}

		/// <summary>
		///   <para>
		///     Returns the <code>ResultSet</code> for a ForEach ResultSet Iterator.
		///   </para>
		/// </summary>
		/// <returns> The "main" results to be returned by this query result, an Iterator containing 
		/// JsonResultRows which are represented by each record from the resultSet.
		///  </returns>
		public virtual java.util.Iterator getRowIterator()
		{
			return rows.iterator();
		}

		public virtual string getResultSetQuery()
		{
			return query;
		}

		public virtual bool isEmpty()
		{
			return rows.size() == 0;
		}

		public virtual void close()
		{
		}
	}
}
