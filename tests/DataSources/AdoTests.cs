/*
 * Reads rows through AdoDataSource with the Npgsql provider from a local PostgreSQL database. The
 * constructor rebuilds a ds_orders table of three rows before each test, and Dispose drops it
 * afterwards. Each test opens its own source, reads rows through the Sources helpers and closes
 * the source. The rows hold totals of 5.5, 7 and 12.25 in id order, and the assertions count on
 * those numbers.
 */
using System;
using System.Data;
using System.Linq;
using global::net.obteren.env;
using global::OblaLor.net.obteren.datasource.abstract_datasource;
using global::OblaLor.net.obteren.datasource.ado;
using Npgsql;
using Xunit;

namespace Tests.DataSources
{
    // PostgreSQL on 127.0.0.1 (database ixberia_test, user and password ixberia), as .ci/run starts it.
    public class AdoTests : IDisposable
    {
        private const string Connection = "Host=127.0.0.1;Database=ixberia_test;Username=ixberia;Password=ixberia";

        public AdoTests()
        {
            using (var conn = new NpgsqlConnection(Connection))
            {
                conn.Open();
                // Dropping the table first lets the constructor run even when an earlier run left
                // it behind.
                using (var cmd = new NpgsqlCommand("DROP TABLE IF EXISTS ds_orders; CREATE TABLE ds_orders (id int PRIMARY KEY, customer varchar(20), total numeric(8,2))", conn))
                    cmd.ExecuteNonQuery();
                // The values go in as parameters, so the decimal totals reach the numeric(8,2)
                // column as decimals.
                foreach (var row in new[] { new object[] { 1, "Ann", 5.5m }, new object[] { 2, "Bob", 7m }, new object[] { 3, "Cy", 12.25m } })
                    using (var cmd = new NpgsqlCommand("INSERT INTO ds_orders VALUES (@id, @customer, @total)", conn))
                    {
                        cmd.Parameters.AddWithValue("id", row[0]);
                        cmd.Parameters.AddWithValue("customer", row[1]);
                        cmd.Parameters.AddWithValue("total", row[2]);
                        cmd.ExecuteNonQuery();
                    }
            }
        }

        // The table goes, so the database holds only what the Ixberia metadata tests expect.
        public void Dispose()
        {
            using (var conn = new NpgsqlConnection(Connection))
            {
                conn.Open();
                using (var cmd = new NpgsqlCommand("DROP TABLE IF EXISTS ds_orders", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        // SQL through ADO.NET: the rows of a select and their columns.
        [Fact]
        public void SelectsRowsWithSql()
        {
            var source = new AdoDataSource("Npgsql", Connection);
            // Only the totals 7 and 12.25 exceed 6, which gives the second and third rows in id
            // order.
            var rows = Sources.Rows(source, "SELECT customer, total FROM ds_orders WHERE total > 6 ORDER BY id");
            Assert.Equal(new[] { "Bob", "Cy" }, rows.Select(r => (string)Sources.Field(r, "customer")));
            // the engine's value of a numeric column: a BigDecimal
            Assert.Equal(12.25m, ObterenWrapper.box(Sources.Field(rows[1], "total")));
            source.close();
        }

        // A column name that repeats (here a computed column) leaves the columns after it in place.
        [Fact]
        public void ARepeatedColumnNameKeepsTheLaterColumns()
        {
            var source = new AdoDataSource("Npgsql", Connection);
            var rows = Sources.Rows(source, "SELECT o.id, o.customer, upper(o.customer) AS customer, o.total FROM ds_orders o ORDER BY o.id");
            // The column after the repeated name still reads as the totals 5.5, 7 and 12.25.
            Assert.Equal(new[] { 5.5m, 7m, 12.25m }, rows.Select(r => (decimal)ObterenWrapper.box(Sources.Field(r, "total"))));
            source.close();
        }

        // A forEach's data table holds the rows from begin up to end (not included), every step-th.
        [Fact]
        public void ForEachTableTakesBeginStepAndEnd()
        {
            var source = new AdoDataSource("Npgsql", Connection);
            var node = (IAbstractDataSourceMetaData)source.getRootNode();
            var tag = Sources.ForEach("SELECT customer FROM ds_orders ORDER BY id", "row");
            tag.getAttributes().put("step", "2");
            // With step 2 and no begin or end, the table takes indexes 0 and 2 of the three rows.
            var table = (DataTable)node.GetForEach(tag, Sources.Stack(source));
            Assert.Equal(new[] { "Ann", "Cy" }, table.Rows.Cast<DataRow>().Select(r => (string)r["customer"]));
            tag.getAttributes().put("begin", "1");
            tag.getAttributes().put("step", "1");
            tag.getAttributes().put("end", "2");
            // With begin 1, step 1 and end 2 (excluded), only index 1 is taken, which is the
            // second row.
            table = (DataTable)node.GetForEach(tag, Sources.Stack(source));
            Assert.Equal(new[] { "Bob" }, table.Rows.Cast<DataRow>().Select(r => (string)r["customer"]));
            source.close();
        }

        [Fact]
        public void AMissingTableIsADataSourceError()
        {
            var source = new AdoDataSource("Npgsql", Connection);
            // Selecting from a table that does not exist makes reading rows throw a
            // DataSourceException.
            Assert.Throws<DataSourceException>(() => Sources.Rows(source, "SELECT customer FROM ds_no_such_table"));
            source.close();
        }
    }
}
