/*
 * Compiles an instruction element that removes a named property from an object into a call to the
 * two-argument remove-property function from IXSLFunctionSet. prepareAttributes reads name and
 * object from the element's attributes, validate type-checks both, and compile passes them as the
 * call's arguments in that order. compile relies on the fields that prepareAttributes filled, so
 * prepareAttributes must run first.
 */
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.value;

namespace com.weldelia.ee.extfn.js
{
	public class IXSLRemoveProperty : StyleElement
	{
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
			// Attributes are matched on their display name, so a prefixed form of name or object
			// does not match and goes to checkUnknownAttribute.
			var iterator = ((net.sf.saxon.tree.linked.ElementImpl)this).attributes().iterator();
			while (iterator.hasNext())
			{
				var attributeInfo = (AttributeInfo)iterator.next();
				var nodeName = attributeInfo.getNodeName();
				var displayName = nodeName.getDisplayName();
				var value = attributeInfo.getValue();
				switch (displayName)
				{
					case "name":
						{
							// Only name is whitespace-trimmed and read as an attribute value
							// template; object is parsed as a plain XPath expression.
							var text2 = Whitespace.trim(java.lang.CharSequence.Cast(value));
							name = makeAttributeValueTemplate(text2, attributeInfo);
							break;
						}
					case "object":
						{
							var text3 = value;
							@object = makeExpression(text3, attributeInfo);
							break;
						}
					default:
						checkUnknownAttribute(nodeName);
						break;
				}
			}
			// Without an object attribute, the target defaults to a call of the zero-argument
			// window function. If that call cannot be built, the error is reported as a compile
			// error and object stays null.
			if (@object == null)
			{
				try
				{
					@object = IXSLFunctionSet.getInstance().makeFunction("window", 0).makeFunctionCall(new Expression[0]);
				}
				catch (XPathException ex)
				{
					compileError(ex);
				}
			}
			if (name == null)
			{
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
			var expression = IXSLFunctionSet.getInstance().makeFunction("remove-property", 2).makeFunctionCall(new Expression[]
			{
				name,
				@object
			});
			expression.setRetainedStaticContext(makeRetainedStaticContext());
			return expression;
		}

		public IXSLRemoveProperty()
			: base()
		{
		}

		private Expression name;

		private Expression @object;
	}
}
