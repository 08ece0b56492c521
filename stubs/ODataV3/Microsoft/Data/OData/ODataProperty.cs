// Replacement for Microsoft.Data.OData (OData v1-3): ODataProperty, a property and its value (a primitive, ODataComplexValue or ODataCollectionValue).

namespace Microsoft.Data.OData
{
    public sealed class ODataProperty
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }
}
