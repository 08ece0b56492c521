using System.IO;
using System.Linq;
using global::net.obteren.datasource;
using global::net.obteren.datasource.abstract_datasource;
using global::net.obteren.env;
using global::net.obteren.tags;
using global::OblaLor.net.obteren.datasource.xml;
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

        // A select of several comma-separated paths that fails as one query runs path by path: each row once.
        [Fact]
        public void SelectsEachPathOfAListOnce()
        {
            var source = new SaxonDataSourceDotNet(File.OpenRead(Sources.Data("orders.xml")));
            var rows = Sources.Rows(source, "/orders/order[1], /orders/order[2], /orders/order[3] order by customer");
            Assert.Equal(new[] { "Ann", "Bob", "Cy" }, rows.Select(r => Sources.Field(r, "customer").ToString()));
            source.close();
        }

        // A row of a leaf element gives its value under its own name, the one field it lists.
        [Fact]
        public void ALeafRowGivesItsValueByItsName()
        {
            var source = new SaxonDataSourceDotNet(File.OpenRead(Sources.Data("orders.xml")));
            var rows = Sources.Rows(source, "/orders/order/customer");
            Assert.Equal(new[] { "customer" }, rows[0].getFieldNames());
            Assert.Equal(new[] { "Ann", "Bob", "Cy" }, rows.Select(r => Sources.Field(r, "customer")?.ToString()));
            source.close();
        }

        // The schema stream is optional: null is no schema.
        [Fact]
        public void ReadsAStreamWithNoSchema()
        {
            var source = new SaxonDataSourceDotNet(File.OpenRead(Sources.Data("orders.xml")), null);
            Assert.Equal(3, Sources.Rows(source, "/orders/order").Count);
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

        // XML with XPath 1.0, as the engine makes it from a report's XML stream (ObterenWrapper.createXmlDatasource):
        // a forEach's rows, a field of each through ${var}, and a value.
        [Fact]
        public void SelectsRowsAndValuesWithXPath1()
        {
            var source = ObterenWrapper.createXmlDatasource(new java.io.FileInputStream(Sources.Data("orders.xml")));
            Assert.IsType<XPathDataSource>(source);
            var root = (AbstractDataSourceNode)source.getRootNode();
            var stack = new DataSourceNode[] { root };
            var it = root.iterator(Sources.ForEach("/orders/order[total > 6]", "o"), stack);
            var customers = new System.Collections.Generic.List<object>();
            while (it.hasNext())
            {
                it.next();
                customers.Add(root.getOut(Out("${o.customer}"), stack, java.util.Locale.US, null));
            }
            it.close();
            Assert.Equal(new object[] { "Bob", "Cy" }, customers);
            var sum = root.getOut(Out("sum(/orders/order/total)"), stack, java.util.Locale.US, null);
            Assert.Equal(24.75, ((java.lang.Number)sum).doubleValue());
        }

        [Fact]
        public void ABadXPath1IsADataSourceError()
        {
            var source = new XPathDataSource(File.OpenRead(Sources.Data("orders.xml")), true);
            var e = Assert.Throws<DataSourceException>(() => Sources.Rows(source, "/orders/order[[1]"));
            Assert.IsType<InvalidXPathException>(e.getCause());
        }

        private static OutTag Out(string select)
        {
            var props = new java.util.HashMap();
            props.put("select", select);
            return new OutTag(props, true, false);
        }
    }
}
