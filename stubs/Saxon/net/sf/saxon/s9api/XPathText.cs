// Replacement for Saxon's API over XPath2: reading the text of an XPath expression (string literals, brackets).

using System;
using System.Collections.Generic;
using System.Text;

namespace net.sf.saxon.s9api
{
	internal static class XPathText
	{
		// The parts of the text between the separators that stand outside string literals and brackets.
		internal static List<string> split(string text, string separator)
		{
			var parts = new List<string>();
			int depth = 0;
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '"' || c == '\'')
				{
					i = endOfLiteral(text, i);
				}
				else if (c == '(' || c == '[' || c == '{')
				{
					depth++;
				}
				else if (c == ')' || c == ']' || c == '}')
				{
					depth--;
				}
				else if (depth == 0 && string.CompareOrdinal(text, i, separator, 0, separator.Length) == 0)
				{
					parts.Add(text.Substring(start, i - start));
					start = i + separator.Length;
					i = start - 1;
				}
			}
			parts.Add(text.Substring(start));
			return parts;
		}

		// The index of the bracket that closes the one at open, -1 if none.
		internal static int closing(string text, int open)
		{
			int depth = 0;
			for (int i = open; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '"' || c == '\'')
				{
					i = endOfLiteral(text, i);
				}
				else if (c == '(' || c == '[' || c == '{')
				{
					depth++;
				}
				else if ((c == ')' || c == ']' || c == '}') && --depth == 0)
				{
					return i;
				}
			}
			return -1;
		}

		// The text with the parts outside string literals mapped.
		internal static string mapOutsideLiterals(string text, Func<string, string> map)
		{
			var result = new StringBuilder();
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '"' || text[i] == '\'')
				{
					result.Append(map(text.Substring(start, i - start)));
					int end = endOfLiteral(text, i);
					result.Append(text, i, Math.Min(end, text.Length - 1) - i + 1);
					start = end + 1;
					i = end;
				}
			}
			if (start < text.Length)
			{
				result.Append(map(text.Substring(start)));
			}
			return result.ToString();
		}

		// The index of the quote that ends the literal starting at start (a doubled quote stands for itself).
		private static int endOfLiteral(string text, int start)
		{
			char quote = text[start];
			for (int i = start + 1; i < text.Length; i++)
			{
				if (text[i] == quote)
				{
					if (i + 1 < text.Length && text[i + 1] == quote)
					{
						i++;
						continue;
					}
					return i;
				}
			}
			return text.Length;
		}
	}
}
