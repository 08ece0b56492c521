/*
 * Compiles boolean(x) by compiling argument 0 directly to a boolean and adding no code of its own,
 * so the call yields whatever compileToBoolean produces for that argument.
 */
namespace com.weldelia.ee.bytecode
{
	
	using Expression = net.sf.saxon.expr.Expression;
	using SystemFunctionCall = net.sf.saxon.expr.SystemFunctionCall;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;

	/// <summary>
	/// Compiler for the boolean function
	/// </summary>

	public class BooleanFnCompiler : ToBooleanCompiler
	{
		public BooleanFnCompiler()
		{
		}

		public override void compileToBoolean(CompilerService compiler, Expression expression)
		{

			Expression arg = ((SystemFunctionCall)expression).getArg(0);
			compiler.compileToBoolean(arg);

		}
	}

}
