// Replacement for Microsoft.Data.OData (OData v1-3): ODataReaderState, where a reader is.

namespace Microsoft.Data.OData
{
    public enum ODataReaderState
    {
        Start,
        FeedStart,
        FeedEnd,
        EntryStart,
        EntryEnd,
        NavigationLinkStart,
        NavigationLinkEnd,
        Exception,
        Completed
    }
}
