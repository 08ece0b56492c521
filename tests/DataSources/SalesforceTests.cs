using System.Data;
using System.Linq;
using System.Xml.Linq;
using global::net.obteren.env;
using global::OblaLor.net.obteren.datasource.abstract_datasource;
using global::TalbeRix.net.obteren.datasource.salesforce;
using Tests.Ixberia;
using Xunit;

namespace Tests.DataSources
{
    // The Salesforce stand-in (stubs/SalesforceSoap) on 127.0.0.1:17074, where the tests' App.config points the SOAP
    // client's login (TalbeRix.SalesForce.SforceService); two records a page. The SOAP client runs in an AppDomain
    // of its own (see Tests.Ixberia.OwnAppDomain).
    public class SalesforceTests
    {
        private static SalesforceSoap.SalesforceService Start()
        {
            return new SalesforceSoap.SalesforceService("http://127.0.0.1:17074/", XElement.Load(Sources.Data("org.xml")));
        }

        // SOQL: the records of a query across the pages (queryMore), and the logout on close.
        [Fact]
        public void QueriesAndLogsOut()
        {
            using (var service = Start())
            {
                string names = OwnAppDomain.Run(args =>
                {
                    var source = new SFDataSourceProvider("ann@example.com", "secret", "TOK", true);
                    var rows = Sources.Rows(source, "SELECT Name, Employees FROM Account ORDER BY Name");
                    source.close();
                    return string.Join(",", rows.Select(r => Sources.Field(r, "Name")));
                });
                Assert.Equal("Acme,Globex,Initech", names);
                Assert.Equal(1, service.Logouts);
            }
        }

        // A forEach's data table holds the rows from begin up to end (not included), every step-th.
        [Fact]
        public void ForEachTableTakesBeginStepAndEnd()
        {
            using (Start())
            {
                string names = OwnAppDomain.Run(args =>
                {
                    var source = new SFDataSourceProvider("ann@example.com", "secret", "TOK", true);
                    var node = (IAbstractDataSourceMetaData)source.getRootNode();
                    var tag = Sources.ForEach("SELECT Name FROM Account ORDER BY Name", "row");
                    tag.getAttributes().put("step", "2");
                    var table = (DataTable)node.GetForEach(tag, Sources.Stack(source));
                    string stepped = string.Join(",", table.Rows.Cast<DataRow>().Select(r => r["Name"]));
                    tag.getAttributes().put("begin", "1");
                    tag.getAttributes().put("step", "1");
                    tag.getAttributes().put("end", "2");
                    table = (DataTable)node.GetForEach(tag, Sources.Stack(source));
                    source.close();
                    return stepped + "|" + string.Join(",", table.Rows.Cast<DataRow>().Select(r => r["Name"]));
                });
                Assert.Equal("Acme,Initech|Globex", names);
            }
        }

        // A copy of a provider made from an access token (the session of an earlier login) queries in that session.
        [Fact]
        public void ACopyOfAnAccessTokenProviderQueries()
        {
            using (var service = Start())
            {
                string names = OwnAppDomain.Run(args =>
                {
                    var login = new SFDataSourceProvider("ann@example.com", "secret", "TOK", false);
                    var token = new SFDataSourceProvider(args[0], login.binding_.SessionHeaderValue.sessionId);
                    var rows = Sources.Rows(new SFDataSourceProvider(token, false), "SELECT Name FROM Account ORDER BY Name");
                    return string.Join(",", rows.Select(r => Sources.Field(r, "Name")));
                }, service.Endpoint);
                Assert.Equal("Acme,Globex,Initech", names);
            }
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            using (Start())
            {
                string error = OwnAppDomain.Run(args =>
                {
                    try
                    {
                        new SFDataSourceProvider("ann@example.com", "wrong", "TOK", true);
                        return null;
                    }
                    catch (DataConnectionException e)
                    {
                        return e.Message;
                    }
                });
                Assert.Contains("Could not login", error);
            }
        }
    }
}
