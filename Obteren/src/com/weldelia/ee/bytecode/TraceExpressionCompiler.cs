/*
 * Emits bytecode for trace wrapper expressions, compiling the wrapped child for the requested mode
 * (iterator, single item or push) between calls to the controller's trace listener. Each compile
 * method fetches the Controller from the dynamic context into a temporary local and emits
 * enterTrace. It then compiles the child found by getTracedExpression and emits leaveTrace. Both
 * trace hooks test isTracing at run time, so the listener calls are skipped when tracing is off
 * while the child code always runs. Where the child leaves a result on the stack, it is parked in
 * a second local during leaveTrace and reloaded afterwards.
 */
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trace;

namespace com.weldelia.ee.bytecode
{
	public class TraceExpressionCompiler : ToIteratorCompiler
	{
	
		/// <summary>
		/// Emits a call to TraceListener.enter(instrInfo, map, context) that runs only when the
		/// Controller reports isTracing; the ifZCmp test on that result decides whether to jump to
		/// notTracing1, and the stack is unchanged on either path. controllerVar must already hold
		/// the Controller. The HashMap is constructed here during compilation, not by the generated
		/// code.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		public virtual void enterTrace(CompilerService compiler, Generator ga, int controllerVar, Traceable instrInfo)
		{
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			LabelInfo labelInfo = currentMethod.newLabel("notTracing1");
			ga.loadLocal(controllerVar);
			ga.invokeInstanceMethod(ClassLiteral<Controller>.Value, "isTracing", new java.lang.Class[0]);
			ga.ifZCmp(153, labelInfo.label());
			ga.loadLocal(controllerVar);
			ga.invokeInstanceMethod(ClassLiteral<Controller>.Value, "getTraceListener", new java.lang.Class[0]);
			ExpressionCompiler.allocateStatic(compiler, instrInfo);
			ExpressionCompiler.allocateStatic(compiler, new java.util.HashMap());
			compiler.generateGetContext();
			ga.invokeInstanceMethod(ClassLiteral<TraceListener>.Value, "enter", new java.lang.Class[]
			{
				ClassLiteral<Traceable>.Value,
				ClassLiteral<java.util.Map>.Value,
				ClassLiteral<net.sf.saxon.expr.XPathContext>.Value
			});
			currentMethod.placeLabel(labelInfo);
		}

