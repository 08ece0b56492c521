// Replacement for Microsoft.Data.OData (OData v1-3): ODataEntry, an entry: its type, id, links, media resource and properties.

using System;
using System.Collections.Generic;

namespace Microsoft.Data.OData
{
    public sealed class ODataEntry : ODataItem
    {
        public string TypeName { get; set; }

        public string Id { get; set; }

        public Uri ReadLink { get; set; }

        public Uri EditLink { get; set; }

        public ODataStreamReferenceValue MediaResource { get; set; }

        public IEnumerable<ODataProperty> Properties { get; set; }
    }
}
