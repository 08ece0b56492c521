// Replacement for Microsoft.Data.OData (OData v1-3): ODataException, a reply that cannot be read.

using System;

namespace Microsoft.Data.OData
{
    [Serializable]
    public class ODataException : InvalidOperationException
    {
        public ODataException(string message) : base(message)
        {
        }
    }
}
