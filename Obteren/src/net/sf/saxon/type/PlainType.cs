/*
 * An ItemType that declares getPrimitiveItemType with an AtomicType return and adds member types,
 * type name, namespace sensitivity and matching. getPlainMemberTypes yields an Iterable of
 * PlainType or its subtypes.
 */
using IKVM.Attributes;

namespace net.sf.saxon.type {
    [Implements(new string[] {"net.sf.saxon.type.ItemType"})]
    public interface PlainType : ItemType {

        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        [Signature("()Ljava/lang/Iterable<+Lnet/sf/saxon/type/PlainType;>;")]
        java.lang.Iterable getPlainMemberTypes();

        AtomicType getPrimitiveItemType();

        net.sf.saxon.om.StructuredQName getTypeName();

        bool isNamespaceSensitive();

        bool matches(net.sf.saxon.om.Item i, TypeHierarchy th);
    }
}
