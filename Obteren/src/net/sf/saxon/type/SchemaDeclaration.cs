/*
 * A schema declaration: its SchemaType, fingerprint and component name, a NodeTest made from it,
 * and nillable, abstract and type-alternative flags. getType and makeSchemaNodeTest declare
 * MissingComponentException.
 */
using IKVM.Attributes;

namespace net.sf.saxon.type {
    public interface SchemaDeclaration {
        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        SchemaType getType();

        int getFingerprint();

        net.sf.saxon.om.StructuredQName getComponentName();

        [Throws(new string[] {"net.sf.saxon.type.MissingComponentException"})]
        net.sf.saxon.pattern.NodeTest makeSchemaNodeTest();

        bool isNillable();

        bool isAbstract();

        bool hasTypeAlternatives();
    }
}