		/// <summary>
		/// Returns the child of a ComponentTracer or a TraceExpression, or the base expression of
		/// any other UnaryExpression. Any other expression type makes compilation fail with
		/// CannotCompileException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 191, 104, 110, 104, 110, 104, 142
		})]
		private static Expression getTracedExpression(Expression tracer)
		{
			if (tracer is ComponentTracer)
			{
				return ((ComponentTracer)tracer).getChild();
			}
			if (tracer is TraceExpression)
			{
				return ((TraceExpression)tracer).getChild();
			}
			if (tracer is net.sf.saxon.expr.UnaryExpression)
			{
				return ((net.sf.saxon.expr.UnaryExpression)tracer).getBaseExpression();
			}
			throw new com.weldelia.ee.bytecode.util.CannotCompileException();
		}

		/// <summary>
		/// Mirror of enterTrace that emits TraceListener.leave(instrInfo), guarded by the same
		/// isTracing test and skipped via notTracing2.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		public virtual void leaveTrace(CompilerService compiler, Generator ga, int controllerVar, Traceable instrInfo)
		{
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			LabelInfo labelInfo = currentMethod.newLabel("notTracing2");
			ga.loadLocal(controllerVar);
			ga.invokeInstanceMethod(ClassLiteral<Controller>.Value, "isTracing", new java.lang.Class[0]);
			ga.ifZCmp(153, labelInfo.label());
			ga.loadLocal(controllerVar);
			ga.invokeInstanceMethod(ClassLiteral<Controller>.Value, "getTraceListener", new java.lang.Class[0]);
			ExpressionCompiler.allocateStatic(compiler, instrInfo);
			ga.invokeInstanceMethod(ClassLiteral<TraceListener>.Value, "leave", new java.lang.Class[]
			{
				ClassLiteral<Traceable>.Value
			});
			currentMethod.placeLabel(labelInfo);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(19)]
		public TraceExpressionCompiler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 167, 103, 103, 104, 102, 118, 108, 135, 106,
			103, 103, 109, 104, 104, 138, 136, 103, 138
		})]
		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			Generator currentGenerator = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			// The line number is recorded before the controller fetch, so the enter call is
			// attributed to the trace expression.
			ExpressionCompiler.visitLineNumber(compiler, currentGenerator, expression);
			compiler.generateGetContext();
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "getController", new java.lang.Class[0]);
			// The Controller is kept in a local because both enterTrace and leaveTrace reload it;
			// left on the stack, it would sit beneath the child's result.
			int num = currentMethod.allocateLocal(ClassLiteral<Controller>.Value);
			currentGenerator.storeLocal(num);
			enterTrace(compiler, currentGenerator, num, expression);
			Expression tracedExpression = getTracedExpression(expression);
			compiler.compileToIterator(tracedExpression);
			// The iterator is stored so leaveTrace can run with it off the stack, then reloaded as
			// this method's result. As a result, leave fires as soon as the iterator is obtained,
			// before any caller consumes it.
			int num2 = currentMethod.allocateLocal(ClassLiteral<SequenceIterator>.Value);
			currentGenerator.storeLocal(num2);
			// This is re-emitted because compiling the child may record its own line numbers; it
			// attributes the leave call back to the trace expression.
			ExpressionCompiler.visitLineNumber(compiler, currentGenerator, expression);
			leaveTrace(compiler, currentGenerator, num, expression);
			currentGenerator.loadLocal(num2);
			currentMethod.releaseLocal(num);
			currentMethod.releaseLocal(num2);
		}

	
		/// <summary>
		/// Follows the same sequence as compileToIterator, with the single Item parked in a local
		/// across leaveTrace.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			14, 103, 103, 104, 102, 118, 108, 103, 106, 103,
			103, 109, 104, 104, 138, 136, 104, 105
		})]
		public override void compileToItem(CompilerService compiler, Expression expression)
		{
			Generator currentGenerator = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			ExpressionCompiler.visitLineNumber(compiler, currentGenerator, expression);
			compiler.generateGetContext();
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "getController", new java.lang.Class[0]);
			int num = currentMethod.allocateLocal(ClassLiteral<Controller>.Value);
			currentGenerator.storeLocal(num);
			enterTrace(compiler, currentGenerator, num, expression);
			Expression tracedExpression = getTracedExpression(expression);
			compiler.compileToItem(tracedExpression);
			int num2 = currentMethod.allocateLocal(ClassLiteral<Item>.Value);
			currentGenerator.storeLocal(num2);
			ExpressionCompiler.visitLineNumber(compiler, currentGenerator, expression);
			leaveTrace(compiler, currentGenerator, num, expression);
			currentGenerator.loadLocal(num2);
			currentMethod.releaseLocal(num2);
			currentMethod.releaseLocal(num);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			39, 103, 103, 104, 102, 118, 108, 135, 106, 103,
			103, 104, 138, 105
		})]
		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			Generator currentGenerator = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			ExpressionCompiler.visitLineNumber(compiler, currentGenerator, expression);
			compiler.generateGetContext();
			currentGenerator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "getController", new java.lang.Class[0]);
			int num = currentMethod.allocateLocal(ClassLiteral<Controller>.Value);
			currentGenerator.storeLocal(num);
			enterTrace(compiler, currentGenerator, num, expression);
			Expression tracedExpression = getTracedExpression(expression);
			// Push mode writes to the output rather than leaving a value on the stack, so no
			// result local is needed around leaveTrace.
			compiler.compileToPush(tracedExpression);
			ExpressionCompiler.visitLineNumber(compiler, currentGenerator, expression);
			leaveTrace(compiler, currentGenerator, num, expression);
			currentMethod.releaseLocal(num);
		}
	}
}
