/*
 * Matches attribute nodes against one attribute declaration, as schema-attribute() does. A node
 * passes if it is an attribute, has the declaration's name and carries a type annotation that
 * SchemaElementTest.matchesAnnotation accepts for the declared type. Names are compared by
 * fingerprint when one is available, and otherwise by namespace URI and local part. test applies
 * these checks to a node, matches applies them to a kind, name and annotation, and explainMismatch
 * gives a reason when the test fails.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using j2cs;

namespace com.weldelia.ee.validate {
  [Implements(new string[]{"net.sf.saxon.pattern.SchemaNodeTest"})]
  public class SchemaAttributeTest : net.sf.saxon.pattern.NodeTest, net.sf.saxon.pattern.SchemaNodeTest {
    private net.sf.saxon.Configuration config;
    private com.weldelia.ee.schema.AttributeDecl declaration;
    // Declared type fetched once in the constructor and used for every annotation check.
    private net.sf.saxon.type.SimpleType requiredType;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]{"net.sf.saxon.type.MissingComponentException"})]
    [LineNumberTable(new byte[]{159, 185, 104, 108, 103, 108})]
    public SchemaAttributeTest(com.weldelia.ee.schema.AttributeDecl attributeDecl) {
      // getType can throw MissingComponentException, so construction fails if the declared type
      // cannot be found.
      this.config = attributeDecl.getConfiguration();
      this.declaration = attributeDecl;
      this.requiredType = attributeDecl.getType();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[]{62, 104, 106, 121, 27, 193, 106, 120, 126, 251, 61})]
    public override bool test(net.sf.saxon.om.NodeInfo node) {
      // Kind 2 is the attribute node kind. Nodes without a fingerprint fall back to comparing URI
      // and local name against the declaration's target namespace and name, and both paths end
      // with the same annotation check.
      return !node.hasFingerprint() ? node.getNodeKind() == 2 && J2CsHelper.AreEqual(node.getURI(), ((com.weldelia.ee.schema.SchemaDeclaration)this.declaration).getTargetNamespace()) && J2CsHelper.AreEqual(node.getLocalPart(), this.declaration.getName()) && SchemaElementTest.matchesAnnotation(this.requiredType, node.getSchemaType(), this.config.getTypeHierarchy()) : node.getNodeKind() == 2 && node.getFingerprint() == ((com.weldelia.ee.schema.SchemaDeclaration)this.declaration).getFingerprint() && SchemaElementTest.matchesAnnotation(this.requiredType, node.getSchemaType(), this.config.getTypeHierarchy());
    }

    [LineNumberTable(51)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual net.sf.saxon.om.StructuredQName getNodeName() {
      return ((com.weldelia.ee.schema.SchemaDeclaration)this.declaration).getComponentName();
    }

    [LineNumberTable(61)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override net.sf.saxon.type.UType getUType() {
      return net.sf.saxon.type.UType.ATTRIBUTE;
    }

    [LineNumberTable(new byte[]{31, 100, 130, 104, 115, 162, 127, 12, 162})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool matches(int nodeKind, net.sf.saxon.om.NodeName name, net.sf.saxon.type.SchemaType annotation) {
      // The same three checks as test, but on separate values, so no node is needed.
      if (nodeKind != 2)
        return false;
      if (name.hasFingerprint()) {
        if (name.getFingerprint() != ((com.weldelia.ee.schema.SchemaDeclaration)this.declaration).getFingerprint())
          return false;
      } else if (!name.hasURI(((com.weldelia.ee.schema.SchemaDeclaration)this.declaration).getTargetNamespace()) || !J2CsHelper.AreEqual(name.getLocalPart(), this.declaration.getName()))
        return false;
      return SchemaElementTest.matchesAnnotation(this.requiredType, annotation, this.config.getTypeHierarchy());
    }

    // Selects nodes by applying test() to each node, so the kind, name and type checks all apply.
    [LineNumberTable(99)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override java.util.function.IntPredicate getMatcher(net.sf.saxon.tree.tiny.NodeVectorTree tree) {
      return base.getMatcher(tree);
    }

    // Always 0.25, so the pattern keeps one fixed priority among the other patterns.
    public sealed override double getDefaultPriority() {
      return 0.25;
    }

    public override int getPrimitiveType() {
      // 2 is the same attribute kind code that matches and test accept.
      return 2;
    }

    [Signature("()Ljava/util/Optional<Lnet/sf/saxon/z/IntSet;>;")]
    [LineNumberTable(151)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override java.util.Optional getRequiredNodeNames() {
      // Only a node whose name has this declaration's fingerprint can match, so the required name
      // set holds just that one fingerprint.
      return java.util.Optional.of((object)new net.sf.saxon.z.IntSingletonSet(this.declaration.getFingerprint()));
    }

    public override net.sf.saxon.type.SchemaType getContentType() {
      return (net.sf.saxon.type.SchemaType)this.requiredType;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(164)]
    public override string toString() {
      // This produces text such as schema-attribute(Q{uri}local), using the declaration's EQName.
      return new java.lang.StringBuilder().append(new java.lang.StringBuilder().append("schema-attribute(").append(((com.weldelia.ee.schema.SchemaDeclaration)this.declaration).getComponentName().getEQName()).toString()).append(')').toString();
    }

    [LineNumberTable(172)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override int hashCode() {
      // This stays consistent with equals, because equal tests share one declaration and so return
      // the same fingerprint.
      return this.declaration.getFingerprint();
    }

    [LineNumberTable(176)]
    public override bool equals(object other) {
      // Equality is by declaration object identity, so two separately loaded but identical
      // declarations are not equal.
      return other is SchemaAttributeTest && ((SchemaAttributeTest)other).declaration == this.declaration;
    }

    public override string getBasicAlphaCode() {
      return "NAS";
    }

    [Signature("(Lnet/sf/saxon/om/Item;Lnet/sf/saxon/type/TypeHierarchy;)Ljava/util/Optional<Ljava/lang/String;>;")]
    [LineNumberTable(new byte[]{160, 82, 105, 104, 130, 103, 119, 115, 141, 126, 109, 141, 191, 23})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override java.util.Optional explainMismatch(net.sf.saxon.om.Item item, net.sf.saxon.type.TypeHierarchy th) {
      // The base class gets the first chance to explain the failure. Only if it finds nothing are
      // the name and annotation checked here.
      java.util.Optional optional = base.explainMismatch(item, th);
      if (optional.isPresent())
        return optional;
      net.sf.saxon.om.NodeInfo node = (net.sf.saxon.om.NodeInfo)item;
      // The name is rebuilt from URI and local part with an empty prefix, so only those two parts
      // decide the comparison.
      net.sf.saxon.om.StructuredQName nodeName = new net.sf.saxon.om.StructuredQName("", node.getURI(), node.getLocalPart());
      if (!this.declaration.getComponentName().equals((object)nodeName))
        return java.util.Optional.of((object)"The supplied attribute has the wrong name");
      if (!SchemaElementTest.matchesAnnotation(this.requiredType, node.getSchemaType(), this.config.getTypeHierarchy()))
        return node.getSchemaType() == net.sf.saxon.type.BuiltInAtomicType.UNTYPED_ATOMIC ? java.util.Optional.of((object)"The supplied attribute has not been schema-validated") : java.util.Optional.of((object)new java.lang.StringBuilder().append("The supplied attribute has a non-matching type annotation (").append(node.getSchemaType().getDisplayName()).append(")").toString());
      // An empty Optional means no reason for the mismatch was found.
      return java.util.Optional.empty();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [LineNumberTable(26)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
    public override bool test(object obj) {
      // Untyped entry point. It casts the argument to NodeInfo and runs the same checks as the
      // typed test.
      return this.test((net.sf.saxon.om.NodeInfo)obj);
    }
  }
}
