/*
 * Represents one attribute declaration in a compiled schema: its name and name-pool fingerprint, a
 * reference to its simple type, an optional fixed or default value constraint, whether it is
 * global or local, and its inheritable flag. Setters fill these in after construction. fixup then
 * resolves the type reference. validate checks the resolved type and turns the value constraint
 * into a typed value. The declaration's properties are exposed to XPath as arity-1 functions whose
 * nested callables map a property-name string to a value, and serialize writes the declaration out
 * as an "attribute" element.
 */
using System.Runtime.CompilerServices;
using java.lang;
using com.weldelia.config;
using com.weldelia.ee.schema.sdoc;
using com.weldelia.ee.validate;
using IKVM.Attributes;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using SchemaType = net.sf.saxon.type.SchemaType;
using SimpleType = net.sf.saxon.type.SimpleType;

namespace com.weldelia.ee.schema
{
	[Implements(new string[] {"com.weldelia.ee.schema.ComponentWithValueConstraint", "com.weldelia.ee.schema.UserSchemaComponent", "com.weldelia.ee.schema.SerializableSchemaComponent", "net.sf.saxon.type.SchemaDeclaration"})]
	public sealed class AttributeDecl : SchemaStructure, ComponentWithValueConstraint, UserSchemaComponent, net.sf.saxon.type.SchemaComponent, SerializableSchemaComponent, net.sf.saxon.type.SchemaDeclaration
	{
		// Null until setContainingComplexType is called. It is read as the scope's parent, and
		// serialize writes it only when the declaration is not global.
		private UserComplexType containingComplexType;
		private AttributeGroupDecl containingAttributeGroup;
		// Null means neither a fixed nor a default value. validate asks it to build a typed value
		// against the resolved simple type.
		private ValueConstraint valueConstraint;
		private bool @global;
		private StructuredQName attributeName;
		// Either passed in alongside the name or allocated from the configuration's name pool. It
		// stays 0 until a setAttributeName overload runs.
		private int fingerprint;
		// Null until setTypeReference or setSimpleType is called. getSimpleType dereferences it
		// with no null check.
		private TypeReference simpleTypeRef;
		private NamespaceResolver namespaceResolver;
		private bool inheritable;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Function getComponentAsFunction()
		{
			// The returned function takes one argument, a property name, and the callable forwards
			// each call to getComponentProperty.
			var callable = new AttributeDecl.ComponentPropertyCallable(this);
			return new CallableFunction(1, callable, net.sf.saxon.type.SchemaComponent.COMPONENT_FUNCTION_TYPE);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
		public SimpleType getSimpleType()
		{
			// The cast assumes a simple target. validate reports an error when the resolved type
			// is complex.
			return (SimpleType) this.simpleTypeRef.getTarget();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getDisplayName()
		{
			return this.attributeName.getDisplayName();
		}

		public int getFingerprint()
		{
			return this.fingerprint;
		}

		public ValueConstraint getValueConstraint()
		{
			return this.valueConstraint;
		}

		public NamespaceResolver getNamespaceResolver()
		{
			return this.namespaceResolver;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getTargetNamespace()
		{
			return this.attributeName.getURI();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getName()
		{
			return this.attributeName.getLocalPart();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
		public SimpleType getType()
		{
			return this.getSimpleType();
		}

		public bool isGlobal()
		{
			return this.@global;
		}

		public bool isInheritable()
		{
			return this.inheritable;
		}

		public UserComplexType getContainingComplexType()
		{
			return this.containingComplexType;
		}

		public string getDefaultValueLexicalForm()
		{
			return ComponentWithValueConstraint.ajxq(this);
		}

		public Sequence getValueConstraintAsFunction(ComponentWithValueConstraint component)
		{
			return ComponentWithValueConstraint.ajxn(this, component);
		}

		public AttributeGroupDecl getContainingAttributeGroup()
		{
			return this.containingAttributeGroup;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private Sequence getComponentProperty(XPathContext context, Sequence[] arguments)
		{
			// Only the first item of the first argument is read. A name not listed below, such as
			// "nillable", yields an empty sequence rather than an error.
			string stringValue = arguments[0].head().getStringValue();
			switch (stringValue)
			{
			case "class":
				return new StringValue(CharSequence.Cast("Attribute Declaration"));
			case "implementation":
				return new ObjectValue(this);
			case "name":
				StringValue.aqqs();
				return new StringValue(CharSequence.Cast(getName()), BuiltInAtomicType.aqcl);
			case "target namespace":
				AnyURIValue.aqln();
				return new AnyURIValue(CharSequence.Cast(getTargetNamespace()));
			case "type definition":
				// This can raise the MissingComponentException declared on getType when the type
				// reference cannot be resolved.
				return getType().getComponentAsFunction();
			case "scope":
			{
				// The scope is returned as another property function, so a caller reads "variety"
				// or "parent" with a second call that lands in getScopeProperty.
				var callable = new AttributeDecl.ScopePropertyCallable(this);
				return new CallableFunction(1, callable, net.sf.saxon.type.SchemaComponent.COMPONENT_FUNCTION_TYPE);
			}
			case "value constraint":
				return getValueConstraintAsFunction(this);
			case "inheritable":
				return BooleanValue.get(isInheritable());
			default:
				return EmptySequence.getInstance();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private Sequence getScopeProperty(XPathContext context, Sequence[] arguments)
		{
			string stringValue = arguments[0].head().getStringValue();
			switch (stringValue)
			{
			case "class":
				return new StringValue(CharSequence.Cast("Scope"));
			case "variety":
				StringValue.aqqs();
				// The value is "global" when the flag is set and "local" otherwise.
				return new StringValue(CharSequence.Cast(!isGlobal() ? "local" : "global"));
			case "parent":
				// A global declaration has no parent. For a local one, the containing complex type
				// takes priority over the containing attribute group, and if neither is set the
				// result is empty.
				if (isGlobal())
				{
					return EmptySequence.getInstance();
				}
				if (getContainingComplexType() != null)
				{
					return getContainingComplexType().getComponentAsFunction();
				}
				if (getContainingAttributeGroup() != null)
				{
					return getContainingAttributeGroup().getComponentAsFunction();
				}
				return EmptySequence.getInstance();
			default:
				return EmptySequence.getInstance();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AttributeDecl(EnterpriseConfiguration config, bool @global)
		{
			// The name, fingerprint, type and value constraint are not set here, so callers must
			// use the setters before fixup, validate or serialize. The configuration is stored on
			// the base class, where setAttributeName(StructuredQName) later reads it.
			int num = @global ? 1 : 0;
			this.containingComplexType = (UserComplexType) null;
			this.containingAttributeGroup = (AttributeGroupDecl) null;
			this.simpleTypeRef = (TypeReference) null;
			this.@global = num != 0;
			base.setConfiguration(config);
		}

		public void setContainingComplexType(UserComplexType type)
		{
			this.containingComplexType = type;
		}

		public void setContainingAttributeGroup(AttributeGroupDecl type)
		{
			this.containingAttributeGroup = type;
		}

		public void setAttributeName(StructuredQName attributeName, int fingerprint)
		{
			this.attributeName = attributeName;
			this.fingerprint = fingerprint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setAttributeName(StructuredQName attributeName)
		{
			this.attributeName = attributeName;
			// The fingerprint comes from the configuration's name pool, keyed by namespace URI and
			// local part, so this overload relies on the configuration set in the constructor.
			this.fingerprint = base.getConfiguration().getNamePool().allocateFingerprint(attributeName.getURI(), attributeName.getLocalPart());
		}

		public StructuredQName getComponentName()
		{
			return this.attributeName;
		}

		public void setTypeReference(TypeReference type)
		{
			this.simpleTypeRef = type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setSimpleType(SimpleType simpleType)
		{
			// An existing reference is retargeted in place, so any holder of that reference object
			// sees the new type. Otherwise a reference keyed by the type's fingerprint is created
			// and then pointed at it.
			if (this.simpleTypeRef != null)
			{
				this.simpleTypeRef.setTarget(simpleType);
				return;
			}
			this.simpleTypeRef = new TypeReference(simpleType.getFingerprint(), base.getConfiguration(), null);
			this.simpleTypeRef.setTarget(simpleType);
		}

		public void setValueConstraint(ValueConstraint vc)
		{
			this.valueConstraint = vc;
		}

		public void setNamespaceResolver(NamespaceResolver resolver)
		{
			this.namespaceResolver = resolver;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
		public NodeTest makeSchemaNodeTest()
		{
			return new SchemaAttributeTest(this);
		}

		public void setInheritable(bool inherit)
		{
			int num = inherit ? 1 : 0;
			this.inheritable = (num != 0);
		}

		public bool hasTypeAlternatives()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
		public override bool fixup(SchemaCompiler compiler)
		{
			// Only the first call does real work. A repeat call after success, or a re-entrant call while the
			// status is FIXUP_VALIDATING, falls through and reports VALIDATED. This stops cycles
			// between types from recursing forever.
			if (base.getFixupStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.FIXUP_UNVALIDATED)
			{
				base.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.FIXUP_VALIDATING);
				// The reference is resolved first. A user-defined type that is not already in
				// ERROR is then fixed up in turn, and a failed fixup is treated the same as an
				// unresolved type.
				SchemaType schemaType = (SchemaType) PreparedSchema.validateReference(this.simpleTypeRef, compiler, false);
				if (schemaType is UserSchemaComponent && schemaType.getValidationStatus() != net.sf.saxon.type.SchemaComponent.ValidationStatus.ERROR && !((UserSchemaComponent) schemaType).fixup(compiler))
				{
					schemaType = null;
				}
				if (schemaType == null || schemaType.getValidationStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.ERROR)
				{
					base.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.ERROR);
					return false;
				}
			}
			// A status that was already ERROR on entry is kept, and the call reports failure.
			if (base.getFixupStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.ERROR)
			{
				return false;
			}
			base.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.VALIDATED);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
		public bool validate(SchemaCompiler compiler)
		{
			// A failure recorded by fixup also marks the validation status as ERROR, and no
			// further checks run.
			if (base.getFixupStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.ERROR)
			{
				base.setValidationStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.ERROR);
				return false;
			}
			int num = 1;
			SchemaType schemaType = (SchemaType) PreparedSchema.validateReference(this.simpleTypeRef, compiler, false);
			// When the reference resolves to nothing, the method returns true without any of the
			// checks below.
			if (schemaType == null)
			{
				return true;
			}
			if (schemaType.isComplexType())
			{
				string str = "The complex type " + schemaType.getDescription() + " cannot be used as the type of an attribute";
				compiler.error(str, this);
				return false;
			}
			SimpleType simpleType = (SimpleType) schemaType;
			// A SimpleTypeDefinition is replaced by its working type, and that type is written
			// back into the reference so later getSimpleType calls return it. The write-back casts
			// it to UserSimpleType.
			if (simpleType is SimpleTypeDefinition)
			{
				simpleType = ((SimpleTypeDefinition) simpleType).getWorkingType();
				this.simpleTypeRef.setTarget((UserSimpleType) simpleType);
			}
			if (simpleType == null)
			{
				string message = "The type of attribute " + Err.wrap(CharSequence.Cast(this.getDisplayName()), 2) + " has not been specified";
				compiler.error(message, this);
				return false;
			}
			if (simpleType is UserSimpleType)
			{
				// A failed type validation does not return at once. num carries the result, and
				// the xml:id check below can still fail first.
				num = ((UserSimpleType) simpleType).validate(compiler) ? 1 : 0;
			}
			// The error message ties fingerprint 388 to xml:id and 560 to xs:ID. The check
			// compares the declared type's own fingerprint.
			if (this.getFingerprint() == 388 && simpleType.getFingerprint() != 560)
			{
				compiler.error("If the xml:id attribute is used, it must be of type xs:ID", this);
				return false;
			}
			// This rule applies only when the type validated, the compiler reports language
			// version 10 and a value constraint exists. It compares the built-in base type, so
			// types derived from the 560 type are rejected too.
			if (num != 0 && compiler.getLanguageVersion() == 10 && this.getValueConstraint() != null)
			{
				if (simpleType.getBuiltInBaseType().getFingerprint() == 560)
				{
					compiler.error("An attribute of type xs:ID must have no fixed or default value", this);
					return false;
				}
			}
			// When a constraint exists, num is reassigned, so the method's result becomes whether
			// its typed value could be built.
			if (this.valueConstraint != null)
			{
				num = (this.valueConstraint.makeTypedValue(compiler, simpleType, this.getNamespaceResolver(), this) ? 1 : 0);
			}
			return num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isSameDeclaration(AttributeDecl other)
		{
			// This is true for the same object, or for an equal fingerprint plus the same source
			// location. It is also true whenever this declaration's target namespace is the XML
			// namespace URI, regardless of the other declaration.
			return this == other || (getFingerprint() == other.getFingerprint() && base.hasSameLocation(other)) || java.lang.String.instancehelper_equals(this.getTargetNamespace(), "http://www.w3.org/XML/1998/namespace");
		}

		public bool isNillable()
		{
			return false;
		}

		public bool isAbstract()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public void serialize(SchemaModelSerializer serializer)
		{
			// The id is requested with true, whereas the containing complex type below is
			// referenced with false. The name and namespace are written only when a name exists,
			// and an empty namespace is left out.
			string id = serializer.getId(this, true);
			serializer.startElement("attribute");
			serializer.emitAttribute("id", id);
			if (this.getName() != null)
			{
				serializer.emitAttribute("name", this.getName());
				if (this.getTargetNamespace() != null && !java.lang.String.instancehelper_isEmpty(this.getTargetNamespace()))
				{
					serializer.emitAttribute("targetNamespace", this.getTargetNamespace());
				}
			}
			// getType can throw MissingComponentException when the type is unresolved, leaving the
			// element started but not ended.
			SimpleType type = this.getType();
			serializer.emitAttribute("type", serializer.getTypeLink(type));
			serializer.emitAttribute("global", !this.isGlobal() ? "false" : "true");
			serializer.emitAttribute("inheritable", !this.isInheritable() ? "false" : "true");
			if (!this.isGlobal() && this.getContainingComplexType() != null)
			{
				serializer.emitAttribute("containingComplexType", serializer.getId(this.getContainingComplexType(), false));
			}
			// The default's lexical form is written as an attribute, and the constraint object
			// then writes its own output before the element closes.
			if (this.getDefaultValueLexicalForm() != null)
			{
				serializer.emitAttribute("default", this.getDefaultValueLexicalForm());
			}
			if (this.getValueConstraint() != null)
			{
				this.getValueConstraint().serialize(serializer);
			}
			serializer.endElement();
		}

		// This satisfies SchemaDeclaration's SchemaType-returning getType by delegating to the
		// SimpleType-returning overload.
		SchemaType net.sf.saxon.type.SchemaDeclaration.getType()
		{
			return this.getType();
		}

		public ValueConstraint getFixedValueConstraint()
		{
			return ComponentWithValueConstraint.ajxl(this);
		}

		public ValueConstraint getDefaultValueConstraint()
		{
			return ComponentWithValueConstraint.ajxm(this);
		}

		public string getFixedValueLexicalForm()
		{
			return ComponentWithValueConstraint.ajxo(this);
		}

		public AtomicSequence getFixedValue()
		{
			return ComponentWithValueConstraint.ajxp(this);
		}

		public AtomicSequence getDefaultValue()
		{
			return ComponentWithValueConstraint.ajxr(this);
		}

		[SpecialName]
		private sealed class ComponentPropertyCallable : Callable
		{
			private readonly AttributeDecl outer;

			internal ComponentPropertyCallable(AttributeDecl outer)
			{
				this.outer = outer;
			}

			public Sequence call(XPathContext context, Sequence[] arguments)
			{
				return this.outer.getComponentProperty(context, arguments);
			}
		}

		[SpecialName]
		private sealed class ScopePropertyCallable : Callable
		{
			private readonly AttributeDecl outer;

			internal ScopePropertyCallable(AttributeDecl outer)
			{
				this.outer = outer;
			}

			public Sequence call(XPathContext context, Sequence[] arguments)
			{
				return this.outer.getScopeProperty(context, arguments);
			}
		}
	}
}
