/*
 * Result set for JsonPath queries. It keeps its own parallel lists of results and paths, where
 * entry i of pathList is the path of result i. For ForEach use it makes repeated paths unique by
 * adding an index, and it answers the column calls from the first row. GetDataTable turns the
 * results into a tree with one root. It classifies them as an array, a single field or a single
 * object and builds the nodes with JsonTreeBuilder. For queries ending in ".*" it then renames the
 * root's children from quoted names in the paths.
 */
using ikvm.extensions;
using java.util;
using net.minidev.json;
using net.obteren.datasource;
using net.obteren.tags;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using OblaLor.net.obteren.datasource.abstract_datasource;
using net.obteren.util;
using Ixberia.net.obteren.utils;
using net.obteren.datasource.json;

namespace OblaLor.net.obteren.datasource.json
{
    public class JsonResultSetDotNet : JsonResultSet, IDataSourceDotNetResultSet
    {
        private readonly List pathList;
        private readonly List resultList;

        /// <summary>
        /// Stores references to the caller's lists, so later changes to them are seen here.
        /// </summary>
        public JsonResultSetDotNet(List resultList, List pathList, string query, string tagType)
            : base(resultList, pathList, query, tagType)
        {
            this.pathList = pathList;
            this.resultList = resultList;
        }

        /// <summary>
        /// Each record must be a TwoTuple of (result, path), or the cast throws; it is split into
        /// two lists that keep the same order.
        /// </summary>
        public JsonResultSetDotNet(List records, string query, string tagType)
            : base(records, query, tagType)
        {
            this.pathList = new ArrayList();
            this.resultList = new ArrayList();
            for (int i = 0; i < records.size(); i++)
            {
                TwoTuple rec = (TwoTuple)records.get(i);
                resultList.add(rec.first);
                pathList.add(rec.second);
            }
        }

		/// <summary>
		/// After the base fix, for example "$.items" at i = 2 becomes "$.items[2]". Paths that
		/// already end in "]" and non-string paths are written back unchanged.
		/// </summary>
		public override void fixPathForEach()
		{
            base.fixPathForEach();

            // json returns results without index value making the 2nd+ results identical; fix this
            for (int i = 0 ; i < pathList.size() ; i++)
            {
                var path = pathList.get(i);

				string stringPath = path as string;
				// we allow null path as it is used for BarCodes and HTML with a static (no queries) data source.
				if (stringPath != null && !stringPath.EndsWith("]"))
					path = stringPath + "[" + i + "]";

				pathList.set(i, path);
            }
		}

        /// <summary>
        /// The tag, stack and window parameters are ignored; the whole tree is rebuilt from all
        /// results on every call.
        /// </summary>
        public object GetDataTable(BaseTag tag, IList<DataSourceNode> stack, int begin = 0, int step = 1, int end = 1)
        {
            return BuildTreeNodesFromJson(resultList, getResultSetQuery(), pathList);
        }

        public int GetNumColumns()
        {
            return getFirst()?.getFieldNames().Length ?? 0;
        }

        public string[] GetColumnNames()
        {
            if (getFirst() != null)
                return getFirst().getFieldNames();
            return new string[0];
        }

        /// <summary>
        /// Uses the runtime type of the field's value in the first row; a null value there gives a
        /// null Type instead of object.
        /// </summary>
        public Type GetColumnType(string fieldName)
        {
            var firstRow = getFirst();
            if (firstRow != null)
                return firstRow.getFieldEx(fieldName, 1, "").getValue()?.GetType();
            return typeof(object); // items are empty, so assume object
        }

        // used internally by Driver
        public List<object> JpathResultList
        {
            // Builds a fresh copy on each call, so changing the returned list leaves resultList
            // untouched.
            get
            {
                List<object> result = new List<object>();
                result.AddRange(resultList.toArray());
                return result;
            }
        }

        /// <summary>
        ///     Populates a tree data structure using the results retrieved from Json via JsonPath.
        /// </summary>
        /// <exception cref="Exception"></exception>
        private static List<LwTreeNode<object>> BuildTreeNodesFromJson(List javaResultList, string rawQuery, List resultPaths)
        {
            // The order of checks matters: two or more results are always treated as an array,
            // even if they are objects. A single scalar is a field, and a single map or object
            // string is an object. If no check matches, the root stays the "[Empty]" placeholder.
            List<object> results = new List<object>(javaResultList.toArray());
            var dataNodes = new List<LwTreeNode<object>>();
            var rootNode = new LwTreeNode<object>("[Empty]");
            string selectedPath = TryGetSelectedNodePath(rawQuery);
            if (IsArrayResult(results))
                rootNode = JsonTreeBuilder.BuildArrayNode(JArray.Parse(JSONArray.toJSONString(javaResultList)), selectedPath);
            else if (IsFieldResult(results))
            {
                // For example, "$.store.owner" with the result "Bob" gives the single node "owner
                // : Bob".
                string name = TryGetFieldPath(rawQuery);
                var value = new LwTreeNode<object>(name + " : " + (results[0]?.ToString()));
                rootNode = value;
            }
            else if (IsSingleObjectResult(results))
            {
                // Only the first result is used, since IsSingleObjectResult has checked that there
                // is exactly one.
                rootNode = JsonTreeBuilder.BuildObjectNode(ConvertJsonMapToJObject(javaResultList), selectedPath);
            }

            dataNodes.Add(rootNode);
            // record set behaves differently in that resultPaths has the result path information, not the actual results
            var text = new object[0];
            // The names come from the paths only for ".*" queries; in every other case no child is
            // renamed.
            if (rawQuery.EndsWith(".*"))
                text = resultPaths.toArray();
            if (text.Length != 0)
                AddMissingChildNodeNames(dataNodes, new List<object>(text));
            return dataNodes;
        }

