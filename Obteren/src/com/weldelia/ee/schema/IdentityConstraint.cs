/*
 * Models an identity constraint as a name, one selector XPath and an ordered list of field XPaths,
 * with each subclass supplying its category string. The parts are filled in through the setters,
 * and validate then checks for an NCName, a selector and at least one field. typeCheck compiles
 * the selector against the context type. When that yields typed nodes, it also type-checks each
 * field against those nodes, warns about cardinality or content type, and records each field's
 * built-in atomic base type. serialize writes the same parts out as nested elements, and
 * getComponentAsFunction exposes them as a one-argument function keyed by property name.
 */
using System.Runtime.CompilerServices;
using com.weldelia.config;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.sxpath;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using IKVM.Attributes;

namespace com.weldelia.ee.schema
{
/// <summary>
/// Subclasses supply getConstraintCategory, whose string becomes both the serialized element name
/// and the "identity-constraint category" property value.
/// </summary>
[Implements(new string[] { "com.weldelia.ee.schema.UserSchemaComponent", "com.weldelia.ee.schema.SerializableSchemaComponent" })]
public abstract class IdentityConstraint : SchemaStructure, UserSchemaComponent, SerializableSchemaComponent {
  // Stays null until setSelector is called; validate reports a null selector, and typeCheck and
  // serialize dereference it without a check.
  private IdentitySelector selector;
  [Signature("Ljava/util/List<Lcom/weldelia/ee/schema/IdentityField;>;")]
  private java.util.List fields;
  private StructuredQName constraintName;
  // Only stored and returned here; nothing in this class reads it.
  private bool ordered;
  public abstract string getConstraintCategory();
  
