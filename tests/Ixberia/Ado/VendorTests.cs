/*
 * Checks how provider registrations map to vendor classes, and how vendors build, parse and
 * rewrite connection strings and SQL, mostly with no server. Provider lists come from
 * WrProviderFactories, whose cache is flushed first; classification goes by the provider's class
 * name. Connection strings take a flag that either masks the password or keeps it, and
 * ConnectionParams turns a kept string back into its parts. The SQL checks pass one select with a
 * trailing top clause to several vendors' syntax; a few tests drive command classes over an
 * in-memory SQLite connection.
 */
using System;
using System.Linq;
using global::Ixberia.net.obteren.utils;
using global::Ixberia.net.obteren.utils.ado.CData;
using global::Ixberia.net.obteren.utils.ado.SPList.custom;
using global::net.obteren.utils.ado;
using global::net.obteren.utils.ado.DB2;
using global::net.obteren.utils.ado.MySql;
using global::net.obteren.utils.ado.ODBC;
using global::net.obteren.utils.ado.OleDb;
using global::net.obteren.utils.ado.Oracle;
using global::net.obteren.utils.ado.PostgreSql;
using global::net.obteren.utils.ado.Redshift;
using global::net.obteren.utils.ado.SPList;
using global::net.obteren.utils.ado.Sqlite;
using global::net.obteren.utils.ado.SqlServer;
using global::net.obteren.utils.ado.Teradata;
using global::net.obteren.utils.ado.Unknown;
using Xunit;

namespace Tests.Ixberia.Ado
{
    public class VendorTests
    {
        // The providers of machine.config and of the tests' App.config (Npgsql, MySql.Data, System.Data.SQLite).
        [Fact]
        public void ListsTheVendorsOfTheRegisteredProviders()
        {
            // Flushing makes the listing reread the registrations instead of returning cached
            // results.
            WrProviderFactories.FlushCache();
            var info = WrProviderFactories.GetAllProviders(true);

            var types = info.Vendors.Select(v => v.GetType()).ToList();
            foreach (var type in new[] { typeof(WrPostgreSqlVendor), typeof(WrRedshiftVendor), typeof(WrMySqlVendor), typeof(WrOdbcVendor),
                         typeof(WrSqliteVendor), typeof(WrSqlServerLegacyVendor), typeof(WrOracleVendor) })
                Assert.Contains(type, types);
            // The vendors must already be in case-insensitive name order, so the list is compared
            // with its own sorted copy.
            Assert.Equal(info.Vendors.Select(v => v.Name).OrderBy(n => n, StringComparer.OrdinalIgnoreCase), info.Vendors.Select(v => v.Name));
            Assert.All(info.Vendors, v => Assert.True(v.IsInstalled));
            // OLE DB cannot load under Mono; it is reported, not listed.
            Assert.Contains(info.BadProviders, b => b.ProviderClass == "System.Data.OleDb");
        }

        [Fact]
        public void ClassifiesProvidersByClassName()
        {
            Assert.IsType<WrOracleVendor>(WrProviderFactories.CreateProvider("Oracle.ManagedDataAccess.Client"));
            Assert.IsType<WrDB2Vendor>(WrProviderFactories.CreateProvider("IBM.Data.DB2.iSeries"));
            Assert.IsType<WrTeradataVendor>(WrProviderFactories.CreateProvider("Teradata.Client.Provider"));
            Assert.IsType<WrSPListVendor2>(WrProviderFactories.CreateProvider(WrSPListVendor2.FactoryClass));
            // The name takes the product segment in parentheses, so "System.Data.CData.Salesforce"
            // becomes "CData (Salesforce)".
            Assert.Equal("CData (Salesforce)", WrProviderFactories.CreateProvider("System.Data.CData.Salesforce").Name);
            // A CData class naming MySQL still maps to the CData vendor, not the MySQL one.
            Assert.IsType<WrCDataVendor>(WrProviderFactories.CreateProvider("System.Data.CData.MySQL"));
            // "mysql" must be a whole segment of the class.
            Assert.IsType<WrUnknownVendor>(WrProviderFactories.CreateProvider("MySqlX.Data"));
        }

