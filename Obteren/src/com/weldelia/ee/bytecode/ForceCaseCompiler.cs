/*
 * Compiles upper-case and lower-case function calls into Java String operations. The argument is
 * compiled to a String, with an empty argument treated as a zero-length string, and then either
 * toUpperCase or toLowerCase is called on it.
 */
namespace com.weldelia.ee.bytecode
{
	using Generator = com.weldelia.ee.bytecode.util.Generator;

	using Expression = net.sf.saxon.expr.Expression;
	using SystemFunctionCall = net.sf.saxon.expr.SystemFunctionCall;
	using UpperCase = net.sf.saxon.functions.UpperCase;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;
	using OnEmpty = com.weldelia.ee.bytecode.util.OnEmpty;

	public class ForceCaseCompiler : ToStringCompiler
	{

		public override void compileToPrimitive(CompilerService compiler, Expression expression, java.lang.Class requiredClass, OnEmpty onEmpty)
		{
			Generator gen = compiler.getCurrentGenerator();

			ExpressionCompiler.visitAnnotation(compiler, "ForceCase-str");
			SystemFunctionCall call = (SystemFunctionCall) expression;
			// ZERO_LENGTH_STRING ensures an empty argument still leaves a String on the stack for
			// the instance call.
			compiler.compileToPrimitive(call.getArg(0), ikvm.@internal.ClassLiteral<java.lang.String>.Value, com.weldelia.ee.bytecode.util.OnEmpty.ZERO_LENGTH_STRING);
			// Only an UpperCase target gets toUpperCase; any other target gets toLowerCase.
			if (call.getTargetFunction() is UpperCase)
			{
				gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<java.lang.String>.Value, "toUpperCase", new java.lang.Class[0]);
			}
			else
			{
				gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<java.lang.String>.Value, "toLowerCase", new java.lang.Class[0]);
			}
		}

	}

}
