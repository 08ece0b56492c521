// Replacement for the Java runtime (JDK): java.util.regex.Matcher, handing on to .NET Match, with Java replacement strings.

using System.Text;
using System.Text.RegularExpressions;

namespace java.util.regex
{
	public sealed class Matcher : java.lang.Object
	{
		private readonly Pattern pattern;
		private readonly string text;

		// The last match, or null when there is none.
		private Match match;

		// Where the next find() starts.
		private int position;

		internal Matcher(Pattern pattern, string text)
		{
			this.pattern = pattern;
			this.text = text;
		}

		public bool matches()
		{
			Match m = pattern.Whole.Match(text);
			match = m.Success ? m : null;
			if (match != null)
			{
				position = text.Length;
			}
			return match != null;
		}

		public bool find()
		{
			if (position > text.Length)
			{
				match = null;
				return false;
			}
			Match m = pattern.Regex.Match(text, position);
			if (!m.Success)
			{
				match = null;
				position = text.Length + 1;
				return false;
			}
			match = m;
			// After an empty match the next search starts one further on.
			position = m.Length == 0 ? m.Index + 1 : m.Index + m.Length;
			return true;
		}

		private Match Current()
		{
			if (match == null)
			{
				throw new java.lang.IllegalStateException("No match found");
			}
			return match;
		}

		public string group()
		{
			return Current().Value;
		}

		public string group(int group)
		{
			Match m = Current();
			if (group < 0 || group > groupCount())
			{
				throw new java.lang.IndexOutOfBoundsException("No group " + group);
			}
			Group g = m.Groups[group];
			return g.Success ? g.Value : null;
		}

		public int groupCount()
		{
			// .NET numbers named groups after the numbered ones; Java counts them all.
			return pattern.Regex.GetGroupNumbers().Length - 1;
		}

		public int start()
		{
			return Current().Index;
		}

		private void reset()
		{
			match = null;
			position = 0;
		}

		// Replaces every match in the whole input, from the start.
		public string replaceAll(string replacement)
		{
			reset();
			string result = pattern.Regex.Replace(text, NetReplacement(replacement, groupCount()));
			return result;
		}

		// Makes a replacement string that stands for the text itself ('\' and '$' escaped with '\').
		public static string quoteReplacement(string s)
		{
			if (s.IndexOf('\\') < 0 && s.IndexOf('$') < 0)
			{
				return s;
			}
			var text = new StringBuilder();
			foreach (char c in s)
			{
				if (c == '\\' || c == '$')
				{
					text.Append('\\');
				}
				text.Append(c);
			}
			return text.ToString();
		}

		// A Java replacement string as a .NET one: "\x" is a literal x, "$n" and "${name}" are groups, other '$' doubled.
		internal static string NetReplacement(string replacement, int groups)
		{
			var text = new StringBuilder();
			for (int i = 0; i < replacement.Length; i++)
			{
				char c = replacement[i];
				if (c == '\\')
				{
					i++;
					if (i >= replacement.Length)
					{
						throw new java.lang.IllegalArgumentException("character to be escaped is missing");
					}
					text.Append(replacement[i] == '$' ? "$$" : replacement[i].ToString());
				}
				else if (c == '$')
				{
					if (i + 1 >= replacement.Length)
					{
						throw new java.lang.IllegalArgumentException("Illegal group reference: group index is missing");
					}
					if (replacement[i + 1] == '{')
					{
						int close = replacement.IndexOf('}', i);
						if (close < 0)
						{
							throw new java.lang.IllegalArgumentException("named capturing group is missing trailing '}'");
						}
						text.Append(replacement, i, close - i + 1);
						i = close;
					}
					else if (char.IsDigit(replacement[i + 1]))
					{
						// Java takes the longest run of digits that still names a group.
						int number = replacement[i + 1] - '0';
						if (number > groups)
						{
							throw new java.lang.IndexOutOfBoundsException("No group " + number);
						}
						int j = i + 2;
						while (j < replacement.Length && char.IsDigit(replacement[j]) && number * 10 + (replacement[j] - '0') <= groups)
						{
							number = number * 10 + (replacement[j] - '0');
							j++;
						}
						text.Append("${").Append(number).Append('}');
						i = j - 1;
					}
					else
					{
						throw new java.lang.IllegalArgumentException("Illegal group reference");
					}
				}
				else
				{
					text.Append(c);
				}
			}
			return text.ToString();
		}
	}
}
