// Replacement for the Java runtime (IKVM + JDK): ikvm.extensions.ExtensionMethods, the Java members of .NET objects, strings and exceptions as extension methods.

namespace ikvm.extensions
{
	/// <summary>
	/// Lets converted code call Java members on .NET objects, strings and exceptions; apart from
	/// length, which reads Length directly, each member hands on to the static helper of
	/// java.lang.Object, String or Throwable, with the receiver as the first argument. Only part of
	/// IKVM's members are here, so a call to any other does not compile.
	/// </summary>
	public static class ExtensionMethods
	{
		public static java.lang.Class getClass(this object obj)
		{
			return java.lang.Object.instancehelper_getClass(obj);
		}

		public static string getMessage(this System.Exception e)
		{
			return java.lang.Throwable.instancehelper_getMessage(e);
		}

		public static void printStackTrace(this System.Exception e)
		{
			java.lang.Throwable.instancehelper_printStackTrace(e);
		}

		public static string[] split(this string s, string regex)
		{
			return java.lang.String.instancehelper_split(s, regex);
		}

		public static string substring(this string s, int beginIndex)
		{
			return java.lang.String.instancehelper_substring(s, beginIndex);
		}

		public static string substring(this string s, int beginIndex, int endIndex)
		{
			return java.lang.String.instancehelper_substring(s, beginIndex, endIndex);
		}

		public static int indexOf(this string s, int ch)
		{
			return java.lang.String.instancehelper_indexOf(s, ch);
		}

		public static int indexOf(this string s, int ch, int fromIndex)
		{
			return java.lang.String.instancehelper_indexOf(s, ch, fromIndex);
		}

		public static int indexOf(this string s, string str)
		{
			return java.lang.String.instancehelper_indexOf(s, str);
		}

		public static int indexOf(this string s, string str, int fromIndex)
		{
			return java.lang.String.instancehelper_indexOf(s, str, fromIndex);
		}

		public static int lastIndexOf(this string s, string str)
		{
			return java.lang.String.instancehelper_lastIndexOf(s, str);
		}

		public static bool contains(this string s, java.lang.CharSequence sequence)
		{
			return java.lang.String.instancehelper_contains(s, sequence);
		}

		public static string toLowerCase(this string s)
		{
			return java.lang.String.instancehelper_toLowerCase(s);
		}

		public static string trim(this string s)
		{
			return java.lang.String.instancehelper_trim(s);
		}

		public static bool isEmpty(this string s)
		{
			return java.lang.String.instancehelper_isEmpty(s);
		}

		public static int length(this string s)
		{
			return s.Length;
		}

		public static bool endsWith(this string s, string suffix)
		{
			return java.lang.String.instancehelper_endsWith(s, suffix);
		}

		public static int compareToIgnoreCase(this string s, string other)
		{
			return java.lang.String.instancehelper_compareToIgnoreCase(s, other);
		}

		public static int lastIndexOf(this string s, int ch)
		{
			return java.lang.String.instancehelper_lastIndexOf(s, ch);
		}

		public static int lastIndexOf(this string s, int ch, int fromIndex)
		{
			return java.lang.String.instancehelper_lastIndexOf(s, ch, fromIndex);
		}

		public static bool equals(this object obj, object other)
		{
			return java.lang.Object.instancehelper_equals(obj, other);
		}

		public static bool matches(this string s, string regex)
		{
			return java.lang.String.instancehelper_matches(s, regex);
		}

		public static byte[] getBytes(this string s, string charsetName)
		{
			return java.lang.String.instancehelper_getBytes(s, charsetName);
		}
	}
}
