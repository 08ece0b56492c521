// Replacement for the Java runtime (IKVM + JDK): java.lang.Boolean, the boxed Java boolean.

namespace java.lang
{
	[global::System.Serializable]
	public sealed class Boolean : Object, java.io.Serializable.__Interface, Comparable
	{
		public static readonly Boolean TRUE = new Boolean(true);
		public static readonly Boolean FALSE = new Boolean(false);

		private readonly bool value;

		public Boolean(bool value)
		{
			this.value = value;
		}

		public static Boolean valueOf(bool b)
		{
			return b ? TRUE : FALSE;
		}

		public static Boolean valueOf(string s)
		{
			return parseBoolean(s) ? TRUE : FALSE;
		}

		public static bool parseBoolean(string s)
		{
			return s != null && String.instancehelper_equalsIgnoreCase(s, "true");
		}

		public static string toString(bool b)
		{
			return b ? "true" : "false";
		}

		public static int hashCode(bool value)
		{
			return value ? 1231 : 1237;
		}

		public bool booleanValue()
		{
			return value;
		}

		public override bool equals(object obj)
		{
			return obj is Boolean other && other.value == value;
		}

		public override int hashCode()
		{
			return hashCode(value);
		}

		public override string toString()
		{
			return toString(value);
		}

		public int compareTo(object o)
		{
			bool other = ((Boolean)o).value;
			return value == other ? 0 : (value ? 1 : -1);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}
	}
}
