/*
 * Compiles a test of the form EXPR op INTEGER-CONSTANT to a boolean on the stack. The known type
 * of the base expression picks the code: a direct int or long compare when it is an integer in
 * range, otherwise a NumericValue path with a null check, a NaN check and a double, signum,
 * BigDecimal or compareTo comparison. Every comparison branches to returnTrue, and falling through
 * produces false.
 */
using System;

namespace com.weldelia.ee.bytecode
{
	using CompareToIntegerConstant = net.sf.saxon.expr.CompareToIntegerConstant;
	using Expression = net.sf.saxon.expr.Expression;
	using CannotCompileException = com.weldelia.ee.bytecode.util.CannotCompileException;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using GeneratedMethodInfo = com.weldelia.ee.bytecode.util.GeneratedMethodInfo;
	using LabelInfo = com.weldelia.ee.bytecode.util.LabelInfo;
	using OnEmptyUnwindAndJump = com.weldelia.ee.bytecode.util.OnEmpty.UnwindAndJump;
	using AsmType = com.weldelia.objectweb.asm.Type;

	using BigDecimal = java.math.BigDecimal;


	/// <summary>
	/// Handles compilation of an CompareToIntegerConstant expression, which is an expression in the form
	/// EXPR op INTEGER-CONSTANT
	/// </summary>
	public class CompareToIntegerConstantCompiler : ToBooleanCompiler
	{
		/// <summary>
		/// Operator code compared with op. When they are equal, a NaN value makes the test true;
		/// for any other operator, NaN makes it false.
		/// </summary>
		private const int FNE = 51;

