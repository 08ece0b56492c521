// Replacement for Microsoft.Data.OData (OData v1-3): ODataItem, what a reader reports (feed, entry, navigation link).

namespace Microsoft.Data.OData
{
    public abstract class ODataItem
    {
    }
}
