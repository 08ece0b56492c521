/*
 * The item type of function items. It gives argument and result sequence types, annotation
 * assertions, map and array flags, and its relationship to another function type as an Affinity.
 * It also builds a coercer expression.
 */
using IKVM.Attributes;

namespace net.sf.saxon.type {
    [Implements(new string[] {"net.sf.saxon.type.ItemType"})]
    public interface FunctionItemType : ItemType {
        net.sf.saxon.value.SequenceType[] getArgumentTypes();

        bool isMapType();

        bool isArrayType();

        Affinity relationship(FunctionItemType fit, TypeHierarchy th);

        net.sf.saxon.query.AnnotationList getAnnotationAssertions();

        net.sf.saxon.value.SequenceType getResultType();

        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        net.sf.saxon.expr.Expression makeFunctionSequenceCoercer(net.sf.saxon.expr.Expression e, net.sf.saxon.expr.parser.RoleDiagnostic rd);

        [Modifiers(Modifiers.Public)]
        net.sf.saxon.om.Genre getGenre();
    }
}
