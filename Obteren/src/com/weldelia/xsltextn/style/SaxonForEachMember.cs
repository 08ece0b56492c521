/*
 * Compiles a saxon:for-each-member instruction into a ForMemberExpression that runs the element's
 * content for each array member. prepareAttributes reads select and bind-to and creates the
 * SourceBinding for the variable; validate checks the licence and type-checks select; compile
 * builds the expression and repoints variable references gathered from the body; allocateSlots
 * gives the variable a slot and fixes those references to it. The fields carry state between these
 * stages, so each stage depends on the earlier ones having run in that order.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;

#pragma warning disable 109

namespace com.weldelia.xsltextn.style
{
	/// <summary>
	/// Element for saxon:for-each-member; it binds each array member to the bind-to variable while
	/// its content runs.
	/// </summary>
	[Implements(new string[]
	{
		"net.sf.saxon.style.ScopedBindingElement"
	})]
	public class SaxonForEachMember : net.sf.saxon.style.StyleElement, net.sf.saxon.style.ScopedBindingElement
	{
		// Expression from the select attribute; validate replaces it with its type-checked form.
		private net.sf.saxon.expr.Expression select;

		// Variable name from bind-to, or saxon:error-variable when the attribute is missing.
		private net.sf.saxon.om.StructuredQName bindTo;

		// Collects the references to the bind-to variable made from the content; created at the
		// end of prepareAttributes.
		private net.sf.saxon.style.SourceBinding sourceBinding;

		// Set by compile and read by allocateSlots.
		private com.weldelia.expr.ForMemberExpression compiledExpression;

		[LineNumberTable(27)]
		public SaxonForEachMember()
		{
		}

		public override bool isInstruction()
		{
			return true;
		}

		protected internal override bool mayContainSequenceConstructor()
		{
			return true;
		}

		[LineNumberTable(new byte[]
		{
			5, 127, 4, 103, 103, 104, 109, 113, 109, 150,
			135, 133, 104, 107, 139, 104, 107, 186, 108, 113,
			114
		})]
		protected internal override void prepareAttributes()
		{
			for (global::java.util.Iterator iterator = attributes().iterator(); iterator.hasNext(); )
			{
				net.sf.saxon.om.AttributeInfo attributeInfo = (net.sf.saxon.om.AttributeInfo)iterator.next();
				net.sf.saxon.om.NodeName name = attributeInfo.getNodeName();
				string text = name.getDisplayName();
				string value = attributeInfo.getValue();
				// Attribute names are matched on their display name, so a prefixed name does not
				// match select or bind-to.
				if (text.Equals("select"))
				{
					select = makeExpression(value, attributeInfo);
				}
				else if (text.Equals("bind-to"))
				{
					bindTo = makeQName(value, null, "bind-to");
				}
				else
				{
					checkUnknownAttribute(name);
				}
			}
			if (select == null)
			{
				reportAbsence("select");
				// Placeholders after a reported absence let later stages run without null checks.
				select = net.sf.saxon.expr.Literal.makeEmptySequence();
			}
			if (bindTo == null)
			{
				reportAbsence("bind-to");
				bindTo = new net.sf.saxon.om.StructuredQName("saxon", "http://saxon.sf.net/", "error-variable");
			}
			// The binding is declared as any sequence, since an array member may be empty or hold several items.
			sourceBinding = new net.sf.saxon.style.SourceBinding(this);
			sourceBinding.setVariableQName(bindTo);
			sourceBinding.setDeclaredType(net.sf.saxon.value.SequenceType.ANY_SEQUENCE);
		}

		[LineNumberTable(new byte[] { 33, 141, 10, 165, 119 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void validate(net.sf.saxon.style.ComponentDeclaration decl)
		{
			getConfiguration().checkLicensedFeature(8, "saxon:for-each-member", getPackageData().getLocalLicenseId());
			select = typeCheck("select", select);
		}

		[LineNumberTable(new byte[]
		{
			40, 106, 99, 134, 102, 108, 108, 103, 103, 127,
			6, 113, 98
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override net.sf.saxon.expr.Expression compile(net.sf.saxon.style.Compilation exec, net.sf.saxon.style.ComponentDeclaration decl)
		{
			// An empty body compiles to null; the empty-sequence literal keeps the action
			// non-null.
			net.sf.saxon.expr.Expression expression = compileSequenceConstructor(exec, decl, true);
			if (expression == null)
			{
				expression = net.sf.saxon.expr.Literal.makeEmptySequence();
			}
			com.weldelia.expr.ForMemberExpression forMemberExpression = new com.weldelia.expr.ForMemberExpression();
			forMemberExpression.setSequence(select);
			forMemberExpression.setVariableQName(bindTo);
			forMemberExpression.setAction(expression);
			compiledExpression = forMemberExpression;
			// References gathered while the body compiled are pointed at the new expression, which
			// becomes their binding.
			global::java.util.Iterator iterator = sourceBinding.getReferences().iterator();
			while (iterator.hasNext())
			{
				net.sf.saxon.expr.LocalVariableReference localVariableReference = (net.sf.saxon.expr.LocalVariableReference)(net.sf.saxon.expr.BindingReference)iterator.next();
				localVariableReference.setBinding(compiledExpression);
			}
			return forMemberExpression;
		}

		// The bind-to variable is visible only inside this element's content.
		[LineNumberTable(new byte[] { 62, 110, 135 })]
		protected internal override net.sf.saxon.style.SourceBinding hasImplicitBinding(net.sf.saxon.om.StructuredQName name)
		{
			// A null result means this element does not bind the given name.
			if (name.equals((global::java.lang.Object)bindTo))
			{
				return sourceBinding;
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			78, 103, 108, 109, 127, 6, 108, 108, 98
		})]
		public virtual int allocateSlots(net.sf.saxon.expr.instruct.SlotManager slotManager, int nextFree)
		{
			// The variable takes the slot at nextFree and the method returns the next one: with
			// nextFree 3 the variable gets slot 3 and 4 is returned for later allocations.
			int num = nextFree;
			nextFree++;
			int num2 = num;
			// Uses compiledExpression, so compile must have run before slots are allocated.
			compiledExpression.setSlotNumber(num2);
			// Registers the variable's name with the slot manager so the slot is counted for the
			// frame.
			slotManager.allocateSlotNumber(bindTo);
			global::java.util.Iterator iterator = sourceBinding.getReferences().iterator();
			while (iterator.hasNext())
			{
				net.sf.saxon.expr.LocalVariableReference localVariableReference = (net.sf.saxon.expr.LocalVariableReference)(net.sf.saxon.expr.BindingReference)iterator.next();
				// Each reference gets the compiled expression and the same slot number, so reads
				// at run time find the value the loop stores there.
				localVariableReference.fixup(compiledExpression);
				localVariableReference.setSlotNumber(num2);
			}
			return nextFree;
		}
	}
}
