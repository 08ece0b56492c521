using OblaLor.net.obteren.datasource.xml;

namespace net.obteren.api.csharp
{
    /// <summary>
    /// XML data source queried with XPath 1.0, read from a connection string ("Url=...").
    /// </summary>
    public class XmlDataSourceImpl : DataSourceImplBase
    {
        public XmlDataSourceImpl(string xmlConnectionString, string schemaConnectionString)
        {
            datasource = new XPathDataSource(xmlConnectionString, schemaConnectionString);
        }
    }
}
