/*
 * Emits bytecode that builds an array item for a square array constructor, where each operand
 * becomes exactly one member. With no operands it loads the shared empty array. Otherwise it fills
 * a java.util.ArrayList held in a local with one value per operand and passes that list to the
 * SimpleArrayItem constructor.
 */
namespace com.weldelia.ee.bytecode
{
	using System;
	using System.Collections;
	using GeneratedMethodInfo = com.weldelia.ee.bytecode.util.GeneratedMethodInfo;
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using ClassVisitor = com.weldelia.objectweb.asm.ClassVisitor;
	using Type = com.weldelia.objectweb.asm.Type;
	using Method = com.weldelia.objectweb.asm.commons.Method;
	using Expression = net.sf.saxon.expr.Expression;
	using Literal = net.sf.saxon.expr.Literal;
	using Operand = net.sf.saxon.expr.Operand;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using ExpressionVisitor = net.sf.saxon.expr.parser.ExpressionVisitor;
	using Item = net.sf.saxon.om.Item;
	using SequenceIterator = net.sf.saxon.om.SequenceIterator;
	using SquareArrayConstructor = net.sf.saxon.ma.arrays.SquareArrayConstructor;

	using CannotCompileException = com.weldelia.ee.bytecode.util.CannotCompileException;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;

	/// <summary>
	/// Compiles code for ArrayBlock expressions.
	/// </summary>
	public class SquareArrayConstructorCompiler : ToItemCompiler
	{

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public override void compileToItem(CompilerService compiler, Expression expression)
		{
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo method = compiler.getCurrentMethod();
			SquareArrayConstructor arrayExp = (SquareArrayConstructor)expression;
			visitAnnotation(compiler, "ArrayBlockCompiler");
			if (arrayExp.getOperanda().getNumberOfOperands() == 0)
			{
				allocateStatic(compiler, net.sf.saxon.ma.arrays.SimpleArrayItem.EMPTY_ARRAY);
			}
			else
			{
				visitLineNumber(compiler, gen, expression);
				int args = method.allocateLocal(typeof(java.util.ArrayList));
				// After these steps the stack holds the SimpleArrayItem and its duplicate; the
				// ArrayList's constructor consumes one copy of the list, and the remaining copy
				// goes into args.
				gen.newInstance(typeof(net.sf.saxon.ma.arrays.SimpleArrayItem));
				gen.dup();
				gen.newInstance(typeof(java.util.ArrayList));
				gen.dup();
				gen.invokeConstructor(typeof(java.util.ArrayList), new java.lang.Class[0]);
				gen.storeLocal(args);
				java.util.Iterator components = expression.operands().iterator();
				while (components.hasNext())
				{
					Operand @operator = (Operand)components.next();
					Expression child = @operator.getChildExpression();
					gen.loadLocal(args);
					// A literal's value is loaded as a constant, a single item is compiled
					// directly, and anything else is materialized from an iterator into one value,
					// so [1, (2, 3)] gets two members, the second a two-item sequence.
					if (child is Literal)
					{
						allocateStatic(compiler, ((Literal)child).getValue());
					}
					else if (child.getCardinality() == net.sf.saxon.expr.StaticProperty.EXACTLY_ONE)
					{
						compiler.compileToItem(child);
					}
					else
					{
						compiler.compileToIterator(child);
						gen.invokeInstanceMethod(typeof(SequenceIterator), "materialize", new java.lang.Class[0]);
					}
					gen.invokeInstanceMethod(typeof(java.util.List), "add", new java.lang.Class[]{typeof(Object)});
					// List.add returns a boolean that is not needed; dropping it keeps the stack
					// as the SimpleArrayItem and its duplicate.
					gen.pop();
				}
				gen.loadLocal(args);
				gen.invokeConstructor(typeof(net.sf.saxon.ma.arrays.SimpleArrayItem), new java.lang.Class[]{typeof(java.util.List)});
			}
		}
	}
}