  [LineNumberTable(new byte[] { 160, 207, 236, 99 })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual Function getComponentAsFunction()
  {
    // The private getComponentProperty is reached only through this callable wrapper.
    Callable callable = new PropertyAccessor(this);
    // Arity 1: the single argument is the property name, looked up by getComponentProperty.
    return new CallableFunction(1, callable, SchemaComponent.COMPONENT_FUNCTION_TYPE);
  }

  [LineNumberTable((ushort)100)]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual string getName()
  {
    return constraintName.getLocalPart();
  }

  public virtual StructuredQName getConstraintName()
  {
    return constraintName;
  }

  [LineNumberTable((ushort)111)]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual string getTargetNamespace()
  {
    return constraintName.getURI();
  }

  public virtual IdentitySelector getSelector()
  {
    return selector;
  }

  [Signature("()Ljava/util/List<Lcom/weldelia/ee/schema/IdentityField;>;")]
  public virtual java.util.List getFields()
  {
    return fields;
  }
  
  [LineNumberTable(new byte[] { 160, 208, 110, 159, 160, 222, 157, 137, 159, 13, 159, 4, 104, 154, 104, 98, 51, 168, 103, 127, 5, 100, 51, 139, 98, 138, 104, 147, 168 })]
  [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
  [Modifiers(Modifiers.Private | Modifiers.Synthetic)]
  [MethodImpl(MethodImplOptions.NoInlining)]
  private Sequence getComponentProperty(XPathContext context, Sequence[] arguments)
  {
    // Only the first item of the first argument is used. For example, a call with "name" returns
    // the local part of constraintName as an xs:string.
    string key = arguments[0].head().getStringValue();
    switch (key)
    {
      case "class":
      {
        string value = "Identity-Constraint Definition";
        return new StringValue(java.lang.CharSequence.Cast(value));
      }
      // Wraps this component itself so that callers can reach the object rather than a property
      // value.
      case "implementation":
        return new ObjectValue(this);
      case "name":
      {
        string name = getName();
        AtomicType type = BuiltInAtomicType.STRING;
        return new StringValue(java.lang.CharSequence.Cast(name), type);
      }
      case "target namespace":
      {
        string value = getTargetNamespace();
        // The namespace URI is returned typed as xs:anyURI, unlike "name", which is a plain
        // string.
        return new AnyURIValue(java.lang.CharSequence.Cast(value));
      }
      case "identity-constraint category":
      {
        string constraintCategory = getConstraintCategory();
        return new StringValue(java.lang.CharSequence.Cast(constraintCategory));
      }
      case "selector":
      {
        IdentitySelector identitySelector = getSelector();
        // The selector becomes a record built from its XPath text, its namespace context and its
        // schema document URI.
        return SchemaStructure.makeXPathExpressionPropertyRecord(identitySelector.getXPath(), identitySelector.getNamespaceContext(), identitySelector.getSchemaDocumentURI());
      }
      case "fields":
      {
        // Builds one record per field in list order, in the same shape as the selector record.
        java.util.ArrayList arrayList = new java.util.ArrayList();
        java.util.Iterator iterator = getFields().iterator();
        while (true)
        {
          if (!iterator.hasNext())
          {
            break;
          }
          IdentityField f = (IdentityField)iterator.next();
          ((java.util.List)arrayList).add(SchemaStructure.makeXPathExpressionPropertyRecord(f.getXPath(), f.getNamespaceContext(), f.getSchemaDocumentURI()));
        }
        return SequenceExtent.makeSequenceExtent((java.util.List)arrayList);
      }
      case "referenced key":
        // Only a KeyRef has a referenced key; its target is returned as that component's own
        // property function. Other categories get an empty sequence.
        if (this is KeyRef)
        {
          return ((KeyRef)this).getTarget().getComponentAsFunction();
        }
        return EmptySequence.getInstance();
      // An unrecognised property name yields an empty sequence rather than an error.
      default:
        return EmptySequence.getInstance();
    }
  }

  [LineNumberTable(new byte[] { 17, 232, 33, 231, 70, 231, 90, 108 })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  protected internal IdentityConstraint()
  {
    selector = null;
    fields = null;
    // The list starts empty with room for three fields.
    fields = new java.util.ArrayList(3);
  }

  [LineNumberTable(new byte[] { 28, 99, 141 })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void addField(IdentityField field)
  {
    // Null fields are dropped silently, so the count checked by validate covers only non-null
    // fields.
    if (field != null)
    {
      fields.add(field);
    }
  }

  public virtual void setSelector(IdentitySelector selector)
  {
    this.selector = selector;
  }

  public virtual void setConstraintName(StructuredQName nc)
  {
    constraintName = nc;
  }

  public virtual void setOrdered(bool ordered)
  {
    this.ordered = ordered;
  }

  public virtual bool isOrdered()
  {
    return ordered;
  }

  [LineNumberTable(new byte[] { 120, 107 })]
  [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public override bool fixup(SchemaCompiler compiler)
  {
    // No resolution work is needed here; the status is marked and success is always reported.
    setFixupStatus(SchemaComponent.ValidationStatus.FIXED_UP);
    return true;
  }
  
  [LineNumberTable(new byte[] { 160, 66, 162, 125, 168, 104, 168, 110, 166, 99, 
    104, 162 })]
  [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual bool validate(SchemaCompiler compiler)
  {
    // The checks run in order and only the first failure is reported. For example, a bad name
    // together with a null selector produces only the name message.
    string text = null;
    string name = getName();
    if (!NameChecker.isValidNCName(java.lang.CharSequence.Cast(name)))
    {
      text = "The name of an IdentityConstraint must be an NCName.";
    }
    else if (selector == null)
    {
      text = "Selector for IdentityConstraint cannot be null.";
    }
    else if (fields.size() < 1)
    {
      text = "There must be at least one field in an identity constraint.";
    }
    if (text == null)
    {
      return true;
    }
    // A single error is sent to the compiler and false is returned, so one call reports at most
    // one problem.
    compiler.error(text, this);
    return false;
  }

  [LineNumberTable(new byte[] { 160, 100, 103, 233, 72, 103, 106, 106, 126, 114, 
    127, 3, 107, 127, 8, 118, 108, 105, 127, 21, 113, 159, 19, 115, 105, 100, 
    141, 105, 159, 10, 141, 125, 118, 149, 133 })]
  [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void typeCheck(SchemaCompiler compiler, SchemaType contextType)
  {
    // Expects selector to be set; with a null selector the first use below throws.
    EnterpriseConfiguration configuration = compiler.getConfiguration();
    TypeCheckContext context = new TypeCheckContext(this, configuration, compiler);
    ExpressionVisitor expressionVisitor = ExpressionVisitor.make(context);
    // The selector is type-checked with a context item that is a node whose content type is
    // contextType.
    ContentTypeTest contentTypeTest = new ContentTypeTest(1, contextType, configuration, false);
    ContextItemStaticInfo contextItemStaticInfo = configuration.makeContextItemStaticInfo(contentTypeTest, true);
    // The stored selector expression is replaced by its type-checked form, and its item type is
    // read from that form.
    selector.setSelectExpression(selector.getSelectExpression().typeCheck(expressionVisitor, contextItemStaticInfo));
    ItemType itemType = selector.getSelectExpression().getItemType();
    // Fields are checked only when the selector yields a node test with a specific content type.
    // With AnyType or a non-node result, no field is type-checked and no base type is recorded.
    if (itemType is NodeTest && ((NodeTest)itemType).getContentType() != AnyType.getInstance())
    {
      // Each field is checked relative to the nodes the selector picks, not relative to the
      // constraint's own context type.
      ContextItemStaticInfo contextItemStaticInfo2 = configuration.makeContextItemStaticInfo(itemType, false);
      java.util.Iterator iterator = fields.iterator();
      while (true)
      {
        if (!iterator.hasNext())
        {
          break;
        }
        IdentityField identityField = (IdentityField)iterator.next();
        identityField.setSelectExpression(identityField.getSelectExpression().typeCheck(expressionVisitor, contextItemStaticInfo2));
        // getCardinality also replaces the field's expression with a simplified and optimised one.
        int cardinality = identityField.getCardinality(expressionVisitor, contextItemStaticInfo2);
        // A possible multiple selection warns for every category. A possible empty selection warns
        // only for Key; because of the else-if, a field that allows both gets only the "multiple"
        // warning.
        if (Cardinality.allowsMany(cardinality))
        {
          compiler.warning("The field expression (" + identityField.getXPath() + ") may " + "select multiple " + "nodes, which would make the instance document invalid", identityField);
        }
        else if (this is Key && Cardinality.allowsZero(cardinality))
        {
          compiler.warning("The field expression (" + identityField.getXPath() + ") may " + "select no nodes, " + "which would make the instance document invalid", identityField);
        }
        // Assumes the field's item type is a node test; the cast fails otherwise.
        NodeTest nodeTest = (NodeTest)identityField.getSelectExpression().getItemType();
        AtomicType atomicType = nodeTest.getAtomizedItemType();
        if (atomicType == null)
        {
          compiler.warning("The node selected by the field expression cannot be atomized", identityField);
        }
        SchemaType contentType = nodeTest.getContentType();
        // Warns unless the content type is AnyType, a simple type, or a complex type with simple
        // content.
        if (contentType != AnyType.getInstance() && !contentType.isSimpleType() && (!contentType.isComplexType() || !((ComplexType)contentType).isSimpleContent()))
        {
          compiler.warning("The node selected by the field expression must have a simple type, or a complex type with simple content", identityField);
        }
        // Set to 1 when the content is a list simple type; it becomes the field's listValued flag.
        int list = (contentType.isSimpleType() && ((SimpleType)contentType).isListType()) ? 1 : 0;
        // A base type is recorded only for an atomic atomized type when the content is not
        // ANY_ATOMIC. Otherwise it stays null and serialize leaves out the field's type attribute.
        if (atomicType != null && ((SimpleType)atomicType).isAtomicType() && contentType != BuiltInAtomicType.ANY_ATOMIC)
        {
          identityField.setBuiltInBaseType((BuiltInAtomicType)atomicType.getBuiltInBaseType(), list != 0);
        }
      }
    }
  }

  [LineNumberTable(new byte[] { 160, 152, 101, 63, 0 })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual bool isSameDeclaration(IdentityConstraint other)
  {
    // Returns true for the same object, or for a distinct object with an equal name and the same
    // location. A difference in either name or location gives false.
    if (this != other && (!getConstraintName().equals(other.getConstraintName()) || !hasSameLocation(other)))
    {
      return false;
    }
    return true;
  }

  // Identity constraints need no elaboration, so this does nothing.
  public override void elaborate(SchemaCompiler compiler)
  {
  }

  [LineNumberTable(new byte[] { 160, 174, 103, 103, 103, 115, 113, 104, 145, 104, 
    113, 147, 107, 113, 118, 118, 102, 127, 4, 107, 108, 113, 113, 104, 100, 
    127, 3, 61, 165, 102, 101, 104 })]
  [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void serialize(SchemaModelSerializer serializer)
  {
    // The constraint is marked as serialized before any output is written.
    serializer.setIsSerialized(this);
    string constraintCategory = getConstraintCategory();
    // The element is named by the category, for example "key" for a Key.
    serializer.startElement(constraintCategory);
    serializer.emitAttribute("id", serializer.getId(this, false));
    serializer.emitAttribute("name", getName());
    // The targetNamespace attribute is written only when the namespace is non-null.
    if (getTargetNamespace() != null)
    {
      serializer.emitAttribute("targetNamespace", getTargetNamespace());
    }
    if (this is KeyRef)
    {
      // A keyref's "key" attribute carries the serializer id of its target, which links the two
      // serialized elements.
      IdentityConstraint identityConstraint = (IdentityConstraint)((KeyRef)this).getTarget();
      serializer.emitAttribute("key", serializer.getId(identityConstraint, false));
    }
    serializer.startElement("selector");
    // The namespace context is emitted before the xpath attribute so that prefixes in the
    // expression can be resolved when the schema is read back.
    serializer.emitNamespaceContext(selector.getNamespaceContext());
    serializer.emitAttribute("xpath", selector.getXPath());
    serializer.emitAttribute("defaultNamespace", selector.getXPathDefaultNamespace());
    serializer.endElement();
    java.util.Iterator iterator = fields.iterator();
    while (true)
    {
      if (!iterator.hasNext())
      {
        break;
      }
      IdentityField identityField = (IdentityField)iterator.next();
      serializer.startElement("field");
      serializer.emitNamespaceContext(identityField.getNamespaceContext());
      serializer.emitAttribute("xpath", identityField.getXPath());
      serializer.emitAttribute("defaultNamespace", identityField.getXPathDefaultNamespace());
      BuiltInAtomicType builtInBaseType = identityField.getBuiltInBaseType();
      if (builtInBaseType != null)
      {
        // The type attribute is "#" followed by the base type's name, with "*" added when the
        // field is list valued.
        serializer.emitAttribute("type", "#" + builtInBaseType.getName() + (identityField.isListValued() ? "*" : ""));
      }
      serializer.endElement();
    }
    // Closes the category element opened at the start; every startElement above is paired with an
    // endElement.
    serializer.endElement();
  }
  
  [EnclosingMethod(null, "typeCheck", "(Lcom.weldelia.ee.schema.SchemaCompiler;Lnet.sf.saxon.type.SchemaType;)V")]
  [SpecialName]
  internal class TypeCheckContext : IndependentContext {
  
    [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
    internal SchemaCompiler compiler;
    [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
    internal IdentityConstraint constraint;
    [LineNumberTable(new byte[] { 160, 101, 151, 105 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal TypeCheckContext(IdentityConstraint identityConstraint, Configuration config, SchemaCompiler schemaCompiler) : base(config)
    {
      constraint = identityConstraint;
      compiler = schemaCompiler;
      setSchemaAware(true);
    }
  
    [LineNumberTable(new byte[] { 160, 106, 116 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void issueWarning(string message, net.sf.saxon.s9api.Location location)
    {
      // The supplied location is ignored and each warning is attributed to the constraint as a
      // whole.
      compiler.warning(message, constraint);
    }
  }
  
  [SpecialName]
  private sealed class PropertyAccessor : Callable {
    private readonly IdentityConstraint owner;
  
    internal PropertyAccessor(IdentityConstraint owner)
    {
      this.owner = owner;
    }
  
    public Sequence call(XPathContext context, Sequence[] arguments)
    {
      return owner.getComponentProperty(context, arguments);
    }
  }
  
}
}