		/// <summary>
		/// The comparison operator is mapped through ValueComparisonCompiler.translateOperator to
		/// the branch condition used by each ifCmp and ifZCmp below.
		/// </summary>
		public override void compileToBoolean(CompilerService compiler, Expression expression)
		{
			Expression baseExp = ((CompareToIntegerConstant) expression).getBaseExpression();
			int op = ((CompareToIntegerConstant) expression).getComparisonOperator();
			long comparand = ((CompareToIntegerConstant) expression).getComparand();
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo method = compiler.getCurrentMethod();
			ExpressionCompiler.visitAnnotation(compiler, "CompareToIntegerCompiler");
			ExpressionCompiler.visitLineNumber(compiler, gen, expression);
			LabelInfo returnTrue = method.newLabel("returnTrue");
			LabelInfo returnFalse = method.newLabel("returnFalse");
			LabelInfo endCmpToInt = method.newLabel("endCmpToInt");
			net.sf.saxon.type.TypeHierarchy th = compiler.getConfiguration().getTypeHierarchy();
			net.sf.saxon.type.ItemType itemType = baseExp.getItemType();
			// isDecimal excludes integers because integer is a subtype of decimal. isOther covers
			// every base type that is none of the four.
			bool isDouble = th.isSubType(itemType, net.sf.saxon.type.BuiltInAtomicType.DOUBLE);
			bool isFloat = th.isSubType(itemType, net.sf.saxon.type.BuiltInAtomicType.FLOAT);
			bool isInteger = th.isSubType(itemType, net.sf.saxon.type.BuiltInAtomicType.INTEGER);
			bool isDecimal = !isInteger && th.isSubType(itemType, net.sf.saxon.type.BuiltInAtomicType.DECIMAL);
			bool isOther = !(isDouble || isFloat || isInteger || isDecimal);

			// try to generate more efficient code if the expression is known to return an integer
			if (isInteger && compiler.isInRangeForInt(baseExp) && (java.lang.Math.abs(comparand) < int.MaxValue))
			{
				// Fast path: both sides are ints. For example, x < 5 loads x and 5 and branches to
				// returnTrue with an int compare. An empty base jumps to returnFalse through the
				// OnEmpty handler.
				compiler.compileToPrimitive(baseExp, typeof(int), new OnEmptyUnwindAndJump(returnFalse));
				gen.push((int) comparand);
				gen.ifCmp(AsmType.INT_TYPE, ValueComparisonCompiler.translateOperator(op), returnTrue.label());
			}
			else if (isInteger && compiler.isInRangeForLong(baseExp))
			{
				// Long fallback for integers whose range or comparand does not fit in an int. The
				// comparand is pushed as a long.
				compiler.compileToPrimitive(baseExp, typeof(long), new OnEmptyUnwindAndJump(returnFalse));
				gen.push(comparand);
				gen.ifCmp(AsmType.LONG_TYPE, ValueComparisonCompiler.translateOperator(op), returnTrue.label());
			}
			else
			{
				// General path: the base is compiled as a single item and handled as a
				// NumericValue.
				compiler.compileToItem(baseExp);
				// An empty base yields null, and the comparison is then false.
				LabelInfo baseNotEmpty = method.newLabel("baseNotEmpty");
				// The duplicate lets the null test consume one copy while the value stays on the
				// stack for the non-empty path. Only the null case pops it.
				gen.dup();
				gen.ifNonNull(baseNotEmpty.label());
				gen.pop();
				gen.goTo(returnFalse);
				method.placeLabel(baseNotEmpty);
				gen.checkClass(typeof(net.sf.saxon.value.NumericValue));
				// The value is kept in a local because each later test loads it again. The local
				// is released at returnFalse.
				int test = method.allocateLocal(typeof(net.sf.saxon.value.NumericValue));
				gen.storeLocal(test);
				if (isOther || isDouble || isFloat)
				{
					gen.loadLocal(test);
					gen.invokeInstanceMethod(typeof(net.sf.saxon.value.NumericValue), "isNaN");
					// For double, float and other types, NaN cannot be ordered against the
					// comparand, so it decides the result at once.
					gen.ifTrue(op != FNE ? returnFalse : returnTrue);
				}
				if (isDouble || isFloat)
				{
					// The comparand is widened to a double, for example 7 becomes 7.0, and
					// compared with getDoubleValue.
					double dcomparand = comparand;
					gen.loadLocal(test);
					gen.invokeInstanceMethod(typeof(net.sf.saxon.value.NumericValue), "getDoubleValue");
					gen.push(dcomparand);
					gen.ifCmp(AsmType.getType(typeof(double)), ValueComparisonCompiler.translateOperator(op), returnTrue.label());
				}
				else if (isInteger)
				{
					// Comparing with zero needs only the sign. For example, x > 0 becomes
					// signum(x) > 0, with signum leaving -1, 0 or 1.
					if (comparand == 0)
					{
						gen.loadLocal(test);
						gen.invokeInstanceMethod(typeof(net.sf.saxon.value.NumericValue), "signum");
						gen.ifZCmp(ValueComparisonCompiler.translateOperator(op), returnTrue.label());
					}
					else
					{
						gen.loadLocal(test);
						gen.push(comparand);
						gen.invokeInstanceMethod(typeof(net.sf.saxon.value.NumericValue), "compareTo", typeof(long));
						gen.ifZCmp(ValueComparisonCompiler.translateOperator(op), returnTrue.label());
					}

				}
				else if (isDecimal)
				{
					// The comparand becomes a BigDecimal, and compareTo leaves a negative, zero or
					// positive int tested against zero. For example, 2.5 < 3 gives -1, and -1 < 0
					// branches to true.
					gen.loadLocal(test);
					gen.invokeInstanceMethod(typeof(net.sf.saxon.value.NumericValue), "getDecimalValue");
					gen.newInstance(typeof(BigDecimal));
					gen.dup();
					gen.push(comparand);
					gen.invokeConstructor(typeof(BigDecimal), typeof(long));
					gen.invokeInstanceMethod(typeof(BigDecimal), "compareTo", typeof(BigDecimal));
					gen.ifZCmp(ValueComparisonCompiler.translateOperator(op), returnTrue.label());
				}
				else
				{
					// Types not known to be numeric use NumericValue.compareTo(long), after the
					// NaN check above.
					gen.loadLocal(test);
					gen.push(comparand);
					gen.invokeInstanceMethod(typeof(net.sf.saxon.value.NumericValue), "compareTo", typeof(long));
					gen.ifZCmp(ValueComparisonCompiler.translateOperator(op), returnTrue.label());
				}
				method.placeLabel(returnFalse);
				method.releaseLocal(test);
			}
			// Reached by falling through when no comparison branched, so false is pushed and
			// control skips the true path. Both paths end at endCmpToInt with one boolean on the
			// stack.
			gen.push(false);
			gen.goTo(endCmpToInt);
			method.placeLabel(returnTrue);
			gen.push(true);
			method.placeLabel(endCmpToInt);
		}
	}
}
