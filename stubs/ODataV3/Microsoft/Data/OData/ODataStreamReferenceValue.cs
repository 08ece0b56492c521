// Replacement for Microsoft.Data.OData (OData v1-3): ODataStreamReferenceValue, the links of a media resource.

using System;

namespace Microsoft.Data.OData
{
    public sealed class ODataStreamReferenceValue
    {
        public Uri ReadLink { get; set; }

        public Uri EditLink { get; set; }

        public string ContentType { get; set; }
    }
}
