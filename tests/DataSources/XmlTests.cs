using System.IO;
using System.Linq;
using global::net.obteren.env;
using global::OblaLor.net.obteren.datasource.xml.saxon;
using Xunit;

namespace Tests.DataSources
{
    public class XmlTests
    {
        // XML with XPath 2.0: the rows of a select and their fields.
        [Fact]
        public void SelectsRowsWithXPath2()
        {
            var source = new SaxonDataSourceDotNet(File.OpenRead(Sources.Data("orders.xml")));
            var rows = Sources.Rows(source, "/orders/order[xs:decimal(total) gt 6]");
            Assert.Equal(new[] { "Bob", "Cy" }, rows.Select(r => Sources.Field(r, "customer").ToString()));
            source.close();
        }

        [Fact]
        public void ABadXPathIsADataSourceError()
        {
            var source = new SaxonDataSourceDotNet(File.OpenRead(Sources.Data("orders.xml")));
            Assert.Throws<DataSourceException>(() => Sources.Rows(source, "/orders/order[[1]"));
        }

        // The engine builds an XPath 2.0 source by name (ObterenWrapper.createXml20Datasource, the =XPATH() macro).
        [Fact]
        public void TheEngineBuildsItByReflection()
        {
            var source = ObterenWrapper.createXml20Datasource(File.ReadAllText(Sources.Data("orders.xml")));
            Assert.IsType<SaxonDataSourceDotNet>(source);
            Assert.Equal(3, Sources.Rows(source, "/orders/order").Count);
        }
    }
}
