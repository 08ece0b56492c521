// Replacement for the Java runtime (JDK): java.util.regex.Pattern, handing on to .NET Regex with the Java syntax translated where the two differ.

using System.Text;
using System.Text.RegularExpressions;

namespace java.util.regex
{
	public sealed class Pattern : java.lang.Object
	{
		public const int CASE_INSENSITIVE = 2;
		public const int LITERAL = 16;

		private readonly Regex regex;

		// The same pattern anchored at both ends, for matches().
		private readonly Regex whole;

		private Pattern(string source, int flags)
		{
			// Only the LITERAL and CASE_INSENSITIVE bits are read and any other bit is ignored,
			// whereas Java honors flags such as MULTILINE and DOTALL and rejects undefined bits.
			string translated = (flags & LITERAL) != 0 ? Regex.Escape(source) : Translate(source);
			var options = RegexOptions.CultureInvariant;
			if ((flags & CASE_INSENSITIVE) != 0)
			{
				// .NET folds case across all of Unicode here, whereas Java's CASE_INSENSITIVE on
				// its own folds ASCII only, so "é" matches "É" in this stub but not in Java.
				options |= RegexOptions.IgnoreCase;
			}
			try
			{
				regex = new Regex(translated, options);
				whole = new Regex("\\A(?:" + translated + ")\\z", options);
			}
			catch (global::System.ArgumentException e)
			{
				throw new PatternSyntaxException(e.Message, source, -1);
			}
		}

		public static Pattern compile(string regex)
		{
			return compile(regex, 0);
		}

