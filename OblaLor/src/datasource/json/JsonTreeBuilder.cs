/*
 * Turns Newtonsoft JSON tokens into LwTreeNode trees and tags each node with an ENodeType under
 * NodeInfo["NodeType"]. Arrays and objects become nodes named by the short form of their path, and
 * nested containers recurse. Scalars become leaves whose values are converted by
 * convertToTreeDataClass, which also maps JSON values to CLR values according to a tag type such
 * as "BITMAP" or "ForEach".
 */
using ikvm.extensions;
using net.minidev.json;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Ixberia.net.obteren.utils;
using System.Linq;

namespace OblaLor.net.obteren.datasource.json
{
    internal class JsonTreeBuilder
    {
        /// <summary>
        ///     Build node and adds all elements becoming a cloned list
        /// </summary>
        public static LwTreeNode<object> BuildArrayNode(JArray jsonArray, string path)
        {
            // The node name is the part of the path after its last dot.
            var arrayNode = new LwTreeNode<object>(GetShortFormatNodeName(path));
            arrayNode.NodeInfo["NodeType"] = ENodeType.JsonArrayNode;
            // Must be added in reverse as we add items as firstChild
            foreach (var item in jsonArray.Values<JToken>().Reverse())
            {
                // A nested object or array is named from its own JSON path, not from the path
                // passed in.
                if (item is JObject)
                    arrayNode.AddNode(BuildObjectNode((JObject)item));
                else if (item is JArray)
                    arrayNode.AddNode(BuildArrayNode((JArray)item));
                else
                {
                    // Foreach values, (e.g. RecordSet[*].Entity)
                    var value = new LwTreeNode<object>(convertToTreeDataClass("ForEach", item) ?? System.DBNull.Value);
                    value.NodeInfo["NodeType"] = ENodeType.JsonArrayValueNode;
                    arrayNode.AddNode(value);
                }
            }
            return arrayNode;
        }

        /// <summary>
        /// Overload method that goes after the final array down in the case of multiple nested arrays
        /// going "array1[*].array2"
        /// </summary>
        public static LwTreeNode<object> BuildArrayNode(JArray jsonArray)
        {
            // For example, an array at "store.book" gives a node named "book".
            return BuildArrayNode(jsonArray, jsonArray.Path);
        }

        public static LwTreeNode<object> BuildObjectNode(JObject jsonObject, string path)
        {
            // The object's own path wins when it is non-empty and has no brackets; otherwise the
            // path passed in is used.
            if (!jsonObject.Path.isEmpty() &&
                !jsonObject.Path.contains("["))
                path = jsonObject.Path;

            // Cases with multiple arrays with indecies, we do not want all previous indecies
            path = CondenseMultipleArrayBrackets(path);

            var objectNode = new LwTreeNode<object>(GetShortFormatNodeName(path));
            objectNode.NodeInfo["NodeType"] = ENodeType.JsonObjectNode;
            foreach (var field in jsonObject)
            {
                var fieldNode = BuildFieldNode(field);
                objectNode.AddNode(fieldNode);
            }

            return objectNode;
        }

        public static LwTreeNode<object> BuildObjectNode(JObject jsonObject)
        {
            return BuildObjectNode(jsonObject, jsonObject.Path);
        }

        public static LwTreeNode<object> BuildFieldNode(KeyValuePair<string, JToken> field)
        {
            // Objects become object nodes, and arrays whose first element is an object or array
            // become array nodes. Empty arrays and arrays of scalars fall through to a leaf; an
            // empty array converts to null, then DBNull, whose text is empty, giving "key : ".
            if (field.Value is JObject)
                return BuildObjectNode((JObject)field.Value);
            if (field.Value is JArray)
            {
                JArray fieldAsJarray = (JArray)field.Value;
                if (fieldAsJarray.Count > 0 && fieldAsJarray[0] is JContainer)
                    return BuildArrayNode(fieldAsJarray);
            }

            object value = convertToTreeDataClass("ForEach", field.Value) ?? System.DBNull.Value;
            var valueNode = new LwTreeNode<object>(field.Key + " : " + value?.ToString());
            valueNode.NodeInfo["NodeType"] = ENodeType.JsonValueNode;
            return valueNode;
        }

        public static string GetShortFormatNodeName(string name)
        {
            // For example, "$.store.book" gives "book". With no dot, LastIndexOf gives -1, so
            // first is 0 and the whole name is kept. A trailing dot makes first equal the length,
            // which is reset to 0.
            int first = name.LastIndexOf(".", StringComparison.Ordinal) + 1;  // omit if a starting period is found
            if (first < 0 || first >= name.Length)
                first = 0;
            // substring here is the Java-style extension that takes an end index, not a length.
            return name.substring(first, name.Length);
        }

