// Replacement for Apache Commons Lang 3: org.apache.commons.lang3.StringUtils, the members the engine calls, over System.String.

namespace org.apache.commons.lang3
{
	public class StringUtils : java.lang.Object
	{
		// Null and "" are empty; whitespace is not.
		public static bool isEmpty(java.lang.CharSequence cs)
		{
			return cs.__ref == null || cs.toString().Length == 0;
		}

		// True when every character is a letter; null and "" are not alphabetic.
		public static bool isAlpha(java.lang.CharSequence cs)
		{
			if (isEmpty(cs))
			{
				return false;
			}
			string s = cs.toString();
			for (int i = 0; i < s.Length; i++)
			{
				if (!java.lang.Character.isLetter(s[i]))
				{
					return false;
				}
			}
			return true;
		}

		// Two nulls start alike; a null and a text do not.
		public static bool startsWith(java.lang.CharSequence str, java.lang.CharSequence prefix)
		{
			if (str.__ref == null || prefix.__ref == null)
			{
				return str.__ref == null && prefix.__ref == null;
			}
			return str.toString().StartsWith(prefix.toString(), global::System.StringComparison.Ordinal);
		}

		// The elements' texts with the separator between them; a null element adds nothing, a null array gives null.
		public static string join(object[] array, string separator)
		{
			if (array == null)
			{
				return null;
			}
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			for (int i = 0; i < array.Length; i++)
			{
				if (i > 0 && separator != null)
				{
					sb.Append(separator);
				}
				if (array[i] != null)
				{
					sb.Append(java.lang.Object.instancehelper_toString(array[i]));
				}
			}
			return sb.ToString();
		}

		// Splits at each whole separator and keeps the empty tokens between adjacent separators and at either end,
		// so "a;;;;b;;" split at ";;" gives "a", "", "b", "". A null or empty separator splits at whitespace.
		public static string[] splitByWholeSeparatorPreserveAllTokens(string str, string separator)
		{
			if (str == null)
			{
				return null;
			}
			if (str.Length == 0)
			{
				return new string[0];
			}
			global::System.Collections.Generic.List<string> tokens = new global::System.Collections.Generic.List<string>();
			if (string.IsNullOrEmpty(separator))
			{
				// Every whitespace character ends a token, so leading, trailing and doubled whitespace give empty
				// tokens.
				int start = 0;
				bool match = false;
				bool lastMatch = false;
				for (int i = 0; i < str.Length; i++)
				{
					if (java.lang.Character.isWhitespace(str[i]))
					{
						lastMatch = true;
						tokens.Add(str.Substring(start, i - start));
						match = false;
						start = i + 1;
					}
					else
					{
						lastMatch = false;
						match = true;
					}
				}
				if (match || lastMatch)
				{
					tokens.Add(str.Substring(start));
				}
				return tokens.ToArray();
			}
			int beg = 0;
			while (true)
			{
				int end = str.IndexOf(separator, beg, global::System.StringComparison.Ordinal);
				if (end < 0)
				{
					tokens.Add(str.Substring(beg));
					break;
				}
				tokens.Add(str.Substring(beg, end - beg));
				beg = end + separator.Length;
				if (beg >= str.Length)
				{
					tokens.Add("");
					break;
				}
			}
			return tokens.ToArray();
		}
	}
}
