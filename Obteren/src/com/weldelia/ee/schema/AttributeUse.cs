/*
 * Models the use of an attribute declaration. It wraps a reference to an AttributeDecl and adds a
 * use flag (optional, required or prohibited), an inheritable setting and an optional value
 * constraint. tryToResolve links the reference to its declaration, substituting a dummy when
 * dangling references are allowed. validate then checks the value constraint against the
 * declaration's type and fixed value. Default and fixed values come from the use first and fall
 * back to the declaration. The component can also be exposed as a one-argument function keyed by
 * property name, and serialized into a schema model.
 */
using IKVM.Attributes;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using System;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.schema
{

[Implements(new string[] {"com.weldelia.ee.schema.ComponentWithValueConstraint", "com.weldelia.ee.schema.UserSchemaComponent"})]
public sealed class AttributeUse : SimpleComponentReference, ComponentWithValueConstraint, UserSchemaComponent, SchemaComponent
{
	// Maps each Optionality ordinal to a switch key for getUse and getCardinality: 1 for
	// PROHIBITED, 2 for REQUIRED and 0 for any other constant. A constant missing at run time
	// raises NoSuchFieldError, which is swallowed, so its slot stays 0.
	internal class UseSwitchMap : java.lang.Object
	{
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		internal static int[] useOrdinals;

		[LineNumberTable(161)]
		static UseSwitchMap()
		{
			useOrdinals = new int[Optionality.values().Length];
			try
			{
				useOrdinals[Optionality.PROHIBITED.ordinal()] = 1;
			}
			catch (NoSuchFieldError)
			{
			}
			try
			{
				useOrdinals[Optionality.REQUIRED.ordinal()] = 2;
			}
			catch (NoSuchFieldError)
			{
			}
		}

		internal UseSwitchMap()
		{
		}
	}

	// Adapts getComponentProperty to the Callable interface so getComponentAsFunction can wrap
	// this use as a function item.
	private sealed class PropertyCallable : Callable
	{
		private readonly AttributeUse attributeUse;

		internal PropertyCallable(AttributeUse attributeUse)
		{
			this.attributeUse = attributeUse;
		}

		public Sequence call(XPathContext context, Sequence[] args)
		{
			return attributeUse.getComponentProperty(context, args);
		}
	}

	private Optionality useFlag;

	// Null when the use carries no constraint of its own; validate converts it to a typed value
	// against the declaration's simple type.
	private ValueConstraint valueConstraint;

	// Passed to makeTypedValue when validate types the value constraint.
	private net.sf.saxon.om.NamespaceResolver namespaceResolver;

	private AttributeGroupDecl containingAttributeGroupDecl;

	// Three-way setting read by isInheritable: 0 is false, 1 is true, and -1 (the constructor's
	// default) means take the declaration's value.
	private int inheritable;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 161, 74, 236, 83 })]
	public Function getComponentAsFunction()
	{
		// The resulting function takes one argument, the property name, and answers it through
		// getComponentProperty.
		return new CallableFunction(1, new PropertyCallable(this), SchemaComponent.COMPONENT_FUNCTION_TYPE);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
	[LineNumberTable(new byte[]
	{
		161, 2, 104, 104, 130, 140, 104, 99, 162, 103,
		135, 107, 112, 113, 108, 162, 104, 117, 99, 194,
		104, 103, 104, 159, 40, 105, 130, 104, 105, 115,
		159, 40, 105, 162
	})]
	public bool validate(SchemaCompiler compiler)
	{
		// Resolution is non-fatal here. With dangling references allowed, an unknown declaration
		// is replaced by a dummy; otherwise tryToResolve throws SchemaException.
		tryToResolve(compiler, false);
		if (!isResolved())
		{
			return false;
		}
		AttributeDecl targetAttributeDecl = (AttributeDecl)getTarget();
		// The declaration is validated first because its simple type and fixed value are needed
		// below.
		if (!targetAttributeDecl.validate(compiler))
		{
			return false;
		}
		SimpleType simpleType = targetAttributeDecl.getType();
		compiler.getConfiguration();
		// Applies only under language version 10. If the use has a fixed or default value and the
		// type's built-in base type has fingerprint 560, an error is reported and validation
		// fails.
		if (compiler.getLanguageVersion() == 10 && ((getFixedValue() != null || getDefaultValueLexicalForm() != null) && simpleType.getBuiltInBaseType().getFingerprint() == 560))
		{
			compiler.error("An attribute of type xs:ID must have no fixed or default value", this);
			return false;
		}
		// The constraint's lexical value is converted against the declaration's simple type, and a
		// failed conversion ends validation with false.
		if (valueConstraint != null && !valueConstraint.makeTypedValue(compiler, simpleType, namespaceResolver, this))
		{
			return false;
		}
		AtomicSequence targetFixedValue = targetAttributeDecl.getFixedValue();
		// When the declaration fixes a value, the use may not add a default. A fixed value on the
		// use must also compare equal to the declaration's through their schema-comparable forms.
		if (targetFixedValue != null)
		{
			if (getDefaultValueLexicalForm() != null)
			{
				string message = "An attribute reference " + Err.wrap(getDisplayName(), 2) + " cannot have a default value if the attribute declaration has a fixed value";
				compiler.error(message, this);
				return false;
			}
			if (getFixedValue() != null && !getFixedValue().getSchemaComparable().Equals(targetFixedValue.getSchemaComparable()))
			{
				string message2 = "The attribute reference " + Err.wrap(getDisplayName(), 2) + " and the corresponding declaration have different fixed values";
				compiler.error(message2, this);
				return false;
			}
		}
		return true;
	}

	[LineNumberTable(142)]
	public string getDisplayName()
	{
		return getTargetComponentName().getDisplayName();
	}

	/// <exception cref="T:net.sf.saxon.type.MissingComponentException"></exception>
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(110)]
	public AttributeDecl getAttributeDeclaration()
	{
		return (AttributeDecl)getTarget();
	}

	[LineNumberTable(280)]
	public bool isProhibited()
	{
		return useFlag == Optionality.PROHIBITED;
	}

	[LineNumberTable(295)]
	public bool isRequired()
	{
		return useFlag == Optionality.REQUIRED;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
	[LineNumberTable(new byte[] { 160, 224, 155, 130, 162 })]
	public bool isInheritable()
	{
		// An explicit 0 or 1 on the use overrides the declaration. -1 or any other value falls
		// back to the declaration, which needs a resolved reference, since getTarget is declared
		// to throw MissingComponentException.
		switch (inheritable)
		{
		case 0:
			return false;
		case 1:
			return true;
		case -1:
		default:
			return ((AttributeDecl)getTarget()).isInheritable();
		}
	}

	[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
	public AtomicSequence getFixedValue()
	{
		return ComponentWithValueConstraint.defaultGetFixedValue(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
	[LineNumberTable(new byte[]
	{
		160, 101, 104, 108, 99, 137, 162
	})]
	public string getUnderlyingDefaultValue()
	{
		// The use's own default wins. Otherwise the declaration's default is returned, so a use
		// with no constraint of its own still reports the declared default.
		if (getDefaultValueLexicalForm() != null)
		{
			return getDefaultValueLexicalForm();
		}
		AttributeDecl attributeDecl = (AttributeDecl)getTarget();
		if (attributeDecl != null)
		{
			return attributeDecl.getDefaultValueLexicalForm();
		}
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
	[LineNumberTable(new byte[]
	{
		160, 126, 104, 108, 99, 137, 162
	})]
	public AtomicSequence getUnderlyingFixedValue()
	{
		// Same precedence as getUnderlyingDefaultValue: the use's fixed value first, then the
		// declaration's.
		if (getFixedValue() != null)
		{
			return getFixedValue();
		}
		AttributeDecl attributeDecl = (AttributeDecl)getTarget();
		if (attributeDecl != null)
		{
			return attributeDecl.getFixedValue();
		}
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[]
	{
		161, 58, 107, 107, 127, 0, 127, 0, 120, 104,
		145, 104, 140, 136
	})]
	public void serialize(SchemaModelSerializer serializer)
	{
		// Prohibited uses write nothing. Others become an attributeUse element with required and
		// inheritable flags, a ref holding the declaration's serializer id, the default value if
		// present, and the value constraint nested inside.
		if (!isProhibited())
		{
			serializer.startElement("attributeUse");
			serializer.emitAttribute("required", isRequired() ? "true" : "false");
			serializer.emitAttribute("inheritable", isInheritable() ? "true" : "false");
			serializer.emitAttribute("ref", serializer.getId(getAttributeDeclaration(), false));
			if (getDefaultValueLexicalForm() != null)
			{
				serializer.emitAttribute("default", getDefaultValueLexicalForm());
			}
			if (getValueConstraint() != null)
			{
				getValueConstraint().serialize(serializer);
			}
			serializer.endElement();
		}
	}

	public AttributeGroupDecl getContainingAttributeGroupDecl()
	{
		return containingAttributeGroupDecl;
	}

	[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
	public string getDefaultValueLexicalForm()
	{
		return ComponentWithValueConstraint.defaultGetDefaultValueLexicalForm(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
	[LineNumberTable(new byte[]
	{
		159, 122, 66, 104, 104, 108, 104, 140, 101, 108,
		107, 127, 12, 109, 108, 107, 103, 98, 191, 7
	})]
	public override void tryToResolve(SchemaCompiler compiler, bool fatal)
	{
		// After the base lookup, a local (non-global) declaration is tied to the attribute group
		// that contains this use.
		base.tryToResolve(compiler, fatal);
		if (isResolved())
		{
			AttributeDecl attributeDecl = (AttributeDecl)target;
			if (!attributeDecl.isGlobal())
			{
				attributeDecl.setContainingAttributeGroup(getContainingAttributeGroupDecl());
			}
		}
		else
		{
			string name = getTargetComponentName().getEQName();
			// A dummy is substituted only when dangling references are allowed and the call is not
			// fatal. It is a local declaration with this reference's name and the anyAtomicType
			// simple type.
			if (compiler.isAllowDanglingReferences() && !fatal)
			{
				compiler.warning("Unknown attribute declaration " + name + " (substituting dummy declaration)", this);
				AttributeDecl attributeDecl2 = new AttributeDecl(compiler.getConfiguration(), false);
				attributeDecl2.setAttributeName(getTargetComponentName());
				attributeDecl2.setSimpleType(BuiltInAtomicType.ANY_ATOMIC);
				target = attributeDecl2;
			}
			else
			{
				throw new SchemaException("Unknown attribute declaration " + name, this);
			}
		}
	}

	public ValueConstraint getValueConstraint()
	{
		return valueConstraint;
	}

	[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
	public Sequence getValueConstraintAsFunction(ComponentWithValueConstraint container)
	{
		return ComponentWithValueConstraint.defaultGetValueConstraintAsFunction(this, container);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
	[LineNumberTable(new byte[]
	{
		161, 75, 110, 159, 160, 134, 157, 137, 142, 142,
		138, 142
	})]
	private Sequence getComponentProperty(XPathContext context, Sequence[] args)
	{
		// The property name is the string value of the first item of the first argument, and names
		// not listed give an empty sequence. For example, "required" on a required use returns
		// true.
		string property = args[0].head().getStringValue();
		switch (property)
		{
		case "class":
			return new StringValue("Attribute Use");
		case "implementation":
			return new ObjectValue(this);
		case "required":
			return BooleanValue.get(isRequired());
		case "attribute declaration":
			// Returns the declaration as its own function item, so callers can query its
			// properties in turn.
			return getAttributeDeclaration().getComponentAsFunction();
		case "value constraint":
			return getValueConstraintAsFunction(this);
		case "inheritable":
			return BooleanValue.get(isInheritable());
		default:
			return EmptySequence.getInstance();
		}
	}

	[LineNumberTable(new byte[] { 23, 232, 31, 235, 89, 231, 73, 103, 107 })]
	public AttributeUse(com.weldelia.config.EnterpriseConfiguration config)
	{
		// New uses start optional, with inheritance deferred to the declaration.
		useFlag = Optionality.OPTIONAL;
		inheritable = -1;
		setConfiguration(config);
		symbolSpace = 802;
	}

	public void setContainingAttributeGroupDecl(AttributeGroupDecl containingAttributeGroupDecl)
	{
		this.containingAttributeGroupDecl = containingAttributeGroupDecl;
	}

	public net.sf.saxon.om.NamespaceResolver getNamespaceResolver()
	{
		return namespaceResolver;
	}

	[LineNumberTable(new byte[]
	{
		111, 159, 3, 134, 134
	})]
	public string getUse()
	{
		// Example: REQUIRED maps through useOrdinals to 2, giving "required"; OPTIONAL and any
		// unmapped constant map to 0 and fall through to "optional".
		return (UseSwitchMap.useOrdinals[useFlag.ordinal()]) switch
		{
			1 => "prohibited", 
			2 => "required", 
			_ => "optional", 
		};
	}

	[LineNumberTable(new byte[] { 160, 70, 159, 3, 134, 134 })]
	public int getCardinality()
	{
		// Uses the same mapping as getUse: prohibited gives 8192, required 16384, and optional
		// 24576, the sum of the other two.
		return (UseSwitchMap.useOrdinals[useFlag.ordinal()]) switch
		{
			1 => 8192, 
			2 => 16384, 
			_ => 24576, 
		};
	}

	public void setNamespaceResolver(net.sf.saxon.om.NamespaceResolver resolver)
	{
		namespaceResolver = resolver;
	}

	[LineNumberTable(268)]
	public bool isOptional()
	{
		return useFlag == Optionality.OPTIONAL;
	}

	public void setUse(Optionality value)
	{
		useFlag = value;
	}

	public void setValueConstraint(ValueConstraint vc)
	{
		valueConstraint = vc;
	}

	// Expects 0, 1 or -1, as interpreted by isInheritable.
	public void setInheritable(int inherit)
	{
		inheritable = inherit;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
	[LineNumberTable(new byte[] { 160, 244, 105, 107 })]
	public override bool fixup(SchemaCompiler compiler)
	{
		// Marks the use validated and returns true whenever validateReference returns normally;
		// its result does not change the return value.
		PreparedSchema.validateReference(this, compiler, false);
		setValidationStatus(SchemaComponent.ValidationStatus.VALIDATED);
		return true;
	}

	[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
	public ValueConstraint getFixedValueConstraint()
	{
		return ComponentWithValueConstraint.defaultGetFixedValueConstraint(this);
	}

	[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
	public ValueConstraint getDefaultValueConstraint()
	{
		return ComponentWithValueConstraint.defaultGetDefaultValueConstraint(this);
	}

	[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
	public string getFixedValueLexicalForm()
	{
		return ComponentWithValueConstraint.defaultGetFixedValueLexicalForm(this);
	}

	[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
	public AtomicSequence getDefaultValue()
	{
		return ComponentWithValueConstraint.defaultGetDefaultValue(this);
	}
}
}
