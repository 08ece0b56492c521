/*
 * Adapts the base JSON query helper for .NET. IsSelect defers to StringUtils.isJsonSelect, and
 * both createJsonResultSet overloads return JsonResultSetDotNet, the type that executeForMetadata
 * in the node class casts query results to.
 */
namespace OblaLor.net.obteren.datasource.json
{
    using java.io;
    using System.Collections.Generic;
    using global::net.obteren.datasource.abstract_datasource;
    using global::net.obteren.xmlreport;
    using global::net.obteren.datasource.json;
    using global::net.obteren.util;
    using OblaLor.net.obteren.datasource.abstract_datasource;

    /// <summary>
    /// Query Helper for Json Data Sources
    /// </summary>
    internal class JsonQueryHelperDotNet : JsonQueryHelper, IDataSourceDotNetQueryHelper
    {
        /// <summary>
        /// All arguments go to the base helper unchanged.
        /// </summary>
        public JsonQueryHelperDotNet(InputStream stream, string encoding, JsonDataSource dsp, ReportProperties properties)
            : base(stream, encoding, dsp, properties)
        {

        }


        /// <summary>
        /// True if the select is a JSON select.
        /// </summary>
        /// <param name="select"></param>
        /// <returns></returns>
        public bool IsSelect(string select)
        {
            return StringUtils.isJsonSelect(select);
        }

        /// <summary>
        /// Builds the result set from the result and path lists together with the query and tag
        /// type.
        /// </summary>
        public override JsonResultSet createJsonResultSet(java.util.List resultList, java.util.List pathList, string query, string tagType)
        {
            return new JsonResultSetDotNet(resultList, pathList, query, tagType);
        }

        /// <summary>
        /// Builds the result set from the records alone, with the same query and tag type.
        /// </summary>
        public override JsonResultSet createJsonResultSet(java.util.List records, string query, string tagType)
        {
            return new JsonResultSetDotNet(records, query, tagType);
        }
    }
}
