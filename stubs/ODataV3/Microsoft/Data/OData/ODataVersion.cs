// Replacement for Microsoft.Data.OData (OData v1-3): ODataVersion, the protocol versions.

namespace Microsoft.Data.OData
{
    public enum ODataVersion
    {
        V1,
        V2,
        V3
    }
}
