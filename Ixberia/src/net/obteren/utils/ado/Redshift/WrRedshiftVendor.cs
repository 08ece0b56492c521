/*
 * Reuses the PostgreSQL vendor, its syntax and servers, changing only the default name, GUID and
 * provider subtype.
 */
using net.obteren.utils.ado.PostgreSql;

namespace net.obteren.utils.ado.Redshift
{
    /// <summary>
    /// AWS Redshift through Npgsql (it speaks the PostgreSQL protocol).
    /// </summary>
    public class WrRedshiftVendor : WrPostgreSqlVendor
    {
        public new const string FactoryName = "Redshift";

        /// <summary>
        /// An empty name falls back to "Redshift", so the base never applies its PostgreSQL
        /// default.
        /// </summary>
        public WrRedshiftVendor(string name, string description, string providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
        {
        }

        public override string GUID => "8E41C0D9-2B7A-4F63-A5D8-6C1E93B04F27";

        public override string ProviderSubtype => "Redshift";

    }
}
