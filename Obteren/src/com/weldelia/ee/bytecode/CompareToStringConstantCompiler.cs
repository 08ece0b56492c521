namespace com.weldelia.ee.bytecode
{
	using CharSequence = java.lang.CharSequence;
	using CodepointCollator = net.sf.saxon.expr.sort.CodepointCollator;
	using CompareToConstant = net.sf.saxon.expr.CompareToConstant;
	using CompareToStringConstant = net.sf.saxon.expr.CompareToStringConstant;
	using Expression = net.sf.saxon.expr.Expression;
	using CannotCompileException = com.weldelia.ee.bytecode.util.CannotCompileException;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using GeneratedMethodInfo = com.weldelia.ee.bytecode.util.GeneratedMethodInfo;
	using LabelInfo = com.weldelia.ee.bytecode.util.LabelInfo;
	using StringValue = net.sf.saxon.value.StringValue;

	/// <summary>
	/// Handles compilation of an CompareToStringConstant expression, which is an expression in the form
	/// EXPR op STRING-CONSTANT
	/// </summary>
	public class CompareToStringConstantCompiler : ToBooleanCompiler
	{
		public override void compileToBoolean(CompilerService compiler, Expression expression)
		{
			Expression baseExp = ((CompareToConstant) expression).getBaseExpression();
			int op = ((CompareToConstant) expression).getComparisonOperator();
			string comparand = ((CompareToStringConstant) expression).getComparand();
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo method = compiler.getCurrentMethod();
			ExpressionCompiler.visitAnnotation(compiler, "CompareToStringCompiler");
			ExpressionCompiler.visitLineNumber(compiler, gen, expression);
			LabelInfo returnTrue = method.newLabel("returnTrue");
			LabelInfo returnFalse = method.newLabel("returnFalse");
			LabelInfo endCmpToString = method.newLabel("endCmpToString");

			// The base must yield a StringValue. checkClass casts it so that getStringValue
			// resolves.
			compiler.compileToItem(baseExp);
			// An empty base yields null, and the comparison is then false.
			LabelInfo baseNotEmpty = method.newLabel("baseNotEmpty");
			gen.dup();
			gen.ifNonNull(baseNotEmpty.label());
			gen.pop();
			gen.goTo(returnFalse);
			method.placeLabel(baseNotEmpty);
			gen.checkClass(typeof(StringValue));
			gen.invokeInstanceMethod(typeof(StringValue), "getStringValue");
			gen.push(comparand);
			// The strings are compared by codepoint, ignoring any collation. The negative, zero or
			// positive result is tested against zero with the operator. For example, "abc" against
			// "abd" is negative, so < is true.
			gen.invokeStaticMethod(typeof(CodepointCollator), "compareCS", typeof(CharSequence), typeof(CharSequence));
			gen.ifZCmp(ValueComparisonCompiler.translateOperator(op), returnTrue.label());

			// This label is reached by a branch when the base is empty, or by falling through when
			// the test fails, and then false is produced.
			method.placeLabel(returnFalse);
			gen.push(false);
			gen.goTo(endCmpToString);
			method.placeLabel(returnTrue);
			gen.push(true);
			method.placeLabel(endCmpToString);
		}
	}
}
