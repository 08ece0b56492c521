/*
 * Replaces regex matches in a string using an XPath function item as the replacer.
 * ReplacementFunction adapts that item to the java.util.function.Function that
 * RegularExpression.replaceWith takes. It calls the item with one string and keeps the string
 * value of the first result item.
 */
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.regex;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.weldelia.functions.extfn
{
	public class ReplaceWith : RegexFunction
	{

		[LineNumberTable(17)]
		public ReplaceWith()
		{
		}

		[LineNumberTable(new byte[]
	{
		159, 177, 110, 153, 101, 103, 106, 127, 0, 131,
		111, 239, 73, 105, 127, 12
	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public virtual StringValue call(XPathContext context, Sequence[] arguments)
		{
			StringValue stringValue = (StringValue)arguments[0].head();
			// A missing input is treated as the empty string.
			CharSequence input = (stringValue == null) ? (CharSequence)"" : stringValue.getStringValueCS();
			// With three arguments, an empty string is appended as a fourth in a new array. This
			// gives getRegularExpression the same shape as the four-argument form.
			if (arguments.Length == 3)
			{
				Sequence[] array = new Sequence[4];
				ByteCodeHelper.arraycopy(arguments, 0, array, 0, 3);
				array[3] = new StringValue("");
				arguments = array;
			}
			// The third argument is the function item that produces each replacement.
			Function function = (Function)arguments[2].head();
			java.util.function.Function replacer = new ReplaceWith.ReplacementFunction(function, context);
			RegularExpression regularExpression = this.getRegularExpression(arguments);
			CharSequence result = regularExpression.replaceWith(input, replacer);
			return StringValue.makeStringValue(result);
		}

		private static CharSequence applyReplacement(Function function, XPathContext context, CharSequence charSequence)
		{
			CharSequence result;
			try
			{
				// The function receives the text as a single string argument. Only the first item
				// of its result is used, and an XPathException is rethrown as AssertionError.
				result = function.call(context, new Sequence[]
				{
					new StringValue(charSequence)
				}).head().getStringValueCS();
			}
			catch (XPathException ex)
			{
				throw new AssertionError(ex);
			}
			return result;
		}

		/// <summary>
		/// Overrides RegexFunction's hook with false, declaring that this function does not allow a
		/// regex that matches the empty string.
		/// </summary>
		protected internal override bool allowRegexMatchingEmptyString()
		{
			return false;
		}

		/// <summary>
		/// Captures the function item and the current call's context, so every replacement runs in
		/// that context.
		/// </summary>
		private sealed class ReplacementFunction : java.util.function.Function
		{
			private readonly Function function;

			private readonly XPathContext context;

			internal ReplacementFunction(Function function, XPathContext context)
			{
				this.function = function;
				this.context = context;
			}

			public object apply(object input)
			{
				return ReplaceWith.applyReplacement(function, context, CharSequence.Cast(input)).ToObject();
			}

			public java.util.function.Function compose(java.util.function.Function before)
			{
				return java.util.function.Function.__DefaultMethods.compose(this, before);
			}

			public java.util.function.Function andThen(java.util.function.Function after)
			{
				return java.util.function.Function.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
