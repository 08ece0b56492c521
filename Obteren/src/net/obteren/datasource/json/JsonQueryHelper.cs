/*
 * Parses a JSON stream once into an in-memory document and answers JsonPath queries against it for
 * a report data source. getQueryResults strips the custom ".limit(n)" and ".orderby(key, order)"
 * suffixes from a query and runs the remaining path twice, once for values and once for matching
 * paths. It pairs each value with its path in a TwoTuple, then applies limit and orderby in the
 * order they appeared in the query text, and wraps the list in a JsonResultSet.
 * substituteVariables and replaceParam fill "~^|" placeholders one value at a time, deciding for
 * each value whether it is quoted.
 */
using System;
namespace net.obteren.datasource.json
{
	public class JsonQueryHelper : java.lang.Object, net.obteren.datasource.abstract_datasource.IDataSourceQueryHelper
	{
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 185, 229, 161, 25})]
		static JsonQueryHelper()
		{
			// Runs once before any instance exists, so the evaluator override is in place before
			// any path here is read.
			net.obteren.datasource.json.JsonPathCustomEvaluators.overrideJsonPathEvaluatorOps();
			// Matches either a whole bracketed segment "[...]" or a run of non-bracket text; for
			// "a[0]b" it finds "a", "[0]" and "b" in turn.
			net.obteren.datasource.json.JsonQueryHelper.p = java.util.regex.Pattern.compile("\\[(?:[^\\]]*)\\]|([^\\[\\]]+(?:\\s+[^\\[\\]]+)*)");
		}
		
		private net.obteren.datasource.json.JsonDataSource dsp;
		
		/// <summary>
		/// Parsed document from the default JsonPath provider; every read in this class evaluates
		/// against it.
		/// </summary>
		private object jsonDOM;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private net.obteren.xmlreport.ReportProperties properties;
		
		private static java.util.regex.Pattern p;
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 188, 104, 200, 104, 135, 109, 136, 191, 3, 
				2, 97, 176, 103})]
		public JsonQueryHelper(java.io.InputStream stream, string encoding, net.obteren.datasource.json.JsonDataSource dsp, net.obteren.xmlreport.ReportProperties properties) : base()
		{
			this.properties = properties;
			try
			{
				// A null or empty encoding falls back to utf-8.
				if (net.obteren.util.StringUtils.isNullOrEmpty(encoding))
				{
					encoding = "utf-8";
				}
				// The byte order mark is stripped only for utf-8 (any letter case), so it never
				// reaches the parser.
				if (java.lang.@String.instancehelper_equalsIgnoreCase(encoding, "utf-8"))
				{
					stream = net.obteren.util.FileUtils.checkForUtf8BOMAndDiscardIfAny(stream);
				}
				// The whole stream is parsed up front, and later queries never touch the stream
				// again.
				this.jsonDOM = com.jayway.jsonpath.Configuration.defaultConfiguration().jsonProvider().parse(stream, encoding);
			}
			catch (java.io.IOException)
			{
				{
					// Only IOException is turned into DataConnectionException, and the cause is
					// not attached; other exceptions from parse propagate unchanged.
					throw new net.obteren.env.DataConnectionException("Error reading JSON");
				}
			}
			this.dsp = dsp;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				80, 138, 117, 112, 51, 200, 99, 253, 78, 229, 
				52, 129, 130, 101, 109, 191, 7, 2, 98, 179, 
				136})]
		private void ExecuteJsonPathQuery(string tagType_, java.util.List resultArray, string valueExpression, net.obteren.datasource.json.JsonDataSource.QueryMode mode)
		{
			object value_;
			try
			{
				// In RESULTS mode read returns null on any failure, so a bad expression adds
				// nothing here.
				value_ = this.read(valueExpression, mode);
				// A JSON array result is flattened into one entry per element, e.g. [1,2,3] adds
				// three entries; for tag type "BITMAP" the array stays a single entry.
				if (value_ is net.minidev.json.JSONArray && !java.lang.@String.instancehelper_equals(tagType_, "BITMAP"))
				{
					for (int j = 0; j < ((net.minidev.json.JSONArray)value_).size(); j++)
					{
						resultArray.add(((net.minidev.json.JSONArray)value_).get(j));
					}
				}
				else if (value_ != null)
				{
					// A non-array, non-null value is added as one entry; null adds nothing.
					resultArray.add(value_);
				}
			}
			catch (java.lang.ClassCastException)
			{
				object value;
				try
				{
					net.obteren.env.TRAP.trap();
					// On a cast failure the expression is recompiled and read with the default
					// configuration, whatever the mode; the result is added unflattened, and any
					// failure becomes a DataSourceException with UNKNOWN.
					com.jayway.jsonpath.JsonPath path = com.jayway.jsonpath.JsonPath.compile(valueExpression, new com.jayway.jsonpath.Predicate[0]);
					value = path.read(this.jsonDOM);
				}
				catch (System.Exception e)
				{
					{
						throw new net.obteren.env.DataSourceException("Invalid file!\n", e, net.obteren.env.DataSourceException.UNKNOWN);
					}
				}
				resultArray.add(value);
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				160, 64, 136, 100, 107, 173, 108, 172, 100, 172, 
				100, 141})]
		private java.util.List applyObterenJPathExtensions(int intLimit, int intLimitPos, int intOrderbyPos, string parameters, java.util.List pathList)
		{
			// The positions are indexes of ".limit" and ".orderby" in the original query, or -1.
			// When both exist, the one written first runs first: "$.a.limit(2).orderby(x,1)" keeps
			// two entries and then sorts them, while the reverse sorts everything and then keeps
			// the first two.
			if ((intLimitPos > - 1) && (intOrderbyPos > - 1))
			{
				if (intLimitPos < intOrderbyPos)
				{
					pathList = this.applyLimit(pathList, intLimit);
					return this.applyOrderby(pathList, parameters);
				}
				else
				{
					pathList = this.applyOrderby(pathList, parameters);
					return this.applyLimit(pathList, intLimit);
				}
			}
			else
			{
				// If ".limit" occurs without "(", intLimit stays int.MaxValue, so applyLimit
				// changes nothing.
				if (intLimitPos > - 1)
				{
					return this.applyLimit(pathList, intLimit);
				}
				else if (intOrderbyPos > - 1)
				{
					return this.applyOrderby(pathList, parameters);
				}
				else
				{
					return pathList;
				}
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public virtual net.obteren.datasource.json.JsonResultSet createJsonResultSet(java.util.List records, string query, string tagType)
		{
			return new net.obteren.datasource.json.JsonResultSet(records, query, tagType);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				107, 136, 109, 127, 25, 161, 199, 109, 127, 6, 
				161})]
		private object read(string valueExpression, net.obteren.datasource.json.JsonDataSource.QueryMode mode)
		{
			// PATH_LIST mode builds a fresh configuration with AS_PATH_LIST, so the read yields
			// the paths of the matches rather than their values.
			if (mode == net.obteren.datasource.json.JsonDataSource.QueryMode.PATH_LIST)
			{
				try
				{
					com.jayway.jsonpath.JsonPath path = com.jayway.jsonpath.JsonPath.compile(valueExpression, new com.jayway.jsonpath.Predicate[0]);
					return path.read(this.jsonDOM, com.jayway.jsonpath.Configuration.builder().options(new com.jayway.jsonpath.Option[] {com.jayway.jsonpath.Option.AS_PATH_LIST}).build());
				}
				catch (com.jayway.jsonpath.PathNotFoundException)
				{
				}
				// When no path matches, an empty array is returned in place of null. Exceptions
				// other than PathNotFoundException propagate from this mode.
				return new net.minidev.json.JSONArray[0];
			}
			// RESULTS mode swallows every exception and reports it as null.
			try
			{
				com.jayway.jsonpath.JsonPath path = com.jayway.jsonpath.JsonPath.compile(valueExpression, new com.jayway.jsonpath.Predicate[0]);
				object value = path.read(this.jsonDOM);
				return value;
			}
			catch (System.Exception)
			{
			}
			return null;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				160, 86, 103, 100, 104, 40, 166, 104, 168})]
		private java.util.List applyLimit(java.util.List pathList, int intLimit)
		{
			int intCurrentSize = pathList.size();
			// The caller's list is truncated in place by removing at index intLimit repeatedly;
			// with size 5 and limit 2 that runs three times and keeps entries 0 and 1.
			if (intLimit < intCurrentSize)
			{
				for (int i = 0; i < (intCurrentSize - intLimit); i++)
				{
					pathList.remove(intLimit);
				}
				// A limit of 0 empties the list, and a single null entry is then added, so the
				// caller still gets one row.
				if (pathList.isEmpty())
				{
					pathList.add(null);
				}
			}
			return pathList;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				160, 100, 166, 102, 102, 108, 117, 106, 124, 179, 
				136, 105, 142, 105, 105, 176, 100, 105, 135, 130, 
				107, 104, 110, 105, 105, 144, 108, 110, 105, 105, 
				208, 191, 6, 2, 98, 179, 104, 100, 105, 105, 
				144, 133, 105, 105, 133, 136})]
		private java.util.List applyOrderby(java.util.List pathList, string parameters)
		{
			java.util.ArrayList sortedPathList = new java.util.ArrayList();
			java.util.ArrayList invalidPathList = new java.util.ArrayList();
			net.obteren.datasource.json.JsonDataSource.SortingComparer comparer = new net.obteren.datasource.json.JsonDataSource.SortingComparer();
			// The parameters take the form "key, order", split at the first comma; "['price'], -1"
			// gives key "price" and order -1.
			int comma = java.lang.@String.instancehelper_indexOf(parameters, ",");
			int order = java.lang.Integer.parseInt(java.lang.@String.instancehelper_trim(java.lang.@String.instancehelper_substring(parameters, comma + 1)));
			string path = java.lang.@String.instancehelper_substring(parameters, 0, comma);
			// Bracket notation ['key'] is reduced to the bare key used for Map lookup.
			if (java.lang.@String.instancehelper_startsWith(path, "['") && java.lang.@String.instancehelper_endsWith(path, "']"))
			{
				path = java.lang.@String.instancehelper_substring(path, 2, java.lang.@String.instancehelper_length(path) - 2);
			}
			java.util.ListIterator listPathIndex = pathList.listIterator();
			net.obteren.util.TwoTuple holder;
			object lhs;
			// First pass: entries whose sort value is null, whether the key is missing or the
			// value itself is null, move to invalidPathList. Non-Map values are compared directly.
			while (listPathIndex.hasNext())
			{
				holder = (net.obteren.util.TwoTuple)listPathIndex.next();
				lhs = holder.first;
				if (lhs is java.util.Map)
				{
					lhs = ((java.util.Map)lhs).get(path);
				}
				if (lhs == null)
				{
					invalidPathList.add(holder);
					listPathIndex.remove();
				}
			}
			// Selection sort: each pass scans the remaining entries for the winner, appends it,
			// and removes it from the caller's list, which ends up empty. The cost is quadratic in
			// list size.
			while (!pathList.isEmpty())
			{
				listPathIndex = pathList.listIterator();
				holder = (net.obteren.util.TwoTuple)listPathIndex.next();
				lhs = holder.first;
				if (lhs is java.util.Map)
				{
					lhs = ((java.util.Map)lhs).get(path);
				}
				while (listPathIndex.hasNext())
				{
					net.obteren.util.TwoTuple rightHolder = (net.obteren.util.TwoTuple)listPathIndex.next();
					object rhs = rightHolder.first;
					if (rhs is java.util.Map)
					{
						rhs = ((java.util.Map)rhs).get(path);
					}
					int res;
					try
					{
						res = comparer.compare(lhs, rhs);
					}
					catch (java.lang.ClassCastException nflce)
					{
						// The comparer's ClassCastException, for values it cannot compare, is
						// wrapped with UNKNOWN.
						throw new net.obteren.env.DataSourceException("Error occured while sorting the list!", nflce, net.obteren.env.DataSourceException.UNKNOWN);
					}
					// With a positive order the candidate wins when the current value compares
					// greater, so the smallest comes first (ascending); a negative order gives
					// descending. Ties keep the earlier entry.
					if (order * res > 0)
					{
						holder = rightHolder;
						lhs = holder.first;
						if (lhs is java.util.Map)
						{
							lhs = ((java.util.Map)lhs).get(path);
						}
					}
				}
				sortedPathList.add(holder);
				pathList.remove(holder);
			}
			// Entries without a sort value follow the sorted ones in their original order.
			sortedPathList.addAll(invalidPathList);
			return sortedPathList;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(321)]
		private int getParamMode()
		{
			// The result is compared in substituteVariables against BaseTag's parameter mode
			// constants.
			return this.properties.getApiInt("sql.parameters");
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 60, 130, 108, 100, 162, 104, 109, 194, 104, 
				179, 115, 200, 113, 103, 139, 125, 143, 141, 183, 
				2, 225, 70, 127, 13, 103, 105, 105, 110, 140, 
				112, 98, 233, 69, 113, 159, 8, 107, 159, 17, 
				127, 1})]
		private string replaceParam(string sql, object param, bool noQuotes)
		{
			// A non-zero charPos means the value will be wrapped in single quotes; noQuotes true
			// sets it to 1.
			int charPos = noQuotes ? 1 : 0;
			// Only the first "~^|" marker is replaced per call; without one the text is returned
			// unchanged.
			int pos = java.lang.@String.instancehelper_indexOf(sql, "~^|");
			if (pos == - 1)
			{
				return sql;
			}
			// A result set is replaced by its query text and is never quoted.
			if (param is net.obteren.datasource.abstract_datasource.IDataSourceResultSet)
			{
				param = ((net.obteren.datasource.abstract_datasource.IDataSourceResultSet)param).getResultSetQuery();
				charPos = 0;
			}
			if (param is net.obteren.datasource.abstract_datasource.DataSourceResultRow)
			{
				// A row contributes the value of its first column.
				param = ((net.obteren.datasource.abstract_datasource.IDataSourceResultRow)param).getValue(1, "");
			}
			// Any other object that is not a string or a number becomes its toString text.
			if (!(param is string) && !(param is java.lang.Number) && param != null)
			{
				param = java.lang.Object.instancehelper_toString(param);
			}
			// Quoted text that looks numeric is parsed as a Double if it contains "." and as a
			// Long otherwise, and is then left unquoted, so "42" is inserted as 42. If parsing
			// fails it stays quoted text.
			if ((charPos != 0) && (param is string))
			{
				string value = (string)param;
				if (net.obteren.util.number.NumberUtils.isProbablyANumber(value))
				{
					try
					{
						if (java.lang.@String.instancehelper_contains(value, java.lang.CharSequence.Cast(".")))
						{
							param = java.lang.Double.valueOf(java.lang.Double.parseDouble(value));
						}
						else
						{
							param = java.lang.Long.valueOf(java.lang.Long.parseLong(value));
						}
						charPos = 0;
					}
					catch (System.Exception)
					{
					}
				}
			}
			// Null becomes empty text. Bracketed segments are copied verbatim and the other runs
			// are escaped by JsonPath's utility.
			java.util.regex.Matcher m = net.obteren.datasource.json.JsonQueryHelper.p.matcher(java.lang.CharSequence.Cast(param != null ? java.lang.Object.instancehelper_toString(param) : ""));
			java.lang.StringBuffer paramBuffer = new java.lang.StringBuffer();
			while (m.find())
			{
				string tmp = m.group();
				if (java.lang.@String.instancehelper_startsWith(tmp, "["))
				{
					paramBuffer.append(tmp);
				}
				else
				{
					paramBuffer.append(com.jayway.jsonpath.@internal.Utils.escape(tmp, true));
				}
			}
			string parameters = paramBuffer.toString();
			// Text already starting with a quote is not wrapped again; "Bob" with quoting becomes
			// "'Bob'".
			if (!java.lang.@String.instancehelper_startsWith(parameters, "'") && charPos != 0)
			{
				parameters = java.lang.@String.instancehelper_concat(java.lang.@String.instancehelper_concat("'", parameters), "'");
			}
			string query;
			// The marker is three characters long, so any text after it is appended. "name ==
			// ~^|)]" with "Bob" quoted becomes "name == 'Bob')]".
			if (java.lang.@String.instancehelper_length(sql) > (pos + 3))
			{
				query = java.lang.@String.instancehelper_concat(java.lang.@String.instancehelper_concat(java.lang.@String.instancehelper_substring(sql, 0, pos), parameters), java.lang.@String.instancehelper_substring(sql, pos + 3));
			}
			else
			{
				query = java.lang.@String.instancehelper_concat(java.lang.@String.instancehelper_substring(sql, 0, pos), parameters);
			}
			return query;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				26, 102, 108, 108, 98, 127, 0, 110, 107, 127, 
				9, 211, 127, 0, 110, 119, 191, 19, 103, 135, 
				111, 111, 122, 111, 113, 115, 110, 63, 21, 168, 
				253, 71, 226, 60, 98, 105, 109, 180, 103, 113, 
				107, 127, 19, 241, 61, 235, 71, 110})]
		public virtual net.obteren.datasource.abstract_datasource.IDataSourceResultSet getQueryResults(string query, string tagType_)
		{
			// int.MaxValue makes the limit a no-op unless ".limit(" is found.
			int limitPos = int.MaxValue;
			// Both positions come from the original query and are later used only to decide which
			// extension runs first.
			int intLimitPos = java.lang.@String.instancehelper_indexOf(query, ".limit");
			int intOrderbyPos = java.lang.@String.instancehelper_indexOf(query, ".orderby");
			string parameters = null;
			if (java.lang.@String.instancehelper_contains(query, java.lang.CharSequence.Cast(".limit(")))
			{
				int startPos = java.lang.@String.instancehelper_indexOf(query, ")", intLimitPos);
				string intLimit = java.lang.@String.instancehelper_substring(query, intLimitPos, startPos);
				query = java.lang.@String.instancehelper_concat(java.lang.@String.instancehelper_substring(query, 0, intLimitPos), java.lang.@String.instancehelper_substring(query, startPos + 1));
				// The cut text runs from ".limit" up to ")", e.g. ".limit(3" for "$.a.limit(3)";
				// characters from index 7 give "3". The whole ".limit(3)" is removed from the
				// query.
				limitPos = java.lang.Integer.parseInt(java.lang.@String.instancehelper_trim(java.lang.@String.instancehelper_substring(intLimit, 7)));
			}
			if (java.lang.@String.instancehelper_contains(query, java.lang.CharSequence.Cast(".orderby(")))
			{
				int startPos = java.lang.@String.instancehelper_indexOf(query, ")", intOrderbyPos);
				// The ".orderby" index is looked up again because removing the limit may have
				// shifted it; the parameters start after ".orderby(", so "$.a.orderby(price,1)"
				// gives "price,1".
				parameters = java.lang.@String.instancehelper_substring(query, java.lang.@String.instancehelper_indexOf(query, ".orderby") + 9, startPos);
				query = java.lang.@String.instancehelper_concat(java.lang.@String.instancehelper_substring(query, 0, java.lang.@String.instancehelper_indexOf(query, ".orderby")), java.lang.@String.instancehelper_substring(query, startPos + 1));
			}
			java.util.ArrayList valueArray = new java.util.ArrayList();
			java.util.ArrayList pathArray = new java.util.ArrayList();
			try
			{
				this.ExecuteJsonPathQuery(tagType_, valueArray, query, net.obteren.datasource.json.JsonDataSource.QueryMode.RESULTS);
				// The same stripped query runs twice; values and paths come back in matching
				// order.
				this.ExecuteJsonPathQuery(tagType_, pathArray, query, net.obteren.datasource.json.JsonDataSource.QueryMode.PATH_LIST);
				// With one path but several values, as when a single matched array was flattened,
				// an index is appended per value, e.g. "$['items']" with three values gives
				// "$['items'][0]" to "$['items'][2]". A path already ending in an index is left
				// alone.
				if ((pathArray.size() == 1) && (valueArray.size() > 1))
				{
					string val = java.lang.Object.instancehelper_toString(pathArray.get(0));
					if (!java.lang.@String.instancehelper_matches(val, ".*\\[\\d+\\]$"))
					{
						java.util.ArrayList converted = new java.util.ArrayList(valueArray.size());
						for (int i = 0; i < valueArray.size(); i++)
						{
							converted.add(val + "[" + i + "]");
						}
						pathArray = converted;
					}
				}
			}
			catch (System.Exception e)
			{
				// DataSourceException passes through as is; anything else is wrapped with
				// INVALID_SELECT and the query.
				if (e is net.obteren.env.DataSourceException)
				{
					throw (net.obteren.env.DataSourceException)e;
				}
				throw new net.obteren.env.DataSourceException("Failed to evaluate jpath expression", query, e, net.obteren.env.DataSourceException.INVALID_SELECT);
			}
			java.util.ArrayList pathList = new java.util.ArrayList();
			for (int i = 0; i < valueArray.size(); i++)
			{
				object value = valueArray.get(i);
				// When there are fewer paths than values, the remaining values reuse the last
				// path.
				string translatedPath = pathArray.size() <= i ? java.lang.Object.instancehelper_toString(pathArray.get(pathArray.size() - 1)) : java.lang.Object.instancehelper_toString(pathArray.get(i));
				pathList.add(new net.obteren.util.TwoTuple(value, translatedPath));
			}
			java.util.List result = this.applyObterenJPathExtensions(limitPos, intLimitPos, intOrderbyPos, parameters, pathList);
			return this.createJsonResultSet(result, query, tagType_);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				161, 29, 99, 130, 104, 135, 104, 101, 179, 104, 
				113, 99, 98, 174})]
		public virtual string valueToString(object @object)
		{
			// Unwrapping order: null, then string as is, then a row's first column, then a result
			// set's first row and column (null if the set has no rows), and finally toString.
			if (@object == null)
			{
				return null;
			}
			if (@object is string)
			{
				return (string)@object;
			}
			if (@object is net.obteren.datasource.json.JsonResultRow)
			{
				net.obteren.env.TRAP.trap();
				@object = ((net.obteren.datasource.json.JsonResultRow)@object).getValue(1, "");
			}
			if (@object is net.obteren.datasource.json.JsonResultSet)
			{
				net.obteren.datasource.json.JsonResultRow row = (net.obteren.datasource.json.JsonResultRow)((net.obteren.datasource.json.JsonResultSet)@object).getFirst();
				if (row == null)
				{
					return null;
				}
				@object = row.getValue(1, "");
			}
			return java.lang.Object.instancehelper_toString(@object);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				161, 56, 99, 105})]
		public virtual java.util.Iterator selectNodes(net.obteren.datasource.abstract_datasource.IDataSourceResultSet resultSet)
		{
			// A null result set yields an empty iterator rather than null.
			if (resultSet != null)
			{
				return resultSet.getRowIterator();
			}
			return java.util.Collections.emptyList().iterator();
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				161, 63, 104, 98})]
		public virtual bool isValidSet(object value)
		{
			// Only a JsonResultSet counts as a valid set.
			if (value is net.obteren.datasource.json.JsonResultSet)
			{
				return true;
			}
			return false;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(440)]
		public virtual string getValueFromKey(object o)
		{
			return java.lang.Object.instancehelper_toString(o);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[global::IKVM.Attributes.LineNumberTable(445)]
		public virtual bool isValidQuery(string query)
		{
			return net.obteren.util.StringUtils.isJsonSelect(query);
		}
		
		public virtual string fixQuery(string query, net.obteren.datasource.abstract_datasource.IDataSourceResultRow resultRow)
		{
			return query;
		}
		
		public virtual object resultSetToString(string query)
		{
			return query;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public virtual net.obteren.datasource.json.JsonResultSet createJsonResultSet(java.util.List resultList, java.util.List pathList, string query, string tagType)
		{
			return new net.obteren.datasource.json.JsonResultSet(resultList, pathList, query, tagType);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				160, 180, 106, 108, 135, 122, 158, 101, 105, 110, 
				130, 105, 123, 142, 105, 98, 105, 130, 236, 43, 
				233, 87})]
		public virtual string substituteVariables(string[] queryParts, object[] toInsert, string query, java.util.List parameters)
		{
			// Each value fills the next "~^|" marker from left to right, because replaceParam
			// always replaces the first one left. The parameter mode is read again on every pass.
			for (int i = 0; i < toInsert.Length; i++)
			{
				int paren = java.lang.@String.instancehelper_indexOf(query, "~^|");
				int paramMode = this.getParamMode();
				bool paramFound = false;
				// Quoting applies when there is no matching parameter entry or the mode is
				// always-param or params, and only if the marker is preceded by a character other
				// than '.' or '['. "== ~^|" is quoted, "$.~^|" is not, and a marker at position 0
				// is never quoted.
				if (i >= parameters.size() || paramMode == net.obteren.tags.BaseTag.PARAM_MODE_ALWAYS_PARAM || paramMode == net.obteren.tags.BaseTag.PARAM_MODE_PARAMS)
				{
					if ((paren > 0 && java.lang.@String.instancehelper_charAt(query, paren - 1) != '.' && java.lang.@String.instancehelper_charAt(query, paren - 1) != '['))
					{
						paramFound = true;
					}
				}
				object val = toInsert[i];
				if (val is net.obteren.datasource.json.JsonResultRow)
				{
					// A row is inserted as its unique path, unquoted.
					val = ((net.obteren.datasource.json.JsonResultRow)val).getUniquePath();
					paramFound = false;
				}
				if (val is net.obteren.datasource.json.JsonResultSet)
				{
					// A result set is inserted as its query text, quoted only when the matching
					// parameter's result value is a string; this reads parameters at index i.
					paramFound = ((net.obteren.datasource.abstract_datasource.VarResults)parameters.get(i)).getResultValue() is string;
					val = ((net.obteren.datasource.json.JsonResultSet)val).query;
				}
				// Numbers and booleans are always inserted unquoted.
				if (val is java.lang.Number)
				{
					paramFound = false;
				}
				if (val is java.lang.Boolean)
				{
					paramFound = false;
				}
				query = this.replaceParam(query, val, paramFound);
			}
			return query;
		}
	}
}
