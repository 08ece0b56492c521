/*
 * A list schema type that is a SimpleType and a CastingTarget. Its getItemType returns a
 * SimpleType and declares MissingComponentException.
 */
using IKVM.Attributes;

namespace net.sf.saxon.type {
    [Implements(new string[] {"net.sf.saxon.type.SimpleType", "net.sf.saxon.type.CastingTarget"})]
    public interface ListType : SimpleType, SchemaType, SchemaComponent, CastingTarget {
        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        SimpleType getItemType();
    }
}
