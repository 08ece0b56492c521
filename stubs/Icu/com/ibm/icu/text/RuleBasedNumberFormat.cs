// Replacement for ICU4J: com.ibm.icu.text.RuleBasedNumberFormat, the members the engine calls (numbers spelled out in
// words by a locale's rules, and words parsed back). It hands on to ICU4N's RuleBasedNumberFormat, the port of this
// class with ICU's rule data for each locale; ICU4N keeps that class internal (its public surface formats only), so it
// is reached by reflection.

using System.Reflection;

namespace com.ibm.icu.text
{
	public class RuleBasedNumberFormat : java.lang.Object
	{
		// The predefined spell-out rules of a locale ("one hundred twenty-three").
		public const int SPELLOUT = 1;

		private const BindingFlags INSTANCE = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		private static readonly global::System.Type IMPLEMENTATION = typeof(global::ICU4N.FormatNumberRuleBased).Assembly.GetType("ICU4N.Text.RuleBasedNumberFormat", true);

		private static readonly MethodInfo FORMAT_LONG = IMPLEMENTATION.GetMethod("Format", INSTANCE, null, new global::System.Type[] { typeof(long) }, null);

		private static readonly MethodInfo PARSE = IMPLEMENTATION.GetMethod("Parse", INSTANCE, null, new global::System.Type[] { typeof(string), typeof(global::J2N.Text.ParsePosition) }, null);

		private readonly object impl;

		// The locale's predefined rules of that kind (SPELLOUT).
		public RuleBasedNumberFormat(java.util.Locale locale, int format)
		{
			if (format != SPELLOUT)
			{
				throw new java.lang.IllegalArgumentException("Unsupported rule-based format " + format);
			}
			this.impl = create(new object[] { cultureOf(locale), global::ICU4N.Globalization.NumberPresentation.SpellOut });
		}

		// A format from rule text (ICU's rule syntax), with the locale's digits and symbols.
		public RuleBasedNumberFormat(string description, java.util.Locale locale)
		{
			this.impl = create(new object[] { description, cultureOf(locale) });
		}

		public virtual string format(long number)
		{
			return (string)invoke(FORMAT_LONG, new object[] { number });
		}

		// Parses words from pos's index: the value (a Long when whole, else a Double), with pos moved past the words
		// read.
		public virtual java.lang.Number parse(string text, java.text.ParsePosition pos)
		{
			global::J2N.Text.ParsePosition position = new global::J2N.Text.ParsePosition(pos.getIndex());
			global::J2N.Numerics.Number number = (global::J2N.Numerics.Number)invoke(PARSE, new object[] { text, position });
			pos.setIndex(position.Index);
			if (position.ErrorIndex >= 0)
			{
				pos.setErrorIndex(position.ErrorIndex);
			}
			if (number == null)
			{
				return null;
			}
			if (number is global::J2N.Numerics.Int64 || number is global::J2N.Numerics.Int32)
			{
				return java.lang.Long.valueOf(number.ToInt64());
			}
			return java.lang.Double.valueOf(number.ToDouble());
		}

		// The rule text: one rule set header or rule on each line.
		public override string toString()
		{
			return impl.ToString();
		}

		private static global::ICU4N.Globalization.UCultureInfo cultureOf(java.util.Locale locale)
		{
			return new global::ICU4N.Globalization.UCultureInfo((locale ?? java.util.Locale.getDefault()).toLanguageTag());
		}

		private static object create(object[] arguments)
		{
			try
			{
				return global::System.Activator.CreateInstance(IMPLEMENTATION, INSTANCE, null, arguments, null);
			}
			catch (TargetInvocationException e)
			{
				throw translate(e.InnerException);
			}
		}

		private object invoke(MethodInfo method, object[] arguments)
		{
			try
			{
				return method.Invoke(impl, arguments);
			}
			catch (TargetInvocationException e)
			{
				throw translate(e.InnerException);
			}
		}

		// ICU's failures as the Java exceptions ICU4J throws.
		private static global::System.Exception translate(global::System.Exception e)
		{
			if (e is global::System.ArgumentException || e is global::System.FormatException)
			{
				return new java.lang.IllegalArgumentException(e.Message, e);
			}
			if (e is global::System.InvalidOperationException)
			{
				return new java.lang.IllegalStateException(e.Message, e);
			}
			return e;
		}
	}
}
