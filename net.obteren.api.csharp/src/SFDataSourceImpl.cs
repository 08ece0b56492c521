/*
 * Builds a Salesforce data source provider and stores it in the base class's datasource field.
 * Each constructor picks one way to connect: an existing SforceService binding, a username with a
 * password, a username with a separate security token, a copy of another provider, or a SOAP
 * endpoint with an access token. logoutWhenDone is passed through unchanged.
 */
using OblaLor.net.obteren.datasource.xml.saxon;
using TalbeRix.net.obteren.datasource.salesforce;
using TalbeRix.SalesForce;

namespace net.obteren.api.csharp
{
    public class SFDataSourceImpl : DataSourceImplBase
    {
        public SFDataSourceImpl(SforceService binding, string username, string password, bool logoutWhenDone)
        {
            datasource = new SFDataSourceProvider(binding, username, password, logoutWhenDone);
        }

        public SFDataSourceImpl(SforceService binding, string username, string password, string securityToken,
            bool logoutWhenDone)
        {
            // The token is appended to the password here, so "pass" and "TOKEN" become
            // "passTOKEN". A null token adds nothing, since C# concatenation treats null as empty.
            // The overload without a binding passes the token separately instead.
            datasource = new SFDataSourceProvider(binding, username, password + securityToken, logoutWhenDone);
        }

        public SFDataSourceImpl(string username, string password, string securityToken, bool logoutWhenDone)
        {
            datasource = new SFDataSourceProvider(username, password, securityToken, logoutWhenDone);
        }

        public SFDataSourceImpl(string username, string password, bool logoutWhenDone)
        {
            datasource = new SFDataSourceProvider(username, password, logoutWhenDone);
        }

        public SFDataSourceImpl(net.obteren.datasource.DataSourceProvider toCopy, bool logoutWhenDone)
        {
            datasource = new SFDataSourceProvider(toCopy, logoutWhenDone);
        }

        public SFDataSourceImpl(string soapApiEndpoint, string accessToken)
        {
            datasource = new SFDataSourceProvider(soapApiEndpoint, accessToken);
        }

        /// <summary>
        /// Forwards the provider's static check; nothing is constructed.
        /// </summary>
        public static bool IsSupported { get => SFDataSourceProvider.IsSupported; }
    }
}
