using System.Linq;
using System.Xml.Linq;
using global::net.obteren.env;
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
