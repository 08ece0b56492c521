/*
 * Builds a design-time metadata tree for JSON data nodes. Tag-facing queries go to shared helper
 * methods, while GetMetaDataHelper runs a JSON path query, normalizes each result into Newtonsoft
 * JObject or JArray values and walks them recursively into MetaDataElement nodes. Every node
 * carries a select expression of the form "${path}", and AddMetaDataNode merges nodes with equal
 * selects so repeated records collapse into one schema. Leaf types come from
 * ConvertToTreeDataClass, which turns a JSON token into a CLR value, and TypeToDbType, which maps
 * that value to a DbType; a node that has children is typed DbType.Object instead.
 */
namespace OblaLor.net.obteren.datasource.json
{
    using global::net.obteren.datasource;
    using global::net.obteren.datasource.abstract_datasource;
    using global::net.obteren.datasource.json;
    using global::net.obteren.env;
    using global::net.obteren.tags;
    using System;
    using System.Collections;
    using java.util;
    using global::net.obteren.util;
    using System.Collections.Generic;
    using System.Data;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using global::net.minidev.json;
    using ObterenInterfaces.net.obteren.datasource;
    using OblaLor.net.obteren.datasource.abstract_datasource;
    using System.Linq;

    public partial class JsonDataSourceDotNet
    {
        /// <summary>
        /// Driver for JsonData Sources
        /// </summary>
        public partial class JsonDataNodeDotNet : IAbstractDataSourceMetaData
        {

            /// <summary>
            /// Get Meta Data tree for VarTags
            /// </summary>
            /// <param name="tag"></param>
            /// <param name="index"></param>
            /// <param name="stack"></param>
            /// <returns></returns>
            public IList<MetaDataElement> GetMetaData(BaseTag tag, int index, IList<DataSourceNode> stack)
            {
                // GetMetaData, GetForEach, GetQuery, GetSet and AdjustSelect each delegate to
                // AbstractDataSourceMetaDataHelper with this node as the first argument, so their
                // results come from that helper rather than from this class.
                return AbstractDataSourceMetaDataHelper.GetMetaData(this, tag, index, stack);
            }

            /// <summary>
            /// Get "ForEach VaRIABLE" from tag for ForEachTag
            /// </summary>
            /// <param name="tag"></param>
            /// <param name="stack"></param>
            /// <returns></returns>
            public object GetForEach(ForEachTag tag, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetForEach(this, tag, stack);
            }

            /// <summary>
            /// Get Query object for If and ForEachTag
            /// </summary>
            /// <param name="tag"></param>
            /// <param name="stack"></param>
            /// <returns></returns>
            public object GetQuery(BaseTag tag, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetQuery(this, tag, stack);
            }

            /// <summary>
            /// Get Value for SetTag, i.e. 
            /// 
            ///     type: "Set"
            ///     query: "$..[?(@.color=~ /.*EN/i)]"
            /// 
            ///     would find an element with color = "....EN" whereas query was ANY string ending with EN, ignoring case.
            ///     return the element found as a string.
            /// </summary>
            /// <param name="tag"></param>
            /// <param name="stack"></param>
            /// <returns></returns>
            public string GetSet(SetTag tag, IList<DataSourceNode> stack, Locale locale)
            {
                // The locale is forwarded unchanged to the helper along with the tag and stack.
                return AbstractDataSourceMetaDataHelper.GetSet(this, tag, stack, locale);
            }

            /// <summary>
            /// Return the "select" portion of the query
            /// but run custom logic for it.
            /// </summary>
            /// <param name="select"></param>
            /// <param name="stack"></param>
            /// <returns></returns>
            public string AdjustSelect(string select, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.AdjustSelect(this, select, stack);
            }

