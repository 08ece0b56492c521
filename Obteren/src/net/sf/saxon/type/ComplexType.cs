/*
 * Saxon's view of a complex schema type. It gives the content kind and flags for simple, mixed,
 * empty, all and restricted content. It also looks up the types and cardinalities of element
 * particles, attributes and descendant elements. The gathering methods return nothing and fill an
 * IntHashSet passed in by the caller.
 */
using IKVM.Attributes;

namespace net.sf.saxon.type {
    [Implements(new string[] {"net.sf.saxon.type.SchemaType"})]
    public interface ComplexType : SchemaType, SchemaComponent {

        // The VARIETY_ constants give the four content kinds the values 0 to 3.
        public const int VARIETY_EMPTY = 0;
        public const int VARIETY_SIMPLE = 1;
        public const int VARIETY_ELEMENT_ONLY = 2;
        public const int VARIETY_MIXED = 3;

        // The OPEN_CONTENT_ constants reuse 0 to 3, so an int alone does not tell which group it
        // belongs to, and the two groups must be kept apart when values are stored or compared.
        public const int OPEN_CONTENT_ABSENT = 0;
        public const int OPEN_CONTENT_NONE = 1;
        public const int OPEN_CONTENT_INTERLEAVE = 2;
        public const int OPEN_CONTENT_SUFFIX = 3;

        bool isSimpleContent();

        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        SimpleType getSimpleContentType();

        bool isMixedContent();

        [Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
        bool isEmptiable();

        int getVariety();

        bool isAbstract();

        bool isComplexContent();

        bool isAllContent();

        bool isRestricted();

        bool isEmptyContent();

        // getElementParticleType and getElementParticleCardinality take the same int and bool and
        // declare MissingComponentException, while the attribute and descendant lookups declare
        // SchemaException.
        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        SchemaType getElementParticleType(int i, bool b);

        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        int getElementParticleCardinality(int i, bool b);

        [Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
        SimpleType getAttributeUseType(net.sf.saxon.om.StructuredQName sqn);

        [Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
        int getAttributeUseCardinality(net.sf.saxon.om.StructuredQName sqn);

        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        bool allowsAttributes();

        // This method returns nothing, so results can only come back through the IntHashSet
        // argument, which the caller creates and owns.
        [Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
        void gatherAllPermittedChildren(net.sf.saxon.z.IntHashSet ihs, bool b);

        [Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
        void gatherAllPermittedDescendants(net.sf.saxon.z.IntHashSet ihs);

        [Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
        SchemaType getDescendantElementType(int i);

        [Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
        int getDescendantElementCardinality(int i);

        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        bool containsElementWildcard();

        bool hasAssertions();

        // __Fields repeats every constant above with the same value, so both copies must be
        // changed together.
        [HideFromJava]
        public static class __Fields {
            public const int VARIETY_EMPTY = 0;
            public const int VARIETY_SIMPLE = 1;
            public const int VARIETY_ELEMENT_ONLY = 2;
            public const int VARIETY_MIXED = 3;
            public const int OPEN_CONTENT_ABSENT = 0;
            public const int OPEN_CONTENT_NONE = 1;
            public const int OPEN_CONTENT_INTERLEAVE = 2;
            public const int OPEN_CONTENT_SUFFIX = 3;
        }
    }
}
