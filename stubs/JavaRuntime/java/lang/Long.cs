// Replacement for the Java runtime (IKVM + JDK): java.lang.Long, the boxed Java long with Java parsing and text.

namespace java.lang
{
	[global::System.Serializable]
	public sealed class Long : Number, Comparable
	{
		public const long MIN_VALUE = long.MinValue;
		public const long MAX_VALUE = long.MaxValue;

		private static readonly Long[] cache = makeCache();

		private readonly long value;

		public Long(long value)
		{
			this.value = value;
		}

		private static Long[] makeCache()
		{
			Long[] values = new Long[256];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = new Long(i - 128);
			}
			return values;
		}

		public static Long valueOf(long l)
		{
			return l >= -128 && l <= 127 ? cache[l + 128] : new Long(l);
		}

		public static Long valueOf(string s)
		{
			return valueOf(parseLong(s, 10));
		}

		public static Long valueOf(string s, int radix)
		{
			return valueOf(parseLong(s, radix));
		}

		public static long parseLong(string s)
		{
			return parseLong(s, 10);
		}

		public static long parseLong(string s, int radix)
		{
			return parse(s, radix, MIN_VALUE, MAX_VALUE);
		}

		// Java's parse of a signed number in a radix: an optional sign, then at least one digit, nothing else.
		internal static long parse(string s, int radix, long min, long max)
		{
			if (s == null)
			{
				throw new NumberFormatException("null");
			}
			if (radix < 2 || radix > 36)
			{
				throw new NumberFormatException("radix " + radix + " out of range");
			}
			int i = 0;
			bool negative = false;
			if (s.Length > 0 && (s[0] == '-' || s[0] == '+'))
			{
				negative = s[0] == '-';
				i = 1;
			}
			if (i >= s.Length)
			{
				throw forInputString(s);
			}
			// Accumulate negatively so that MIN_VALUE fits.
			long limit = negative ? min : -max;
			long multmin = limit / radix;
			long result = 0;
			for (; i < s.Length; i++)
			{
				int digit = Character.digit(s[i], radix);
				if (digit < 0 || result < multmin)
				{
					throw forInputString(s);
				}
				result *= radix;
				if (result < limit + digit)
				{
					throw forInputString(s);
				}
				result -= digit;
			}
			return negative ? result : -result;
		}

		internal static NumberFormatException forInputString(string s)
		{
			return new NumberFormatException("For input string: \"" + s + "\"");
		}

		public static Long decode(string nm)
		{
			return valueOf(decode(nm, MIN_VALUE, MAX_VALUE));
		}

		internal static long decode(string nm, long min, long max)
		{
			if (nm == null)
			{
				throw new NullPointerException();
			}
			if (nm.Length == 0)
			{
				throw new NumberFormatException("Zero length string");
			}
			int index = 0;
			bool negative = false;
			if (nm[0] == '-' || nm[0] == '+')
			{
				negative = nm[0] == '-';
				index = 1;
			}
			int radix = 10;
			if (string.CompareOrdinal(nm, index, "0x", 0, 2) == 0 || string.CompareOrdinal(nm, index, "0X", 0, 2) == 0)
			{
				index += 2;
				radix = 16;
			}
			else if (string.CompareOrdinal(nm, index, "#", 0, 1) == 0)
			{
				index += 1;
				radix = 16;
			}
			else if (string.CompareOrdinal(nm, index, "0", 0, 1) == 0 && nm.Length > index + 1)
			{
				index += 1;
				radix = 8;
			}
			string digits = nm.Substring(index);
			if (digits.StartsWith("-") || digits.StartsWith("+"))
			{
				throw new NumberFormatException("Sign character in wrong position");
			}
			return parse(negative ? "-" + digits : digits, radix, min, max);
		}

		public static string toString(long l)
		{
			return l.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string toString(long l, int radix)
		{
			if (radix < 2 || radix > 36)
			{
				radix = 10;
			}
			if (radix == 10)
			{
				return toString(l);
			}
			if (l == 0)
			{
				return "0";
			}
			var text = new global::System.Text.StringBuilder();
			bool negative = l < 0;
			while (l != 0)
			{
				int digit = (int)global::System.Math.Abs(l % radix);
				text.Insert(0, Character.forDigit(digit, radix));
				l /= radix;
			}
			if (negative)
			{
				text.Insert(0, '-');
			}
			return text.ToString();
		}

		// The digits of an unsigned value in a power-of-two radix of 2^shift.
		internal static string toUnsignedString(ulong value, int shift)
		{
			if (value == 0)
			{
				return "0";
			}
			var text = new global::System.Text.StringBuilder();
			ulong mask = (1UL << shift) - 1;
			while (value != 0)
			{
				text.Insert(0, Character.forDigit((int)(value & mask), 1 << shift));
				value >>= shift;
			}
			return text.ToString();
		}

		public static string toHexString(long l)
		{
			return toUnsignedString(unchecked((ulong)l), 4);
		}

		public static int compare(long x, long y)
		{
			return x < y ? -1 : (x == y ? 0 : 1);
		}

		public static int hashCode(long value)
		{
			return (int)(value ^ (long)((ulong)value >> 32));
		}

		public override int intValue()
		{
			return unchecked((int)value);
		}

		public override long longValue()
		{
			return value;
		}

		public override float floatValue()
		{
			return value;
		}

		public override double doubleValue()
		{
			return value;
		}

		public override bool equals(object obj)
		{
			return obj is Long other && other.value == value;
		}

		public override int hashCode()
		{
			return hashCode(value);
		}

		public override string toString()
		{
			return toString(value);
		}

		public int compareTo(Long other)
		{
			return compare(value, other.value);
		}

		public int compareTo(object o)
		{
			return compareTo((Long)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}
	}
}