        // Vendors whose server cannot run here still build and read their connection strings.
        [Fact]
        public void ConnectionStringsOfVendorsWithoutServers()
        {
            var sqlServer = new WrSqlServerLegacyVendor();
            // False masks the password as "*****"; the backslashes in the server and user are kept
            // as written.
            string connStr = sqlServer.ConnectionString(@"db1\sales", "orders", new WrCredentials(@"corp\bob", "pw"), false);
            Assert.Equal(@"Data Source=db1\sales;Initial Catalog=orders;User ID=corp\bob;Password=*****", connStr);
            // True keeps the password, and ConnectionParams recovers all four parts.
            var cp = sqlServer.ConnectionParams(sqlServer.ConnectionString(@"db1\sales", "orders", new WrCredentials("bob", "pw"), true));
            Assert.Equal(new[] { @"db1\sales", "orders", "bob", "pw" }, new[] { cp.Server, cp.Database, cp.Username, cp.Password });
            // With no credentials, Username reads back as null.
            Assert.Null(sqlServer.ConnectionParams(sqlServer.ConnectionString("db1", "orders", null, true)).Username);

            var access = new WrOdbcVendor { OdbcProvider = "Microsoft Access Driver (*.mdb, *.accdb)" };
            // The ODBC driver goes in braces, the file path becomes Dbq, and the null database
            // adds nothing.
            Assert.Equal("Driver={Microsoft Access Driver (*.mdb, *.accdb)};Dbq=/data/sales.accdb;Uid=bob;Pwd=*****", access.ConnectionString("/data/sales.accdb", null, new WrCredentials("bob", "pw"), false));

            // DB2 keeps host and port together as the server.
            Assert.Equal("Server=db2host:50000;Database=SAMPLE;UID=db2inst1;PWD=*****", new WrDB2Vendor().ConnectionString("db2host:50000", "SAMPLE", new WrCredentials("db2inst1", "pw"), false));

            var sp = new WrSPListVendor2();
            // Only the part after the comma of "Tasks,{1}" goes into LIST; this vendor masks with
            // four asterisks and ends with ";".
            Assert.Equal("URL=http://sp/site;LIST={1};USER=alice;PASSWORD=****;", sp.ConnectionString("http://sp/site", "Tasks,{1}", new WrCredentials("alice", "pw"), false));
            Assert.Equal("http://sp/site", sp.ConnectionParams("URL=http://sp/site;LIST={1};USER=alice;PASSWORD=pw").Server);
            // With no PASSWORD key, Server reads back as null even though URL is present.
            Assert.Null(sp.ConnectionParams("URL=http://sp/site;LIST={1};USER=alice").Server);
        }

        [Fact]
        public void SqlOfVendorsWithoutServers()
        {
            const string select = "select distinct a, b from t top 5";
            // Each syntax moves the trailing "top 5": SQL Server puts it after distinct, Oracle
            // wraps the query with ROWNUM, DB2 uses fetch first, MySQL uses limit.
            Assert.Equal("select distinct top 5 a, b from t", new WrSqlServerLegacyVendor().Syntax.ConvertSelect(select));
            Assert.Equal("select * from (select distinct a, b from t) where ROWNUM <= 5", new WrOracleVendor().Syntax.ConvertSelect(select));
            Assert.Equal("select distinct a, b from t fetch first 5 rows only", new WrDB2Vendor().Syntax.ConvertSelect(select));
            Assert.Equal("select distinct a, b from t limit 5", new WrMySqlVendor().Syntax.ConvertSelect(select));
            // A trailing " count" turns the query into count(*) over it as a subquery aliased
            // numrows.
            Assert.Equal("select count(*) from (select a from t) as numrows", new WrTeradataVendor().Syntax.ConvertSelect("select a from t count"));
            Assert.Equal("[order details]", new WrSqlServerLegacyVendor().SafeTableName("order details"));
            // Only the part after the dot is bracketed; PostgreSQL double-quotes the name instead.
            Assert.Equal("dbo.[Order]", new WrSqlServerLegacyVendor().SafeTableName("dbo.Order"));
            Assert.Equal("\"Orders\"", new WrPostgreSqlVendor().SafeTableName("Orders"));
        }