            public string TopNSelect(string query, int num)
            {
                // Top-N selection is not supported for Json; the query is returned unchanged.
                return query;
            }
            /// <summary>
            /// Metadata type-specific implementation The jobject implementation
            /// </summary>
            /// <param name="query"></param>
            /// <param name="varName"></param>
            /// <param name="stack"></param>
            /// <param name="tagType"></param>
            /// <param name="tagXmlType"></param>
            /// <returns></returns>
            public IList<MetaDataElement> GetMetaDataHelper(string query, string varName, IEnumerable<DataSourceNode> stack, string tagType, int tagXmlType)
            {
                // The stack is copied to an array for the query; a null result set comes back as
                // an empty list, which takes the early return below.
                List<object> jsonData = executeForMetadata(query, stack.ToArray(), tagType);
                List<MetaDataElement> returnList = new List<MetaDataElement>();
                // queryMode stays 0 and is only forwarded to GetMetaDataChildren, which passes it
                // on through its recursion without reading it.
                int queryMode = 0;

                // if jsonData returns JSON text, we need to parse into JObject or JArray.
                for (int i = 0; i < jsonData.Count;)
                {
                    Object item = jsonData[i];

                    // This test runs first, so a result that is both a Map and a JSONObject takes
                    // this branch; both branches produce a JObject anyway.
                    if (item is java.util.Map)
                    {
                        string text = JSONObject.toJSONString((java.util.Map)item);
                        jsonData[i] = JObject.Parse(text);
                    }
                    else if (item is JSONArray)
                    {
                        var text = ((JSONArray)item).toJSONString();
                        jsonData[i] = JArray.Parse(text);
                    }
                    else if (item is JSONObject)
                    {
                        var text = ((JSONObject)item).toJSONString();
                        jsonData[i] = JObject.Parse(text);
                    }
                    i++;
                }
                // cord out empty results.
                if (jsonData.Count == 0)
                {
                    // An empty query result returns an empty list, not the wrapper root built at
                    // the end; a non-empty result whose items match no branch still gets that root
                    // with no children.
                    return returnList;
                }
                foreach (var listItem in jsonData)
                {
                    // Only enumerable results are walked. A JObject enumerates key/value pairs and
                    // a JArray enumerates its tokens, and that decides which branch below each
                    // item takes.
                    if (!(listItem is IEnumerable ie))
                    {
                        continue;
                    }
                    foreach (var item in ie)
                    {
                        // An array of objects: each object's properties become direct children of
                        // the root with no index in the path. For example,
                        // [{"a":1},{"a":2,"b":"x"}] with varName "r" leaves the root with only
                        // "${r.a}" (Int32) and "${r.b}" (String) after merging.
                        if (listItem is JArray && item is JObject jObjectItem)
                        {
                            foreach (KeyValuePair<string, JToken> pair in jObjectItem)
                            {
                                List<MetaDataElement> children = null;
                                if (pair.Value is JObject)
                                {
                                    children = GetMetaDataChildren($"{varName}.{pair.Key}", (JObject)pair.Value, stack, queryMode);
                                }
                                else if (pair.Value is JArray)
                                {
                                    children = GetMetaDataChildren($"{varName}.{pair.Key}", (JArray)pair.Value, stack, queryMode);
                                }
                                else
                                {
                                    children = new List<MetaDataElement>();
                                }

                                DbType dbtype;
                                // A property with nested children is typed Object and becomes a
                                // GROUP; otherwise its value decides the type, e.g. 3000000000
                                // fails Int32.Parse, parses as Int64 and maps to DbType.Int64.
                                if (children.Count > 0)
                                {
                                    dbtype = DbType.Object;
                                }
                                else
                                {
                                    dbtype = TypeToDbType(ConvertToTreeDataClass(tagType, pair.Value));
                                }

                                // Name and caption are both the key, and the select wraps the
                                // dotted path in "${...}", so key "b" under "r" gives "${r.b}";
                                // AddMetaDataNode uses that select to drop repeats.
                                var nodeToAdd = new MetaDataElement(pair.Key, pair.Key, $"${{{varName}.{pair.Key}}}", null, dbtype, dbtype == DbType.Object ? MetaDataElement.NODE_TYPE.GROUP : MetaDataElement.NODE_TYPE.ELEMENT, children);
                                AddMetaDataNode(returnList, nodeToAdd);
                            }
                            continue;
                        }
                        // An array of arrays: each inner element becomes a node named by its
                        // position, e.g. "[0]" with select "${r.[0]}". The counter restarts for
                        // every inner array, so the first elements of all inner arrays share one
                        // select and are merged.
                        if (listItem is JArray && item is JArray jArray)
                        {
                            var i = 0;
                            foreach (var token in jArray)
                            {
                                List<MetaDataElement> children = new List<MetaDataElement>();
                                // Scalars keep the empty child list, so their type comes from the
                                // value; only objects and arrays are walked, with the index placed
                                // in the path.
                                switch (token)
                                {
                                    case JObject jObject:
                                        children = GetMetaDataChildren($"{varName}.[{i}]", jObject, stack, queryMode);
                                        break;
                                    case JArray jArray1:
                                        children = GetMetaDataChildren($"{varName}.[{i}]", jArray1, stack, queryMode);
                                        break;
                                }

                                DbType dbtype;
                                if (children.Count > 0)
                                {
                                    dbtype = DbType.Object;
                                }
                                else
                                {
                                    dbtype = TypeToDbType(ConvertToTreeDataClass(tagType, token));
                                }

                                var nodeToAdd = new MetaDataElement($"[{i}]", $"[{i}]", $"${{{varName}.[{i}]}}", null, dbtype, MetaDataElement.NODE_TYPE.ELEMENT, children);
                                AddMetaDataNode(returnList, nodeToAdd);
                                i++;
                            }
                            continue;
                        }
                        // An object result enumerates KeyValuePair items; a JProperty item is
                        // turned into the same pair shape so both follow one path, the same
                        // property handling used for arrays of objects above.
                        if (item is KeyValuePair<string, JToken> || item is JProperty)
                        {
                            KeyValuePair<string, JToken> pair;
                            if (item is JProperty property)
                            {
                                pair = new KeyValuePair<string, JToken>(property.Name, property.Value);
                            }
                            else
                            {
                                pair = (KeyValuePair<string, JToken>)item;
                            }

                            List<MetaDataElement> children = null;
                            if (pair.Value is JObject)
                            {
                                children = GetMetaDataChildren($"{varName}.{pair.Key}", (JObject)pair.Value, stack, queryMode);
                            }
                            else if (pair.Value is JArray)
                            {
                                children = GetMetaDataChildren($"{varName}.{pair.Key}", (JArray)pair.Value, stack, queryMode);
                            }
                            else
                            {
                                children = new List<MetaDataElement>();
                            }

                            DbType dbtype;
                            if (children.Count > 0)
                            {
                                dbtype = DbType.Object;
                            }
                            else
                            {
                                dbtype = TypeToDbType(ConvertToTreeDataClass(tagType, pair.Value));
                            }

                            var nodeToAdd = new MetaDataElement(pair.Key, pair.Key, $"${{{varName}.{pair.Key}}}", null, dbtype, dbtype == DbType.Object ? MetaDataElement.NODE_TYPE.GROUP : MetaDataElement.NODE_TYPE.ELEMENT, children);
                            AddMetaDataNode(returnList, nodeToAdd);
                        }
                    }
                }
                // Whatever was collected is wrapped in a single GROUP root whose name, caption and
                // select are all "${varName}", so this return gives the caller a one-element list.
                return new List<MetaDataElement>() { new MetaDataElement($"${{{varName}}}", $"${{{varName}}}", $"${{{varName}}}", null, DbType.Object, MetaDataElement.NODE_TYPE.GROUP, returnList) };
            }

