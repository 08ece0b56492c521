// Replacement for the Java runtime (JDK): java.text.MessageFormat, Java's message patterns ({0}, {1,number,#.##}, {2,date,short}, quotes with ').

using System.Text;

namespace java.text
{
	public class MessageFormat : Format
	{
		private MessageFormat()
		{
		}

		internal override void formatObject(object obj, StringBuilder toAppendTo)
		{
			// Throws for every argument, while an instance of Java's MessageFormat formats an
			// Object[] of arguments; here only the static format method formats, and the private
			// constructor means no instance is made.
			throw new java.lang.UnsupportedOperationException();
		}

		public static string format(string pattern, params object[] arguments)
		{
			java.util.Locale locale = java.util.Locale.getDefault();
			var result = new StringBuilder();
			bool inQuote = false;
			for (int i = 0; i < pattern.Length; i++)
			{
				char ch = pattern[i];
				if (ch == '\'')
				{
					if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
					{
						result.Append('\'');
						i++;
					}
					else
					{
						inQuote = !inQuote;
					}
				}
				else if (ch == '{' && !inQuote)
				{
					int end = elementEnd(pattern, i + 1);
					if (end < 0)
					{
						throw new java.lang.IllegalArgumentException("Unmatched braces in the pattern.");
					}
					formatElement(pattern.Substring(i + 1, end - i - 1), arguments, locale, result);
					i = end;
				}
				else if (ch == '}' && !inQuote)
				{
					throw new java.lang.IllegalArgumentException("Unmatched braces in the pattern.");
				}
				else
				{
					result.Append(ch);
				}
			}
			return result.ToString();
		}

		// The index of the brace that closes an element, counting nested braces and quotes in its subformat.
		private static int elementEnd(string pattern, int start)
		{
			int depth = 0;
			bool inQuote = false;
			for (int i = start; i < pattern.Length; i++)
			{
				char ch = pattern[i];
				if (ch == '\'')
				{
					inQuote = !inQuote;
				}
				else if (!inQuote && ch == '{')
				{
					depth++;
				}
				else if (!inQuote && ch == '}')
				{
					if (depth == 0)
					{
						return i;
					}
					depth--;
				}
			}
			return -1;
		}

		private static void formatElement(string element, object[] arguments, java.util.Locale locale, StringBuilder result)
		{
			string[] parts = element.Split(new[] { ',' }, 3);
			int index;
			if (!int.TryParse(parts[0].Trim(), global::System.Globalization.NumberStyles.None, global::System.Globalization.CultureInfo.InvariantCulture, out index))
			{
				throw new java.lang.IllegalArgumentException("can't parse argument number: " + parts[0]);
			}
			if (arguments == null || index >= arguments.Length)
			{
				result.Append('{').Append(index).Append('}');
				return;
			}
			object arg = arguments[index];
			if (arg == null)
			{
				result.Append("null");
				return;
			}
			string type = parts.Length > 1 ? parts[1].Trim() : "";
			string style = parts.Length > 2 ? parts[2].Trim() : "";
			Format subformat = null;
			switch (type)
			{
				case "":
					if (isNumber(arg))
					{
						subformat = NumberFormat.getInstance(locale);
					}
					else if (arg is java.util.Date)
					{
						subformat = DateFormat.getDateTimeInstance(DateFormat.SHORT, DateFormat.SHORT, locale);
					}
					break;
				case "number":
					switch (style)
					{
						case "":
							subformat = NumberFormat.getInstance(locale);
							break;
						case "currency":
							subformat = NumberFormat.getCurrencyInstance(locale);
							break;
						case "percent":
							subformat = NumberFormat.getPercentInstance(locale);
							break;
						case "integer":
							subformat = NumberFormat.getIntegerInstance(locale);
							break;
						default:
							subformat = new DecimalFormat(style, DecimalFormatSymbols.getInstance(locale));
							break;
					}
					break;
				case "date":
				case "time":
					int dateStyle = style == "short" ? DateFormat.SHORT : style == "long" ? DateFormat.LONG : style == "full" ? DateFormat.FULL : DateFormat.MEDIUM;
					if (style == "" || style == "short" || style == "medium" || style == "long" || style == "full")
					{
						subformat = type == "date" ? DateFormat.getDateInstance(dateStyle, locale) : DateFormat.getTimeInstance(dateStyle, locale);
					}
					else
					{
						subformat = new SimpleDateFormat(style, locale);
					}
					break;
				// A "choice" element ends up here and throws, whereas Java's MessageFormat builds
				// a ChoiceFormat from its style.
				default:
					throw new java.lang.IllegalArgumentException("unknown format type: " + type);
			}
			if (subformat != null)
			{
				subformat.formatObject(arg, result);
			}
			else
			{
				result.Append(arg is string s ? s : java.lang.Object.instancehelper_toString(arg));
			}
		}

		private static bool isNumber(object arg)
		{
			return arg is java.lang.Number || arg is int || arg is long || arg is double || arg is float || arg is short || arg is decimal;
		}
	}
}
