/*
 * Turns a path step expression into generated bytecode, either as an expression that yields an
 * iterator or as a loop that pushes results. compileToIterator picks one of two plans. For a
 * context-free SlashExpression it wraps the select iterator in a MappingIterator, driven by a
 * separately generated class that applies the axis step to each item. Otherwise it generates a
 * context-mapping class for the action and runs it through a ContextMappingIterator over a minor
 * context whose focus tracks the select iterator. compileToPush instead emits an inline while loop
 * over that focus iterator and compiles the action in place for each item. Both generator helpers
 * build, verify, load and instantiate a new class through the CompilerService, and code compiled
 * while a method is pushed there goes into that method.
 */
namespace com.weldelia.ee.bytecode
{
	using System;
	using ContextVariableInfo = com.weldelia.ee.bytecode.util.ContextVariableInfo;
	using GeneratedMethodInfo = com.weldelia.ee.bytecode.util.GeneratedMethodInfo;
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using LabelInfo = com.weldelia.ee.bytecode.util.LabelInfo;
	using ClassVisitor = com.weldelia.objectweb.asm.ClassVisitor;
	using ClassWriter = com.weldelia.objectweb.asm.ClassWriter;
	using Opcodes = com.weldelia.objectweb.asm.Opcodes;
	using Label = com.weldelia.objectweb.asm.Label;
	using Type = com.weldelia.objectweb.asm.Type;
	using Method = com.weldelia.objectweb.asm.commons.Method;
	using AxisExpression = net.sf.saxon.expr.AxisExpression;
	using ContextMappingFunction = net.sf.saxon.expr.ContextMappingFunction;
	using ContextMappingIterator = net.sf.saxon.expr.ContextMappingIterator;
	using ContextSwitchingExpression = net.sf.saxon.expr.ContextSwitchingExpression;
	using Expression = net.sf.saxon.expr.Expression;
	using Literal = net.sf.saxon.expr.Literal;
	using MappingFunction = net.sf.saxon.expr.MappingFunction;
	using MappingIterator = net.sf.saxon.expr.MappingIterator;
	using Operand = net.sf.saxon.expr.Operand;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using ExpressionVisitor = net.sf.saxon.expr.parser.ExpressionVisitor;
	using SlashExpression = net.sf.saxon.expr.SlashExpression;
	using FocusIterator = net.sf.saxon.om.FocusIterator;
	using FocusTrackingIterator = net.sf.saxon.om.FocusTrackingIterator;
	using Item = net.sf.saxon.om.Item;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using SequenceIterator = net.sf.saxon.om.SequenceIterator;
	using ArrayItem = net.sf.saxon.ma.arrays.ArrayItem;
	using MapItem = net.sf.saxon.ma.map.MapItem;
	using AxisIterator = net.sf.saxon.tree.iter.AxisIterator;
	using XPathException = net.sf.saxon.trans.XPathException;

	using CannotCompileException = com.weldelia.ee.bytecode.util.CannotCompileException;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;
	using CompiledAxisMappingFunction = com.weldelia.ee.bytecode.map.CompiledAxisMappingFunction;
	using CompiledContextMappingFunction = com.weldelia.ee.bytecode.map.CompiledContextMappingFunction;

	/// <summary>
	/// Compiles bytecode which returns a sequence of values for a <seealso cref="SlashExpression"/>. This is the class
	/// which most other expression compilers will request compilations of when they need bytecode compiled
	/// for <seealso cref="SlashExpression"/>.
	/// </summary>
	public class SlashExpressionCompiler : ToIteratorCompiler
	{

