/*
 * Compiles a function literal by pushing its already-known function value as a static constant, so
 * no code evaluates it at run time.
 */
namespace com.weldelia.ee.bytecode
{
	using Expression = net.sf.saxon.expr.Expression;
	using FunctionLiteral = net.sf.saxon.functions.hof.FunctionLiteral;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;

	public class FunctionLiteralCompiler : ToItemCompiler
	{

		public override void compileToItem(CompilerService compiler, Expression expression)
		{
			FunctionLiteral fle = (FunctionLiteral) expression;
			ExpressionCompiler.allocateStatic(compiler, fle.getValue());
		}
	}

}