            /// <summary>
            /// Helper for GetMetaData
            /// </summary>
            /// <param name="val"></param>
            /// <returns></returns>
            private static DbType TypeToDbType(object val)
            {
                // Values with no listed type, such as null, byte arrays or a JArray returned for
                // ForEach, map to DbType.Object.
                return val switch
                {
                    byte _ => DbType.Byte,
                    short _ => DbType.Int16,
                    int _ => DbType.Int32,
                    long _ => DbType.Int64,
                    string _ => DbType.String,
                    bool _ => DbType.Boolean,
                    DateTime _ => DbType.DateTime,
                    double _ => DbType.Double,
                    float _ => DbType.Single,
                    decimal _ => DbType.Decimal,
                    _ => DbType.Object,
                };
            }



            /// <summary>
            /// Set properties associated with parsing error
            /// </summary>
            /// <param name="dse"></param>
            /// <param name="tag"></param>
            /// <param name="stack"></param>
            public void SetDseProps(DataSourceException dse, BaseTag tag, DataSourceNode[] stack)
            {
                // Delegates to the owning data source held in abstractDataSource, passing the same
                // exception, tag and stack.
                abstractDataSource.SetDseProps(dse, tag, stack);
            }

            /// <summary>
            /// Returns a list of json results -- 
            /// Example query:
            /// $.stores.book[*].title
            /// $.stores.book[1].title
            /// </summary>
            /// <param name="query"></param>
            /// <param name="stack"></param>
            /// <param name="tagType"></param>
            /// <returns></returns>
            private List<object> executeForMetadata(string query, IList<DataSourceNode> stack, string tagType)
            {
                int queryMode = 0;
                // The result set from getResult(false) is cast to JsonResultSetDotNet, the type
                // JsonQueryHelperDotNet creates; a result set of another type would throw
                // InvalidCastException at this cast.
                JsonResultSetDotNet exec = (JsonResultSetDotNet)parse(query, stack.ToArray(), queryMode, 0, tagType, false).getResult(false);
                // A null result means no data; returning an empty list lets the caller's
                // normalization loop and early return run unchanged.
                if (exec == null)
                {
                    return new List<object>();
                }
                else
                {
                    return exec.JpathResultList;
                }
            }


