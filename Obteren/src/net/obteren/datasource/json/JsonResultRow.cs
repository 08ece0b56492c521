using System;
using ikvm.extensions;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using net.obteren.datasource.abstract_datasource;
using net.obteren.datasource.json;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
namespace net.obteren.datasource.json
{
	public class JsonResultRow : DataSourceResultRow
	{
		private static Logger log;

		internal java.util.LinkedHashMap data;

		internal string[] fieldNames;

		internal string query;

		public override string getUniquePath()
		{
			return query;
		}

		public override object getValue(int mode, string tagType)
		{
			string str = fieldNames[0];
			// A dotted name that is not itself a key, or a name with a numeric "[n]" while this
			// row holds an array, is resolved through getFieldEx so it can follow the path.
			if ((str.contains(".") && !data.containsKey(str)) || (isIndexedArray(str)))
			{
				TRAP.trap();
				return getFieldEx(str, mode, tagType).getValue();
			}
			object val = data.get(str);
			// A lone field asked for as "value" in any case returns this row's only value; on a
			// one-entry row this covers names that do not match the stored key.
			if (val == null && str.toLowerCase().equals("value") && data.size() == 1)
			{
				TRAP.trap();
				return data.values().toArray()[0];
			}
			else if (val is java.util.LinkedHashMap)
			{
				TRAP.trap();
				return createJsonResultRow(val, appendField(query, str), tagType);
			}
			else if (val is net.minidev.json.JSONArray && !(tagType.equals("BITMAP")))
			{
				TRAP.trap();
				java.util.ArrayList paths = new java.util.ArrayList();
				// Every record gets the same path here with no "[i]" suffix, unlike getFieldEx,
				// which adds one per record.
				string p = appendField(query, str);
				for (int i = 0; i < ((net.minidev.json.JSONArray)val).size(); i++)
				{
					paths.add(p);
				}
				return createJsonResultSet((net.minidev.json.JSONArray)val, paths, p, tagType);
			}
			
			try
			{
				return convertToDataClass(tagType, val);
			}
			catch (java.io.UnsupportedEncodingException ex)
			{
				throw new DataSourceException("Failed to convert to a data class.", ex, 6);
			}
		}

		/// <summary>
		///   <para>Is the Record Number within the path applicable?</para>
		///   <para>Sometimes the source path of a property in the
		///   <code>JsonResultSet</code> includes a record number, for example "$[0].Customer"
		///   would select the customer of the first record in JSON result for "{"People":[
		///   {Customer="A"},{Customer="B"}]}". When the
		///   selected path results in a <code>JsonResultSet</code> with multiple rows, we should
		///   respect the record number as provided by selecting the appropriate record as
		///   the row in the new result set. In other cases, like selecting "Customer"
		///   where the record number provided does not apply (because there are multiple
		///   Customers), we git rid of the record number, selecting the first index of the
		///   property. What this method does is determines if the record number provided
		///   within the path applies to the current selection or not.</para> </summary>
		private bool isIndexSelected(string query)
		{
			// Only the last bracket pair is read, so "$[0].Customer" checks "0"; a query with no
			// brackets has no index selected.
			int first = query.lastIndexOf("[");
			int last = query.lastIndexOf("]");
			if (first == -1 || last < first)
			{
				return false;
			}
			string index = query.substring(first + 1, last);
			
			try
			{
				java.lang.Integer.parseInt(index);
			}
			catch (java.lang.NumberFormatException)
			{
				return false;
			}
			
			return true;
		}
		

		/// <summary>
		/// Determines whether this is an entity that will contain other entities by index. An indexed array will contain
		/// integers, JSON Objects, and JSON Arrays.
		/// </summary>
		private bool isIndexedArray(string currentField)
		{
			int beginIndexDelim = currentField.indexOf("[");
			if (beginIndexDelim == -1)
			{
				return false;
			}
			
			int endIndexDelim = currentField.indexOf("]", beginIndexDelim);
			if (endIndexDelim == -1)
			{
				return false;
			}

			// The bracket text must look numeric, so "[x]" is treated as an ordinary name.
			if (!NumberUtils.isProbablyANumber(currentField.substring(beginIndexDelim + 1, endIndexDelim)))
			{
				return false;
			}
			
			// True as soon as any value in the row is an array, not just the one the field names.
			java.util.Iterator entities = data.values().iterator();
			while (entities.hasNext())
			{
				object entity = entities.next();
				if (entity is net.minidev.json.JSONArray)
				{
					return true;
				}
			}
			
			return false;
		}

