/*
 * Stores the result of an expression into a global variable at run time, as an instruction in a
 * Saxon expression tree. The select expression is held in a single operand. A GlobalVariable must
 * be attached through fixup before processLeavingTail runs. processLeavingTail then evaluates the
 * select fully and writes the value into the controller's bindery for that variable. Copies share
 * the same variable, and export writes the instruction out with the variable's name.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using System;

namespace com.weldelia.xsltextn.instruct
{
	[Implements(new string[] { "net.sf.saxon.expr.BindingReference" })]
	public class Assign : Instruction, BindingReference
	{
		// Holds the expression whose value is assigned; it is wrapped in an Operand so that tree
		// walks and rewrites see it as a child.
		private Operand selectOp;

		// Target variable, set by fixup; processLeavingTail refuses to run while it is null.
		private GlobalVariable binding;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 169, 104, 114 })]
		public Assign(Expression select)
		{
			selectOp = new Operand(this, select, OperandRole.alvh);
		}

		[LineNumberTable(new byte[] { 159, 190, 108 })]
		public virtual void fixup(Binding binding)
		{
			// Only a GlobalVariable is accepted; the cast fails for any other kind of binding.
			this.binding = (GlobalVariable)binding;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(39)]
		public virtual Expression getSelectExpr()
		{
			return selectOp.getChildExpression();
		}

		// Static type information offered through BindingReference is ignored here.
		public virtual void setStaticType(SequenceType type, GroundedValue constantValue, int properties)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 177, 110 })]
		public virtual void setSelectExpr(Expression select)
		{
			selectOp.setChildExpression(select);
		}

		[Signature("()Ljava/lang/Iterable<Lnet/sf/saxon/expr/Operand;>;")]
		public override java.lang.Iterable operands()
		{
			// The single Operand serves as its own one-element iterable of operands.
			return selectOp;
		}

		public override int getIntrinsicDependencies()
		{
			return 33554432;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 15, 114, 103, 108 })]
		public override Expression copy(RebindingMap rebindings)
		{
			Assign assign = new Assign(getSelectExpr().copy(rebindings));
			ExpressionTool.copyLocationInfo(this, assign);
			// The copy takes the same binding rather than a rebound one, so the original and the
			// copy write to the same global variable.
			assign.binding = binding;
			return assign;
		}

		public override int getInstructionNameCode()
		{
			return 257;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(new byte[] { 32, 104, 144, 114, 103, 117, 120 })]
		public override TailCall processLeavingTail(Outputter output, XPathContext context)
		{
			// Guards against execution before fixup has supplied the variable.
			if ((object)binding == null)
			{
				string message = "saxon:assign binding has not been fixed up";
				throw new java.lang.IllegalStateException(message);
			}
			// materialize forces full evaluation, so the stored value is grounded rather than a
			// lazy sequence still tied to this context.
			GroundedValue val = getSelectExpr().iterate(context).materialize();
			net.sf.saxon.Controller controller = context.getController();
			if (!assertionsDisabled && controller == null)
			{
				throw new java.lang.AssertionError();
			}
			// Writes to the bindery for this instruction's package; nothing goes to the output,
			// and null means no tail call is left to run.
			controller.getBindery(getPackageData()).setGlobalVariable(binding, val);
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(new byte[] { 48, 124, 144, 109, 118, 108, 103 })]
		public override void export(ExpressionPresenter @out)
		{
			// Exporting for a JS target fails with an XPathException because that target lacks
			// this instruction.
			if ("JS".Equals(((ExpressionPresenter.ExportOptions)@out.getOptions()).target))
			{
				string message = "Export failure: Saxon-JS does not implement saxon:assign";
				throw new XPathException(message);
			}
			@out.startElement("assign", this);
			// Reads the bound variable's name, so binding must already be set when exporting.
			@out.emitAttribute("name", binding.getVariableQName());
			getSelectExpr().export(@out);
			@out.endElement();
		}

		[ModifiersAttribute(Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
		internal static bool assertionsDisabled;

		[LineNumberTable(22)]
		static Assign()
		{
			net.sf.saxon.expr.instruct.Instruction.ameu();
			// The assertion in processLeavingTail is checked only when assertions are enabled for
			// this class.
			assertionsDisabled = !ikvm.@internal.ClassLiteral<Assign>.Value.desiredAssertionStatus();
		}
	}
}
