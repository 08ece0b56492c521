// Replacement for Microsoft.Data.OData (OData v1-3): ODataMessageReaderSettings, the highest version and the limits of a reader.

namespace Microsoft.Data.OData
{
    public class ODataMessageReaderSettings
    {
        /// <summary>The highest DataServiceVersion of a reply the reader takes.</summary>
        public ODataVersion MaxProtocolVersion { get; set; } = ODataVersion.V3;

        public ODataMessageQuotas MessageQuotas { get; set; } = new ODataMessageQuotas();
    }
}