		private object drillDown(java.util.LinkedHashMap obj, string[] nestedFields)
		{
			// Reset to -1 after each segment so an index applies only to the segment that carried
			// it.
			int selectedRecord = -1;
			object currentObj = obj;
			for (int i = 0; i < nestedFields.Length; i++)
			{
				int beginIndexDelim = nestedFields[i].indexOf("[");
				int endIndexDelim = nestedFields[i].indexOf("]");
				string current = nestedFields[i];
				
				if (beginIndexDelim != -1)
				{
					selectedRecord = java.lang.Integer.parseInt(nestedFields[i].substring(beginIndexDelim + 1, endIndexDelim));
					current = nestedFields[i].substring(0, beginIndexDelim);
				}
				if (currentObj == null)
				{
					// A path that runs past a missing value yields an empty string instead of
					// failing.
					return "";
				}
				
				if (!((java.util.LinkedHashMap)currentObj).containsKey(current))
				{
					// With several keys and no match, fall back to a key named "Value".
					if (((java.util.LinkedHashMap)currentObj).size() != 1)
					{
						current = "Value";
					}
					else
					{
						// A one-entry row whose value is a collection is searched for the first
						// object that has the wanted key; that object becomes the step's parent.
						int isValueArray = 0;
						object element = ((java.util.LinkedHashMap)currentObj).values().iterator().next();
						if (element is java.util.Collection)
						{
							java.util.Iterator iter = ((java.util.Collection)element).iterator();
							while (iter.hasNext())
							{
								object objElement = iter.next();
								if (objElement is java.util.LinkedHashMap && ((java.util.LinkedHashMap)objElement).containsKey(current))
								{
									currentObj = (java.util.LinkedHashMap)objElement;
									isValueArray = 1;
									break;
								}
							}
							if (isValueArray == 0)
							{
								current = "Value";
							}
						}
					}
				}
				currentObj = ((java.util.LinkedHashMap)currentObj).get(current);

				// An index such as "Items[2]" is only valid on an array; on anything else it
				// throws.
				if (!(currentObj is net.minidev.json.JSONArray) && selectedRecord != - 1)
				{
					throw new DataSourceException("Property: " + nestedFields[i] + " does not refer to an array!", 1);
				}
				
				// An index past the end, such as [5] on a three-item array, gives an empty string,
				// not an exception.
				if (selectedRecord != - 1 && selectedRecord >= ((net.minidev.json.JSONArray)currentObj).size())
				{
					return "";
				}
				
				
					if (selectedRecord != - 1)
					{
						currentObj = ((net.minidev.json.JSONArray)currentObj).get(selectedRecord);
					}
					else if (currentObj is net.minidev.json.JSONArray && i < nestedFields.Length - 1)
                    {
						if (((net.minidev.json.JSONArray)currentObj).size() == 0)
                        {
							return null;
						}
						currentObj = ((net.minidev.json.JSONArray)currentObj).get(0);
						log.warn("Trying to get property" + nestedFields[i + 1] + "from an array with multiple possibilities. Selecting first index of array...");
					}
				
				
				selectedRecord = -1;
			}
			return currentObj;
		}

		///  Appends fieldname to originalQuery. Does some parsing on the query. 
		private string appendField(string originalQuery, string fieldName)
		{
			// A plain name becomes ".['name']"; a dotted "a.b" becomes "['a']['b']" with no
			// leading dot.
			if (!(fieldName.contains(".")))
			{
				return originalQuery + ".['" + fieldName + "']";
			}
			string[] fields = fieldName.split("\\.");
			java.lang.StringBuilder sb = new java.lang.StringBuilder(originalQuery);
			foreach (string field in fields)
			{
				sb.append("['").append(field).append("']");
			}
			return sb.toString();
		}

		protected internal virtual JsonResultRow createJsonResultRow(object o, string query, string tagType)
		{
			return new JsonResultRow(o, query, tagType);
		}

		protected internal virtual JsonResultSet createJsonResultSet(java.util.List resultList, java.util.List pathList, string query, string tagType)
		{
			return new JsonResultSet(resultList, pathList, query, tagType);
		}

