// Replacement for Microsoft.Data.OData (OData v1-3): ODataError, the error a service replies with.

namespace Microsoft.Data.OData
{
    public class ODataError
    {
        public string ErrorCode { get; set; }

        public string Message { get; set; }
    }
}