            /// <summary>
            /// Merges by Select. A new node is appended only if no node in the list has the same
            /// select. On a match, each incoming child whose select is missing under the existing
            /// node is added (the recursive call then just appends it), while children already
            /// present are skipped together with their own descendants, and the existing node keeps
            /// its type.
            /// </summary>
            private static void AddMetaDataNode(List<MetaDataElement> metaData, MetaDataElement toAdd)
            {
                // Find returns the first match; because nodes enter the list only when no match
                // exists, a list built through this method holds at most one node per select.
                MetaDataElement metaDataElement = metaData.Find(meta => meta.Select.Equals(toAdd.Select));
                if (metaDataElement != null)
                {
                    //check children
                    foreach (MetaDataElement child in toAdd.Children)
                    {
                        var existingaChild = metaDataElement.Children.Any(c => c.Select.Equals(child.Select));
                        if (!existingaChild)
                        {
                            AddMetaDataNode(metaDataElement.Children, child);
                        }
                    }
                }
                else
                {
                    metaData.Add(toAdd);
                }
            }


            /// <summary>
            /// Array elements share the parent path because no index is added, so the keys of all
            /// object elements are merged into one set of children. For [{"a":1},{"b":true}] under
            /// "r.list" the result is "${r.list.a}" (Int32) and "${r.list.b}" (Boolean). Nested
            /// arrays flatten into the same level.
            /// </summary>
            private List<MetaDataElement> GetMetaDataChildren(string query, JArray array, IEnumerable<DataSourceNode> stack, int queryMode)
            {
                List<MetaDataElement> children = new List<MetaDataElement>();
                foreach (var token in array)
                {
                    // add to metadata if not exist
                    List<MetaDataElement> subChildren = null;
                    // since key is unknown for array
                    if (token is JArray)
                    {
                        subChildren = GetMetaDataChildren($"{query}", (JArray)token, stack, queryMode);
                    }
                    else if (token is JObject)
                    {
                        subChildren = GetMetaDataChildren($"{query}", (JObject)token, stack, queryMode);
                    }
                    // subChildren stays null for scalar elements, so they add nothing.
                    if (subChildren != null)
                    {

                        foreach (var metaElement in subChildren)
                        {
                            //check metaDataElements before adding new node
                            AddMetaDataNode(children, metaElement);
                        }

                    }
                }
                return children;
            }

            /// <summary>
            /// Each property becomes one node with the key as name and caption and "${query.key}"
            /// as select. Children come from recursing into object or array values. A value without
            /// children is typed through ConvertToTreeDataClass with an empty tag type, so the
            /// BITMAP and ForEach rules there never apply below the top level.
            /// </summary>
            List<MetaDataElement> GetMetaDataChildren(string query, JObject token, IEnumerable<DataSourceNode> stack, int queryMode)
            {
                List<MetaDataElement> children = new List<MetaDataElement>();
                foreach (var kvp in token)
                {
                    // get deeper for metadata
                    List<MetaDataElement> subChildren = null;
                    if (kvp.Value is JObject)
                    {
                        subChildren = GetMetaDataChildren($"{query}.{kvp.Key}", (JObject)kvp.Value, stack, queryMode);
                    }
                    else if (kvp.Value is JArray)
                    {
                        subChildren = GetMetaDataChildren($"{query}.{kvp.Key}", (JArray)kvp.Value, stack, queryMode);
                    }
                    else
                    {
                        // create empty subchildren, because odds are that the 
                        // JValue object doesn't have children.
                        subChildren = new List<MetaDataElement>();
                    }

                    DbType dbtype;
                    if (subChildren.Count > 0)
                    {
                        dbtype = DbType.Object;
                    }
                    else
                    {
                        dbtype = TypeToDbType(ConvertToTreeDataClass("", kvp.Value));
                    }

                    // Children are added here without the select check of AddMetaDataNode; a
                    // JObject holds each key once, so selects don't repeat within one object.
                    children.Add(
                        new MetaDataElement(kvp.Key, kvp.Key, $"${{{query}.{kvp.Key}}}", null,
                        dbtype, dbtype == DbType.Object ? MetaDataElement.NODE_TYPE.GROUP : MetaDataElement.NODE_TYPE.ELEMENT, subChildren)
                        );
                }

                return children;
            }


