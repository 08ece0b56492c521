/*
 * Evaluates an expression only for its effects and discards the result, as an instruction in a
 * Saxon expression tree. processLeavingTail fully evaluates the single action operand and writes
 * nothing to the output. copy and export carry that operand over.
 */
using IKVM.Attributes;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.type;

namespace com.weldelia.xsltextn.instruct
{
	public class DoInstr : Instruction
	{
		private Operand actionOp;

		[LineNumberTable(new byte[] { 159, 164, 104, 114 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DoInstr(Expression select)
		{
			actionOp = new Operand(this, select, OperandRole.alvh);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(27)]
		public virtual Expression getActionExpr()
		{
			return actionOp.getChildExpression();
		}

		[Signature("()Ljava/lang/Iterable<Lnet/sf/saxon/expr/Operand;>;")]
		public override java.lang.Iterable operands()
		{
			// The single Operand serves as its own one-element iterable of operands.
			return actionOp;
		}

		public override int getIntrinsicDependencies()
		{
			return 33554432;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 190, 114, 103 })]
		public override Expression copy(RebindingMap rebindings)
		{
			// Deep-copies the action through the rebinding map and keeps the location info.
			DoInstr doInstr = new DoInstr(getActionExpr().copy(rebindings));
			ExpressionTool.copyLocationInfo(this, doInstr);
			return doInstr;
		}

		public override int getInstructionNameCode()
		{
			return 262;
		}

		[LineNumberTable(new byte[] { 14, 114 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override TailCall processLeavingTail(Outputter output, XPathContext context)
		{
			// materialize forces every item of the result to be computed, so any effect of
			// evaluating it happens here; the value is then dropped, and null means no tail call
			// remains.
			getActionExpr().iterate(context).materialize();
			return null;
		}

		[LineNumberTable(new byte[] { 24, 109, 108, 103 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void export(ExpressionPresenter @out)
		{
			// Exports as a do element holding the action expression.
			@out.startElement("do", this);
			getActionExpr().export(@out);
			@out.endElement();
		}

		[HideFromJava]
		static DoInstr()
		{
			net.sf.saxon.expr.instruct.Instruction.ameu();
		}
	}
}
