// Replacement for the Java runtime (JDK): java.text.DateFormat, the base of date formats and the factory of the locale's date and time formats.

using System.Globalization;
using System.Text;

namespace java.text
{
	[global::System.Serializable]
	public abstract class DateFormat : Format
	{
		public const int FULL = 0;
		public const int LONG = 1;
		public const int MEDIUM = 2;
		public const int SHORT = 3;

		// Java 8's en_US patterns, by style.
		private static readonly string[] usDatePatterns = { "EEEE, MMMM d, yyyy", "MMMM d, yyyy", "MMM d, yyyy", "M/d/yy" };
		private static readonly string[] usTimePatterns = { "h:mm:ss a z", "h:mm:ss a z", "h:mm:ss a", "h:mm a" };

		internal java.util.TimeZone timeZone = java.util.TimeZone.getDefault();

		internal DateFormat()
		{
		}

		public static DateFormat getDateInstance()
		{
			return getDateInstance(MEDIUM, java.util.Locale.getDefault());
		}

		public static DateFormat getDateInstance(int style, java.util.Locale aLocale)
		{
			return new SimpleDateFormat(localizedPattern(checkStyle(style), -1, aLocale), aLocale);
		}

		public static DateFormat getTimeInstance(int style, java.util.Locale aLocale)
		{
			return new SimpleDateFormat(localizedPattern(-1, checkStyle(style), aLocale), aLocale);
		}

		public static DateFormat getDateTimeInstance(int dateStyle, int timeStyle, java.util.Locale aLocale)
		{
			return new SimpleDateFormat(localizedPattern(checkStyle(dateStyle), checkStyle(timeStyle), aLocale), aLocale);
		}

		/// <summary>
		/// Every bad style, time styles too, gets the "Illegal date style" message, where Java
		/// reports a bad time style as "Illegal time style".
		/// </summary>
		private static int checkStyle(int style)
		{
			if (style < FULL || style > SHORT)
			{
				throw new java.lang.IllegalArgumentException("Illegal date style " + style);
			}
			return style;
		}

		// The pattern of a date style and/or a time style (-1: none) for a locale: Java 8's for en_US,
		// else the .NET culture's patterns in Java's letters (short: short date with a 2-digit year; medium: short date;
		// long: long date without the day of week; full: long date; times: short, long, long with the zone).
		internal static string localizedPattern(int dateStyle, int timeStyle, java.util.Locale locale)
		{
			bool us = locale.getLanguage() == "en" && (locale.getCountry() == "US" || locale.getCountry().Length == 0);
			DateTimeFormatInfo info = locale.toCulture().DateTimeFormat;
			string date = null;
			string time = null;
			if (dateStyle >= 0)
			{
				if (us)
				{
					date = usDatePatterns[dateStyle];
				}
				else
				{
					switch (dateStyle)
					{
						case SHORT:
							date = toJava(info.ShortDatePattern, info).Replace("yyyy", "yy");
							break;
						case MEDIUM:
							date = toJava(info.ShortDatePattern, info);
							break;
						case LONG:
							date = withoutDayOfWeek(toJava(info.LongDatePattern, info));
							break;
						default:
							date = toJava(info.LongDatePattern, info);
							break;
					}
				}
			}
			if (timeStyle >= 0)
			{
				if (us)
				{
					time = usTimePatterns[timeStyle];
				}
				else
				{
					time = timeStyle == SHORT ? toJava(info.ShortTimePattern, info) : toJava(info.LongTimePattern, info);
					if (timeStyle <= LONG)
					{
						time += " z";
					}
				}
			}
			return date == null ? time : time == null ? date : date + " " + time;
		}

		private static string withoutDayOfWeek(string pattern)
		{
			int e = pattern.IndexOf('E');
			if (e < 0)
			{
				return pattern;
			}
			int end = e;
			while (end < pattern.Length && pattern[end] == 'E')
			{
				end++;
			}
			while (end < pattern.Length && !char.IsLetter(pattern[end]) && pattern[end] != '\'')
			{
				end++;
			}
			return (pattern.Substring(0, e) + pattern.Substring(end)).Trim();
		}

		// A .NET custom date/time pattern in Java's letters.
		internal static string toJava(string pattern, DateTimeFormatInfo info)
		{
			var result = new StringBuilder();
			var literal = new StringBuilder();
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				int count = 1;
				while (i + count < pattern.Length && pattern[i + count] == c && "dfFghHKmMstyz".IndexOf(c) >= 0)
				{
					count++;
				}
				string java = null;
				switch (c)
				{
					case 'd':
						java = count == 3 ? "EEE" : count >= 4 ? "EEEE" : new string('d', count);
						break;
					case 'f':
					case 'F':
						java = new string('S', global::System.Math.Min(count, 3));
						break;
					case 'g':
						java = "G";
						break;
					case 'h':
					case 'H':
					case 'm':
					case 's':
						java = new string(c, global::System.Math.Min(count, 2));
						break;
					case 'M':
						java = new string('M', global::System.Math.Min(count, 4));
						break;
					case 't':
						java = "a";
						break;
					case 'y':
						java = count == 2 ? "yy" : count == 1 ? "y" : "yyyy";
						break;
					case 'z':
						java = count == 3 ? "XXX" : "Z";
						break;
					case 'K':
						java = "XXX";
						break;
					case '/':
						literal.Append(info.DateSeparator);
						break;
					case ':':
						literal.Append(info.TimeSeparator);
						break;
					case '\'':
					case '"':
						int close = pattern.IndexOf(c, i + 1);
						if (close < 0)
						{
							close = pattern.Length;
						}
						literal.Append(pattern, i + 1, close - i - 1);
						count = close - i + 1;
						break;
					case '\\':
						if (i + 1 < pattern.Length)
						{
							literal.Append(pattern[i + 1]);
						}
						count = 2;
						break;
					default:
						literal.Append(c);
						break;
				}
				if (java != null)
				{
					appendLiteral(result, literal);
					result.Append(java);
				}
				i += count - 1;
			}
			appendLiteral(result, literal);
			return result.ToString();
		}

		private static void appendLiteral(StringBuilder result, StringBuilder literal)
		{
			if (literal.Length == 0)
			{
				return;
			}
			string text = literal.ToString();
			literal.Length = 0;
			bool quote = false;
			foreach (char c in text)
			{
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '\'')
				{
					quote = true;
				}
			}
			if (quote)
			{
				result.Append('\'').Append(text.Replace("'", "''")).Append('\'');
			}
			else
			{
				result.Append(text);
			}
		}

		public string format(java.util.Date date)
		{
			var buf = new StringBuilder();
			formatDate(date, buf);
			return buf.ToString();
		}

		internal abstract void formatDate(java.util.Date date, StringBuilder toAppendTo);

		internal override void formatObject(object obj, StringBuilder toAppendTo)
		{
			if (obj is java.util.Date date)
			{
				formatDate(date, toAppendTo);
			}
			else if (obj is java.lang.Number number)
			{
				formatDate(new java.util.Date(number.longValue()), toAppendTo);
			}
			else
			{
				throw new java.lang.IllegalArgumentException("Cannot format given Object as a Date");
			}
		}

		public java.util.Date parse(string source)
		{
			ParsePosition pos = new ParsePosition(0);
			java.util.Date result = parse(source, pos);
			if (pos.getIndex() == 0)
			{
				throw new ParseException("Unparseable date: \"" + source + "\"", pos.getErrorIndex());
			}
			return result;
		}

		public abstract java.util.Date parse(string source, ParsePosition pos);
	}
}
