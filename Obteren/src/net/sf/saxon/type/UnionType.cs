/*
 * A union item type. It gives its plain member types and type name, whether it contains a list
 * type, the result type of a cast, typed values from a CharSequence, facet checks of an
 * AtomicValue, a mismatch explanation and a description. It extends ItemType and CastingTarget but
 * not SchemaType, and declares getStructuredQName and getDescription directly.
 */
using IKVM.Attributes;

namespace net.sf.saxon.type
{
    [Implements(new string[] { "net.sf.saxon.type.ItemType", "net.sf.saxon.type.CastingTarget" })]
    public interface UnionType : ItemType, CastingTarget
    {
        [Throws(new[] { "net.sf.saxon.type.MissingComponentException" })]
        [Signature("()Ljava/lang/Iterable<+Lnet/sf/saxon/type/PlainType;>;")]
        java.lang.Iterable getPlainMemberTypes();

        net.sf.saxon.om.StructuredQName getTypeName();

        [Modifiers(Modifiers.Public)]
        net.sf.saxon.om.StructuredQName getStructuredQName();

        [Throws(new[] { "net.sf.saxon.type.MissingComponentException" })]
        bool containsListType();

        net.sf.saxon.value.SequenceType getResultTypeOfCast();

        [Throws(new[] { "net.sf.saxon.type.ValidationException" })]
        net.sf.saxon.om.AtomicSequence getTypedValue(java.lang.CharSequence cs, net.sf.saxon.om.NamespaceResolver nr, net.sf.saxon.lib.ConversionRules cr);

        // checkAgainstFacets returns a ValidationFailure and declares no exception, while
        // getTypedValue above declares ValidationException.
        ValidationFailure checkAgainstFacets(net.sf.saxon.value.AtomicValue av, net.sf.saxon.lib.ConversionRules cr);

        [Modifiers(Modifiers.Public)]
        [Signature("(Lnet/sf/saxon/om/Item;Lnet/sf/saxon/type/TypeHierarchy;)Ljava/util/Optional<Ljava/lang/String;>;")]
        java.util.Optional explainMismatch(net.sf.saxon.om.Item item, TypeHierarchy th);

        [Modifiers(Modifiers.Public)]
        string getDescription();
    }
}
