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
            // JSON numbers come as the engine's Java boxes.
            Assert.Equal(new[] { 2, 3 }, Sources.Rows(source, "$[big]").Select(r => ((java.lang.Number)Sources.Field(r, "id")).intValue()));
            source.close();
        }

        [Fact]
        public void ADataSetNeedsASourceWithDataSets()
        {
            var json = new JsonDataSourceDotNet("{}", JsonDataSourceDotNet.MODE.RAW_TEXT);
            var inner = new DataSetDataSourceDotNet("a", "$.x", json);
            Assert.Throws<DataConnectionException>(() => new DataSetDataSourceDotNet("b", "$[a]", inner));
        }

        private static java.util.ArrayList People()
        {
            var list = new java.util.ArrayList();
            foreach (var name in new[] { "Ann", "Bob" })
            {
                var map = new java.util.HashMap();
                map.put("name", name);
                list.add(map);
            }
            return list;
        }

        // Values a program hands over (a parameter), read by a for-each as the rows of a literal source.
        [Fact]
        public void ReadsLiteralValues()
        {
            var source = new JsonDataSourceDotNet("{}", JsonDataSourceDotNet.MODE.RAW_TEXT);
            var parameters = new java.util.HashMap();
            parameters.put("people", People());
            source.setParameters(parameters);
            Assert.Equal(new[] { "Ann", "Bob" }, Sources.Rows(source, "'${people}").Select(r => (string)Sources.Field(r, "name")));
        }

        // A literal with no source above it has no query of its own to run its selects.
        [Fact]
        public void ALiteralAloneRunsNoSelect()
        {
            var source = new LiteralDataSourceDotNet(People());
            Assert.Throws<DataSourceException>(() => Sources.Rows(source, "name"));
        }
    }
}
