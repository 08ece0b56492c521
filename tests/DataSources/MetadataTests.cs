/*
 * Checks what a source's root metadata gives for a forEach select: for JSON, the elements of
 * `$.orders[*]` and their child field names; for XML, a DataSourceException when the XPath is
 * malformed. Both tests reach the root by casting the source to IDataSourceProviderMetaData and
 * pass the one-node stack from Sources.Stack.
 */
using System.IO;
using System.Linq;
using global::ObterenInterfaces.net.obteren.datasource;
using global::OblaLor.net.obteren.datasource.json;
using global::OblaLor.net.obteren.datasource.xml.saxon;
using Xunit;

namespace Tests.DataSources
{
    // The designer's view of a source: the metadata of a forEach tag's select, and the rows of a forEach.
    public class MetadataTests
    {
        [Fact]
        public void DescribesASelectsElements()
        {
            var source = new JsonDataSourceDotNet(File.ReadAllText(Sources.Data("orders.json")), JsonDataSourceDotNet.MODE.RAW_TEXT);
            IDataSourceMetaData root = ((IDataSourceProviderMetaData)source).RootNode;
            var elements = root.GetMetaData(Sources.ForEach("$.orders[*]", "o"), 0, Sources.Stack(source));
            // Child names are flattened across every returned element, so the check holds whether
            // the select is described by one element or by several.
            var names = elements.SelectMany(e => e.Children).Select(c => c.Name).ToList();
            Assert.Contains("customer", names);
            Assert.Contains("total", names);
        }

        [Fact]
        public void ABadSelectIsADataSourceError()
        {
            var source = new SaxonDataSourceDotNet(File.OpenRead(Sources.Data("orders.xml")));
            IDataSourceMetaData root = ((IDataSourceProviderMetaData)source).RootNode;
            // "/orders/[" is not valid XPath, and the error must come from GetMetaData itself,
            // before any row is read.
            Assert.Throws<global::net.obteren.env.DataSourceException>(() => root.GetMetaData(Sources.ForEach("/orders/[", "o"), 0, Sources.Stack(source)));
        }
    }
}
