// Replacement for the Java runtime (JDK): java.text.NumberFormat, the base of number formats and the factory of the locale's formats.

using System.Globalization;

namespace java.text
{
	[global::System.Serializable]
	public abstract class NumberFormat : Format
	{
		private bool groupingUsed = true;
		private int maximumIntegerDigits = 40;
		private int minimumIntegerDigits = 1;
		private int maximumFractionDigits = 3;
		private int minimumFractionDigits;
		private bool parseIntegerOnly;

		internal NumberFormat()
		{
		}

		public static NumberFormat getInstance()
		{
			return getNumberInstance(java.util.Locale.getDefault());
		}

		public static NumberFormat getInstance(java.util.Locale inLocale)
		{
			return getNumberInstance(inLocale);
		}

		public static NumberFormat getNumberInstance()
		{
			return getNumberInstance(java.util.Locale.getDefault());
		}

		public static NumberFormat getNumberInstance(java.util.Locale inLocale)
		{
			return new DecimalFormat(numberPattern(inLocale, "#,##0.###"), DecimalFormatSymbols.getInstance(inLocale));
		}

		public static NumberFormat getIntegerInstance(java.util.Locale inLocale)
		{
			DecimalFormat format = new DecimalFormat(numberPattern(inLocale, "#,##0.###"), DecimalFormatSymbols.getInstance(inLocale));
			format.setMaximumFractionDigits(0);
			format.setDecimalSeparatorAlwaysShown(false);
			format.setParseIntegerOnly(true);
			return format;
		}

		// Java 8's en_US pattern "¤#,##0.00;(¤#,##0.00)"; other locales from the .NET culture's currency patterns.
		public static NumberFormat getCurrencyInstance(java.util.Locale inLocale)
		{
			NumberFormatInfo info = inLocale.toCulture().NumberFormat;
			string pattern;
			if (inLocale.getLanguage() == "en" && (inLocale.getCountry() == "US" || inLocale.getCountry().Length == 0))
			{
				pattern = "\u00A4#,##0.00;(\u00A4#,##0.00)";
			}
			else
			{
				string number = numberPattern(inLocale, "#,##0") + (info.CurrencyDecimalDigits > 0 ? "." + new string('0', info.CurrencyDecimalDigits) : "");
				string[] positive = { "$n", "n$", "$ n", "n $" };
				string[] negative = { "($n)", "-$n", "$-n", "$n-", "(n$)", "-n$", "n-$", "n$-", "-n $", "-$ n", "n $-", "$ n-", "$ -n", "n- $", "($ n)", "(n $)" };
				string pos = positive[info.CurrencyPositivePattern % positive.Length];
				string neg = negative[info.CurrencyNegativePattern % negative.Length];
				pattern = pos.Replace("$", "\u00A4").Replace("n", number);
				if (neg != "-" + pos)
				{
					pattern += ";" + neg.Replace("$", "\u00A4").Replace("n", number);
				}
			}
			return new DecimalFormat(pattern, DecimalFormatSymbols.getInstance(inLocale));
		}

		public static NumberFormat getPercentInstance(java.util.Locale inLocale)
		{
			NumberFormatInfo info = inLocale.toCulture().NumberFormat;
			string[] positive = { "n %", "n%", "%n", "% n" };
			string pattern = inLocale.getLanguage() == "en" ? "#,##0%" : positive[info.PercentPositivePattern % positive.Length].Replace("n", numberPattern(inLocale, "#,##0"));
			return new DecimalFormat(pattern, DecimalFormatSymbols.getInstance(inLocale));
		}

		// The general pattern with the grouping size of the locale.
		private static string numberPattern(java.util.Locale locale, string pattern)
		{
			int[] sizes = locale.toCulture().NumberFormat.NumberGroupSizes;
			int size = sizes.Length == 0 ? 3 : sizes[0];
			if (size == 3)
			{
				return pattern;
			}
			if (size == 0)
			{
				return pattern.Replace("#,##", "");
			}
			return "#," + new string('#', size - 1) + pattern.Substring(pattern.IndexOf('0'));
		}

		public string format(double number)
		{
			var buf = new global::System.Text.StringBuilder();
			formatDouble(number, buf);
			return buf.ToString();
		}

