using System.Linq;
using global::net.obteren.env;
using global::OblaLor.net.obteren.datasource.json;
using global::OblaLor.net.obteren.datasource.json_xpath;
using Xunit;

namespace Tests.DataSources
{
    public class JsonTests
    {
        // JSON with JsonPath: the rows of a select and their fields.
        [Fact]
        public void SelectsRowsWithJsonPath()
        {
            var source = new JsonDataSourceDotNet(System.IO.File.ReadAllText(Sources.Data("orders.json")), JsonDataSourceDotNet.MODE.RAW_TEXT);
            var rows = Sources.Rows(source, "$.orders[?(@.total > 6)]");
            Assert.Equal(new[] { "Bob", "Cy" }, rows.Select(r => (string)Sources.Field(r, "customer")));
            source.close();
        }

        [Fact]
        public void AMissingFileIsADataSourceError()
        {
            Assert.Throws<DataConnectionException>(() => new JsonDataSourceDotNet("Url=" + Sources.Data("none.json"), JsonDataSourceDotNet.MODE.CONNECTION_STRING).getRootNode());
        }

        // The password of a connection string that cannot be read stays out of the error's message.
        [Fact]
        public void AReadErrorHidesThePassword()
        {
            var e = Assert.Throws<DataConnectionException>(() => new JsonDataSourceDotNet("Url=" + Sources.Data("none.json") + ";Password=Secret7", JsonDataSourceDotNet.MODE.CONNECTION_STRING));
            Assert.DoesNotContain("Secret7", e.getMessage());
        }

        // JSON queried with XPath.
        [Fact]
        public void SelectsJsonWithXPath()
        {
            var source = new JsonXpathDataSourceDotNet(System.IO.File.OpenRead(Sources.Data("orders.json")));
            var rows = Sources.Rows(source, "/root/orders[total > 6]");
            Assert.Equal(2, rows.Count);
            source.close();
        }

        // JSON text whose keys hold a space, queried with XPath: the space becomes "_" as for a stream.
        [Fact]
        public void SelectsJsonTextWithSpacedKeysWithXPath()
        {
            var source = new JsonXpathDataSourceDotNet("{\"orders\": [{\"first name\": \"Ann\"}, {\"first name\": \"Bob\"}]}", 2);
            var rows = Sources.Rows(source, "/root/orders/first_name");
            Assert.Equal(2, rows.Count);
            source.close();
        }
    }
}