		public static Pattern compile(string regex, int flags)
		{
			if (regex == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new Pattern(regex, flags);
		}

		public static bool matches(string regex, java.lang.CharSequence input)
		{
			return compile(regex).matcher(input).matches();
		}

		public Matcher matcher(java.lang.CharSequence input)
		{
			return new Matcher(this, input.toString());
		}

		// Java's split: a zero-width match at the start gives no leading empty string; trailing empty strings are dropped.
		public string[] split(java.lang.CharSequence input)
		{
			string s = input.toString();
			var parts = new global::System.Collections.Generic.List<string>();
			int index = 0;
			for (Match match = regex.Match(s); match.Success; match = match.NextMatch())
			{
				if (index == 0 && match.Index == 0 && match.Length == 0)
				{
					continue;
				}
				parts.Add(s.Substring(index, match.Index - index));
				index = match.Index + match.Length;
			}
			if (index == 0)
			{
				return new string[] { s };
			}
			parts.Add(s.Substring(index));
			int size = parts.Count;
			while (size > 0 && parts[size - 1].Length == 0)
			{
				size--;
			}
			return parts.GetRange(0, size).ToArray();
		}

		internal Regex Regex
		{
			get { return regex; }
		}

		internal Regex Whole
		{
			get { return whole; }
		}

		// Java's POSIX and java* classes, which .NET names otherwise or not at all.
		private static string PropertyClass(string name)
		{
			switch (name)
			{
				case "Lower": return "a-z";
				case "Upper": return "A-Z";
				case "ASCII": return "\\x00-\\x7F";
				case "Alpha": return "a-zA-Z";
				case "Digit": return "0-9";
				case "Alnum": return "a-zA-Z0-9";
				case "Punct": return "!-/:-@\\[-`{-~";
				case "Graph": return "!-~";
				case "Print": return " -~";
				case "Blank": return " \\t";
				case "Cntrl": return "\\x00-\\x1F\\x7F";
				case "XDigit": return "0-9a-fA-F";
				case "Space": return " \\t\\n\\x0B\\f\\r";
				case "javaLowerCase": return "\\p{Ll}";
				case "javaUpperCase": return "\\p{Lu}";
				case "javaWhitespace": return "\\s";
				// Java accepts \p{javaMirrored}, but this stub throws PatternSyntaxException for
				// it.
				case "javaMirrored": return null;
				case "IsAlphabetic": return "\\p{L}\\p{Nl}";
				case "IsLetter": return "\\p{L}";
				case "IsDigit": return "\\p{Nd}";
				case "IsUppercase": return "\\p{Lu}";
				case "IsLowercase": return "\\p{Ll}";
				case "IsWhite_Space": return "\\s";
				case "IsPunctuation": return "\\p{P}";
			}
			if (name.StartsWith("In"))
			{
				// Java's Unicode block "InGreek" is .NET's "IsGreek".
				return "\\p{Is" + name.Substring(2) + "}";
			}
			if (name.StartsWith("Is") && name.Length <= 4)
			{
				// A general category written "IsLu".
				return "\\p{" + name.Substring(2) + "}";
			}
			if (name.StartsWith("general_category=") || name.StartsWith("gc="))
			{
				return "\\p{" + name.Substring(name.IndexOf('=') + 1) + "}";
			}
			return "\\p{" + name + "}";
		}

		// Translates a Java pattern to .NET: \Q..\E quoting, possessive quantifiers (as atomic groups), the POSIX and java
		// property classes, \h, \R, \x{...}, and '.' that stops at every Java line terminator. The rest of the syntax is
		// common to both.
		internal static string Translate(string pattern)
		{
			var output = new StringBuilder();
			// Set by the inline flags (?s) and (?d).
			bool dotAll = false;
			bool unixLines = false;
			// Where the last atom began in the output, and where each open group began.
			int atomStart = -1;
			var groups = new global::System.Collections.Generic.Stack<int>();
			bool inClass = false;
			int classDepth = 0;
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				if (c == '\\' && i + 1 < pattern.Length)
				{
					char n = pattern[i + 1];
					int start = output.Length;
					if (n == 'Q')
					{
						int end = pattern.IndexOf("\\E", i + 2, global::System.StringComparison.Ordinal);
						string quoted = end < 0 ? pattern.Substring(i + 2) : pattern.Substring(i + 2, end - i - 2);
						foreach (char q in quoted)
						{
							if (!inClass)
							{
								atomStart = output.Length;
							}
							output.Append(Regex.Escape(q.ToString()).Replace("]", "\\]").Replace("-", "\\-"));
						}
						i = end < 0 ? pattern.Length : end + 1;
						continue;
					}
					if ((n == 'p' || n == 'P') && i + 2 < pattern.Length)
					{
						string name;
						int next;
						if (pattern[i + 2] == '{')
						{
							int close = pattern.IndexOf('}', i + 3);
							if (close < 0)
							{
								throw new PatternSyntaxException("Unclosed character family", pattern, i);
							}
							name = pattern.Substring(i + 3, close - i - 3);
							next = close;
						}
						else
						{
							name = pattern[i + 2].ToString();
							next = i + 2;
						}
						string set = PropertyClass(name);
						if (set == null)
						{
							throw new PatternSyntaxException("Unknown character property name {" + name + "}", pattern, i);
						}
						bool negated = n == 'P';
						if (set.StartsWith("\\p{") && set.IndexOf('\\', 1) < 0)
						{
							output.Append(negated ? "\\P" + set.Substring(2) : set);
						}
						else if (inClass && !negated)
						{
							output.Append(set);
						}
						else
						{
							output.Append(negated ? "[^" : "[").Append(set).Append(']');
						}
						i = next;
					}
					else if (n == 'h')
					{
						output.Append(inClass ? " \\t\\xA0\\u1680\\u180e\\u2000-\\u200a\\u202f\\u205f\\u3000" : "[ \\t\\xA0\\u1680\\u180e\\u2000-\\u200a\\u202f\\u205f\\u3000]");
						i++;
					}
					else if (n == 'H' && !inClass)
					{
						output.Append("[^ \\t\\xA0\\u1680\\u180e\\u2000-\\u200a\\u202f\\u205f\\u3000]");
						i++;
					}
					else if (n == 'R' && !inClass)
					{
						output.Append("(?:\\r\\n|[\\n\\x0B\\f\\r\\u0085\\u2028\\u2029])");
						i++;
					}
					else if (n == 'x' && i + 2 < pattern.Length && pattern[i + 2] == '{')
					{
						int close = pattern.IndexOf('}', i + 3);
						if (close < 0)
						{
							throw new PatternSyntaxException("Unclosed hexadecimal escape sequence", pattern, i);
						}
						int code = global::System.Convert.ToInt32(pattern.Substring(i + 3, close - i - 3), 16);
						foreach (char u in char.ConvertFromUtf32(code))
						{
							output.Append("\\u").Append(((int)u).ToString("X4"));
						}
						i = close;
					}
					else
					{
						// Other escapes pass through as written: .NET's \d, \w and \s match
						// Unicode characters where Java's match ASCII only, and .NET's \v is only
						// \x0B, not Java's vertical whitespace class.
						output.Append(c).Append(n);
						i++;
					}
					if (!inClass)
					{
						atomStart = start;
					}
					continue;
				}
				if (inClass)
				{
					// Java's "&&" intersection is not translated: [a-z&&[^aeiou]] becomes
					// [a-z&&^aeiou], a union in which '&' and '^' are literal, whereas Java
					// matches only the letters a-z that are not vowels.
					if (c == '[')
					{
						// A nested class (a Java union) is not .NET syntax; its members join the outer class.
						classDepth++;
						continue;
					}
					if (c == ']' && classDepth > 0)
					{
						classDepth--;
						continue;
					}
					output.Append(c);
					if (c == ']')
					{
						inClass = false;
					}
					continue;
				}
				switch (c)
				{
					case '[':
						atomStart = output.Length;
						output.Append(c);
						inClass = true;
						if (i + 1 < pattern.Length && pattern[i + 1] == '^')
						{
							output.Append('^');
							i++;
						}
						if (i + 1 < pattern.Length && pattern[i + 1] == ']')
						{
							output.Append("\\]");
							i++;
						}
						break;
					case '(':
						if (i + 2 < pattern.Length && pattern[i + 1] == '?' && (char.IsLetter(pattern[i + 2]) || pattern[i + 2] == '-'))
						{
							// Inline flags: (?s) makes '.' match line terminators too; d, u and U are Java's only.
							int j = i + 2;
							bool on = true;
							var kept = new StringBuilder();
							for (; j < pattern.Length && (char.IsLetter(pattern[j]) || pattern[j] == '-'); j++)
							{
								char flag = pattern[j];
								if (flag == '-')
								{
									on = false;
								}
								else if (flag == 's')
								{
									// The flag stays in force to the end of the pattern even when
									// set by (?s:...), whereas Java's lasts only to the close of
									// that group.
									dotAll = on;
								}
								else if (flag == 'd')
								{
									unixLines = on;
								}
								if (flag != 'd' && flag != 'u' && flag != 'U')
								{
									kept.Append(flag);
								}
							}
							string flags = kept.ToString().TrimEnd('-');
							if (j < pattern.Length && pattern[j] == ')')
							{
								if (flags.Length > 0)
								{
									output.Append("(?").Append(flags).Append(')');
								}
								i = j;
								break;
							}
							groups.Push(output.Length);
							output.Append("(?").Append(flags).Append(':');
							i = j;
							break;
						}
						groups.Push(output.Length);
						output.Append(c);
						break;
					case ')':
						output.Append(c);
						atomStart = groups.Count > 0 ? groups.Pop() : -1;
						break;
					case '.':
						atomStart = output.Length;
						output.Append(dotAll ? "(?s:.)" : unixLines ? "." : "[^\\n\\r\\u0085\\u2028\\u2029]");
						break;
					case '*':
					case '+':
					case '?':
					case '{':
						{
							int end = i;
							if (c == '{')
							{
								int close = pattern.IndexOf('}', i);
								if (close < 0)
								{
									output.Append(c);
									break;
								}
								end = close;
							}
							output.Append(pattern, i, end - i + 1);
							i = end;
							if (i + 1 < pattern.Length && pattern[i + 1] == '+' && atomStart >= 0)
							{
								// A possessive quantifier: the quantified atom as an atomic group.
								output.Insert(atomStart, "(?>");
								output.Append(')');
								i++;
							}
							else if (i + 1 < pattern.Length && pattern[i + 1] == '?')
							{
								output.Append('?');
								i++;
							}
							atomStart = -1;
						}
						break;
					default:
						// '$' passes through as written, so it matches only before a final "\n",
						// whereas Java's also matches before a final "\r" or any other line
						// terminator.
						atomStart = output.Length;
						output.Append(c);
						break;
				}
			}
			return output.ToString();
		}
	}
}
