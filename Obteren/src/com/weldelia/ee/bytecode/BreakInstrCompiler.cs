/*
 * Compiles xsl:break into a jump to the label on top of the current method's xsl:iterate
 * break-label stack. If that stack is empty, the method holds no enclosing iterate label, and a
 * recoverable CannotCompileException is thrown instead.
 */
namespace com.weldelia.ee.bytecode
{
	
	using Configuration = net.sf.saxon.Configuration;
	using Expression = net.sf.saxon.expr.Expression;
	using BreakInstr = net.sf.saxon.expr.instruct.BreakInstr;
	using TypeHierarchy = net.sf.saxon.type.TypeHierarchy;
	using CannotCompileException = com.weldelia.ee.bytecode.util.CannotCompileException;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;
	using GeneratedMethodInfo = com.weldelia.ee.bytecode.util.GeneratedMethodInfo;
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using LabelInfo = com.weldelia.ee.bytecode.util.LabelInfo;

	/// <summary>
	/// Compiler for the xsl:break instruction.
	/// </summary>
	public class BreakInstrCompiler : ToPushCompiler

	{
		public BreakInstrCompiler()
		{
		}

		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			// The cast only checks the expression's class; any other class throws
			// InvalidCastException.
			_ = (BreakInstr)expression;
			Configuration config = compiler.getConfiguration();
			TypeHierarchy th = config.getTypeHierarchy();
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();

			if (currentMethod.getXslIterateBreakLabelStack().isEmpty())
			{
                string s = "Nested xsl:break";
                bool recov = true;
                throw new CannotCompileException(s, recov);
			}
	
			ExpressionCompiler.visitLineNumber(compiler, gen, expression);

            ExpressionCompiler.visitAnnotation(compiler, "BreakInstr-push");

            // peek leaves the label on the stack, so every break inside the same xsl:iterate jumps
            // to the same exit.
            gen.goTo((LabelInfo) currentMethod.getXslIterateBreakLabelStack().peek());

		}
	}

}
