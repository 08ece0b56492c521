/*
 * Generates code for a comment node constructor. It checks the comment text with the XSLT or
 * XQuery rule, chosen when the code is compiled, and then writes the comment to an Outputter.
 */
using System;

namespace com.weldelia.ee.bytecode
{
	using Comment = net.sf.saxon.expr.instruct.Comment;
	using Expression = net.sf.saxon.expr.Expression;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using Location = net.sf.saxon.s9api.Location;

	public class CommentCompiler : SimpleNodeConstructorCompiler
	{
		protected internal override void checkContent(CompilerService compiler, Expression expression)
		{
			Comment xiComment = (Comment) expression;
			Generator gen = compiler.getCurrentGenerator();
			// Converts the content value on the stack to a string, which the static checkContent
			// methods take as their parameter.
			gen.invokeInstanceMethod(typeof(java.lang.Object), "toString");
			if (xiComment.isXSLT())
			{
				gen.invokeStaticMethod(typeof(net.sf.saxon.expr.instruct.Comment), "checkContentXSLT", typeof(string));
			}
			else
			{
				gen.invokeStaticMethod(typeof(net.sf.saxon.expr.instruct.Comment), "checkContentXQuery", typeof(string));
			}
		}

		protected internal override void pushNode(CompilerService compiler, Expression expression)
		{
			Generator gen = compiler.getCurrentGenerator();
			// Supplies the Location argument from Loc.NONE and the int argument as 0.
			// Outputter.comment(CharSequence, Location, int) then takes its arguments from the
			// stack.
			ExpressionCompiler.allocateStatic(compiler, net.sf.saxon.expr.parser.Loc.NONE);
			gen.push(0);
			gen.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "comment", typeof(java.lang.CharSequence), typeof(Location), typeof(int));
		}
	}

}
