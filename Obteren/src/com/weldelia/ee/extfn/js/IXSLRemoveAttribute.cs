using System;
using System.Runtime.CompilerServices;
using javax.script;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.linked;
using net.sf.saxon.value;
namespace com.weldelia.ee.extfn.js
{
	/// <summary>
	/// -listingdoc.instruction
	/// : This instruction works just like xsl:set-attribute, but with the literal value remove to
	///           indicate that the attribute should be removed rather than set.
	/// attributes:
	/// 	* object - If present, this attribute — which holds an expression — contains the object whose
	///           property/attribute/style needs setting. If omitted, "." is assumed.
	/// 	* name - Name for the attribute (mandatory): An expression: it is interpreted as an Attribute Value Template (AVT).
	/// </summary>
	public class IXSLRemoveAttribute : StyleElement
	{
		private Expression name;

		private Expression @object;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IXSLRemoveAttribute() : base()
		{
		}

		public override bool isInstruction()
		{
			return true;
		}

		protected internal override bool mayContainSequenceConstructor()
		{
			return false;
		}

		protected internal override void prepareAttributes()
		{
			AttributeMap atts = attributes();
			foreach (AttributeInfo a in atts)
			{
				NodeName attName = a.getNodeName();
				string f = attName.getDisplayName();
				if ((f.Equals("name")))
				{
					// The name value is trimmed before it is parsed as an attribute value
					// template, so surrounding whitespace in the attribute is ignored.
					string value = Whitespace.trim(a.getValue());
					name = makeAttributeValueTemplate(value, a);
				}
				else
				{
					if ((f.Equals("object")))
					{
						string select = a.getValue();
						@object = makeExpression(select, a);
					}
					else
					{
						checkUnknownAttribute(attName);
					}
				}
			}
			// When object is omitted it defaults to the context item, matching the documented "."
			// default.
			if (@object == null)
			{
				@object = makeExpression(".", null);
			}
			if (name == null)
			{
				// A missing name is reported as an error, but processing continues, so name may
				// still be null when validate runs.
				reportAbsence("name");
			}
		}

		public override void validate(ComponentDeclaration decl)
		{
			name = typeCheck("name", name);
			@object = typeCheck("object", @object);
		}

		public override Expression compile(Compilation exec, ComponentDeclaration decl)
		{
			// The instruction compiles to a call of remove-attribute with arity 2, which is
			// registered as a Stub, so it fails at run time outside Saxon-JS.
			Expression setter = IXSLFunctionSet.getInstance().makeFunction("remove-attribute", 2).makeFunctionCall(name, @object);
			setter.setRetainedStaticContext(makeRetainedStaticContext());
			return setter;
		}
	}
}
