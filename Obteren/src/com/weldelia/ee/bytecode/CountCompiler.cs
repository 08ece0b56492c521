/*
 * Emits bytecode that counts the items of a function call's first argument and leaves the count as
 * an int or long. compileToPrimitive picks how the count is taken: an argument that is a literal
 * or a variable reference is compiled to a sequence and measured with SequenceTool.getLength. Any
 * other argument is compiled to an iterator and counted with Count.count. compileToItem hands item
 * results to the inherited compileItemFromInt. maybeLastPositionFinder is a standalone static test
 * on expression kinds.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.value;
using com.weldelia.ee.bytecode.util;
using Class = java.lang.Class;
using Generator = com.weldelia.ee.bytecode.util.Generator;

namespace com.weldelia.ee.bytecode
{

	public class CountCompiler : com.weldelia.ee.bytecode.ToItemCompiler{
		[LineNumberTable(59)]
		public static bool maybeLastPositionFinder(Expression expression)
		{
			// Returns false for the six listed expression kinds and true for every other
			// expression, including null, since a null reference matches none of the is tests.
			return !(expression is net.sf.saxon.expr.AxisExpression || expression is net.sf.saxon.expr.FilterExpression || expression is net.sf.saxon.expr.SlashExpression || expression is net.sf.saxon.expr.Atomizer || expression is net.sf.saxon.expr.ItemChecker || expression is net.sf.saxon.expr.CardinalityChecker);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(14)]
		public CountCompiler()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			160,
			103,
			104,
			103,
			107,
			136,
			112,
			171,
			112,
			103,
			191,
			1,
			103,
			190,
			104,
			146
		})]
		[Throws(new string[]
		{
			"com.weldelia.ee.bytecode.util.CannotCompileException"
		})]
		public override void compileToPrimitive(CompilerService compiler, Expression expression, Class requiredClass, OnEmpty onEmpty)
		{
			net.sf.saxon.expr.SystemFunctionCall functionCall = (net.sf.saxon.expr.SystemFunctionCall)expression;
			Expression arg = functionCall.getArg(0);
			Generator methodVisitor = compiler.getCurrentGenerator();
			visitAnnotation(compiler, "count");
			visitLineNumber(compiler, methodVisitor, expression);
			// Only int and long targets are accepted. The annotation and line number have already
			// been emitted at this point, but no code for the argument has.
			if (requiredClass != java.lang.Integer.TYPE && requiredClass != java.lang.Long.TYPE)
			{
				throw new java.lang.IllegalArgumentException();
			}

			// A literal or variable reference can be turned into a sequence value, so its length
			// is read directly; every other expression is counted by stepping through an iterator.
			if (arg is net.sf.saxon.expr.Literal || arg is net.sf.saxon.expr.VariableReference)
			{
				compiler.compileToSequence(arg);
				methodVisitor.invokeStaticMethod(typeof(net.sf.saxon.om.SequenceTool), "getLength", new Class[]
				{
					typeof(net.sf.saxon.om.Sequence)
				});
			}
			else
			{
				compiler.compileToIterator(arg);
				methodVisitor.invokeStaticMethod(typeof(net.sf.saxon.functions.Count), "count", new Class[]
				{
					typeof(net.sf.saxon.om.SequenceIterator)
				});
			}

			// Both branches leave an int on the operand stack, so only a long target needs a
			// conversion. For example, a count of 3 becomes 3L here, while an int target uses the
			// value unchanged.
			if (requiredClass == java.lang.Long.TYPE)
			{
				methodVisitor.cast(com.weldelia.objectweb.asm.Type.INT_TYPE, com.weldelia.objectweb.asm.Type.LONG_TYPE);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			3,
			106
		}), Throws(new string[]
		{
			"com.weldelia.ee.bytecode.util.CannotCompileException"
		})]
		public override void compileToItem(CompilerService compiler, Expression expression)
		{
			compileItemFromInt(compiler, expression);
		}
	}
}
