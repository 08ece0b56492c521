// Replacement for the Java runtime (JDK): java.util.Objects.

namespace java.util
{
	public static class Objects
	{
		public static bool equals(object a, object b)
		{
			return ReferenceEquals(a, b) || (a != null && java.lang.Object.instancehelper_equals(a, b));
		}

		public static int hash(params object[] values)
		{
			return Arrays.hashCode(values);
		}

		public static object requireNonNull(object obj)
		{
			if (obj == null)
			{
				throw new java.lang.NullPointerException();
			}
			return obj;
		}
	}
}
