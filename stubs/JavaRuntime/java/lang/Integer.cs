// Replacement for the Java runtime (IKVM + JDK): java.lang.Integer, the boxed Java int with Java parsing and text.

namespace java.lang
{
	[global::System.Serializable]
	public sealed class Integer : Number, Comparable
	{
		public const int MIN_VALUE = int.MinValue;
		public const int MAX_VALUE = int.MaxValue;

		// valueOf hands out one object per value from -128 to 127, as in Java.
		private static readonly Integer[] cache = makeCache();

		private readonly int value;

		public Integer(int value)
		{
			this.value = value;
		}

		public Integer(string s)
		{
			this.value = parseInt(s, 10);
		}

		private static Integer[] makeCache()
		{
			Integer[] values = new Integer[256];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = new Integer(i - 128);
			}
			return values;
		}

		public static Integer valueOf(int i)
		{
			return i >= -128 && i <= 127 ? cache[i + 128] : new Integer(i);
		}

		public static Integer valueOf(string s)
		{
			return valueOf(parseInt(s, 10));
		}

		public static int parseInt(string s)
		{
			return parseInt(s, 10);
		}

		public static int parseInt(string s, int radix)
		{
			return (int)Long.parse(s, radix, MIN_VALUE, MAX_VALUE);
		}

		// Decimal, 0x/0X/# hexadecimal or 0 octal, with an optional sign.
		public static Integer decode(string nm)
		{
			return valueOf((int)Long.decode(nm, MIN_VALUE, MAX_VALUE));
		}

		public static string toString(int i)
		{
			return i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string toHexString(int i)
		{
			return Long.toUnsignedString(unchecked((uint)i), 4);
		}

		public static int compare(int x, int y)
		{
			return x < y ? -1 : (x == y ? 0 : 1);
		}

		public override int intValue()
		{
			return value;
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

		public override byte byteValue()
		{
			return unchecked((byte)value);
		}

		public override short shortValue()
		{
			return unchecked((short)value);
		}

		public override bool equals(object obj)
		{
			return obj is Integer other && other.value == value;
		}

		public override int hashCode()
		{
			return value;
		}

		public override string toString()
		{
			return toString(value);
		}

		public int compareTo(Integer other)
		{
			return compare(value, other.value);
		}

		public int compareTo(object o)
		{
			return compareTo((Integer)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}
	}
}
