/*
 * Compiles an instruction that schedules an action into a call to the schedule-action function
 * from IXSLFunctionSet, with three arguments, or four when http-request is given.
 * prepareAttributes records wait, document and http-request, and rejects an element that has none
 * of them or has both document and http-request. validate type-checks them, fills in defaults and
 * limits the children to one xsl:call-template. compile then wraps that child as the action
 * argument. compile relies on the defaults set in validate, so validate must run first.
 */
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.linked;

namespace com.weldelia.ee.extfn.js
{
	public class IXSLScheduleAction : StyleElement
	{
		public override bool isInstruction()
		{
			return true;
		}

		protected internal override bool mayContainSequenceConstructor()
		{
			return true;
		}

		protected internal override void prepareAttributes()
		{
			var attributeMap = ((ElementImpl)this).attributes();
			// num counts every recognised attribute and num2 counts only document and
			// http-request. For example, wait plus document gives num 2 and num2 1 and passes,
			// while document plus http-request gives num2 2 and fails.
			var num = 0;
			var num2 = 0;
			var iterator = attributeMap.iterator();
			while (iterator.hasNext())
			{
				var attributeInfo = (AttributeInfo)iterator.next();
				var nodeName = attributeInfo.getNodeName();
				var displayName = nodeName.getDisplayName();
				if (displayName == "wait")
				{
					wait = makeExpression(attributeInfo.getValue(), attributeInfo);
					num++;
				}
				else if (displayName == "document")
				{
					document = makeAttributeValueTemplate(attributeInfo.getValue(), attributeInfo);
					num++;
					num2++;
				}
				else if (displayName == "http-request")
				{
					httpRequest = makeExpression(attributeInfo.getValue(), attributeInfo);
					num++;
					num2++;
				}
				else
				{
					checkUnknownAttribute(nodeName);
				}
			}
			if (num == 0)
			{
				compileError("At least one attribute should be set on ixsl:schedule-action", "XTSE0010");
			}
			if (num2 == 2)
			{
				compileError("Combination of attributes set on ixsl:schedule-action is not permitted", "XTSE0010");
			}
		}

		public override void validate(ComponentDeclaration decl)
		{
			wait = typeCheck("wait", wait);
			document = typeCheck("document", document);
			httpRequest = typeCheck("http-request", httpRequest);
			if (wait == null)
			{
				// The defaults complete the argument list: an absent wait becomes the integer 0
				// and an absent document becomes the empty sequence. httpRequest stays null so
				// that compile can choose the arity.
				wait = Literal.makeLiteral(Int64Value.ZERO);
			}
			if (document == null)
			{
				document = Literal.makeEmptySequence();
			}
			AxisIterator axisIterator = iterateAxis(AxisInfo.CHILD);
			var nodeInfo = axisIterator.next();
			// Only the first two children are checked: a first child that is not xsl:call-template
			// fails, and any second child fails whatever its kind. An element with no children is
			// accepted.
			if (nodeInfo != null && !(nodeInfo is XSLCallTemplate))
			{
				compileError("Only xsl:call-template is allowed within ixsl:schedule-action", "XTSE0010");
			}
			var nodeInfo2 = axisIterator.next();
			if (nodeInfo2 != null)
			{
				compileError("Only one child permitted within ixsl:schedule-action", "XTSE0010");
			}
		}

		public override Expression compile(Compilation exec, ComponentDeclaration decl)
		{
			// An empty body yields the empty sequence as the third argument instead of null.
			var expression = compileSequenceConstructor(exec, decl, true);
			if (expression == null)
			{
				expression = Literal.makeEmptySequence();
			}
			Expression expression3;
			// A null httpRequest selects the three-argument form; otherwise it is appended as a
			// fourth argument.
			if (httpRequest == null)
			{
				var expression2 = IXSLFunctionSet.getInstance().makeFunction("schedule-action", 3);
				Expression[] staticArgs = new Expression[]
				{
					wait,
					document,
					expression
				};
				expression3 = expression2.makeFunctionCall(staticArgs);
			}
			else
			{
				var expression4 = IXSLFunctionSet.getInstance().makeFunction("schedule-action", 4);
				Expression[] staticArgs = new Expression[]
				{
					wait,
					document,
					expression,
					httpRequest
				};
				expression3 = expression4.makeFunctionCall(staticArgs);
			}
			expression3.setRetainedStaticContext(makeRetainedStaticContext());
			return expression3;
		}

		public IXSLScheduleAction()
			: base()
		{
		}

		private Expression wait;

		private Expression document;

		private Expression httpRequest;
	}
}
