/*
 * The contract of a data source provider. Properties and a parameter map go in through setters,
 * and getRootNode gives the root DataSourceNode. Four members take a BaseTag: validateTag,
 * populateDatasourceException, approveDenyModifySelect and getQueryMode. getTagAttributes returns
 * an array of TagAttributes. The NAME_ constants hold short name strings such as "sql", "json" and
 * "dataset".
 */
using System;
using IKVM.Attributes;

namespace net.obteren.datasource {
    public interface DataSourceProvider {

        /// <summary>
        /// Each NAME_ value is repeated in __Fields below with the same text, so a change here must
        /// also be made there or the two copies will disagree.
        /// </summary>
        public const string NAME_SQL = "sql";
        public const string NAME_JSON = "json";
        public const string NAME_JSON_XPATH = "json-xpath";
        public const string NAME_LITERAL = "literal";
        public const string NAME_ODATA = "odata";
        public const string NAME_SFDC = "sfdc";
        public const string NAME_XML = "xml";
        public const string NAME_XML_1_0 = "xml_1_0";
        public const string NAME_DATASET = "dataset";

        void setProperties(net.obteren.xmlreport.ReportProperties rp);

        /// <summary>
        /// Parameters are a Map from String to Object, as the Java signature records, and
        /// getParameters returns the same map type.
        /// </summary>
        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
        void setParameters(java.util.Map m);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        net.obteren.datasource.DataSourceNode getRootNode();

        net.obteren.xmlreport.ReportProperties getProperties();

        string getDatasourceName();

        [Obsolete]
        int getParamMode();

        [Obsolete]
        void setParamMode(int i);

        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
        java.util.Map getParameters();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        void close();

        net.obteren.tags.TagAttributes[] getTagAttributes();

        [Throws(new string[] {"net.obteren.tags.TagException", "net.obteren.env.DataSourceException"})]
        void validateTag(net.obteren.tags.BaseTag bt);

        /// <summary>
        /// This method receives an existing DataSourceException, the tag and an array of nodes, and
        /// it declares DataSourceException itself.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        void populateDatasourceException(net.obteren.env.DataSourceException dse, net.obteren.tags.BaseTag bt, net.obteren.datasource.DataSourceNode[] dsnarr);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        void approveDenyModifySelect(net.obteren.tags.BaseTag bt);

        int getQueryMode(string str, net.obteren.tags.BaseTag bt);

        /// <summary>
        /// HideFromJava keeps __Fields out of the Java view, so only .NET callers see these copies.
        /// </summary>
        [HideFromJava]
        public static class __Fields {
            public const string NAME_SQL = "sql";
            public const string NAME_JSON = "json";
            public const string NAME_JSON_XPATH = "json-xpath";
            public const string NAME_LITERAL = "literal";
            public const string NAME_ODATA = "odata";
            public const string NAME_SFDC = "sfdc";
            public const string NAME_XML = "xml";
            public const string NAME_XML_1_0 = "xml_1_0";
            public const string NAME_DATASET = "dataset";
        }
    }
}
