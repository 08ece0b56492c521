// Replacement for the Java runtime (IKVM + JDK): java.lang.Byte, the boxed Java byte (a .NET byte holding the signed bits).

namespace java.lang
{
	[global::System.Serializable]
	public sealed class Byte : Number, Comparable
	{
		public const sbyte MIN_VALUE = sbyte.MinValue;
		public const sbyte MAX_VALUE = sbyte.MaxValue;

		private readonly byte value;

		public Byte(byte value)
		{
			this.value = value;
		}

		public static Byte valueOf(byte b)
		{
			// Java returns one cached instance per value, so two calls give the same object; here
			// each call makes a new one.
			return new Byte(b);
		}

		public static byte parseByte(string s)
		{
			return parseByte(s, 10);
		}

		public static byte parseByte(string s, int radix)
		{
			int i = Integer.parseInt(s, radix);
			if (i < MIN_VALUE || i > MAX_VALUE)
			{
				throw new NumberFormatException("Value out of range. Value:\"" + s + "\" Radix:" + radix);
			}
			return unchecked((byte)(sbyte)i);
		}

		public override int intValue()
		{
			return (sbyte)value;
		}

		public override long longValue()
		{
			return (sbyte)value;
		}

		public override float floatValue()
		{
			return (sbyte)value;
		}

		public override double doubleValue()
		{
			return (sbyte)value;
		}

		public override byte byteValue()
		{
			return value;
		}

		public override bool equals(object obj)
		{
			return obj is Byte other && other.value == value;
		}

		public override int hashCode()
		{
			return (sbyte)value;
		}

		public override string toString()
		{
			return Integer.toString((sbyte)value);
		}

		public int compareTo(object o)
		{
			return (sbyte)value - (sbyte)((Byte)o).value;
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}
	}
}
