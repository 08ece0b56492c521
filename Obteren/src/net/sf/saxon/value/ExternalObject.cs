/*
 * A Saxon Item holding a Java object of type T, as the generic signature records. getObject
 * returns that object, and getItemType gives its type under a TypeHierarchy.
 */
using IKVM.Attributes;

namespace net.sf.saxon.value
{
    [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;Lnet/sf/saxon/om/Item;")]
    [Implements(new string[] { "net.sf.saxon.om.Item" })]
    public interface ExternalObject : net.sf.saxon.om.Item, net.sf.saxon.om.GroundedValue, net.sf.saxon.om.Sequence
    {
        [Signature("()TT;")]
        object getObject();

        net.sf.saxon.type.ItemType getItemType(net.sf.saxon.type.TypeHierarchy th);
    }
}
