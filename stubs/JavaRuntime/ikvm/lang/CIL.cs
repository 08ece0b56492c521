// Replacement for the Java runtime (IKVM + JDK): ikvm.lang.CIL, unboxes .NET values.

namespace ikvm.lang
{
	public static class CIL
	{
		public static int unbox_int(object o)
		{
			return (int)o;
		}

		public static bool unbox_boolean(object o)
		{
			return (bool)o;
		}
	}
}
