// Replacement for the Java runtime (JDK): java.text.DigitList, the decimal digits DecimalFormat prints and parses, rounded half-even as Java 8 does.

using System.Globalization;
using Big = System.Numerics.BigInteger;

namespace java.text
{
	internal sealed class DigitList
	{
		// The value is 0.digits[0..count) x 10^decimalAt; no trailing zeros.
		internal char[] digits = new char[32];
		internal int count;
		internal int decimalAt;

		internal bool isZero()
		{
			for (int i = 0; i < count; i++)
			{
				if (digits[i] != '0')
				{
					return false;
				}
			}
			return true;
		}

		private void setDigits(string text)
		{
			if (digits.Length < text.Length + 1)
			{
				digits = new char[text.Length + 1];
			}
			text.CopyTo(0, digits, 0, text.Length);
			count = text.Length;
		}

		internal void append(char digit)
		{
			if (count == digits.Length)
			{
				global::System.Array.Resize(ref digits, count * 2);
			}
			digits[count++] = digit;
		}

		// The shortest digits that give the double back (as Java's Double.toString finds them) and their exponent.
		internal static string shortestDigits(double d, out int decimalAt)
		{
			string e = null;
			for (int precision = 15; precision <= 17; precision++)
			{
				e = d.ToString("E" + (precision - 1), CultureInfo.InvariantCulture);
				if (double.Parse(e, NumberStyles.Float, CultureInfo.InvariantCulture) == d)
				{
					break;
				}
			}
			int ePos = e.IndexOf('E');
			int exponent = int.Parse(e.Substring(ePos + 1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
			string digitText = e.Substring(0, ePos).Replace(".", "").TrimStart('-').TrimEnd('0');
			decimalAt = exponent + 1;
			return digitText.Length == 0 ? "0" : digitText;
		}

		// The sign of (exact value of d) - (0.digits x 10^decimalAt), for d > 0.
		private static int compareExact(double d, string digitText, int decimalAt)
		{
			long bits = global::System.BitConverter.DoubleToInt64Bits(d);
			int exponent = (int)((bits >> 52) & 0x7ffL);
			long mantissa = exponent == 0 ? (bits & ((1L << 52) - 1)) << 1 : (bits & ((1L << 52) - 1)) | (1L << 52);
			exponent -= 1075;
			int k = decimalAt - digitText.Length;
			Big left = mantissa;
			Big right = Big.Parse(digitText, CultureInfo.InvariantCulture);
			if (exponent >= 0)
			{
				left <<= exponent;
			}
			else
			{
				right <<= -exponent;
			}
			if (k >= 0)
			{
				right *= Big.Pow(10, k);
			}
			else
			{
				left *= Big.Pow(10, -k);
			}
			return left.CompareTo(right);
		}

		internal void set(double source, int maximumDigits, bool fixedPoint)
		{
			if (source == 0)
			{
				count = 0;
				decimalAt = 0;
				return;
			}
			int at;
			string text = shortestDigits(source, out at);
			int cmp = compareExact(source, text, at);
			set(text, at, maximumDigits, fixedPoint, cmp < 0, cmp == 0);
		}

		internal void set(long source, int maximumDigits)
		{
			if (source == 0)
			{
				count = 0;
				decimalAt = 0;
				return;
			}
			string text = source == long.MinValue ? "9223372036854775808" : global::System.Math.Abs(source).ToString(CultureInfo.InvariantCulture);
			setInteger(text, maximumDigits);
		}

		internal void setInteger(string text, int maximumDigits)
		{
			setDigits(text);
			decimalAt = count;
			while (count > 1 && digits[count - 1] == '0')
			{
				count--;
			}
			if (maximumDigits > 0)
			{
				round(maximumDigits, false, true);
			}
		}

		internal void set(java.math.BigDecimal source, int maximumDigits, bool fixedPoint)
		{
			if (source.signum() == 0)
			{
				count = 0;
				decimalAt = 0;
				return;
			}
			string text = Big.Abs(source.unscaled()).ToString(CultureInfo.InvariantCulture);
			set(text, text.Length - source.scale(), maximumDigits, fixedPoint, false, true);
		}

		private void set(string text, int at, int maximumDigits, bool fixedPoint, bool roundedUp, bool exact)
		{
			setDigits(text);
			decimalAt = at;
			if (fixedPoint)
			{
				if (-decimalAt > maximumDigits)
				{
					count = 0;
					return;
				}
				if (-decimalAt == maximumDigits)
				{
					if (shouldRoundUp(0, roundedUp, exact))
					{
						count = 1;
						decimalAt++;
						digits[0] = '1';
					}
					else
					{
						count = 0;
					}
					return;
				}
			}
			while (count > 1 && digits[count - 1] == '0')
			{
				count--;
			}
			round(fixedPoint ? maximumDigits + decimalAt : maximumDigits, roundedUp, exact);
		}

		/// <summary>
		/// Every rounding here is half-even, while Java's DigitList rounds with the RoundingMode
		/// set on its DecimalFormat (UP, DOWN, CEILING, FLOOR, HALF_UP, HALF_DOWN, HALF_EVEN or
		/// UNNECESSARY), which nothing in this stub takes in.
		/// </summary>
		private void round(int maximumDigits, bool alreadyRounded, bool exact)
		{
			if (maximumDigits >= 0 && maximumDigits < count)
			{
				if (shouldRoundUp(maximumDigits, alreadyRounded, exact))
				{
					for (;;)
					{
						maximumDigits--;
						if (maximumDigits < 0)
						{
							digits[0] = '1';
							decimalAt++;
							maximumDigits = 0;
							break;
						}
						digits[maximumDigits]++;
						if (digits[maximumDigits] <= '9')
						{
							break;
						}
					}
					maximumDigits++;
				}
				count = maximumDigits;
				while (count > 1 && digits[count - 1] == '0')
				{
					count--;
				}
			}
		}

		// Half-even on the exact value: a final 5 of the shortest digits is a tie only when the double is exactly that decimal.
		private bool shouldRoundUp(int maximumDigits, bool alreadyRounded, bool exact)
		{
			if (maximumDigits >= count)
			{
				return false;
			}
			if (digits[maximumDigits] > '5')
			{
				return true;
			}
			if (digits[maximumDigits] == '5')
			{
				if (maximumDigits == count - 1)
				{
					if (alreadyRounded)
					{
						return false;
					}
					if (!exact)
					{
						return true;
					}
					return maximumDigits > 0 && digits[maximumDigits - 1] % 2 != 0;
				}
				for (int i = maximumDigits + 1; i < count; i++)
				{
					if (digits[i] != '0')
					{
						return true;
					}
				}
				return maximumDigits > 0 && digits[maximumDigits - 1] % 2 != 0;
			}
			return false;
		}

		// Whether the digits are an integer that a long holds (with the sign given).
		internal bool fitsIntoLong(bool isPositive, bool ignoreNegativeZero)
		{
			while (count > 0 && digits[count - 1] == '0')
			{
				count--;
			}
			if (count == 0)
			{
				return isPositive || ignoreNegativeZero;
			}
			if (decimalAt < count || decimalAt > 19)
			{
				return false;
			}
			if (decimalAt < 19)
			{
				return true;
			}
			string max = "9223372036854775808";
			for (int i = 0; i < count; i++)
			{
				if (digits[i] != max[i])
				{
					return digits[i] < max[i];
				}
			}
			if (count < decimalAt)
			{
				return true;
			}
			return !isPositive;
		}

		internal long getLong()
		{
			if (count == 0)
			{
				return 0;
			}
			var text = new global::System.Text.StringBuilder(decimalAt);
			for (int i = 0; i < decimalAt; i++)
			{
				text.Append(i < count ? digits[i] : '0');
			}
			string s = text.ToString();
			if (s == "9223372036854775808")
			{
				return long.MinValue;
			}
			return long.Parse(s, CultureInfo.InvariantCulture);
		}

		internal double getDouble()
		{
			if (count == 0)
			{
				return 0.0;
			}
			return double.Parse("0." + new string(digits, 0, count) + "E" + decimalAt.ToString(CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		internal java.math.BigDecimal getBigDecimal()
		{
			if (count == 0)
			{
				return new java.math.BigDecimal(Big.Zero, 0);
			}
			return new java.math.BigDecimal(Big.Parse(new string(digits, 0, count), CultureInfo.InvariantCulture), count - decimalAt);
		}
	}
}
