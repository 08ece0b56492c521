namespace OblaLor.net.obteren.datasource.json
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using java.util;
    using global::net.obteren.util;
    using global::net.obteren.datasource.json;

    /// <summary>
    /// Helper class to turn the 
    /// results of the JSON path query
    /// into something Obteren can use.
    /// </summary>
    public class JsonResultRowDotNet : JsonResultRow
    {
        /// <summary>
        /// Root constructor
        /// </summary>
        /// <param name="o"></param>
        public JsonResultRowDotNet(object o, String query, String tagType)
            : base(o, query, tagType)
        {

        }

        /// <summary>
        /// Nested results built from a row stay .NET subtypes too.
        /// </summary>
        protected override JsonResultSet createJsonResultSet(List resultList, List pathList, String query, String tagType)
        {
            return new JsonResultSetDotNet(resultList, pathList, query, tagType);
        }

        /// <summary>
        /// Keeps child rows as JsonResultRowDotNet, so the .NET factories apply at every depth.
        /// </summary>
        protected override JsonResultRow createJsonResultRow(object o, String query, String tagType)
        {
            return new JsonResultRowDotNet(o, query, tagType);
        }



    }
}
