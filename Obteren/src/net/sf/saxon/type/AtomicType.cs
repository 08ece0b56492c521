/*
 * Saxon's view of an atomic schema type, which is at once a SimpleType, a PlainType and a
 * CastingTarget. It adds ID and IDREF checks, ordering, abstract, primitive and built-in flags, a
 * string converter and value validation.
 */
using System;
using IKVM.Attributes;

namespace net.sf.saxon.type {
    [Implements(new string[] {"net.sf.saxon.type.SimpleType", "net.sf.saxon.type.PlainType", "net.sf.saxon.type.CastingTarget"})]
    public interface AtomicType : SimpleType, SchemaType, SchemaComponent, PlainType, ItemType, CastingTarget {

        bool isIdRefType();

        StringConverter getStringConverter(net.sf.saxon.lib.ConversionRules cr);

        [Modifiers(Modifiers.Public)]
        net.sf.saxon.om.Genre getGenre();

        // validate takes the value, a CharSequence and ConversionRules and returns a
        // ValidationFailure. It declares no checked exception.
        ValidationFailure validate(net.sf.saxon.value.AtomicValue av, java.lang.CharSequence cs, net.sf.saxon.lib.ConversionRules cr);

        bool isOrdered(bool b);

        bool isAbstract();

        bool isPrimitiveType();

        bool isIdType();

        bool isBuiltInType();

        net.sf.saxon.om.StructuredQName getTypeName();

        [Modifiers(Modifiers.Public)]
        [Signature("(Lnet/sf/saxon/om/Item;Lnet/sf/saxon/type/TypeHierarchy;)Ljava/util/Optional<Ljava/lang/String;>;")]
        java.util.Optional explainMismatch(net.sf.saxon.om.Item item, TypeHierarchy th);

        [Modifiers(Modifiers.Public)]
        double getDefaultPriority();
    }
}