		/// <summary>
		/// Generate XSLT/XQuery 3.0 mapping function which maps the context item
		/// of the expression it is being compiled.
		/// </summary>
		public static CompiledContextMappingFunction generateMappingFunction(CompilerService compiler, Expression step)
		{
			// Builds a class extending CompiledContextMappingFunction whose map(XPathContext)
			// evaluates step and returns the resulting iterator; the class-count limit is checked
			// before any writer is created.
			compiler.checkMaxClassesLimit();
			ClassWriter cw = new ClassWriter(compiler.getFlags());
			// Each call defines a new class, so the unique number keeps generated names distinct
			// when several steps are compiled.
			string className = "gen_SlashContextMappingFunction_" + CompilerService.getUniqueNumber();
			ClassVisitor tcv = compiler.makeAnnotatedTraceClassVisitor(cw, className);
			tcv.visitSource(step.getLocation().getSystemId(), null);
			// Declares a public class whose superclass is CompiledContextMappingFunction, so the
			// instance created at the end can be cast to that type.
			tcv.visit(Opcodes.V1_5, Opcodes.ACC_PUBLIC, className, null, Type.getInternalName(typeof(CompiledContextMappingFunction)), new string[0]);

			compiler.pushNewClassInfo(className, typeof(CompiledContextMappingFunction), cw);

			Method m = Method.getMethod("void <init> ()");
			Generator cgr = new Generator(Opcodes.ACC_PUBLIC, m, false, tcv);

			// Generate a call to super()
			cgr.loadThis();
			// The no-argument constructor only delegates to the superclass; newInstance below
			// relies on it being public and parameterless.
			cgr.invokeConstructor(Type.getType(typeof(CompiledContextMappingFunction)), m);
			cgr.returnValue();
			cgr.endMethod();


			// public SequenceIterator map(XPathContext context) throws XPathException {...}

			m = Method.getMethod("net.sf.saxon.om.SequenceIterator map(net.sf.saxon.expr.XPathContext)");
			visitAnnotation(compiler, "SlashExpressionCompiler - map");
			cgr = new Generator(Opcodes.ACC_PUBLIC, m, true, tcv);
			// Making map the current method directs the code emitted by
			// compiler.compileToIterator(step) into it; popping it after endMethod makes the
			// caller's method current again.
			compiler.pushNewMethodInfo(cgr, true, 0, -1);

			visitLineNumber(compiler, cgr, step);
			// Leaves a SequenceIterator for step on the operand stack, which returnValue hands
			// back as the result of map.
			compiler.compileToIterator(step);

			cgr.returnValue();
			cgr.endMethod();

			compiler.popCurrentMethodInfo();



			tcv.visitEnd();

			// Verification runs before the class is loaded, and the description names the step's
			// source line for any report.
			verify(cw, "Step expression at line " + step.getLocation().getLineNumber(), compiler.isDebugByteCode());

			java.lang.Class generatedClass = compiler.makeClass(cw, className);
			try
			{
				// Any failure while instantiating is printed and rethrown as
				// CannotCompileException against step, so callers see a single exception type.
				CompiledContextMappingFunction indexedExpression = (CompiledContextMappingFunction)generatedClass.newInstance();
				return indexedExpression;
			}
			catch (java.lang.Exception e)
			{
				e.printStackTrace();
				throw new CannotCompileException(step, e.getMessage());
			}
		}