            /// <summary>
            /// Helper to mimic behavior in JsonQueryHelper Dot NET
            /// without having to change the underlying jsonquery
            /// helper subclass.
            /// </summary>	
            /// <returns></returns>
            private static object ConvertToTreeDataClass(string tagType_, object entity)
            {
                // A null input returns null, which TypeToDbType maps to Object.
                if (entity == null)
                {
                    return null;
                }
                // Strings are unwrapped and fall through to the BITMAP and string checks below.
                // Integers, floats, booleans and dates are reparsed from their text and returned
                // at once. Bytes are unwrapped to byte[] and fall through. Any other JValue type
                // reaches the final ToString.
                if (entity is JValue val)
                {
                    if (val.Type == JTokenType.String)
                    {
                        entity = val.ToString();
                    }
                    if (val.Type == JTokenType.Integer)
                    {
                        // Int32 is tried first and Int64 on failure, so 42 returns an int and
                        // 3000000000 returns a long; text neither can parse throws
                        // DataSourceException with the parse error as the inner exception.
                        try
                        {
                            return Int32.Parse(val.ToString());
                        }
                        catch (Exception)
                        {
                            try
                            {
                                return Int64.Parse(val.ToString());
                            }
                            catch (Exception ex)
                            {
                                throw new DataSourceException("Could not parse the JSON value!", ex, 0);
                            }
                        }
                    }
                    if (val.Type == JTokenType.Float)
                    {
                        try
                        {
                            return Double.Parse(val.ToString());
                        }
                        catch (Exception ex)
                        {
                            throw new DataSourceException("Could not parse the JSON value!", ex, 0);
                        }
                    }
                    if (val.Type == JTokenType.Boolean)
                    {
                        try
                        {
                            return Boolean.Parse(val.ToString());
                        }
                        catch (Exception ex)
                        {
                            throw new DataSourceException("Could not parse the JSON value!", ex, 0);
                        }
                    }
                    if (val.Type == JTokenType.Date)
                    {
                        try
                        {
                            return DateTime.Parse(val.ToString());
                        }
                        catch (Exception ex)
                        {
                            throw new DataSourceException("Could not parse the JSON value!", ex, 0);
                        }
                    }
                    if (val.Type == JTokenType.Bytes)
                    {
                        try
                        {
                            // Uses Newtonsoft's explicit JValue-to-byte[] conversion; a failure is
                            // wrapped in DataSourceException like the other cases.
                            entity = (byte[])val;
                        }
                        catch (Exception ex)
                        {
                            throw new DataSourceException("Could not parse the JSON value!", ex, 0);
                        }
                    }
                }

                // With tag type "BITMAP" a string is read as Base64 and decoded to bytes; other
                // tag types keep the string.
                if (tagType_ == "BITMAP" && entity is string)
                {
                    // parse Base64 encoded bitmap.
                    return global::System.Convert.FromBase64String((string)entity);
                }


                // With BITMAP, each element is converted and narrowed with Convert.ToByte, so
                // [255,0] becomes two bytes. Otherwise an empty array gives null, ForEach keeps
                // the whole array, and any other tag type converts only the first element, so
                // [7,"x"] gives 7.
                if (entity is JArray array)
                {
                    if (tagType_ == "BITMAP")
                    {
                        var bytes = new byte[array.Count];
                        for (int i = 0; i < array.Count; i++)
                        {
                            bytes[i] = global::System.Convert.ToByte(ConvertToTreeDataClass(tagType_, array[i]));
                        }
                        return bytes;
                    }

                    if (array.Count <= 0)
                    {
                        return null;
                    }

                    if (tagType_ == "ForEach")
                    {
                        return array;
                    }

                    return ConvertToTreeDataClass(tagType_, array[0]);
                }

                // Numbers and booleans that are already CLR values pass through unchanged.
                if (entity is double || entity is float || entity is int || entity is long)
                {
                    return entity;
                }

                if (entity is bool)
                {
                    return entity;
                }

                if (entity is ParsedQuery)
                {
                    return entity;
                }

                // An object is reduced to the value of its first property and converted
                // recursively; an empty object leaves firstObj null, which returns null.
                if (entity is JObject)
                {
                    object firstObj = null;
                    foreach (KeyValuePair<string, JToken> kvp in (JObject)entity)
                    {
                        firstObj = kvp.Value;
                        break;
                    }
                    return ConvertToTreeDataClass(tagType_, firstObj);
                }

                if (entity is string)
                {
                    return entity;
                }

                if (entity is int[])
                {
                    return entity;
                }

                if (entity is byte[])
                {
                    return entity;
                }

                if (entity is DateTime)
                {
                    return entity;
                }

                // Anything not matched above is returned as its string form.
                return entity.ToString();
            }
        }
    }
}
