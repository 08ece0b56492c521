using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Unknown
{
    /// <summary>
    /// A provider of no known vendor: standard SQL and the INFORMATION_SCHEMA views (or the provider's GetSchema)
    /// for the metadata.
    /// </summary>
    public class WrUnknownVendor : WrVendor
    {
        public WrUnknownVendor(string name, string description, string providerClass)
            : base(name, description, providerClass)
        {
            syntax = new WrUnknownSyntax(providerFactory, null);
        }

        public override bool CanEnumerateDatabases => true;

        public override bool CanQueryMetadata => true;

        public override DATABASE_MODE DatabaseMode => DATABASE_MODE.OPTIONAL;

        public override string GUID => "5B0F38E1-7A58-4C54-9A55-3E4A0C1B8F21";
    }
}