        /// <summary>
        ///     json-iava library sometimes returns maps instead of Json strings; we need to 
        ///     convert them sometimes to use JObjects in JToken conversions
        /// </summary>
        /// <param name="javaResultList"></param>
        /// <returns></returns>
        private static JObject ConvertJsonMapToJObject(List javaResultList)
        {
            // A map is serialised first; anything else is assumed to be JSON object text already,
            // and JObject.Parse throws if it is not.
            object firstResult = javaResultList.get(0);
            string jsonString;
            if (firstResult is Map)
                jsonString = JSONObject.toJSONString((Map)firstResult);
            else
                jsonString = firstResult.ToString();
            return JObject.Parse(jsonString);
        }

        private static string TryGetFieldPath(string query)
        {
            try
            {
                // For example, "$.a.b" gives "b"; a query with no dot is returned whole, and one
                // ending in "." gives an empty string.
                int index = query.LastIndexOf(".") + 1;
                if (index > 0)
                {
                    int length = query.Length - index;
                    return query.Substring(index, length);
                }
                return query;
            }
            catch (Exception) { return query; }
        }

        /// <summary>
        /// True for exactly one result that is neither null nor an empty string.
        /// </summary>
        private static bool IsSingleObjectResult(List<object> results)
        {
            if (results.Count != 1)
                return false;
            if (results[0] is string)
                return (string)results[0] != "";
            return results[0] != null;
        }

        /// <summary>
        /// Renames the root's children by position, using the i-th path for the i-th child. Any
        /// exception ends the renaming silently and keeps the names already set.
        /// </summary>
        private static void AddMissingChildNodeNames(List<LwTreeNode<object>> nodes, List<object> resultPaths)
        {
            // result returned paths are in different format for result sets
            if (resultPaths == null)
                return;
            if (nodes.Count != 1)
                return;
            try
            {
                int resultIndex = 0;
                foreach (var node in nodes[0].Children)
                {
                    if (resultPaths.Count < resultIndex)
                        return;
                    var path = resultPaths[resultIndex].ToString();
                    string name = GetNameFromBracketSyntaxPath(path);
                    node.Value = name;
                    resultIndex++;
                }
            }
            catch
            {

            }
        }

        public static string GetNameFromBracketSyntaxPath(string query)
        {
            // Takes the last single-quoted segment and strips its quotes; for example,
            // "$['store']['book'][0]" gives "book". A path with no quotes is returned as it is.
            MatchCollection matches = Regex.Matches(query, "'[^']*'");

            if (matches.Count == 0)
                return query;
            return matches[matches.Count - 1].Value.Replace("'", "");
        }

        private static string TryGetSelectedNodePath(string query)
        {
            try
            {
                return GetSelectedNodePath(query);
            }
            catch (Exception) { return query; }
        }

        /// <summary>
        /// A string counts as a field only if it has no "{" or "["; a non-string counts if it is
        /// neither a Map nor a List. A null first result therefore also counts as a field.
        /// </summary>
        private static bool IsFieldResult(List<object> results)
        {
            if (results.Count == 0)
                return false;
            var result = results[0] as string;
            if (result != null)
                return !result.Contains("{") && !result.Contains("[");
            return !(results[0] is Map) && !(results[0] is List);
        }

        private static bool IsArrayResult(List<object> results)
        {
            // A single result counts as an array only if it is a JSONArray; a lone List of another
            // type does not.
            return results.Count > 1 || (results.Count == 1 && results[0] is JSONArray);
        }

        /// <summary>
        /// Trace: "$.store.book[*].*" loses ".*", then "[*]" to give "$.store.book", and the last
        /// segment ".book" with its dot removed gives "book". A function call such as ".length()"
        /// is removed the same way, and "$" alone stays "$".
        /// </summary>
        public static string GetSelectedNodePath(string query)
        {
            if (query.EndsWith(".*"))
                query = query.Substring(0, query.Length - 2); // remove .*
            // clone node indexes
            string namesAndIndecies = "[.]?\\[[^]]*\\]";
            query = Regex.Replace(query, namesAndIndecies, "");
            // any JsonPath function
            string function = ".[^.]*\\([^)]*\\)";
            query = Regex.Replace(query, function, "");
            // last nodename
            int lastNodeNameIndex = query.LastIndexOf(".");
            if (lastNodeNameIndex > 0)
                query = query.Substring(lastNodeNameIndex, query.Length - lastNodeNameIndex);
            // If its root node and no indexes or functions found then remove leading "."
            query = query.Replace(".", "");
            return query;
        }

        /// <summary>
        /// Makes every row of this set a JsonResultRowDotNet.
        /// </summary>
        protected override JsonResultRow createJsonResultRow(Object o, String query, string tagType)
        {
            return new JsonResultRowDotNet(o, query, tagType);
        }

        /// <summary>
        /// Does nothing; the result and path lists stay available after closing.
        /// </summary>
        public override void close()
        {
        }
    }
}
