/*
 * Compiles an instruction that sets a property into a call to the three-argument set-property
 * function from IXSLFunctionSet, with the arguments name, select and object. Attributes are read
 * in prepareAttributes, checked in validate and turned into the call in compile. compile assumes
 * the first two steps have already filled the fields.
 */
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.value;

namespace com.weldelia.ee.extfn.js
{
	public class IXSLSetProperty : StyleElement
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
			var iterator = ((net.sf.saxon.tree.linked.ElementImpl)this).attributes().iterator();
			while (iterator.hasNext())
			{
				var attributeInfo = (AttributeInfo)iterator.next();
				var nodeName = attributeInfo.getNodeName();
				var displayName = nodeName.getDisplayName();
				var value = attributeInfo.getValue();
				// Matching is on the attribute's display name; any other name, including a
				// prefixed form, goes to checkUnknownAttribute.
				switch (displayName)
				{
					case "name":
						{
							var text2 = Whitespace.trim(java.lang.CharSequence.Cast(value));
							name = makeAttributeValueTemplate(text2, attributeInfo);
							break;
						}
					case "select":
						{
							var text3 = value;
							select = makeExpression(text3, attributeInfo);
							break;
						}
					case "object":
						{
							var text4 = value;
							@object = makeExpression(text4, attributeInfo);
							break;
						}
					default:
						checkUnknownAttribute(nodeName);
						break;
				}
			}
			// Unlike IXSLSetAttribute, which defaults object to the context item, an omitted
			// object here becomes a call to the zero-argument window function. A failure to build
			// that call is reported as a compile error.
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
			// Both name and select must be present, and each missing one is reported separately.
			if (name == null)
			{
				reportAbsence("name");
			}
			if (select == null)
			{
				reportAbsence("select");
			}
		}

		public override void validate(ComponentDeclaration decl)
		{
			name = typeCheck("name", name);
			select = typeCheck("select", select);
			@object = typeCheck("object", @object);
		}

		public override Expression compile(Compilation exec, ComponentDeclaration decl)
		{
			var expression = IXSLFunctionSet.getInstance().makeFunction("set-property", 3).makeFunctionCall(new Expression[]
			{
				name,
				select,
				@object
			});
			// Attaching the retained static context gives the call the static context of this
			// stylesheet element.
			expression.setRetainedStaticContext(makeRetainedStaticContext());
			return expression;
		}

		public IXSLSetProperty()
			: base()
		{
		}

		private Expression name;

		private Expression select;

		private Expression @object;
	}
}
