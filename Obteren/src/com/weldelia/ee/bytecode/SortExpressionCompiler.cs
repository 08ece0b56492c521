/*
 * Emits bytecode that sorts the items of a base expression into a SortedIterator.
 * compileToIterator stores the base iterator and a fresh minor context in locals, then constructs
 * the iterator with the sort expression itself as key evaluator. When the expression has no
 * comparators at compile time, compileSortKeyDefinitions first emits code that fills a local
 * AtomicComparer array at run time, one entry per sort key definition.
 */
namespace com.weldelia.ee.bytecode
{
	using System;
	using ContextVariableInfo = com.weldelia.ee.bytecode.util.ContextVariableInfo;
	using GeneratedMethodInfo = com.weldelia.ee.bytecode.util.GeneratedMethodInfo;
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using LabelInfo = com.weldelia.ee.bytecode.util.LabelInfo;
	using ClassVisitor = com.weldelia.objectweb.asm.ClassVisitor;
	using Type = com.weldelia.objectweb.asm.Type;
	using Method = com.weldelia.objectweb.asm.commons.Method;
	using Expression = net.sf.saxon.expr.Expression;
	using Literal = net.sf.saxon.expr.Literal;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using ExpressionVisitor = net.sf.saxon.expr.parser.ExpressionVisitor;
	using SequenceIterator = net.sf.saxon.om.SequenceIterator;
	using AtomicComparer = net.sf.saxon.expr.sort.AtomicComparer;
	using SortExpression = net.sf.saxon.expr.sort.SortExpression;
	using SortKeyDefinition = net.sf.saxon.expr.sort.SortKeyDefinition;
	using SortKeyDefinitionList = net.sf.saxon.expr.sort.SortKeyDefinitionList;
	using SortKeyEvaluator = net.sf.saxon.expr.sort.SortKeyEvaluator;
	using SortedIterator = net.sf.saxon.expr.sort.SortedIterator;

	using CannotCompileException = com.weldelia.ee.bytecode.util.CannotCompileException;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;


	/// <summary>
	/// Compiles bytecode for sort-by-value nodes.
	/// </summary>
	public class SortExpressionCompiler : ToIteratorCompiler
	{

		/// <summary>
		/// Return the index of the local variable which will hold the array of comparators
		/// for the sort key definitions.
		/// </summary>
		public static int compileSortKeyDefinitions(CompilerService compiler, SortKeyDefinitionList definitions)
		{
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo method = compiler.getCurrentMethod();
			// The array is sized to the number of definitions; with none, it is empty and the loop
			// emits nothing.
			gen.push(definitions.size());
			gen.newArray(Type.getType(typeof(AtomicComparer)));
			int loc = method.allocateLocal(typeof(AtomicComparer[]));
			gen.storeLocal(loc);

			int key, totalSortKeyDefinition = definitions.size();
			for (key = 0; key < totalSortKeyDefinition; key++)
			{
				gen.loadLocal(loc);
				gen.push(key);

				SortKeyDefinition skd = definitions.getSortKeyDefinition(key);
				allocateStatic(compiler, skd);
				// The stack now holds the array, the index and the result of getFinalComparator;
				// the duplicate is consumed by the null test, keeping one copy for the store.
				gen.invokeInstanceMethod(typeof(SortKeyDefinition), "getFinalComparator", new java.lang.Class[0]);

				gen.dup();
				LabelInfo label = method.newLabel("nonNullComparator");
				gen.ifNonNull(label.label());
				// On null the extra copy is discarded, and a comparator is built at run time from
				// the definition and the current context through makeComparator.
				gen.pop();

				allocateStatic(compiler, skd);
				compiler.generateGetContext();

				gen.invokeInstanceMethod(typeof(SortKeyDefinition), "makeComparator", new java.lang.Class[]{typeof(XPathContext)});
				// Both paths meet here with array, index and comparator on the stack; for two keys
				// this stores at indexes 0 and 1.
				method.placeLabel(label);
				gen.arrayStore(Type.getType(typeof(AtomicComparer)));
			}
			// This method does not release the local; the caller must release it.
			return loc;
		}


		/// <summary>
		/// Compile code to return an iterator over the items in a bounded length sequence,
		/// sorted according to the sort key definitions
		/// </summary>
		/// <param name="compiler">
		///           the {@link CompilerService} for this compilation. </param>
		/// <param name="expression"> the Expression to be compiled
		/// 
		/// </param>
		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			SortExpression expr = (SortExpression)expression;
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo method = compiler.getCurrentMethod();

			visitAnnotation(compiler, "SortExpressionCompiler");

			visitLineNumber(compiler, gen, expression);

			Expression select = expr.getBaseExpression();

			compiler.compileToIterator(select);
			// The base iterator is held in a local so it can be loaded later in constructor
			// argument order, after the new SortedIterator and its duplicate.
			int selectIter = method.allocateLocal(typeof(SequenceIterator));
			gen.storeLocal(selectIter);

			AtomicComparer[] comparators = expr.getComparators();
			int comparatorLocalIndex = -1;
			// Null comparators at compile time means they are built at run time; -1 records that
			// the precomputed array is used instead.
			if (comparators == null)
			{
				SortKeyDefinitionList definitions = expr.getSortKeyDefinitionList();
				comparatorLocalIndex = compileSortKeyDefinitions(compiler, definitions);
			}


			compiler.generateGetContext();
			gen.invokeInstanceMethod(typeof(XPathContext), "newMinorContext", new java.lang.Class[0]);
			int context2 = method.allocateLocal(typeof(XPathContext));
			gen.storeLocal(context2);

			gen.newInstance(Type.getType(typeof(SortedIterator)));
			gen.dup();
			gen.loadLocal(context2);
			gen.loadLocal(selectIter);
			// The sort expression itself fills the SortKeyEvaluator slot of the constructor.
			allocateStatic(compiler, expr);
			if (comparatorLocalIndex == -1)
			{
				allocateStatic(compiler, comparators);
			}
			else
			{
				gen.loadLocal(comparatorLocalIndex);
			}

			// The first sort key's setting alone decides whether the context is set while keys are
			// evaluated, so the expression must have at least one key definition.
			gen.push(expr.getSortKeyDefinition(0).isSetContextForSortKey());

			gen.invokeConstructor(typeof(SortedIterator), new java.lang.Class[]{typeof(XPathContext), typeof(SequenceIterator), typeof(SortKeyEvaluator), typeof(AtomicComparer[]), java.lang.Boolean.TYPE});

			method.releaseLocal(selectIter);
			method.releaseLocal(context2);
			method.releaseLocal(comparatorLocalIndex);
		}

	}

}
