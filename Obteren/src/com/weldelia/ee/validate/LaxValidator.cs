/*
 * Validates start tags and attributes leniently, checking only those names that have a global
 * declaration in the configuration. For each element, startElement looks up an element
 * declaration, which may be null, and builds a child validator from it. It then passes every
 * attribute through processAttribute. That method checks each attribute against its global
 * attribute declaration if one exists, and returns a copy annotated with the declared simple type
 * or with untypedAtomic. The rebuilt attribute map and the child validator's annotation go on to
 * the next receiver, and character data is first checked against the nil state.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using j2cs;

namespace com.weldelia.ee.validate {
  public class LaxValidator : ContentValidator {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public static void akti() {}

    [LineNumberTable(new byte[]{159, 173, 105})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public LaxValidator(net.sf.saxon.@event.Receiver next) : base(next) {}
    
    [LineNumberTable(new byte[]{24, 103, 166, 124, 102, 103, 98, 54, 159, 2, 100, 114, 104, 212, 104, 173, 194, 104, 106, 45, 159, 5, 104, 127, 29, 159, 33, 127, 21, 105, 114, 104, 207})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
    protected internal virtual net.sf.saxon.om.AttributeInfo processAttribute(net.sf.saxon.om.AttributeInfo att) {
      string value = att.getValue();
      // Default annotation, kept when there is no declaration or when the content fails
      // validation.
      object annotation = net.sf.saxon.type.BuiltInAtomicType.UNTYPED_ATOMIC;

      // A null result means the attribute has no global declaration, so it passes through untyped
      // and unchecked.
      com.weldelia.ee.schema.AttributeDecl decl = (com.weldelia.ee.schema.AttributeDecl)(com.weldelia.ee.schema.SchemaDeclaration)this.getConfiguration().getAttributeDeclaration(att.getNodeName().getStructuredQName());
      if (decl != null) {
        net.sf.saxon.type.SimpleType type = decl.getSimpleType();
        // The namespace resolver is passed so content whose meaning depends on in-scope prefixes
        // can be resolved. The configuration's conversion rules are passed as well.
        net.sf.saxon.type.ValidationFailure err = type.validateContent(att.getValue(), this.getNamespaceResolver(), this.getConfiguration().getConversionRules());
        if (err != null) {
          // After a content failure, neither the value nor the annotation is changed, and the
          // fixed-value check is skipped.
          err.setConstraintReference(1, "cvc-complex-type", "3");
          err.setSchemaType(type);
          this.reportValidationError(err, false, att.getLocation());
        } else {
          if (type is com.weldelia.ee.schema.UserAtomicType) {
            // The value is replaced before the fixed-value test, so both the test and the returned
            // attribute use the string from getSharedInstance.
            value = ((com.weldelia.ee.schema.UserAtomicType)type).getSharedInstance(value);
          }

          annotation = type;
          com.weldelia.ee.schema.ValueConstraint fixedConstraint = decl.getFixedValueConstraint();
          if (fixedConstraint != null && !fixedConstraint.testFixedValue(this.getConfiguration(), value, type, this.getNamespaceResolver())) {
            net.sf.saxon.om.AtomicSequence fixedVal = decl.getFixedValue();
            // When the fixed value is not an AtomicValue, the message ends after "required fixed
            // value " with nothing appended.
            string fixString = fixedVal is net.sf.saxon.value.AtomicValue ? net.sf.saxon.trans.Err.wrap(fixedVal.getStringValue(), 4) : "";

            string msg = "The actual value " + net.sf.saxon.trans.Err.wrap(value, 4) + " of attribute " + net.sf.saxon.trans.Err.wrap(att.getNodeName().getDisplayName(), 2) + " does not match the required fixed value " + fixString;
            net.sf.saxon.type.ValidationFailure transientInfo = new net.sf.saxon.type.ValidationFailure(msg);
            transientInfo.setConstraintReference(1, "cvc-au", "0");
            transientInfo.setSchemaType(type);
            this.reportValidationError(transientInfo, false, att.getLocation());
          }
        }
      }

      // Only the annotation and possibly the value differ from the input; the name, location and
      // properties are carried over.
      return new net.sf.saxon.om.AttributeInfo(att.getNodeName(), (net.sf.saxon.type.SimpleType)annotation, value, att.getLocation(), att.getProperties());
    }

    [LineNumberTable(new byte[]{0, 109, 114, 112, 104, 113, 124, 111, 98, 104, 109, 115})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
    public override void startElement(net.sf.saxon.om.NodeName elemName, net.sf.saxon.type.SchemaType type, net.sf.saxon.om.AttributeMap attributes, net.sf.saxon.om.NamespaceMap namespaces, net.sf.saxon.s9api.Location location, int properties) {
      int nameCode = elemName.obtainFingerprint(((net.sf.saxon.@event.ProxyReceiver)this).getNamePool());
      // The declaration may be null for an undeclared element; it is handed to makeChildValidator
      // either way.
      com.weldelia.ee.schema.ElementDecl decl = (com.weldelia.ee.schema.ElementDecl)(com.weldelia.ee.schema.SchemaDeclaration)this.getConfiguration().getElementDeclaration(nameCode);
      this.makeChildValidator(decl, elemName.getStructuredQName(), location, 2);
      // Runs after makeChildValidator and before the attributes are processed.
      this.checkNoChildrenWhenNil(location);

      // Process the attribute list
      java.util.ArrayList atts = new java.util.ArrayList(attributes.size());
      // Attributes are processed in the map's iteration order. The list is presized to the
      // attribute count.
      for (IEnumerator i = J2CsHelper.GetCsEnumerator(attributes.iterator(), false); i.MoveNext(); ) {
        net.sf.saxon.om.AttributeInfo att = (net.sf.saxon.om.AttributeInfo)i.Current;
        atts.add((object)this.processAttribute(att));
      }

      net.sf.saxon.om.AttributeMap attributeMap2 = net.sf.saxon.om.AttributeMap.fromList(atts);
      // This depends on makeChildValidator having run earlier in this method, because that call
      // sets childValidator.
      net.sf.saxon.type.SchemaType annotation = this.childValidator.getAnnotation();
      base.startElement(elemName, annotation, attributeMap2, namespaces, location, properties);
    }

    /// <summary>
    /// A lax validator reports no schema type of its own.
    /// </summary>
    public override net.sf.saxon.type.SchemaType getSchemaType() {
      return null;
    }

    [LineNumberTable(new byte[]{159, 112, 106, 103, 127, 2})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
    public override void characters(object chars, net.sf.saxon.s9api.Location locationId, int properties) {
      this.checkNoCharactersWhenNil(locationId);
      base.characters(chars, locationId, properties);
    }

    /// <summary>
    /// Returns the validator most recently created by makeChildValidator in startElement.
    /// </summary>
    protected internal override ContentValidator getChildValidator() {
      return (ContentValidator)this.childValidator;
    }

    [HideFromJava]
    static LaxValidator() {
      com.weldelia.ee.validate.ContentValidator.aksf();
    }
  }
}