		public string format(long number)
		{
			var buf = new global::System.Text.StringBuilder();
			formatLong(number, buf);
			return buf.ToString();
		}

		internal abstract void formatDouble(double number, global::System.Text.StringBuilder toAppendTo);

		internal abstract void formatLong(long number, global::System.Text.StringBuilder toAppendTo);

		internal override void formatObject(object number, global::System.Text.StringBuilder toAppendTo)
		{
			switch (number)
			{
				case java.lang.Long _:
				case java.lang.Integer _:
				case java.lang.Short _:
				case java.lang.Byte _:
					formatLong(((java.lang.Number)number).longValue(), toAppendTo);
					return;
				case long l:
					formatLong(l, toAppendTo);
					return;
				case int i:
					formatLong(i, toAppendTo);
					return;
				case short s:
					formatLong(s, toAppendTo);
					return;
				case java.math.BigDecimal bd:
					formatBigDecimal(bd, toAppendTo);
					return;
				// Every BigInteger goes through formatBigDecimal, whose default here formats its
				// double value; Java's NumberFormat formats a BigInteger shorter than 64 bits
				// through format(long) and any other Number through its double value.
				case java.math.BigInteger bi:
					formatBigDecimal(new java.math.BigDecimal(bi), toAppendTo);
					return;
				case java.lang.Number n:
					formatDouble(n.doubleValue(), toAppendTo);
					return;
				case double d:
					formatDouble(d, toAppendTo);
					return;
				case float f:
					formatDouble(f, toAppendTo);
					return;
				case decimal m:
					formatBigDecimal(new java.math.BigDecimal(m.ToString(CultureInfo.InvariantCulture)), toAppendTo);
					return;
				default:
					throw new java.lang.IllegalArgumentException("Cannot format given Object as a Number");
			}
		}

		internal virtual void formatBigDecimal(java.math.BigDecimal number, global::System.Text.StringBuilder toAppendTo)
		{
			formatDouble(number.doubleValue(), toAppendTo);
		}

		public abstract java.lang.Number parse(string source, ParsePosition parsePosition);

		public java.lang.Number parse(string source)
		{
			ParsePosition parsePosition = new ParsePosition(0);
			java.lang.Number result = parse(source, parsePosition);
			if (parsePosition.getIndex() == 0)
			{
				throw new ParseException("Unparseable number: \"" + source + "\"", parsePosition.getErrorIndex());
			}
			return result;
		}

		internal bool isGroupingUsed()
		{
			return groupingUsed;
		}

		public virtual void setGroupingUsed(bool newValue)
		{
			groupingUsed = newValue;
		}

		internal bool isParseIntegerOnly()
		{
			return parseIntegerOnly;
		}

		internal void setParseIntegerOnly(bool value)
		{
			parseIntegerOnly = value;
		}

		internal int getMaximumIntegerDigits()
		{
			return maximumIntegerDigits;
		}

		internal virtual void setMaximumIntegerDigits(int newValue)
		{
			maximumIntegerDigits = global::System.Math.Max(0, newValue);
			if (minimumIntegerDigits > maximumIntegerDigits)
			{
				minimumIntegerDigits = maximumIntegerDigits;
			}
		}

		internal int getMinimumIntegerDigits()
		{
			return minimumIntegerDigits;
		}

		public virtual void setMinimumIntegerDigits(int newValue)
		{
			minimumIntegerDigits = global::System.Math.Max(0, newValue);
			if (minimumIntegerDigits > maximumIntegerDigits)
			{
				maximumIntegerDigits = minimumIntegerDigits;
			}
		}

		internal int getMaximumFractionDigits()
		{
			return maximumFractionDigits;
		}

		public virtual void setMaximumFractionDigits(int newValue)
		{
			maximumFractionDigits = global::System.Math.Max(0, newValue);
			if (maximumFractionDigits < minimumFractionDigits)
			{
				minimumFractionDigits = maximumFractionDigits;
			}
		}

		internal int getMinimumFractionDigits()
		{
			return minimumFractionDigits;
		}

		public virtual void setMinimumFractionDigits(int newValue)
		{
			minimumFractionDigits = global::System.Math.Max(0, newValue);
			if (maximumFractionDigits < minimumFractionDigits)
			{
				maximumFractionDigits = minimumFractionDigits;
			}
		}
	}
}
