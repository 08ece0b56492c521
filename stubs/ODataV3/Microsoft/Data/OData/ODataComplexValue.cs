// Replacement for Microsoft.Data.OData (OData v1-3): ODataComplexValue, a value of a complex type.

using System.Collections.Generic;

namespace Microsoft.Data.OData
{
    public sealed class ODataComplexValue
    {
        public string TypeName { get; set; }

        public IEnumerable<ODataProperty> Properties { get; set; }
    }
}
