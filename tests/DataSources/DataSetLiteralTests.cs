using System.Linq;
using global::net.obteren.env;
using global::OblaLor.net.obteren.datasource.dataset;
using global::OblaLor.net.obteren.datasource.json;
using global::OblaLor.net.obteren.datasource.literal;
using Xunit;

namespace Tests.DataSources
{
    public class DataSetLiteralTests
    {
        // A data set: a named select of another source that the template's selects run against ($[name]).
        [Fact]
        public void SelectsFromADataSet()
        {
            var json = new JsonDataSourceDotNet(System.IO.File.ReadAllText(Sources.Data("orders.json")), JsonDataSourceDotNet.MODE.RAW_TEXT);
            var source = new DataSetDataSourceDotNet("big", "$.orders[?(@.total > 6)]", json);
            Assert.Equal(new[] { 2, 3 }, Sources.Rows(source, "$[big]").Select(r => System.Convert.ToInt32(Sources.Field(r, "id"))));
            source.close();
        }

        [Fact]
        public void ADataSetNeedsASourceWithDataSets()
        {
            var json = new JsonDataSourceDotNet("{}", JsonDataSourceDotNet.MODE.RAW_TEXT);
            var inner = new DataSetDataSourceDotNet("a", "$.x", json);
            Assert.Throws<DataConnectionException>(() => new DataSetDataSourceDotNet("b", "$[a]", inner));
        }

        // A literal source: the values a program hands over, read as rows.
        [Fact]
        public void ReadsLiteralValues()
        {
            var list = new java.util.ArrayList();
            foreach (var name in new[] { "Ann", "Bob" })
            {
                var map = new java.util.HashMap();
                map.put("name", name);
                list.add(map);
            }
            var source = new LiteralDataSourceDotNet(list);
            Assert.Equal(new[] { "Ann", "Bob" }, Sources.Rows(source, "data").Select(r => (string)Sources.Field(r, "name")));
        }

        [Fact]
        public void ALiteralHasNoSettings()
        {
            var source = new LiteralDataSourceDotNet("text");
            Assert.Empty(source.Properties);
        }
    }
}
