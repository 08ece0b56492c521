/*
 * Gives subclasses a compileToItem that builds a string item from their compileToPrimitive output.
 * The expression is compiled to a CharSequence, which StringValue.makeStringValue then wraps. When
 * the expression's static cardinality admits an empty sequence, the generated code yields null
 * instead of an item on the empty path.
 */
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using net.sf.saxon.expr;
using net.sf.saxon.om;

namespace com.weldelia.ee.bytecode
{
	public abstract class ToStringCompiler : ToItemCompiler
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 177, 103, 135, 112, 108, 108, 115, 126, 103,
			103, 102, 103, 98, 114, 191, 1
		})]
		protected internal void compileItemFromString(CompilerService compiler, Expression expression)
		{
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			Generator currentGenerator = compiler.getCurrentGenerator();
			// Only expressions whose cardinality allows zero get the null branch; for all others
			// the primitive compiler is told to throw on empty.
			if (net.sf.saxon.value.Cardinality.allowsZero(expression.getCardinality()))
			{
				LabelInfo labelInfo = currentMethod.newLabel("returnNull");
				LabelInfo labelInfo2 = currentMethod.newLabel("exit");
				// On an empty result the primitive code unwinds its stack and jumps to returnNull,
				// skipping makeStringValue.
				compileToPrimitive(compiler, expression, ClassLiteral<java.lang.CharSequence>.Value, new OnEmpty.UnwindAndJump(labelInfo));
				currentGenerator.invokeStaticMethod(ClassLiteral<net.sf.saxon.value.StringValue>.Value, "makeStringValue", new java.lang.Class[]
				{
					ClassLiteral<java.lang.CharSequence>.Value
				});
				// The non-empty path jumps over pushNull, so both paths reach exit with exactly
				// one value on the stack: a StringValue or null.
				currentGenerator.goTo(labelInfo2);
				currentMethod.placeLabel(labelInfo);
				currentGenerator.pushNull();
				currentMethod.placeLabel(labelInfo2);
			}
			else
			{
				compileToPrimitive(compiler, expression, ClassLiteral<java.lang.CharSequence>.Value, OnEmpty.THROW);
				currentGenerator.invokeStaticMethod(ClassLiteral<net.sf.saxon.value.StringValue>.Value, "makeStringValue", new java.lang.Class[]
				{
					ClassLiteral<java.lang.CharSequence>.Value
				});
			}
		}

		[global::IKVM.Attributes.LineNumberTable(10)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ToStringCompiler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 165, 106
		})]
		public sealed override void compileToItem(CompilerService compiler, Expression expression)
		{
			compileItemFromString(compiler, expression);
		}
	}
}
