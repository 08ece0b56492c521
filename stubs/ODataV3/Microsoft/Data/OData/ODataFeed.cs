// Replacement for Microsoft.Data.OData (OData v1-3): ODataFeed, a feed: its id, count ($inlinecount) and the link to its next page.

using System;

namespace Microsoft.Data.OData
{
    public sealed class ODataFeed : ODataItem
    {
        public string Id { get; set; }

        public long? Count { get; set; }

        public Uri NextPageLink { get; set; }
    }
}
