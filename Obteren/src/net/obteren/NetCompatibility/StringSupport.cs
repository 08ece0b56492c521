namespace net.obteren.NetCompatibility
{
	/// <summary>
	/// The Java String operations of the converted code, in their .NET form: ordinal and
	/// culture-independent like Java's.
	/// </summary>
	public static class StringSupport
	{
		/// <summary>Java String.equals: exact, case-sensitive; two nulls are equal.</summary>
		public static bool Equals(string a, string b)
		{
			return string.Equals(a, b, System.StringComparison.Ordinal);
		}

		/// <summary>Java String.replace(CharSequence, CharSequence): every occurrence, ordinal.</summary>
		public static string Replace(string s, string oldValue, string newValue)
		{
			return s.Replace(oldValue, newValue);
		}

		/// <summary>Java String.indexOf(char): -1 when absent.</summary>
		public static int IndexOf(string s, char c)
		{
			return s.IndexOf(c);
		}
	}
}
