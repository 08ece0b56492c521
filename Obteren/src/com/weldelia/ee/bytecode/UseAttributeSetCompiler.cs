/*
 * Compiles an attribute-set reference in push mode. The generated code looks up the bound
 * component by its binding slot and raises dynamic error XTDE3052 if it is a hidden abstract
 * component. Otherwise it runs the attribute set in a fresh context that has the component as
 * current, the UseAttributeSet expression as origin, and a stack frame opened from the set's stack
 * frame map. Finally AttributeSet.expand writes to the current outputter.
 */
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.@event;

namespace com.weldelia.ee.bytecode
{
	public class UseAttributeSetCompiler : ToPushCompiler
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(15)]
		public UseAttributeSetCompiler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 162, 103, 103, 103, 102, 108, 158, 134, 118,
			108, 135, 113, 159, 0, 230, 61, 197, 166, 231,
			72, 166, 150, 134, 134, 134, 134, 158, 135, 107,
			254, 75, 118, 139, 134, 150, 134, 109, 109, 102,
			107, 136, 134, 134, 134, 158, 134, 134, 134, 127,
			9
		})]
		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			UseAttributeSet useAttributeSet = (UseAttributeSet)expression;
			Generator currentGenerator = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			compiler.generateGetContext();
			currentGenerator.push(useAttributeSet.getBindingSlot());
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "getTargetComponent", new java.lang.Class[]
			{
				java.lang.Integer.TYPE
			});
			// The component is duplicated so one copy survives the isHiddenAbstractComponent test;
			// after the branch, the stack holds just the component.
			currentGenerator.dup();
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.Component>.Value, "isHiddenAbstractComponent", new java.lang.Class[0]);
			LabelInfo labelInfo = currentMethod.newLabel("notAbstract");
			currentGenerator.ifFalse(labelInfo);
			compiler.generateDynamicError("Cannot call an abstract attribute-set (" + useAttributeSet.getTargetAttributeSetName() + ") with no implementation", "XTDE3052", expression.getLocation(), false);
			currentGenerator.throwException();
			currentMethod.placeLabel(labelInfo);
			compiler.generateGetContext();
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "newContext", new java.lang.Class[0]);
			// Starting from [component, newContext], this shuffle yields [newContext, newContext,
			// component, newContext, newContext, component]. setCurrentComponent and then
			// setOrigin each consume one newContext, leaving [newContext, newContext, component]
			// for getActor.
			currentGenerator.dupX1();
			currentGenerator.dupX2();
			currentGenerator.dup2();
			currentGenerator.swap();
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContextMajor>.Value, "setCurrentComponent", new java.lang.Class[]
			{
				ClassLiteral<net.sf.saxon.expr.Component>.Value
			});
			ExpressionCompiler.allocateStatic(compiler, expression);
			currentGenerator.checkClass(ClassLiteral<ContextOriginator>.Value);
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContextMajor>.Value, "setOrigin", new java.lang.Class[]
			{
				ClassLiteral<ContextOriginator>.Value
			});
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.Component>.Value, "getActor", new java.lang.Class[0]);
			currentGenerator.checkClass(ClassLiteral<AttributeSet>.Value);
			currentGenerator.dup();
			currentGenerator.invokeInstanceMethod(ClassLiteral<AttributeSet>.Value, "getStackFrameMap", new java.lang.Class[0]);
			// A null stack frame map is replaced by SlotManager.EMPTY, so openStackFrame always
			// receives a SlotManager. Both paths reach haveSlotManager with [newContext,
			// newContext, attributeSet, slotManager].
			currentGenerator.dup();
			LabelInfo labelInfo2 = currentMethod.newLabel("haveSlotManager");
			currentGenerator.ifNonNull(labelInfo2.label());
			currentGenerator.pop();
			ExpressionCompiler.allocateStatic(compiler, SlotManager.EMPTY);
			currentMethod.placeLabel(labelInfo2);
			// The swap, dupX2 and pop sequence moves the attribute set beneath the first
			// newContext, giving [newContext, attributeSet, newContext, slotManager] for
			// openStackFrame.
			currentGenerator.swap();
			currentGenerator.dupX2();
			currentGenerator.pop();
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContextMajor>.Value, "openStackFrame", new java.lang.Class[]
			{
				ClassLiteral<SlotManager>.Value
			});
			// Reorders the stack to [attributeSet, outputter, newContext], so expand runs on the
			// set with the outputter and the new context as arguments.
			currentGenerator.swap();
			compiler.generateGetOutputter();
			currentGenerator.swap();
			currentGenerator.invokeInstanceMethod(ClassLiteral<AttributeSet>.Value, "expand", new java.lang.Class[]
			{
				ClassLiteral<Outputter>.Value,
				ClassLiteral<net.sf.saxon.expr.XPathContext>.Value
			});
		}
	}
}
