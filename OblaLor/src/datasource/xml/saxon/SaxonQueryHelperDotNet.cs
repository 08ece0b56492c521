/*
 * Query helper for the Saxon data source that makes the base class produce .NET result sets and
 * reports whether a query is an XPath select.
 */
using net.obteren.datasource.xml;
using net.obteren.util;
using net.obteren.datasource.abstract_datasource;
using net.sf.saxon.s9api;
using OblaLor.net.obteren.datasource.abstract_datasource;

namespace OblaLor.net.obteren.datasource.xml.saxon
{
    public class SaxonQueryHelperDotNet : SaxonQueryHelper, IDataSourceDotNetQueryHelper
    {
        public SaxonQueryHelperDotNet(XdmNode document, XPathCompiler xPath) : base(document, xPath)
        {
        }

        protected override SaxonResultSet makeResultSet(XdmNode xmlDocument, string query, XPathCompiler xpath)
        {
            return new SaxonResultSetDotNet(xmlDocument, query, xpath, @params);
        }

        /// <summary>
        /// Delegates the check to StringUtils.isXPathSelect with its flag set to false.
        /// </summary>
        public bool IsSelect(string query)
        {
            return StringUtils.isXPathSelect(query, false);
        }
    }
}