		/// <summary>
		/// Generate XSLT/XQuery 3.0 mapping function which maps the context item
		/// of the expression it is being compiled.
		/// </summary>
		private static CompiledAxisMappingFunction generateAxisMappingFunction(CompilerService compiler, AxisExpression step)
		{
			// Same construction as generateMappingFunction, but the superclass is
			// CompiledAxisMappingFunction and map receives only the item, not a context, so the
			// generated body works from that item alone.
			compiler.checkMaxClassesLimit();
			ClassWriter cw = new ClassWriter(compiler.getFlags());
			string className = "gen_AxisMappingFunction_" + CompilerService.getUniqueNumber();
			ClassVisitor tcv = compiler.makeAnnotatedTraceClassVisitor(cw, className);
			tcv.visitSource(step.getLocation().getSystemId(), null);
			tcv.visit(Opcodes.V1_5, Opcodes.ACC_PUBLIC, className, null, Type.getInternalName(typeof(CompiledAxisMappingFunction)), new string[0]);

			compiler.pushNewClassInfo(className, typeof(CompiledAxisMappingFunction), cw);


			Method m = Method.getMethod("void <init> ()");
			Generator cgr = new Generator(Opcodes.ACC_PUBLIC, m, false, tcv);

			// Generate a call to super()
			cgr.loadThis();
			cgr.invokeConstructor(Type.getType(typeof(CompiledAxisMappingFunction)), m);
			cgr.returnValue();
			cgr.endMethod();


			// public AxisIterator map(Item item) {...}

			m = Method.getMethod("net.sf.saxon.tree.iter.AxisIterator map(net.sf.saxon.om.Item)");
			visitAnnotation(compiler, "SlashExpressionCompiler - axisMap");
			cgr = new Generator(Opcodes.ACC_PUBLIC, m, true, tcv);
			compiler.pushNewMethodInfo(cgr, false, 0, -1);		// No access to local variables.

			visitLineNumber(compiler, cgr, step);
			// Pushes the Item argument as the origin from which AxisExpressionCompiler.iterate
			// walks the step's axis with its node test.
			cgr.loadArg(0);
			AxisExpressionCompiler.iterate(compiler, step.getAxis(), step.getNodeTest());

			// Casts the axis result to AxisIterator so the value matches the declared return type
			// of map.
			cgr.checkClass(typeof(AxisIterator));

			cgr.returnValue();
			cgr.endMethod();

			compiler.popCurrentMethodInfo();



			tcv.visitEnd();
			verify(cw, "Step expression at line " + step.getLocation().getLineNumber(), compiler.isDebugByteCode());

			java.lang.Class generatedClass = compiler.makeClass(cw, className);
			try
			{
				CompiledAxisMappingFunction indexedExpression = (CompiledAxisMappingFunction)generatedClass.newInstance();
				return indexedExpression;
			}
			catch (java.lang.Exception e)
			{
				e.printStackTrace();
				throw new CannotCompileException(step, e.getMessage());
			}
		}


		/// <summary>
		/// Compile code to return an iterator over the items in a bounded length sequence
		/// </summary>
		/// <param name="expression"> the Expression to be compiled </param>
		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			// Both casts require expression to be a ContextSwitchingExpression; select supplies
			// the items, and action is evaluated once per item, so for a/b, a is select and b is
			// action.
			Expression select = ((ContextSwitchingExpression)expression).getSelectExpression();
			Expression action = ((ContextSwitchingExpression)expression).getActionExpression();

			Generator gen = compiler.getCurrentGenerator();

			visitAnnotation(compiler, "SlashExpressionCompiler-Iterator");

			visitLineNumber(compiler, gen, expression);

			// This path requires the action to be an AxisExpression, since the cast in the call to
			// generateAxisMappingFunction fails otherwise; it needs only the current item, not a
			// full context.
			if (expression is SlashExpression && ((SlashExpression)expression).isContextFree())
			{
				// The stack is built as the new MappingIterator, its duplicate, the select
				// iterator and the mapping function, matching the (SequenceIterator,
				// MappingFunction) constructor, which leaves one reference as the result.
				gen.newInstance(typeof(MappingIterator));
				gen.dup();
				compiler.compileToIterator(select);
				// The axis function is generated once at compile time and loaded as a static
				// constant, so a single instance serves every item of the select iterator.
				CompiledAxisMappingFunction compiled = generateAxisMappingFunction(compiler, (AxisExpression)action);
				allocateStatic(compiler, compiled);
				gen.invokeConstructor(typeof(MappingIterator), new java.lang.Class[]{typeof(SequenceIterator), typeof(MappingFunction)});
			}
			else
			{
				// For general actions the stack is built as ContextMappingIterator, its duplicate,
				// the mapping function and then the minor context that the constructor takes as
				// its second argument.
				gen.newInstance(typeof(ContextMappingIterator));
				gen.dup();
				CompiledContextMappingFunction compiled = generateMappingFunction(compiler, ((ContextSwitchingExpression)expression).getActionExpression());
				allocateStatic(compiler, compiled);
				compiler.generateGetContext();
				// A minor context is used so that setting its current iterator does not move the
				// focus of the caller's context.
				gen.invokeInstanceMethod(typeof(XPathContext), "newMinorContext", new java.lang.Class[0]);
				// The duplicate is consumed by setCurrentIterator, which returns nothing, leaving
				// one copy underneath for the constructor.
				gen.dup();

				gen.newInstance(typeof(FocusTrackingIterator));
				gen.dup();
				compiler.compileToIterator(select);
				// Wrapping select in FocusTrackingIterator lets the minor context report the
				// current item as iteration advances, so in a/b each a is the focus while b is
				// evaluated.
				gen.invokeConstructor(typeof(FocusTrackingIterator), new java.lang.Class[]{typeof(SequenceIterator)});

				gen.invokeInstanceMethod(typeof(XPathContext), "setCurrentIterator", new java.lang.Class[]{typeof(FocusIterator)});


				// Consumes the function and the minor context, leaving the constructed iterator on
				// the stack as this expression's result.
				gen.invokeConstructor(typeof(ContextMappingIterator), new java.lang.Class[]{typeof(ContextMappingFunction), typeof(XPathContext)});
			}
		}


