/*
 * Emits code that, at run time, calls the GeneratedCode object held by a CompiledExpression
 * instead of compiling the wrapped expression again. Each of the four methods casts the
 * expression, hands its generated code to allocateStatic, emits code that loads the needed
 * run-time arguments, and then emits a call to the GeneratedCode method of the same mode: iterate,
 * evaluateItem, effectiveBooleanValue or process. The loads are emitted in the order of the target
 * method's parameters.
 */
namespace com.weldelia.ee.bytecode
{
	public class CompiledExpressionCompiler : ExpressionCompiler
	{
		public CompiledExpressionCompiler()
		{
		}
		
		public override void  compileToIterator(com.weldelia.ee.bytecode.util.CompilerService compiler, net.sf.saxon.expr.Expression expression)
		{
            // The cast throws InvalidCastException if this compiler is handed any expression other
            // than a CompiledExpression.
            com.weldelia.ee.bytecode.CompiledExpression exp = (com.weldelia.ee.bytecode.CompiledExpression)expression;
            com.weldelia.ee.bytecode.util.Generator m = compiler.getCurrentGenerator();

            // Passes the generated code object built earlier to allocateStatic, so the emitted
            // code can work with that same instance rather than with a new one.
            com.weldelia.ee.bytecode.ExpressionCompiler.allocateStatic(compiler, exp.getGeneratedCode());
            compiler.generateGetContext();
            // The class array gives the exact parameter list, XPathContext only, that selects
            // which iterate method the emitted call invokes.
            m.invokeInstanceMethod(ikvm.@internal.ClassLiteral<com.weldelia.ee.bytecode.GeneratedCode>.Value, "iterate", new java.lang.Class[]{ikvm.@internal.ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
		}
		
		public override void  compileToItem(com.weldelia.ee.bytecode.util.CompilerService compiler, net.sf.saxon.expr.Expression expression)
		{
            com.weldelia.ee.bytecode.CompiledExpression exp = (com.weldelia.ee.bytecode.CompiledExpression)expression;
            com.weldelia.ee.bytecode.util.Generator m = compiler.getCurrentGenerator();

            com.weldelia.ee.bytecode.ExpressionCompiler.allocateStatic(compiler, exp.getGeneratedCode());
            compiler.generateGetContext();
            // Same pattern as compileToIterator, but calls evaluateItem, which returns a single
            // item.
            m.invokeInstanceMethod(ikvm.@internal.ClassLiteral<com.weldelia.ee.bytecode.GeneratedCode>.Value, "evaluateItem", new java.lang.Class[]{ikvm.@internal.ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
		}
		
		public override void  compileToBoolean(com.weldelia.ee.bytecode.util.CompilerService compiler, net.sf.saxon.expr.Expression expression)
		{
            com.weldelia.ee.bytecode.CompiledExpression exp = (com.weldelia.ee.bytecode.CompiledExpression)expression;
            com.weldelia.ee.bytecode.util.Generator m = compiler.getCurrentGenerator();

            com.weldelia.ee.bytecode.ExpressionCompiler.allocateStatic(compiler, exp.getGeneratedCode());
            compiler.generateGetContext();
            // Calls effectiveBooleanValue, the entry point used when the expression is evaluated
            // in a boolean context.
            m.invokeInstanceMethod(ikvm.@internal.ClassLiteral<com.weldelia.ee.bytecode.GeneratedCode>.Value, "effectiveBooleanValue", new java.lang.Class[]{ikvm.@internal.ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
		}
		
		public override void  compileToPush(com.weldelia.ee.bytecode.util.CompilerService compiler, net.sf.saxon.expr.Expression expression)
		{
            com.weldelia.ee.bytecode.CompiledExpression exp = (com.weldelia.ee.bytecode.CompiledExpression)expression;
            com.weldelia.ee.bytecode.util.Generator m = compiler.getCurrentGenerator();

            com.weldelia.ee.bytecode.ExpressionCompiler.allocateStatic(compiler, exp.getGeneratedCode());
            // The outputter is loaded before the context because process takes (Outputter,
            // XPathContext) in that order; emitting them the other way round would pass the
            // arguments in the wrong positions.
            compiler.generateGetOutputter();
            compiler.generateGetContext();
            // The two-entry class array must match the order of the loads emitted just above.
            m.invokeInstanceMethod(ikvm.@internal.ClassLiteral<com.weldelia.ee.bytecode.GeneratedCode>.Value, "process", new java.lang.Class[]{ikvm.@internal.ClassLiteral<net.sf.saxon.@event.Outputter>.Value, 
                ikvm.@internal.ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
		}
	}
}
