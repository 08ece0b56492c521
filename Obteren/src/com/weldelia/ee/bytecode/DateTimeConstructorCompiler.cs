/*
 * Emits bytecode for a two-argument function call that combines a date item and a time item into a
 * dateTime value. The date and time arguments are compiled in that order, each checked against its
 * expected class, and both are then passed to DateTimeValue.makeDateTimeValue.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.expr;
using net.sf.saxon.value;
using com.weldelia.ee.bytecode.util;
using Class = java.lang.Class;
using Generator = com.weldelia.ee.bytecode.util.Generator;
using LabelInfo = com.weldelia.ee.bytecode.util.LabelInfo;

namespace com.weldelia.ee.bytecode
{
	public class DateTimeConstructorCompiler : ToItemCompiler
	{
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(15)]
		public DateTimeConstructorCompiler()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			161,
			103,
			103,
			235,
			70,
			109,
			107,
			109,
			107,
			159,
			9
		})]
		[Throws(new string[]
		{
			"com.weldelia.ee.bytecode.util.CannotCompileException"
		})]
		public override void compileToItem(CompilerService compiler, Expression expression)
		{
			net.sf.saxon.expr.SystemFunctionCall functionCall = (net.sf.saxon.expr.SystemFunctionCall)expression;
			Generator methodVisitor = compiler.getCurrentGenerator();
			visitAnnotation(compiler, "DateTimeConstructor-Item");
			compiler.compileToItem(functionCall.getArg(0));
			// Each argument is class-checked as soon as it is on the stack. This leaves date under
			// time, which is the parameter order of the static factory called below.
			methodVisitor.checkClass(typeof(net.sf.saxon.value.DateValue));
			compiler.compileToItem(functionCall.getArg(1));
			methodVisitor.checkClass(typeof(net.sf.saxon.value.TimeValue));
			methodVisitor.invokeStaticMethod(typeof(net.sf.saxon.value.DateTimeValue), "makeDateTimeValue", new Class[]
			{
				typeof(net.sf.saxon.value.DateValue),
				typeof(net.sf.saxon.value.TimeValue)
			});
		}
	}
}
