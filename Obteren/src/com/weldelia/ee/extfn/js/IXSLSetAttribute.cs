/*
 * Compiles an instruction element that sets an attribute into a call to the three-argument
 * set-attribute function from IXSLFunctionSet, with the arguments in the order name, select,
 * object. prepareAttributes fills the three fields from the element's attributes, validate
 * type-checks them, and compile builds the call and attaches the retained static context.
 */
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.value;

namespace com.weldelia.ee.extfn.js
{
	public class IXSLSetAttribute : StyleElement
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
			var attributeMap = ((net.sf.saxon.tree.linked.ElementImpl)this).attributes();
			var iterator = attributeMap.iterator();
			while (iterator.hasNext())
			{
				var attributeInfo = (AttributeInfo)iterator.next();
				var nodeName = attributeInfo.getNodeName();
				var displayName = nodeName.getDisplayName();
				if (displayName == "name")
				{
					var value = attributeInfo.getValue();
					// The name value is trimmed and parsed as an attribute value template, so it
					// may contain braced expressions; select and object are parsed as XPath
					// expressions.
					var text = Whitespace.trim(java.lang.CharSequence.Cast(value));
					name = makeAttributeValueTemplate(text, attributeInfo);
				}
				else if (displayName == "select")
				{
					var text2 = attributeInfo.getValue();
					select = makeExpression(text2, attributeInfo);
				}
				else if (displayName == "object")
				{
					var text3 = attributeInfo.getValue();
					@object = makeExpression(text3, attributeInfo);
				}
				else
				{
					checkUnknownAttribute(nodeName);
				}
			}
			// When object is omitted, it defaults to the context item expression ".", so the
			// target is whatever item is current at run time.
			if (@object == null)
			{
				@object = makeExpression(".", null);
			}
			// name and select are both required, and reportAbsence is called for each one that is
			// missing.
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
			var expression = IXSLFunctionSet.getInstance().makeFunction("set-attribute", 3).makeFunctionCall(new Expression[]
			{
				name,
				select,
				@object
			});
			expression.setRetainedStaticContext(makeRetainedStaticContext());
			return expression;
		}

		public IXSLSetAttribute()
			: base()
		{
		}

		private Expression name;

		private Expression select;

		private Expression @object;
	}
}
