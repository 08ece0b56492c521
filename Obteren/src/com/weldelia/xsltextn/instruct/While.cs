using System.Runtime.CompilerServices;
using net.sf.saxon;
using net.sf.saxon.value;
using IKVM.Runtime;
using ikvm.runtime;
using IKVM.Attributes;
using net.sf.saxon.dotnet;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.type;
using net.sf.saxon.query;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using java.lang;
using javax.xml.transform;
using ikvm.@internal;


namespace com.weldelia.xsltextn.instruct{
	/// <summary> The saxon:while instruction implements a while loop</summary>
	public class While:Instruction
	{
		private net.sf.saxon.expr.Operand conditionOp;

		private net.sf.saxon.expr.Operand actionOp;

		/// <summary> Create an "assignment" action for a saxon:while instruction.
		/// Note that this implements the <tt>while</tt> with a test before the action.
		/// </summary>
		/// <param name="test">expression : the test to determine whether to continue with the loop</param>
		/// <param name="action">expression : the actions to be performed on each iteration</param>
		public While(net.sf.saxon.expr.Expression test, net.sf.saxon.expr.Expression action)
		{
			conditionOp = new net.sf.saxon.expr.Operand(this, test, net.sf.saxon.expr.OperandRole.SINGLE_ATOMIC);
			actionOp = new net.sf.saxon.expr.Operand(this, action, net.sf.saxon.expr.OperandRole.FOCUS_CONTROLLED_ACTION);
		}


		public virtual Expression getAction()
		{
			return actionOp.getChildExpression();
		}


		public virtual Expression getTest()
		{
			return conditionOp.getChildExpression();
		}

		public virtual void  setTest(net.sf.saxon.expr.Expression test)
		{
			conditionOp.setChildExpression(test);
		}

		public virtual void  setAction(net.sf.saxon.expr.Expression action)
		{
			actionOp.setChildExpression(action);
		}

		/// <summary>
		/// The operands of a while instruction are the test and action expressions
		/// </summary>
		/// <returns>the unrolled operand list</returns>

		public override Iterable operands()
		{
			return operandList(conditionOp, actionOp);
		}

		/// <summary>
		/// Get the name of this instruction for diagnostic and tracing purposes
		/// </summary>
		/// <returns> the symbolic name of the instruction.</returns>

		public override int getInstructionNameCode()
		{
			return 271;
		}

		/// <summary> Method called from sub-class to get the expression representing the action to be performed</summary>
		/// <returns> the action expression
		/// </returns>
		public virtual Expression getActionExpression()
		{
			return getAction();
		}


		/// <summary>
		/// Test and action are both deep-copied with the same rebindings, keeping variable
		/// references consistent across the copy.
		/// </summary>
		public override Expression copy(RebindingMap rebindings)
		{
			While c = new While(getTest().copy(rebindings), getAction().copy(rebindings));

			ExpressionTool.copyLocationInfo(this, c);

			return c;
		}

		/// <summary>
		/// Determine the item type of an expression. This is the item type of the
		/// action expression.
		/// </summary>
		/// <returns> the item type of the action expression
		/// </returns>


		public override ItemType getItemType()
		{
			return getAction().getItemType();
		}

		/// <summary> Test whether it is possible for the while evaluation to create new nodes.</summary>
		/// <returns> false if the action cannot create any new nodes.
		/// </returns>

		public sealed override bool mayCreateNewNodes()
		{
			
				// Nodes can be created if the action does not declare that it creates none; the
				// test is not considered.
				return !getAction().hasSpecialProperty(StaticProperty.NO_NODES_NEWLY_CREATED);
		
		}

		/// <summary> Execute this instruction</summary>
		/// <param name="output">the destination for the result
		/// </param>
		/// <param name="context">the XPath dynamic evaluation context</param>
		/// <returns>  null, but a subclass may return a tail call, subject to the condition
		/// that the result of the xsl:while is the same as the result of the tail call
		/// </returns>
		/// <throws>  XPathException if an error occurs </throws>


		public override TailCall processLeavingTail(Outputter output, XPathContext context)
		{
			// The test is evaluated again before every iteration, so an action may run zero times;
			// the loop only ends when the test becomes false through a change in the context or
			// state the action affects.
			while (getTest().effectiveBooleanValue(context))
			{
				// Each iteration's output goes straight to the same destination, so the results of
				// all iterations are concatenated in order.
				getAction().process(output, context);
			}

			// Never returns a tail call, so the whole loop finishes within this call.
			return null;
		}

		/// <summary>
		/// Diagnostic print of expression structure. The abstract expression tree
		/// is written to the supplied output destination.
		/// </summary>
		/// <exception cref="XPathException"> if a dynamic error occurs
		/// </exception>

		public override void export(ExpressionPresenter @out)
		{
			@out.startElement("while", this);
			getTest().export(@out);
			getAction().export(@out);
			@out.endElement();
		}
	}
}
