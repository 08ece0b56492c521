/*
 * Saxon's root contract for item types. It covers the primitive type and primitive item type,
 * atomic and plain checks, the atomized type, alpha codes, the UType, the genre, default
 * priorities, and matching an Item under a TypeHierarchy. The nested WithSequenceTypeCache adds
 * four SequenceType getters named one, zeroOrOne, oneOrMore and zeroOrMore.
 */
using System;
using IKVM.Attributes;

namespace net.sf.saxon.type {
    public interface ItemType {
        int getPrimitiveType();

        bool isAtomicType();

        ItemType getPrimitiveItemType();

        bool isPlainType();

        PlainType getAtomizedItemType();

        string getBasicAlphaCode();

        UType getUType();

        [Modifiers(Modifiers.Public)]
        bool isTrueItemType();

        [Modifiers(Modifiers.Public)]
        string toExportString();

        double getDefaultPriority();

        string toString();

        net.sf.saxon.om.Genre getGenre();

        /// <summary>
        /// Here matches declares XPathException, while PlainType declares its own matches without
        /// it.
        /// </summary>
        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        bool matches(net.sf.saxon.om.Item i, TypeHierarchy th);

        [Modifiers(Modifiers.Public)]
        double getNormalizedDefaultPriority();

        bool isAtomizable(TypeHierarchy th);

        [Modifiers(Modifiers.Public)]
        string getFullAlphaCode();

        /// <summary>
        /// explainMismatch returns a java.util.Optional of String, as the Java signature records.
        /// </summary>
        [Modifiers(Modifiers.Public)]
        [Signature("(Lnet/sf/saxon/om/Item;Lnet/sf/saxon/type/TypeHierarchy;)Ljava/util/Optional<Ljava/lang/String;>;")]
        java.util.Optional explainMismatch(net.sf.saxon.om.Item item, TypeHierarchy th);

        [Implements(new string[] {"net.sf.saxon.type.ItemType"})]
        public interface WithSequenceTypeCache : ItemType {
            net.sf.saxon.value.SequenceType one();

            net.sf.saxon.value.SequenceType zeroOrOne();

            net.sf.saxon.value.SequenceType oneOrMore();

            net.sf.saxon.value.SequenceType zeroOrMore();
        }
    }
}
