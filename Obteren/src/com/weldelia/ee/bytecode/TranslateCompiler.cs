/*
 * Compiles calls to the translate function into code that produces the translated string directly.
 * The translation uses either a precomputed character map held by the Translate function or all
 * three arguments evaluated at run time. When a String is requested, the CharSequence result is
 * converted with toString.
 */
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.value;
using net.sf.saxon.z;

namespace com.weldelia.ee.bytecode
{
	public class TranslateCompiler : ToStringCompiler
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(13)]
		public TranslateCompiler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 160, 103, 108, 103, 103, 139, 141, 109, 114,
			139, 104, 100, 104, 159, 9, 109, 107, 109, 107,
			159, 15, 104, 182, 106
		})]
		public override void compileToPrimitive(CompilerService compiler, Expression expression, java.lang.Class requiredClass, OnEmpty onEmpty)
		{
			SystemFunctionCall systemFunctionCall = (SystemFunctionCall)expression;
			Translate translate = (Translate)systemFunctionCall.getTargetFunction();
			Generator currentGenerator = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			ExpressionCompiler.visitAnnotation(compiler, "Translate-str");
			LabelInfo labelInfo = currentMethod.newLabel("translateReturn");
			// The first argument is compiled to an item; returnZeroLengthStringIfNull receives the
			// translateReturn label as the exit for a null value.
			compiler.compileToItem(systemFunctionCall.getArg(0));
			returnZeroLengthStringIfNull(systemFunctionCall.getArg(0), currentGenerator, currentMethod, labelInfo, 0);
			currentGenerator.checkClass(ClassLiteral<StringValue>.Value);
			// When a static map is present, the second and third arguments are never compiled;
			// only the map is pushed, and translateUsingMap applies it to the input string.
			IntToIntMap staticMap = translate.getStaticMap();
			if (staticMap != null)
			{
				ExpressionCompiler.allocateStatic(compiler, staticMap);
				currentGenerator.invokeStaticMethod(ClassLiteral<Translate>.Value, "translateUsingMap", new java.lang.Class[]
				{
					ClassLiteral<StringValue>.Value,
					ClassLiteral<IntToIntMap>.Value
				});
			}
			else
			{
				// Without a map, each argument is compiled and cast to StringValue, so the stack
				// holds the input, from and to strings in that order for translate.
				compiler.compileToItem(systemFunctionCall.getArg(1));
				currentGenerator.checkClass(ClassLiteral<StringValue>.Value);
				compiler.compileToItem(systemFunctionCall.getArg(2));
				currentGenerator.checkClass(ClassLiteral<StringValue>.Value);
				currentGenerator.invokeStaticMethod(ClassLiteral<Translate>.Value, "translate", new java.lang.Class[]
				{
					ClassLiteral<StringValue>.Value,
					ClassLiteral<StringValue>.Value,
					ClassLiteral<StringValue>.Value
				});
			}
			// Class objects are compared by reference; any other requiredClass leaves the
			// translate result as returned.
			if ((object)requiredClass == (object)ClassLiteral<string>.Value)
			{
				currentGenerator.invokeInstanceMethod(ClassLiteral<java.lang.CharSequence>.Value, "toString", new java.lang.Class[0]);
			}
			currentMethod.placeLabel(labelInfo);
		}
	}
}
