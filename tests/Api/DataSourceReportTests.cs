using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using net.obteren.api.csharp;
using net.obteren.document;
using net.obteren.morph;
using net.obteren.xmlreport;
using Npgsql;
using ObterenInterfaces.net.obteren.api.csharp;
using ObterenInterfaces.net.obteren.datasource;
using Tests.DataSources;
using Tests.Ixberia;
using Xunit;

namespace Tests.Api
{
    /// <summary>
    /// A text report fed through the API's ProcessData by each kind of data source, run from just behind the licence check
    /// (the template loaded as processSetup does after it; the report completed as processComplete does after it).
    /// </summary>
    public class DataSourceReportTests
    {
        private const string Connection = "Host=127.0.0.1;Database=ixberia_test;Username=ixberia;Password=ixberia";

        /// <summary>A forEach over the select, writing name=value for each row.</summary>
        private static byte[] ForEach(string select, string name = "customer", string value = "total") =>
            Templates.Docx("<wr:forEach select='" + select + "' var='o'>", "<wr:out select='${o." + name + "}'/>=<wr:out select='${o." + value + "}'/>", "</wr:forEach>");

        /// <summary>The report's lines, its data sources applied one after the other by ProcessData and closed.</summary>
        private static string Run(byte[] template, params (string name, IReportDataSource source)[] sources)
        {
            string text = Run(template, report =>
            {
                foreach (var (name, source) in sources)
                    report.ProcessData(source, name);
            });
            foreach (var (_, source) in sources)
                ((DataSourceImplBase)source).Close();
            return text;
        }

