// Replacement for Microsoft.Data.OData (OData v1-3): ODataMessageQuotas, the limits of what a reader takes in.

namespace Microsoft.Data.OData
{
    public class ODataMessageQuotas
    {
        /// <summary>The most bytes of a reply.</summary>
        public long MaxReceivedMessageSize { get; set; } = 1024 * 1024;
    }
}
