/*
 * Wraps an XML data source and stores it in the base class's datasource field. It can be built
 * from a pair of connection strings, a stream, a string, a stream with a schema, or an XPath node.
 * GetEncoding is a separate static helper that reads the XML declaration at the start of a stream.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Ixberia;
using net.obteren.datasource;
using OblaLor.net.obteren.datasource.xml.saxon;

namespace net.obteren.api.csharp
{
    public class SaxonDataSourceImpl : DataSourceImplBase
    {
        public SaxonDataSourceImpl(string xmlConnectionString, string schemaConnectionString)
        {
            datasource = new SaxonDataSourceDotNet(xmlConnectionString, schemaConnectionString);
        }

        public SaxonDataSourceImpl(Stream xml)
        {
            datasource = new SaxonDataSourceDotNet(xml);
        }

        public SaxonDataSourceImpl(string xmlStr)
        {
            datasource = new SaxonDataSourceDotNet(xmlStr);
        }

        public SaxonDataSourceImpl(Stream xml, Stream schema)
        {
            datasource = new SaxonDataSourceDotNet(xml, schema);
        }

        /// <summary>
        /// This will return the encoding of a stream, read from its start.
        /// </summary>
        public static Encoding GetEncoding(Stream file)
        {
            // Setting Position throws NotSupportedException on a stream that cannot seek; the
            // method does not move the position back after reading.
            file.Position = 0;

            Encoding enc;
            using (XmlTextReader xrdr = Ixberia.net.obteren.utils.XmlUtils.CreateXmlTextReader(file))
            {
                // MoveToContent reads past the XML declaration, after which the reader reports the
                // declared or detected encoding.
                xrdr.MoveToContent();
                enc = xrdr.Encoding;
            }
            return enc;
        }

        /// <summary>
        /// OuterXml serializes the node with its descendants, so the source is built by parsing
        /// that text again through the string constructor.
        /// </summary>
        public SaxonDataSourceImpl(XPathNavigator nav) : this(nav.OuterXml)
        {
        }

    }
}
