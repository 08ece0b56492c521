// Replacement for the Java runtime (JDK): java.text.DecimalFormatSymbols, the characters a DecimalFormat prints for a locale, from System.Globalization.NumberFormatInfo.

using System.Globalization;

namespace java.text
{
	[global::System.Serializable]
	public class DecimalFormatSymbols : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		internal char zeroDigit = '0';
		internal char groupingSeparator;
		internal char decimalSeparator;
		internal char perMill;
		internal char percent;
		internal char digit = '#';
		internal char patternSeparator = ';';
		internal string infinity;
		// Java 8's locale data prints NaN as U+FFFD.
		internal string NaN = "\uFFFD";
		internal char minusSign;
		internal string currencySymbol;
		internal string intlCurrencySymbol;
		internal char monetarySeparator;
		internal string exponentSeparator = "E";

		public DecimalFormatSymbols()
			: this(java.util.Locale.getDefault())
		{
		}

		public DecimalFormatSymbols(java.util.Locale locale)
		{
			NumberFormatInfo info = locale.toCulture().NumberFormat;
			decimalSeparator = first(info.NumberDecimalSeparator, '.');
			groupingSeparator = first(info.NumberGroupSeparator, '\u00A0');
			minusSign = first(info.NegativeSign, '-');
			percent = first(info.PercentSymbol, '%');
			perMill = first(info.PerMilleSymbol, '\u2030');
			monetarySeparator = first(info.CurrencyDecimalSeparator, decimalSeparator);
			infinity = "\u221E";
			if (locale.getCountry().Length == 0)
			{
				currencySymbol = "\u00A4";
				intlCurrencySymbol = "XXX";
			}
			else
			{
				currencySymbol = info.CurrencySymbol;
				try
				{
					intlCurrencySymbol = new RegionInfo(locale.getCountry()).ISOCurrencySymbol;
				}
				catch (global::System.ArgumentException)
				{
					intlCurrencySymbol = "XXX";
				}
			}
		}

		private static char first(string s, char fallback)
		{
			return string.IsNullOrEmpty(s) ? fallback : s[0];
		}

		public static DecimalFormatSymbols getInstance(java.util.Locale locale)
		{
			return new DecimalFormatSymbols(locale);
		}

		public char getDecimalSeparator()
		{
			return decimalSeparator;
		}

		public void setDecimalSeparator(char decimalSeparator)
		{
			this.decimalSeparator = decimalSeparator;
		}

		public char getGroupingSeparator()
		{
			return groupingSeparator;
		}

		public void setGroupingSeparator(char groupingSeparator)
		{
			this.groupingSeparator = groupingSeparator;
		}

		public char getMinusSign()
		{
			return minusSign;
		}

		internal DecimalFormatSymbols copy()
		{
			return (DecimalFormatSymbols)MemberwiseClone();
		}

		protected override object clone()
		{
			return copy();
		}

		public override bool equals(object obj)
		{
			return obj is DecimalFormatSymbols other && other.zeroDigit == zeroDigit && other.groupingSeparator == groupingSeparator
				&& other.decimalSeparator == decimalSeparator && other.percent == percent && other.perMill == perMill && other.digit == digit
				&& other.minusSign == minusSign && other.patternSeparator == patternSeparator && other.infinity == infinity && other.NaN == NaN
				&& other.currencySymbol == currencySymbol && other.intlCurrencySymbol == intlCurrencySymbol
				&& other.monetarySeparator == monetarySeparator && other.exponentSeparator == exponentSeparator;
		}

		public override int hashCode()
		{
			// Sums zeroDigit * 37, groupingSeparator * 37 and decimalSeparator, while Java's
			// DecimalFormatSymbols nests them as (zeroDigit * 37 + groupingSeparator) * 37 +
			// decimalSeparator, so the same symbols hash to other values here than in Java.
			return zeroDigit * 37 + groupingSeparator * 37 + decimalSeparator;
		}
	}
}
