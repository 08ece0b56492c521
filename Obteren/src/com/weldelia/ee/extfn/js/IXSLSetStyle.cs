/*
 * Compiles an instruction that sets a style into a call to the three-argument set-style function
 * from IXSLFunctionSet, passing name, select and object in that order. prepareAttributes parses
 * the attributes into the three fields, validate type-checks each one, and compile builds the call
 * from the checked fields.
 */
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.value;

namespace com.weldelia.ee.extfn.js
{
	public class IXSLSetStyle : StyleElement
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
				switch (displayName)
				{
					case "name":
						{
							// Only name is trimmed and read as an attribute value template; select
							// and object go to makeExpression untrimmed.
							var text2 = Whitespace.trim(java.lang.CharSequence.Cast(value));
							name = makeAttributeValueTemplate(text2, attributeInfo);
							break;
						}
					case "select":
						select = makeExpression(value, attributeInfo);
						break;
					case "object":
						@object = makeExpression(value, attributeInfo);
						break;
					default:
						checkUnknownAttribute(nodeName);
						break;
				}
			}
			// As in IXSLSetAttribute, an omitted object defaults to ".", the context item. It is
			// parsed with no attribute to report errors against.
			if (@object == null)
			{
				@object = makeExpression(".", null);
			}
			// A missing name and a missing select are each reported by their own call.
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
			var expression = IXSLFunctionSet.getInstance().makeFunction("set-style", 3).makeFunctionCall(new Expression[]
			{
				name,
				select,
				@object
			});
			expression.setRetainedStaticContext(makeRetainedStaticContext());
			return expression;
		}

		public IXSLSetStyle()
			: base()
		{
		}

		private Expression name;

		private Expression select;

		private Expression @object;
	}
}
