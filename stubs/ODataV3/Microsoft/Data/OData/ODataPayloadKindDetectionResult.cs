// Replacement for Microsoft.Data.OData (OData v1-3): ODataPayloadKindDetectionResult, a kind a reply was found to hold, in its format.

namespace Microsoft.Data.OData
{
    public sealed class ODataPayloadKindDetectionResult
    {
        internal ODataPayloadKindDetectionResult(ODataPayloadKind kind, ODataFormat format)
        {
            PayloadKind = kind;
            Format = format;
        }

        public ODataPayloadKind PayloadKind { get; private set; }

        public ODataFormat Format { get; private set; }
    }
}
