using net.obteren.utils.ado.SqlServer;

namespace net.obteren.utils.ado.Azure
{
    /// <summary>
    /// Azure SQL through Microsoft.Data.SqlClient: a Sql Server in the cloud, reached by name with a login.
    /// </summary>
    public class WrAzureVendor : WrSqlServerVendor
    {
        public new const string FactoryName = "Azure (SqlServer)";

        public WrAzureVendor(string name, string description, string providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
        {
        }

        public override bool CanEnumerateServers => false;

        public override bool CanUseTrustedConnection => false;

        public override string GUID => "2D9C6E4A-B83F-4D17-A0E5-5F7B1C3A8E62";

        public override string ProviderSubtype => "Azure";
    }
}