		/// <summary>
		///   <para>Converts the JSON data type (as evaluated by the JSON parser) to the 
		///   corresponding Java/.NET data class (i.e. Text class). </para>
		/// </summary>
		public virtual object convertToDataClass(string tagType, object entity)
		{
			object ent = entity;

			if (entity == null)
			{
				return null;
			}
			
			// A BITMAP string is base64 text, read as UTF-8 bytes and decoded into a stream.
			if (tagType.equals("BITMAP") && entity is string)
			{
				return new java.io.ByteArrayInputStream(org.apache.commons.codec.binary.Base64.decodeBase64(((string)entity).getBytes("UTF-8")));
			}
			if (ent is net.minidev.json.JSONArray)
			{
				net.minidev.json.JSONArray array = (net.minidev.json.JSONArray)ent;
				// For BITMAP the first element decides the format: numbers are raw bytes, a nested
				// array holds the bytes, a string is base64; an empty array gives null, and any
				// other first element falls through to the checks below.
				if (tagType.equals("BITMAP"))
				{
					if (((net.minidev.json.JSONArray)ent).size() == 0)
					{
						return null;
					}
					object firstItem = array.get(0);
					if (firstItem is java.lang.Number)
					{
						return numberArrayToByteArray(array);
					}
					else if (firstItem is net.minidev.json.JSONArray)
					{
						return numberArrayToByteArray((net.minidev.json.JSONArray)firstItem);
					}
					else if (firstItem is string)
					{
						return new java.io.ByteArrayInputStream(org.apache.commons.codec.binary.Base64.decodeBase64(((string)firstItem).getBytes("UTF-8")));
					}
				}
				else
				{
					if (array.size() > 0)
					{
						// ForEach keeps the whole array to loop over; other tags use only the
						// first element, converted recursively.
						if (tagType.equals("ForEach"))
						{
							return array;
						}
						return convertToDataClass(tagType, array.get(0));
					}
					return null;
				}
			}
			if (entity is java.lang.Number)
			{
				return ent;
			}
			if (ent is java.lang.Boolean)
			{
				return ent;
			}
			if (ent is string)
			{
				IxriZa date = DateUtils.tryParseJsonDate((string)ent);
				if (date != null)
				{
					return date;
				}
				return ent;
			}
			if (ent is java.util.LinkedHashMap)
			{
				// An object is unwrapped to its first value that is neither null nor an empty
				// array, repeating while the result is still an object; an empty object gives
				// null.
				while ((ent is net.minidev.json.JSONArray && "ForEach".equals(tagType)) || ent is java.util.LinkedHashMap)
				{
					TRAP.trap();
					if (ent is net.minidev.json.JSONArray)
					{
						ent = ((net.minidev.json.JSONArray)ent).get(0);
					}
					else
					{
						if (((java.util.LinkedHashMap)ent).isEmpty())
						{
							return null;
						}
						java.util.Iterator values = ((java.util.LinkedHashMap)ent).values().iterator();
						while (values.hasNext())
						{
							ent = values.next();
							if (ent is net.minidev.json.JSONArray && ((net.minidev.json.JSONArray)ent).size() == 0)
							{
								continue;
							}
							if (ent == null)
							{
								continue;
							}
							break;
						}
					}
				}
				return ent;
			}
			if (ent is int[])
			{
				return ent;
			}
			if (ent is byte[])
			{
				return ent;
			}
			if (ent is java.util.List)
			{
				TRAP.trap();
				java.util.List tempList = new java.util.ArrayList();
				java.util.Iterator it = ((java.util.List)ent).iterator();
				while (it.hasNext())
				{
					object o = it.next();
					tempList.add(convertToDataClass(tagType, o));
				}
				return tempList;
			}
			// Anything not matched above becomes its string form.
			return ent.ToString();
		}

		/// <summary>
		/// This is going to include properties of objects in array because JSONPath doesn't make a distinction of
		/// this for the query path. It will also append any brackets to the end of the query path, i.e. "[0]".
		/// Throws exceptions if it cannot drill down to the property requested.
		/// </summary>
		public override net.obteren.datasource.abstract_datasource.FieldResult getFieldEx(string fieldName, int mode, string tagType)
		{
			object val = null;
			// Like the path test in getValue, but any key that exists in the map as written is
			// used directly.
			if ((fieldName.contains(".") && !data.containsKey(fieldName)) || (isIndexedArray(fieldName) && !data.containsKey(fieldName)))
			{
				string[] nestedFields = fieldName.split("\\.");
				val = drillDown(data, nestedFields);
			}
			else
			{
				val = data.get(fieldName);
			}


			if (val == null && fieldName.toLowerCase().equals("value") && data.size() == 1)
			{
				TRAP.trap(!(mode == 1));
				return new net.obteren.datasource.abstract_datasource.FieldResult(data.values().toArray()[0], 1);
			}
			if (val is java.util.LinkedHashMap)
			{
				// Mode 0 returns only the path to the nested object; other modes build a row for
				// it.
				if (mode == 0)
				{
					return new net.obteren.datasource.abstract_datasource.FieldResult(appendField(query, fieldName), 0);
				}
				else
				{
					return new net.obteren.datasource.abstract_datasource.FieldResult(createJsonResultRow(val, appendField(query, fieldName), tagType), 0);
				}
			}
			if (val is net.minidev.json.JSONArray && !(tagType.equals("BITMAP")))
			{
				java.util.ArrayList paths = new java.util.ArrayList();
				string p = appendField(query, fieldName);
				for (int i = 0; i < ((net.minidev.json.JSONArray)val).size(); i++)
				{
					// Each record's path ends in its own index, for example "$.People['x'][0]",
					// "[1]", and so on.
					paths.add(p + "[" + i + "]");
				}
				return new net.obteren.datasource.abstract_datasource.FieldResult(createJsonResultSet((net.minidev.json.JSONArray)val, paths, p, tagType), 0);
			}
			
			try
			{
				// Scalars are returned with flag 1; rows, sets and paths above use 0.
				return new net.obteren.datasource.abstract_datasource.FieldResult(convertToDataClass(tagType, val), 1);
			}
			catch (java.io.UnsupportedEncodingException ex)
			{
				throw new DataSourceException("Failed to convert to a data class.", ex, 6);
			}
		}
		