		/// <summary>
		/// Compile code to push a sequence.
		/// </summary>
		/// <param name="compiler"> the <seealso cref="CompilerService"/> for this compilation. </param>
		/// <param name="expression"> the Expression to be compiled </param>
		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			Expression select = ((ContextSwitchingExpression)expression).getSelectExpression();
			Expression action = ((ContextSwitchingExpression)expression).getActionExpression();

			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo m = compiler.getCurrentMethod();

			visitAnnotation(compiler, "SlashExpressionCompiler-Push");
			visitLineNumber(compiler, gen, expression);

			/// <summary>
			/// XPathContext context2 = context.newMinorContext();
			/// context2.setCurrentIterator(new FocusTrackingIterator(select));
			/// </summary>
			compiler.generateGetContext();
			gen.invokeInstanceMethod(typeof(XPathContext), "newMinorContext", new java.lang.Class[0]);
			// The minor context is kept in a local because it is needed twice: now to set the
			// focus, and during the loop as the context for the action.
			int xpc2 = m.allocateLocal(typeof(XPathContext));
			visitAnnotation(compiler, "SlashExpressionCompiler - newMinorContext");
			gen.storeLocal(xpc2);
			gen.loadLocal(xpc2);

			gen.newInstance(typeof(FocusTrackingIterator));
			gen.dup();

			compiler.compileToIterator(select);
			gen.invokeConstructor(typeof(FocusTrackingIterator), new java.lang.Class[]{typeof(SequenceIterator)});

			int iter = m.allocateLocal(typeof(SequenceIterator));
			// One copy of the focus iterator is stored in iter for the loop's next calls; the
			// other is consumed by setCurrentIterator.
			gen.dup();
			gen.storeLocal(iter);
			gen.invokeInstanceMethod(typeof(XPathContext), "setCurrentIterator", new java.lang.Class[]{typeof(FocusIterator)});
			// Registers xpc2 as the context for code compiled until the matching pop, so the
			// action sees the item the loop has just advanced to.
			m.pushContextVariableInfo(xpc2, false);

			LabelInfo afterWhile = m.newLabel("forEachDone");
			// The loop label is placed after setup, so each jump back only calls next again and
			// does not rebuild the context or iterator.
			LabelInfo whileLoop = m.placeNewLabel("forEachLoop");


			/// <summary>
			/// while ((item = select.next()) != null) {
			///     compile the action for the current item
			/// }
			/// </summary>
			gen.loadLocal(iter);
			gen.showObjectVariable(compiler, "forEachSelectIterator", iter);
			gen.invokeInstanceMethod(typeof(SequenceIterator), "next", new java.lang.Class[0]);
			// ifNull consumes the item returned by next, and the action reaches it through the
			// focus iterator, which records it as current; a null item ends the loop.
			gen.ifNull(afterWhile.label());

			/// <summary>
			/// Compile body of the loop:
			/// </summary>
			visitAnnotation(compiler, "SlashExpressionCompiler - compileAction");
			// The action pushes its results directly rather than building an iterator; with an
			// empty select sequence this code is never reached.
			compiler.compileToPush(action);
			gen.goTo(whileLoop);

			m.placeLabel(afterWhile);

			// The context info is popped before the locals are released, so later code no longer
			// refers to xpc2 once its slot can be reused.
			m.popContextVariableInfo();
			m.releaseLocal(xpc2);
			m.releaseLocal(iter);
		}

	}

}
