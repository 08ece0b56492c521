// Replacement for Microsoft.Data.OData (OData v1-3): ODataNavigationLink, a link of an entry to related entries.

using System;

namespace Microsoft.Data.OData
{
    public sealed class ODataNavigationLink : ODataItem
    {
        public string Name { get; set; }

        public Uri Url { get; set; }

        public bool? IsCollection { get; set; }
    }
}