        /// <summary>The report's lines, its data applied by the step given.</summary>
        private static string Run(byte[] template, Action<Report> processData)
        {
            var output = new MemoryStream();
            var report = new ReportText(new MemoryStream(template), output) { UseSoftEoln = false };
            ProcessReport proc = report.EngineProcess;
            BehindLicence.Load(proc, template);
            typeof(ProcessReport).GetField("processSetupCalled", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(proc, true);
            processData(report);
            var doc = (Document)typeof(ProcessReport).GetField("docToken", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(proc);
            BehindLicence.Write(proc, doc, new JavaOutputStream(output));
            var lines = Encoding.UTF8.GetString(output.ToArray()).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return string.Join("|", lines.Select(l => l.Trim()));
        }

        public static IEnumerable<object[]> XmlAndJson()
        {
            yield return new object[] { "XPath 2.0", "/orders/order[xs:decimal(total) gt 6]" };
            yield return new object[] { "XPath 2.0 text", "/orders/order[xs:decimal(total) gt 6]" };
            yield return new object[] { "XPath 2.0 file", "/orders/order[xs:decimal(total) gt 6]" };
            yield return new object[] { "XPath 1.0", "/orders/order[total &gt; 6]" };
            yield return new object[] { "JSON text", "$.orders[?(@.total &gt; 6)]" };
            yield return new object[] { "JSON file", "$.orders[?(@.total &gt; 6)]" };
            yield return new object[] { "JSON stream", "$.orders[?(@.total &gt; 6)]" };
            yield return new object[] { "JSON through XPath", "/root/orders[total &gt; 6]" };
            yield return new object[] { "JSON text through XPath", "/root/orders[total &gt; 6]" };
            yield return new object[] { "JSON file through XPath", "/root/orders[total &gt; 6]" };
        }

        private static IReportDataSource Source(string kind)
        {
            switch (kind)
            {
                case "XPath 2.0": return new SaxonDataSourceImpl(File.OpenRead(Sources.Data("orders.xml")));
                case "XPath 2.0 text": return new SaxonDataSourceImpl(File.ReadAllText(Sources.Data("orders.xml")));
                case "XPath 2.0 file": return new SaxonDataSourceImpl("Url=" + Sources.Data("orders.xml"), null);
                case "XPath 1.0": return new XmlDataSourceImpl("Url=" + Sources.Data("orders.xml"), null);
                case "JSON text": return new JsonDataSourceImpl(File.ReadAllText(Sources.Data("orders.json")), JsonDataSourceImpl.MODE.RAW_TEXT);
                case "JSON file": return new JsonDataSourceImpl("Url=" + Sources.Data("orders.json"), JsonDataSourceImpl.MODE.CONNECTION_STRING);
                case "JSON text through XPath": return new JsonXpathDataSourceImpl(File.ReadAllText(Sources.Data("orders.json")), JsonXpathDataSourceImpl.MODE.RAW_TEXT);
                case "JSON file through XPath": return new JsonXpathDataSourceImpl("Url=" + Sources.Data("orders.json"), JsonXpathDataSourceImpl.MODE.CONNECTION_STRING);
                case "JSON stream": return new JsonDataSourceImpl(File.OpenRead(Sources.Data("orders.json")));
                default: return new JsonXpathDataSourceImpl(File.OpenRead(Sources.Data("orders.json")));
            }
        }

        [Theory]
        [MemberData(nameof(XmlAndJson))]
        public void XmlAndJsonSources(string kind, string select)
        {
            Assert.Equal("Bob=7|Cy=12.25", Run(ForEach(select), ("", Source(kind))));
        }

        [Fact]
        public void JsonFromAnUrl()
        {
            string root = Sources.FreePrefix("");
            using (new FileServer.FileServer(root, Path.GetDirectoryName(Sources.Data("orders.json")), null, null))
            {
                var json = new JsonDataSourceImpl("Url=" + root + "orders.json", JsonDataSourceImpl.MODE.CONNECTION_STRING);
                Assert.Equal("Bob=7|Cy=12.25", Run(ForEach("$.orders[?(@.total &gt; 6)]"), ("", json)));
            }
        }

        // Two data sources, each named by the tags that read it.
        [Fact]
        public void TwoNamedSources()
        {
            var template = Templates.Docx("<wr:out select='/orders/order[1]/customer' datasource='xml'/> and <wr:out select='$.orders[2].customer' datasource='json'/>");
            var xml = new SaxonDataSourceImpl(File.OpenRead(Sources.Data("orders.xml")));
            var json = new JsonDataSourceImpl(File.ReadAllText(Sources.Data("orders.json")), JsonDataSourceImpl.MODE.RAW_TEXT);
            Assert.Equal("Ann and Cy", Run(template, ("xml", xml), ("json", json)));
        }

        // OData v4 (JSON) and v3 (Atom) from the stand-in service.
        [Theory]
        [InlineData(4)]
        [InlineData(3)]
        public void OData(int version)
        {
            string root = Sources.FreePrefix("svc/");
            using (new ODataService.ODataService(root, XElement.Load(Sources.Data("odata.xml")), version))
            {
                var odata = new ODataDataSourceImpl("Url=" + root + ";Version=" + version);
                Assert.Equal("Cheese=7|Milk=2.5", Run(ForEach("Products?$filter=Price gt 2&amp;$orderby=Name", "Name", "Price"), ("", odata)));
            }
        }

        // The SOAP client runs in an AppDomain of its own (see Tests.Ixberia.OwnAppDomain); Close logs out.
        [Theory]
        [InlineData("token")]
        [InlineData("password and token")]
        [InlineData("binding")]
        public void Salesforce(string login)
        {
            using (var service = new SalesforceSoap.SalesforceService("http://127.0.0.1:17074/", XElement.Load(Sources.Data("org.xml"))))
            {
                string text = OwnAppDomain.Run(args => Run(ForEach("SELECT Name, Employees FROM Account ORDER BY Name", "Name", "Employees"),
                    ("", args[0] == "token" ? new SFDataSourceImpl("ann@example.com", "secret", "TOK", true)
                        : args[0] == "binding" ? new SFDataSourceImpl(new TalbeRix.SalesForce.SforceService(), "ann@example.com", "secret", "TOK", true)
                        : new SFDataSourceImpl("ann@example.com", "secretTOK", true))), login);
                Assert.Equal("Acme=50|Globex=7|Initech=120", text);
                Assert.Equal(1, service.Logouts);
            }
        }

        private static IDisposable Table()
        {
            Execute("DROP TABLE IF EXISTS api_orders; CREATE TABLE api_orders (id int PRIMARY KEY, customer varchar(20), total numeric(8,2));"
                + "INSERT INTO api_orders VALUES (1, 'Ann', 5.5), (2, 'Bob', 7), (3, 'Cy', 12.25)");
            return new Dropped();
        }

        private sealed class Dropped : IDisposable
        {
            // The table goes, so the database holds only what the Ixberia metadata tests expect.
            public void Dispose() => Execute("DROP TABLE IF EXISTS api_orders");
        }

        private static void Execute(string sql)
        {
            using (var conn = new NpgsqlConnection(Connection))
            {
                conn.Open();
                using (var cmd = new NpgsqlCommand(sql, conn))
                    cmd.ExecuteNonQuery();
            }
        }

        // The ADO.NET provider named, or given by a type of its assembly.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Sql(bool byType)
        {
            using (Table())
            {
                var ado = byType ? new AdoDataSourceImpl(typeof(NpgsqlConnection), Connection) : new AdoDataSourceImpl("Npgsql", Connection);
                Assert.Equal("Bob=7|Cy=12.25", Run(ForEach("SELECT customer, total FROM api_orders WHERE total &gt; 6 ORDER BY id"), ("", ado)));
            }
        }

        // A variable in a select goes in as a parameter of the command (no quotes in the select), or as text (quoted).
        [Theory]
        [InlineData(DataSourceWrapper.PARAM_MODE.PARAM_ONLY, "${who}")]
        [InlineData(DataSourceWrapper.PARAM_MODE.PARAM_SUBSTITUTION, "'${who}'")]
        public void SqlWithAVariable(DataSourceWrapper.PARAM_MODE mode, string who)
        {
            using (Table())
            {
                var ado = new AdoDataSourceImpl("Npgsql", Connection) { ParamMode = mode };
                var template = Templates.Docx("<wr:set var='who' select='SELECT customer FROM api_orders WHERE id = 2'/>",
                    "<wr:out select=\"SELECT total FROM api_orders WHERE customer = " + who + "\"/>");
                Assert.Equal("7", Run(template, ("", ado)));
                Assert.Equal("Bob", ado.InternalParameters["who"]);
            }
        }

        // Two sources applied together (the engine's dictionary of named sources): a select of one takes a value of the
        // other's forEach as a parameter.
        [Fact]
        public void ASourceTakesAValueOfAnother()
        {
            using (Table())
            {
                var template = Templates.Docx("<wr:forEach select='/orders/order[@id &gt; 1]' var='o' datasource='xml'>",
                    "<wr:out select='${o.customer}' datasource='xml'/>=<wr:out select='SELECT total FROM api_orders WHERE customer = ${o.customer}' datasource='db'/>", "</wr:forEach>");
                var xml = new SaxonDataSourceImpl(File.OpenRead(Sources.Data("orders.xml")));
                var db = new AdoDataSourceImpl("Npgsql", Connection) { ParamMode = DataSourceWrapper.PARAM_MODE.PARAM_ONLY };
                var map = new java.util.HashMap();
                map.put("xml", xml.Datasource);
                map.put("db", db.Datasource);
                Assert.Equal("Bob=7|Cy=12.25", Run(template, report => report.EngineProcess.processData(map)));
                xml.Close();
                db.Close();
            }
        }

        // The source a template's data source profile names (TemplateMetrics): a file relative to the template's folder,
        // or a database from its server, name and login.
        [Theory]
        [InlineData("JsonDataSourceInfo", "orders.json", "$.orders[0].customer")]
        [InlineData("SaxonDataSourceInfo", "orders.xml", "/orders/order[1]/customer")]
        [InlineData("XmlDataSourceInfo", "orders.xml", "/orders/order[1]/customer")]
        [InlineData("AdoDataSourceInfo", null, "SELECT 'Ann' AS name")]
        public void SourceOfATemplatesProfile(string vendor, string url, string select)
        {
            var properties = url != null ? new Dictionary<string, string> { { "url", url } } : new Dictionary<string, string>
                { { "provider-class", "Npgsql" }, { "server", "127.0.0.1" }, { "database", "ixberia_test" }, { "username", "ixberia" }, { "password", "ixberia" } };
            var profile = (TemplateMetrics.DataSourceProfile)typeof(TemplateMetrics.DataSourceProfile).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(c => c.GetParameters().Length == 4).Invoke(new object[] { "orders", vendor, properties, null });
            var source = profile.GetReportDataSource(Path.GetDirectoryName(Sources.Data("orders.xml")));
            Assert.Equal("Ann", Run(Templates.Docx("<wr:out select=\"" + select + "\"/>"), ("", source)));
        }
    }
}
