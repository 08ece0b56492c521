/*
 * Represents a reference to a named attribute group and resolves it to an AttributeGroupDecl.
 * tryToResolve looks the name up in the compiler's prepared schema and then in the configuration's
 * super schema, and can substitute an empty group when dangling references are allowed. validate
 * runs fixup once and keeps the outcome in the fixup status. fixup checks the reference and then
 * walks the group graph through lookForCycles with a shared stack. getTarget and
 * getAttributeWildcard need a resolved target, so tryToResolve must run before them.
 */
using com.weldelia.ee.schema;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.schema
{

[Implements(new string[] {"com.weldelia.ee.schema.ComponentReference"})]
public sealed class AttributeGroupReference : SchemaStructure, ComponentReference, net.sf.saxon.s9api.Location, javax.xml.transform.SourceLocator, org.xml.sax.Locator
{
	private StructuredQName qName;

	// Null until tryToResolve finds or substitutes a declaration; getTarget and
	// getAttributeWildcard throw MissingComponentExceptionImpl while it is null.
	private AttributeGroupDecl target;

	// Set once a missing group has been replaced by an empty substitute, after which tryToResolve
	// returns at once and keeps that substitute.
	private bool dangling;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
	[LineNumberTable(new byte[]
	{
		160, 67, 138, 161, 105, 112, 191, 31, 103, 131,
		130, 109, 99, 104, 104, 252, 70, 226, 60, 130,
		107, 136
	})]
	public override void lookForCycles(Stack references, SchemaCompiler compiler)
	{
		// Cycle detection is skipped entirely when the compiler's language version is 11.
		if (compiler.getLanguageVersion() == 11)
		{
			return;
		}
		try
		{
			// references holds the chain of group references being followed, so meeting this
			// reference again means the chain loops back to it. The exception thrown here is also
			// caught below, so the name is reset in this case too.
			if (references.contains(this))
			{
				throw new SchemaException("The definition of attribute group " + Err.wrap(getTargetComponentName().getDisplayName()) + " is circular");
			}
			StructuredQName name = getTargetComponentName();
			if (name == null)
			{
				return;
			}
			AttributeGroupDecl targetGroup = compiler.getPreparedSchema().getAttributeGroup(name);
			if (targetGroup != null)
			{
				// Pushing before recursing and popping afterwards keeps the stack to the current
				// path, so a reference reached on a separate branch is not mistaken for a cycle.
				references.push(this);
				targetGroup.lookForCycles(references, compiler);
				references.pop();
			}
		}
		catch (SchemaException)
		{
			// Before rethrowing, the reference's name is replaced with the standard invalid name,
			// so it no longer names the group it pointed to.
			setTargetComponentName(StandardNames.SQ_XS_INVALID_NAME);
			throw;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Signature("(Lcom/weldelia/ee/schema/SchemaCompiler;Ljava/util/Stack<Lcom/weldelia/ee/schema/AttributeGroupDecl;>;)Lcom/weldelia/ee/schema/AttributeWildcard;")]
	[LineNumberTable(new byte[] { 63, 104, 140, 142, 130 })]
	protected internal AttributeWildcard getAttributeWildcard(SchemaCompiler compiler, Stack stack)
	{
		if (target == null)
		{
			throw new MissingComponentExceptionImpl(this);
		}
		// The stack lists groups already being expanded; returning null for one already on it
		// stops endless recursion through mutually referencing groups.
		if (stack.contains(target))
		{
			return null;
		}
		return target.getAttributeWildcard(compiler, stack);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
	[LineNumberTable(new byte[] { 160, 140, 104, 140 })]
	public SchemaComponent getTarget()
	{
		return (target != null) ? target : throw new MissingComponentExceptionImpl(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
	[LineNumberTable(new byte[]
	{
		101, 109, 104, 99, 107, 107, 130, 107, 107, 162,
		109, 107, 130, 107
	})]
	public bool validate(SchemaCompiler compiler)
	{
		// Fixup runs only while the status is UNCHECKED. After that the stored outcome is reused,
		// so repeated calls do not repeat the lookup and the cycle walk.
		if ((object)getFixupStatus() == SchemaComponent.ValidationStatus.UNCHECKED)
		{
			if (fixup(compiler))
			{
				setFixupStatus(SchemaComponent.ValidationStatus.VALIDATED);
				setValidationStatus(SchemaComponent.ValidationStatus.VALIDATED);
				return true;
			}
			setFixupStatus(SchemaComponent.ValidationStatus.INVALID);
			setValidationStatus(SchemaComponent.ValidationStatus.INVALID);
			return false;
		}
		if ((object)getFixupStatus() == SchemaComponent.ValidationStatus.INVALID)
		{
			setValidationStatus(SchemaComponent.ValidationStatus.INVALID);
			return false;
		}
		setValidationStatus(SchemaComponent.ValidationStatus.VALIDATED);
		return true;
	}

	public void setTargetComponentName(StructuredQName target)
	{
		qName = target;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
	[LineNumberTable(new byte[]
	{
		82, 110, 99, 107, 130, 108, 107, 107
	})]
	public override bool fixup(SchemaCompiler compiler)
	{
		// A null result marks the reference invalid without a cycle check. Otherwise a fresh stack
		// starts the walk, and a circular definition shows up as a thrown SchemaException rather
		// than a false return.
		if ((AttributeGroupDecl)PreparedSchema.validateReference(this, compiler, false) == null)
		{
			setFixupStatus(SchemaComponent.ValidationStatus.INVALID);
			return false;
		}
		lookForCycles(new Stack(), compiler);
		setFixupStatus(SchemaComponent.ValidationStatus.VALIDATED);
		setValidationStatus(SchemaComponent.ValidationStatus.VALIDATED);
		return true;
	}

	public StructuredQName getTargetComponentName()
	{
		return qName;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		0, 232, 55, 231, 74, 103, 105
	})]
	public AttributeGroupReference(com.weldelia.config.EnterpriseConfiguration config, StructuredQName target)
	{
		setConfiguration(config);
		dangling = false;
		setTargetComponentName(target);
	}

	public bool isResolved()
	{
		return target != null;
	}

	public bool isDangling()
	{
		return dangling;
	}

	public int getSymbolSpace()
	{
		return 805;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
	[LineNumberTable(new byte[]
	{
		160, 107, 107, 103, 104, 146, 104, 156, 107, 104,
		159, 22, 103, 113, 108, 147, 223, 17
	})]
	public void tryToResolve(SchemaCompiler compiler, bool fatal)
	{
		if (dangling)
		{
			return;
		}
		// The schema being compiled is searched first and the super schema second; a target that
		// is already set is left untouched.
		PreparedSchema schema = compiler.getPreparedSchema();
		if (target == null)
		{
			target = schema.getAttributeGroup(getTargetComponentName());
		}
		if (target == null)
		{
			target = getConfiguration().getSuperSchema().getAttributeGroup(getTargetComponentName());
		}
		if (target == null)
		{
			// If dangling references are allowed, a warning is issued and an empty group stands
			// in. That group carries this name and a back-reference to this reference. Otherwise
			// resolution fails with a SchemaException.
			if (compiler.isAllowDanglingReferences())
			{
				compiler.warning("Unknown attribute group " + qName.getEQName() + " (substituting an empty attribute group)", this);
				dangling = true;
				target = new AttributeGroupDecl(compiler.getConfiguration());
				target.addAttributeGroupReference(this);
				target.setAttributeGroupName(qName);
				return;
			}
			throw new SchemaException("Unknown type " + qName.getEQName(), this);
		}
	}

	public override void elaborate(SchemaCompiler compiler)
	{
	}
}
}
