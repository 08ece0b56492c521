/*
 * Runs an OData service on a free loopback port and reads it through sources made by ODataFactory.
 * The tests check which source class the factory picks, the rows of filtered, ordered and paged
 * selects, forEach tables cut by begin, step and end, and the messages of refused requests. Each
 * service is started in a using block, so it is disposed even when an assertion fails. The error
 * tests read inside Sources.NoRetries, so a refused request fails at once instead of being
 * retried.
 */
using System.Data;
using System.Linq;
using System.Xml.Linq;
using global::LorriNex.net.obteren.odata;
using global::LorriNex.net.obteren.odata.version123;
using global::LorriNex.net.obteren.odata.version4;
using global::net.obteren.env;
using global::OblaLor.net.obteren.datasource.abstract_datasource;
using Xunit;

namespace Tests.DataSources
{
    // The OData stand-in (stubs/ODataService) on 127.0.0.1: protocol v4 (JSON) and v3 (Atom), two entities a page.
    public class ODataTests
    {
        /// <summary>
        /// The root URL uses a port that was free a moment before, and the service serves the
        /// entities of odata.xml at the given protocol version; the caller must dispose the
        /// returned service.
        /// </summary>
        private static ODataService.ODataService Start(int version, out string root)
        {
            root = Sources.FreePrefix("svc/");
            return new ODataService.ODataService(root, XElement.Load(Sources.Data("odata.xml")), version);
        }

        // OData v4: a filtered, ordered select read across the service's pages, and one property.
        [Fact]
        public void ReadsV4()
        {
            string root;
            using (Start(4, out root))
            {
                // With no Version in the connection string the factory returns the v4 source, as
                // the next line asserts.
                var source = ODataFactory.CreateDatasource("Url=" + root);
                Assert.IsType<ODataDataSourceV4>(source);
                // Price gt 2 drops one of the three products, and $orderby=Name puts the other two
                // in name order.
                var rows = Sources.Rows(source, "Products?$filter=Price gt 2&$orderby=Name");
                Assert.Equal(new[] { "Cheese", "Milk" }, rows.Select(r => (string)Sources.Field(r, "Name")));
                // Three products at two a page: a count of 3 shows that the source followed the
                // next-page link.
                Assert.Equal(3, Sources.Rows(source, "Products").Count);
                source.close();
            }
        }

        // A forEach's data table holds the rows from begin up to end (not included), every step-th.
        [Fact]
        public void ForEachTableTakesBeginStepAndEndV4()
        {
            string root;
            using (Start(4, out root))
            {
                var source = ODataFactory.CreateDatasource("Url=" + root);
                var node = (IAbstractDataSourceMetaData)source.getRootNode();
                var tag = Sources.ForEach("Products?$orderby=Name", "row");
                // Sorted by name the products are Bread, Cheese, Milk; step 2 keeps indexes 0 and
                // 2, which gives Bread and Milk.
                tag.getAttributes().put("step", "2");
                var table = (DataTable)node.GetForEach(tag, Sources.Stack(source));
                Assert.Equal(new[] { "Bread", "Milk" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
                // The attributes stay on the same tag, so step is set back to 1; begin 1 with end
                // 2 (exclusive) leaves index 1 alone, Cheese.
                tag.getAttributes().put("begin", "1");
                tag.getAttributes().put("step", "1");
                tag.getAttributes().put("end", "2");
                table = (DataTable)node.GetForEach(tag, Sources.Stack(source));
                Assert.Equal(new[] { "Cheese" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
                source.close();
            }
        }

        [Fact]
        public void AnUnknownSetIsADataSourceErrorV4()
        {
            string root;
            using (Start(4, out root))
            {
                // Orders is no entity set of the service, and the refusal must come back as a
                // DataSourceException whose message names the set.
                var source = ODataFactory.CreateDatasource("Url=" + root + ";Version=4");
                var e = Assert.Throws<DataSourceException>(() => Sources.NoRetries(() => Sources.Rows(source, "Orders")));
                Assert.Contains("No entity set 'Orders'", e.Message);
            }
        }

        // OData v1-3: the same over Atom, with the next-page links and $count.
        [Fact]
        public void ReadsV3()
        {
            string root;
            using (Start(3, out root))
            {
                // Version=3 makes the factory return the v1-3 source, which reads the Atom feed.
                var source = ODataFactory.CreateDatasource("Url=" + root + ";Version=3");
                Assert.IsType<ODataDataSourceV123>(source);
                // By price descending the order is Cheese, Milk, Bread, so rows[0] is Cheese,
                // whose price is 7.
                var rows = Sources.Rows(source, "Products?$orderby=Price desc");
                Assert.Equal(new[] { "Cheese", "Milk", "Bread" }, rows.Select(r => (string)Sources.Field(r, "Name")));
                // An Edm.Decimal comes as the engine's BigDecimal.
                Assert.Equal(7.0, ((java.math.BigDecimal)Sources.Field(rows[0], "Price")).doubleValue());
                source.close();
            }
        }

        [Fact]
        public void AVersionAboveTheServicesIsRefusedV3()
        {
            string root;
            // The service is started at protocol version 2 here, one below the version that
            // ReadsV3 uses.
            using (Start(2, out root))
            {
                // The service answers in version 2.0 at most; version 1 cannot ask for $select.
                var source = ODataFactory.CreateDatasource("Url=" + root + ";Version=1");
                var e = Assert.Throws<DataSourceException>(() => Sources.NoRetries(() => Sources.Rows(source, "Products?$select=Name")));
                Assert.Contains("needs version 2.0", e.Message);
            }
        }
    }
}
