// Replacement for the Java runtime (IKVM + JDK): java.lang.Short, the boxed Java short.

namespace java.lang
{
	[global::System.Serializable]
	public sealed class Short : Number, Comparable
	{
		private readonly short value;

		public Short(short value)
		{
			this.value = value;
		}

		public static Short valueOf(short s)
		{
			// A new object on every call, unlike Java, which shares one object per value from -128
			// to 127.
			return new Short(s);
		}

		public static int compare(short x, short y)
		{
			return x - y;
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

		public override short shortValue()
		{
			return value;
		}

		public override bool equals(object obj)
		{
			return obj is Short other && other.value == value;
		}

		public override int hashCode()
		{
			return value;
		}

		public override string toString()
		{
			return Integer.toString(value);
		}

		public int compareTo(object o)
		{
			return compare(value, ((Short)o).value);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}
	}
}
