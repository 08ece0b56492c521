// Replacement for Microsoft.Data.OData (OData v1-3): ODataPayloadKind, what a reply holds.

namespace Microsoft.Data.OData
{
    public enum ODataPayloadKind
    {
        Feed,
        Entry,
        Property,
        EntityReferenceLink,
        EntityReferenceLinks,
        Value,
        BinaryValue,
        Collection,
        ServiceDocument,
        MetadataDocument,
        Error,
        Batch,
        Parameter,
        Unsupported
    }
}