        private static string CondenseMultipleArrayBrackets(string path)
        {
            // More than one "[" keeps only the last bracket group; for example, "a[0].b[1].c[2]"
            // splits into 4 parts and gives "[2]".
            if (path.Split('[').Count() > 2)
            {
                var lastArrayIndex = path.LastIndexOf('[');
                var afterLastArrayIndex = path.LastIndexOf(']') + 1;
                path = path.Substring(lastArrayIndex, afterLastArrayIndex - lastArrayIndex);
            }

            return path;
        }

        /// <summary>
        /// JSON strings and bytes are unwrapped and then go through the checks below, so a BITMAP
        /// string is Base64-decoded. Integers become int, or long when they overflow int (for
        /// example 3000000000); anything beyond long throws DataSourceException. Floats become
        /// double, booleans become bool and dates become DateTime.
        /// </summary>
        public static object convertToTreeDataClass(string tagType_, object entity)
        {
            if (entity == null)
                return null;

            if (entity is JValue)
            {
                JValue v = (JValue)entity;
                if (v.Type == JTokenType.String)
                    entity = v.ToString();
                if (v.Type == JTokenType.Integer)
                {
                    try
                    {
                        return int.Parse(v.ToString());
                    }
                    catch (Exception)
                    {
                        try { return long.Parse(v.ToString()); }
                        catch (Exception e2) { throw new DataSourceException("Could not parse the JSON value!", e2, 0); }
                    }
                }
                else if (v.Type == JTokenType.Float)
                {
                    try { return double.Parse(v.ToString()); }
                    catch (Exception e2) { throw new DataSourceException("Could not parse the JSON value!", e2, 0); }
                }
                else if (v.Type == JTokenType.Boolean)
                {
                    try { return bool.Parse(v.ToString()); }
                    catch (Exception e2) { throw new DataSourceException("Could not parse the JSON value!", e2, 0); }
                }
                else if (v.Type == JTokenType.Date)
                {
                    try { return (DateTime)v; }
                    catch (Exception e2) { throw new DataSourceException("Could not parse the JSON value!", e2, 0); }
                }
                else if (v.Type == JTokenType.Bytes)
                {
                    try { entity = (byte[])v; }
                    catch (Exception e2) { throw new DataSourceException("Could not parse the JSON value!", e2, 0); }
                }
            }
            // Convert.FromBase64String throws FormatException when the text is not valid Base64.
            if (tagType_ == "BITMAP" && (entity is string))
                return Convert.FromBase64String((string) entity);
            // For BITMAP, each element becomes one byte, so [255, 0] gives two bytes; an element
            // above 255 makes Convert.ToByte throw OverflowException.
            if (entity is JArray)
            {
                JArray v = (JArray)entity;

                if (tagType_ == "BITMAP")
                {
                    byte[] result = new byte[v.Count];
                    for (int i = 0; i < v.Count; i++)
                    {
                        byte b = Convert.ToByte(convertToTreeDataClass(tagType_, v[i]));
                        result[i] = b;
                    }

                    return result;
                }

                // Empty arrays give null whatever the tag type is.
                if (v.Count <= 0)
                    return null;

                if (tagType_ == "ForEach")
                    return v; // return all values

                return convertToTreeDataClass(tagType_, v[0]); // only return the first value
            }
            // Numbers and booleans that are already CLR values pass through unchanged.
            if ((entity is double) || (entity is float) || (entity is int) || (entity is long) || (entity is Int32) || (entity is Int64))
                return entity;
            if (entity is bool)
                return entity;
            if (entity is ParsedQuery)
                return entity;
            // Only the first property's value is converted; an empty object passes null on, which
            // returns null.
            if (entity is JObject)
            {
                JObject jsonEntity = (JObject)entity;
                // If there is just one child (which happens for "ForEach" [*] type queries) then get it instead
                object entityAsParsedQuery = null;
                foreach (KeyValuePair<string, JToken> item in jsonEntity)
                {
                    entityAsParsedQuery = item.Value;
                    break;
                }

                return convertToTreeDataClass(tagType_, entityAsParsedQuery);
            }

            if (entity is string)
                return entity;
            if (entity is int[])
                return entity;
            if (entity is byte[])
                return entity;

            if (entity is DateTime)
                return entity;

            // for all other cases (most notably BigDecimal and BigInteger) just return a string type
            return entity.ToString();
        }
    }
}
