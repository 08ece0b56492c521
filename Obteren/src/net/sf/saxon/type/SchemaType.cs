/*
 * Saxon's base schema type contract. It gives name forms (name, EQName, structured QName, display
 * name), the base type and derivation method, and block and final settings. It also covers ID and
 * IDREF checks, atomizing a NodeInfo, and checks of derivation and content expressions.
 */
using IKVM.Attributes;

namespace net.sf.saxon.type {
    [Implements(new string[] {"net.sf.saxon.type.SchemaComponent"})]
    public interface SchemaType : SchemaComponent {

        // These five values are distinct powers of two, so they can be OR-ed into one int without
        // overlap. For example, DERIVATION_RESTRICTION | DERIVATION_LIST is 1 | 8 = 9, and 9 &
        // DERIVATION_UNION is 0.
        public const int DERIVATION_RESTRICTION = 1;
        public const int DERIVATION_EXTENSION = 2;
        public const int DERIVATION_UNION = 4;
        public const int DERIVATION_LIST = 8;
        public const int DERIVE_BY_SUBSTITUTION = 16;

        int getFingerprint();

        string getName();

        bool isSimpleType();

        SchemaType getBaseType();

        bool isSameType(SchemaType st);

        string getEQName();

        net.sf.saxon.om.StructuredQName getStructuredQName();

        string getDescription();

        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        net.sf.saxon.om.AtomicSequence atomize(net.sf.saxon.om.NodeInfo ni);

        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        bool isIdType();

        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        bool isIdRefType();

        int getBlock();

        // This method returns nothing and declares SchemaException, so any failure it reports
        // comes back as that exception.
        [Throws(new string[] {"net.sf.saxon.type.SchemaException"})]
        void checkTypeDerivationIsOK(SchemaType st, int i);

        bool isComplexType();

        int getDerivationMethod();

        string getTargetNamespace();

        string getDisplayName();

        bool isAnonymousType();

        bool isAtomicType();

        [Modifiers(Modifiers.Public)]
        SchemaType getNearestNamedType();

        int getFinalProhibitions();

        bool allowsDerivation(int i);

        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        void analyzeContentExpression(net.sf.saxon.expr.Expression e, int i);

        string getSystemId();

        // __Fields repeats these five values, so both copies must be kept in step.
        [HideFromJava]
        public static class __Fields {
            public const int DERIVATION_RESTRICTION = 1;
            public const int DERIVATION_EXTENSION = 2;
            public const int DERIVATION_UNION = 4;
            public const int DERIVATION_LIST = 8;
            public const int DERIVE_BY_SUBSTITUTION = 16;
        }
    }
}
