// Replacement for Microsoft.Data.OData (OData v1-3): ODataCollectionValue, a collection of primitive or complex values.

using System.Collections;

namespace Microsoft.Data.OData
{
    public sealed class ODataCollectionValue
    {
        public string TypeName { get; set; }

        public IEnumerable Items { get; set; }
    }
}
