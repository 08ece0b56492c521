/*
 * Saxon's simple schema type. It has atomic, list, union and built-in flags, namespace
 * sensitivity, a whitespace action code, and ways to turn a CharSequence into typed values.
 * validateContent reports through a returned ValidationFailure, while getTypedValue, preprocess
 * and postprocess declare ValidationException.
 */
using IKVM.Attributes;

namespace net.sf.saxon.type
{
    [Implements(new string[] { "net.sf.saxon.type.SchemaType" })]
    public interface SimpleType : SchemaType, SchemaComponent
    {
        bool isNamespaceSensitive();

        ValidationFailure validateContent(java.lang.CharSequence cs, net.sf.saxon.om.NamespaceResolver nr, net.sf.saxon.lib.ConversionRules cr);

        bool isUnionType();

        [Throws(new[] { "net.sf.saxon.type.ValidationException" })]
        net.sf.saxon.om.AtomicSequence getTypedValue(java.lang.CharSequence cs, net.sf.saxon.om.NamespaceResolver nr, net.sf.saxon.lib.ConversionRules cr);

        SchemaType getBuiltInBaseType();

        bool isAtomicType();

        bool isListType();

        bool isBuiltInType();

        int getWhitespaceAction();

        [Throws(new[] { "net.sf.saxon.type.ValidationException" })]
        java.lang.CharSequence preprocess(java.lang.CharSequence cs);

        [Throws(new[] { "net.sf.saxon.type.ValidationException" })]
        java.lang.CharSequence postprocess(java.lang.CharSequence cs);
    }
}