		private byte[] numberArrayToByteArray(net.minidev.json.JSONArray array)
		{
			byte[] bytes = new byte[array.size()];
			for (int i = 0; i < array.size(); i++)
			{
				// byteValue keeps only the low 8 bits, so 255 becomes -1 and 256 becomes 0; the
				// unchecked cast then stores the same bits as the unsigned values 255 and 0.
				int n = ((java.lang.Number)array.get(i)).byteValue();
				
				byte b = unchecked((byte)n);
				bytes[i] = b;
			}
			return bytes;
		}

		///  Creates a JsonResultRow 
		public JsonResultRow(object o, string query, string tagType)
		{
			this.query = query;
			// A JSONArray with only one element looks exactly the same as
			// just a JSONArray with no elements, but JSONPath seems to strip
			// the brackets for you. So in the query, we explicitly add "[0]"
			// which represents the first index, because we don't want the
			// JSONPath parser to strip off our array to this level... but
			// since it did anyway, we need to put those brackets back.
			if (o is net.minidev.json.JSONArray && ((net.minidev.json.JSONArray)o).size() == 1 && tagType != "BITMAP" && !isIndexSelected(query))
			{
				o = ((net.minidev.json.JSONArray)o).get(0);
				this.query = query + "[0]";
			}

			// Here we convert the data to a LinkedHashMap if it doesn't have one already.
			// A JSONArray that is not a bitmap is converted to a LinkedHashMap keyed by index.
			if (o is net.minidev.json.JSONArray && !(tagType.equals("BITMAP")))
			{
				java.util.LinkedHashMap arrayHash = new java.util.LinkedHashMap();
				for (int i = 0; i < ((net.minidev.json.JSONArray)o).size(); i++)
				{
					// Keys are "[0]", "[1]", ... so that field names double as index selectors.
					arrayHash.put("[" + java.lang.String.valueOf(i) + "]", ((net.minidev.json.JSONArray)o).get(i));
				}
				o = arrayHash;
			}
			
			if (o is java.util.LinkedHashMap)
			{
				data = (java.util.LinkedHashMap)o;
			}
			else
			{
				data = new java.util.LinkedHashMap();
				// A scalar is stored under its own string form, so the single field name is the
				// value itself; null is stored under a null key, named "" in fieldNames.
				data.put(o != null ? o.ToString() : null, o);
			}
			// fieldNames follows the map's insertion order, which LinkedHashMap keeps, so index i
			// matches the i-th field.
			fieldNames = new string[data.size()];
			int counter = 0;
			
			java.util.Iterator keys = data.keySet().iterator();
			while (keys.hasNext())
			{
				object entry = keys.next();
				fieldNames[counter] = entry != null ? entry.ToString() : "";
				counter++;
			}
		}

		public override string[] getFieldNames()
		{
			return fieldNames;
		}

		public override net.obteren.datasource.abstract_datasource.FieldResult getFieldEx(int i, int mode, string tagType)
		{
			return getFieldEx(fieldNames[i], mode, tagType);
		}

		public override string getQuery()
		{
			return query;
		}

		public override string getFieldName(int index)
		{
			// An index past the end gives null; a negative index throws.
			if (index < fieldNames.Length)
			{
				string temp = fieldNames[index];
				return temp;
			}
			return null;
		}
		
		/// <summary>
		///   Get all of the fields and their objects stored in this row
		/// </summary>
		public override java.util.Map getAllFields()
		{
			return data;
		}

		static JsonResultRow()
		{
			log = Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(JsonResultRow).TypeHandle));
		}
	}
}