        [Fact]
        public void SharePointListSyntaxKeepsATopAfterSelect()
        {
            // A top already placed after select is left as it is.
            Assert.Equal("select top 5 a from t", new WrSPListSyntax(null, null).ConvertSelect("select top 5 a from t"));
        }

        // The CData connector gives no key: the insert is made once and 0 is returned.
        [Fact]
        public void CDataInsertReturnsWithoutAKey()
        {
            using (var conn = System.Data.SQLite.SQLiteFactory.Instance.CreateConnection())
            {
                // The in-memory database lives only as long as conn, so all work stays in the
                // using block.
                conn.ConnectionString = "Data Source=:memory:";
                conn.Open();
                var create = conn.CreateCommand();
                create.CommandText = "create table t (id integer primary key, a text)";
                create.ExecuteNonQuery();
                var cmd = new WrCDataCommand(System.Data.SQLite.SQLiteFactory.Instance) { Connection = conn, CommandText = "insert into t (a) values ('x')" };
                // Returns 0 for the key; the count below then proves exactly one row was inserted.
                Assert.Equal(0, cmd.ExecuteInsert("id"));
                create.CommandText = "select count(*) from t";
                // SQLite returns the count as a long, hence 1L.
                Assert.Equal(1L, create.ExecuteScalar());
            }
        }

        // With no syntax for the OLE DB provider, only a " top N" appended by the callers is dropped.
        [Fact]
        public void OleDbCommandWithoutSyntaxKeepsATopAfterSelect()
        {
            // "Other.Provider" has no known syntax.
            var cmd = new WrOleDbCommand(System.Data.SQLite.SQLiteFactory.Instance, "Other.Provider");
            cmd.CommandText = "select top 5 a from t";
            Assert.Equal("select top 5 a from t", cmd.CommandText);
            cmd.CommandText = "select a from t top 5";
            // The command text setter strips the trailing top clause.
            Assert.Equal("select a from t", cmd.CommandText);
        }

        [Fact]
        public void OdbcConnectionParamsOfAMySqlString()
        {
            var mysql = new WrOdbcVendor { OdbcProvider = "MySQL ODBC 8.0 Unicode Driver" };
            // A MySQL ODBC string round-trips its server, database, user and password.
            WrConnectionParams cp = mysql.ConnectionParams(mysql.ConnectionString("db1", "sales", new WrCredentials("bob", "pw"), true));
            Assert.Equal(new[] { "db1", "sales", "bob", "pw" }, new[] { cp.Server, cp.Database, cp.Username, cp.Password });
        }

        [Fact]
        public void OdbcDriverOfAConnectionString()
        {
            // Reads the DRIVER value inside its braces, whatever the key's case and the spaces
            // around it. For OLE DB it reads the Provider value; for other provider classes, or a
            // DSN string with no driver, it returns null.
            Assert.Equal("Microsoft ODBC for Oracle", WrConnection.GetOdbcProvider("System.Data.Odbc", "Server=x; DRIVER={Microsoft ODBC for Oracle} ;Uid=u"));
            Assert.Equal("MSDAORA", WrConnection.GetOdbcProvider("System.Data.OleDb", "Provider=MSDAORA;Data Source=x"));
            Assert.Null(WrConnection.GetOdbcProvider("Npgsql", "Driver=x"));
            Assert.Null(WrConnection.GetOdbcProvider("System.Data.Odbc", "Dsn=x"));
        }
    }
}
