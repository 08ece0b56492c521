// Replacement for the Java runtime (JDK): java.text.SimpleDateFormat, Java's legacy date pattern letters
// (G y Y M L w W D d F E u a H k K h m s S z Z X) with its lenient parsing, over java.util.Date and TimeZone.

using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace java.text
{
	[global::System.Serializable]
	public class SimpleDateFormat : DateFormat
	{
		private const string PATTERN_LETTERS = "GyMdkHmsSEDFwWahKzZYuXL";

		private readonly string pattern;
		private readonly java.util.Locale locale;
		[global::System.NonSerialized]
		private readonly List<Token> tokens;
		private readonly int defaultCenturyStartYear;

		public SimpleDateFormat(string pattern)
			: this(pattern, java.util.Locale.getDefault())
		{
		}

		public SimpleDateFormat(string pattern, java.util.Locale locale)
		{
			if (pattern == null || locale == null)
			{
				throw new java.lang.NullPointerException();
			}
			this.pattern = pattern;
			this.locale = locale;
			this.tokens = compile(pattern);
			this.defaultCenturyStartYear = global::System.DateTime.Now.Year - 80;
		}

		public string toPattern()
		{
			return pattern;
		}

		private sealed class Token
		{
			internal readonly char letter;
			internal readonly int count;
			internal readonly string literal;

			internal Token(char letter, int count, string literal)
			{
				this.letter = letter;
				this.count = count;
				this.literal = literal;
			}
		}

		private static List<Token> compile(string pattern)
		{
			var tokens = new List<Token>();
			var literal = new StringBuilder();
			bool inQuote = false;
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				if (c == '\'')
				{
					if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
					{
						i++;
						literal.Append('\'');
					}
					else
					{
						inQuote = !inQuote;
					}
					continue;
				}
				if (!inQuote && ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')))
				{
					if (PATTERN_LETTERS.IndexOf(c) < 0)
					{
						throw new java.lang.IllegalArgumentException("Illegal pattern character '" + c + "'");
					}
					int count = 1;
					while (i + 1 < pattern.Length && pattern[i + 1] == c)
					{
						count++;
						i++;
					}
					if (c == 'X' && count > 3)
					{
						throw new java.lang.IllegalArgumentException("invalid ISO 8601 format: length=" + count);
					}
					if (literal.Length > 0)
					{
						tokens.Add(new Token('\0', 0, literal.ToString()));
						literal.Length = 0;
					}
					tokens.Add(new Token(c, count, null));
					continue;
				}
				literal.Append(c);
			}
			if (inQuote)
			{
				throw new java.lang.IllegalArgumentException("Unterminated quote");
			}
			if (literal.Length > 0)
			{
				tokens.Add(new Token('\0', 0, literal.ToString()));
			}
			return tokens;
		}

		// ---- names ----

		private DateTimeFormatInfo info()
		{
			return locale.toCulture().DateTimeFormat;
		}

		private string[] ampm()
		{
			DateTimeFormatInfo dtf = info();
			return new[] { string.IsNullOrEmpty(dtf.AMDesignator) ? "AM" : dtf.AMDesignator, string.IsNullOrEmpty(dtf.PMDesignator) ? "PM" : dtf.PMDesignator };
		}

		/// <summary>
		/// The same English era names serve every locale, for printing and for parsing, while
		/// Java's SimpleDateFormat uses the era names of its locale.
		/// </summary>
		private static readonly string[] eras = { "BC", "AD" };

		// ---- formatting ----

		private int firstDayOfWeek()
		{
			return (int)info().FirstDayOfWeek + 1;
		}

		private int minimalDays()
		{
			return info().CalendarWeekRule == CalendarWeekRule.FirstFourDayWeek ? 4 : 1;
		}

		internal override void formatDate(java.util.Date date, StringBuilder buf)
		{
			long millis = date.getTime();
			int offset = timeZone.getOffset(millis);
			global::System.DateTime d = java.util.TimeZone.toDateTime(millis + offset);
			DateTimeFormatInfo dtf = info();
			foreach (Token token in tokens)
			{
				if (token.literal != null)
				{
					buf.Append(token.literal);
					continue;
				}
				int count = token.count;
				int weekYear;
				switch (token.letter)
				{
					case 'G':
						// Always the AD name, where Java prints the BC name for an instant before
						// year 1.
						buf.Append(eras[1]);
						break;
					case 'y':
						number(buf, count == 2 ? d.Year % 100 : d.Year, count == 2 ? 2 : count);
						break;
					case 'Y':
						java.util.Calendar.weekOfYear(d, firstDayOfWeek(), minimalDays(), out weekYear);
						number(buf, count == 2 ? weekYear % 100 : weekYear, count == 2 ? 2 : count);
						break;
					case 'M':
					case 'L':
						if (count >= 4)
						{
							buf.Append(token.letter == 'M' ? dtf.MonthGenitiveNames[d.Month - 1] : dtf.MonthNames[d.Month - 1]);
						}
						else if (count == 3)
						{
							buf.Append(token.letter == 'M' ? dtf.AbbreviatedMonthGenitiveNames[d.Month - 1] : dtf.AbbreviatedMonthNames[d.Month - 1]);
						}
						else
						{
							number(buf, d.Month, count);
						}
						break;
					case 'w':
						number(buf, java.util.Calendar.weekOfYear(d, firstDayOfWeek(), minimalDays(), out weekYear), count);
						break;
					case 'W':
						number(buf, java.util.Calendar.weekNumber(d.Day, (int)d.AddDays(1 - d.Day).DayOfWeek + 1, firstDayOfWeek(), minimalDays()), count);
						break;
					case 'D':
						number(buf, d.DayOfYear, count);
						break;
					case 'd':
						number(buf, d.Day, count);
						break;
					case 'F':
						number(buf, (d.Day - 1) / 7 + 1, count);
						break;
					case 'E':
						buf.Append(count >= 4 ? dtf.DayNames[(int)d.DayOfWeek] : dtf.AbbreviatedDayNames[(int)d.DayOfWeek]);
						break;
					case 'u':
						number(buf, d.DayOfWeek == global::System.DayOfWeek.Sunday ? 7 : (int)d.DayOfWeek, count);
						break;
					case 'a':
						buf.Append(ampm()[d.Hour < 12 ? 0 : 1]);
						break;
					case 'H':
						number(buf, d.Hour, count);
						break;
					case 'k':
						number(buf, d.Hour == 0 ? 24 : d.Hour, count);
						break;
					case 'K':
						number(buf, d.Hour % 12, count);
						break;
					case 'h':
						number(buf, d.Hour % 12 == 0 ? 12 : d.Hour % 12, count);
						break;
					case 'm':
						number(buf, d.Minute, count);
						break;
					case 's':
						number(buf, d.Second, count);
						break;
					case 'S':
						number(buf, d.Millisecond, count);
						break;
					case 'z':
						buf.Append(count >= 4 ? timeZone.getLongName(millis) : timeZone.getShortName(millis));
						break;
					case 'Z':
						rfc822(buf, offset);
						break;
					case 'X':
						iso8601(buf, offset, count);
						break;
				}
			}
		}

		private static void number(StringBuilder buf, int value, int minDigits)
		{
			string digits = global::System.Math.Abs(value).ToString(CultureInfo.InvariantCulture);
			if (value < 0)
			{
				buf.Append('-');
			}
			buf.Append('0', global::System.Math.Max(0, minDigits - digits.Length)).Append(digits);
		}

		private static void rfc822(StringBuilder buf, int offsetMillis)
		{
			int minutes = offsetMillis / 60000;
			buf.Append(minutes < 0 ? '-' : '+');
			minutes = global::System.Math.Abs(minutes);
			buf.Append((minutes / 60).ToString("00", CultureInfo.InvariantCulture)).Append((minutes % 60).ToString("00", CultureInfo.InvariantCulture));
		}

		private static void iso8601(StringBuilder buf, int offsetMillis, int count)
		{
			if (offsetMillis == 0)
			{
				buf.Append('Z');
				return;
			}
			int minutes = offsetMillis / 60000;
			buf.Append(minutes < 0 ? '-' : '+');
			minutes = global::System.Math.Abs(minutes);
			buf.Append((minutes / 60).ToString("00", CultureInfo.InvariantCulture));
			if (count == 1)
			{
				return;
			}
			if (count == 3)
			{
				buf.Append(':');
			}
			buf.Append((minutes % 60).ToString("00", CultureInfo.InvariantCulture));
		}

		// ---- parsing ----

		private sealed class Fields
		{
			internal readonly Dictionary<char, int> values = new Dictionary<char, int>();
			internal int? offsetMillis;
		}

		public override java.util.Date parse(string text, ParsePosition pos)
		{
			int start = pos.getIndex();
			int oldStart = start;
			Fields fields = new Fields();
			bool ambiguousYear = false;
			for (int i = 0; i < tokens.Count; i++)
			{
				Token token = tokens[i];
				if (token.literal != null)
				{
					foreach (char c in token.literal)
					{
						if (start >= text.Length || text[start] != c)
						{
							pos.setIndex(oldStart);
							pos.setErrorIndex(start);
							return null;
						}
						start++;
					}
					continue;
				}
				bool obeyCount = i + 1 < tokens.Count && tokens[i + 1].literal == null;
				start = subParse(text, start, token, obeyCount, fields, ref ambiguousYear);
				if (start < 0)
				{
					pos.setIndex(oldStart);
					pos.setErrorIndex(~start);
					return null;
				}
			}
			java.util.Date date;
			try
			{
				date = resolve(fields, ambiguousYear);
			}
			catch (global::System.ArgumentException)
			{
				// DateTime arithmetic in resolve throws ArgumentOutOfRangeException, an
				// ArgumentException, for a result outside years 1 to 9999, so a BC era (year 1 - y
				// is at most 0) or a year such as 12345 fails the parse here, where Java's lenient
				// calendar gives an instant.
				pos.setErrorIndex(start);
				pos.setIndex(oldStart);
				return null;
			}
			pos.setIndex(start);
			return date;
		}

		// An integer (with an optional minus sign); exactly count characters when the next field abuts.
		private static bool parseNumber(string text, ref int position, int count, bool obeyCount, out int value)
		{
			value = 0;
			int end = obeyCount ? position + count : text.Length;
			if (end > text.Length)
			{
				return false;
			}
			int pos = position;
			bool negative = false;
			if (pos < end && text[pos] == '-')
			{
				negative = true;
				pos++;
			}
			int digitsStart = pos;
			long total = 0;
			while (pos < end && text[pos] >= '0' && text[pos] <= '9')
			{
				total = total * 10 + (text[pos] - '0');
				if (total > int.MaxValue)
				{
					return false;
				}
				pos++;
			}
			if (pos == digitsStart)
			{
				return false;
			}
			value = negative ? (int)-total : (int)total;
			position = pos;
			return true;
		}

		// The longest of the names (ignoring case) at the position: its index, or -1.
		private static int matchString(string text, int start, string[] names, out int length)
		{
			int best = -1;
			length = 0;
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i];
				if (name.Length > length && start + name.Length <= text.Length
					&& string.Compare(text, start, name, 0, name.Length, global::System.StringComparison.OrdinalIgnoreCase) == 0)
				{
					best = i;
					length = name.Length;
				}
			}
			return best;
		}

		private int subParse(string text, int start, Token token, bool obeyCount, Fields fields, ref bool ambiguousYear)
		{
			while (start < text.Length && (text[start] == ' ' || text[start] == '\t'))
			{
				start++;
			}
			if (start >= text.Length)
			{
				return ~start;
			}
			DateTimeFormatInfo dtf = info();
			int count = token.count;
			int actualStart = start;
			int value;
			int length;
			int index;
			switch (token.letter)
			{
				case 'G':
					index = matchString(text, start, eras, out length);
					if (index < 0)
					{
						return ~start;
					}
					fields.values['G'] = index;
					return start + length;
				case 'M':
				case 'L':
					if (count <= 2)
					{
						if (!parseNumber(text, ref start, count, obeyCount, out value))
						{
							return ~actualStart;
						}
						fields.values['M'] = value - 1;
						return start;
					}
					index = matchString(text, start, dtf.MonthGenitiveNames, out length);
					int nominative = matchString(text, start, dtf.MonthNames, out int nominativeLength);
					if (nominativeLength > length)
					{
						index = nominative;
						length = nominativeLength;
					}
					if (index < 0 || index > 11)
					{
						index = matchString(text, start, dtf.AbbreviatedMonthGenitiveNames, out length);
						nominative = matchString(text, start, dtf.AbbreviatedMonthNames, out nominativeLength);
						if (nominativeLength > length)
						{
							index = nominative;
							length = nominativeLength;
						}
					}
					if (index < 0 || index > 11)
					{
						return ~start;
					}
					fields.values['M'] = index;
					return start + length;
				case 'E':
					index = matchString(text, start, dtf.DayNames, out length);
					if (index < 0)
					{
						index = matchString(text, start, dtf.AbbreviatedDayNames, out length);
					}
					if (index < 0)
					{
						return ~start;
					}
					fields.values['E'] = index + 1;
					return start + length;
				case 'a':
					index = matchString(text, start, ampm(), out length);
					if (index < 0)
					{
						return ~start;
					}
					fields.values['a'] = index;
					return start + length;
				case 'z':
				case 'Z':
				case 'X':
					return parseZone(text, start, token.letter, fields);
				default:
					if (!parseNumber(text, ref start, count, obeyCount, out value))
					{
						return ~actualStart;
					}
					char letter = token.letter;
					if (letter == 'y' || letter == 'Y')
					{
						if (count <= 2 && start - actualStart == 2 && char.IsDigit(text[actualStart]) && char.IsDigit(text[actualStart + 1]))
						{
							int ambiguousTwoDigitYear = defaultCenturyStartYear % 100;
							ambiguousYear = value == ambiguousTwoDigitYear;
							value += defaultCenturyStartYear / 100 * 100 + (value < ambiguousTwoDigitYear ? 100 : 0);
						}
						letter = 'y';
					}
					else if (letter == 'k')
					{
						letter = 'H';
						if (value == 24)
						{
							value = 0;
						}
					}
					else if (letter == 'h')
					{
						letter = 'K';
						if (value == 12)
						{
							value = 0;
						}
					}
					else if (letter == 'u')
					{
						letter = 'E';
						value = value % 7 + 1;
					}
					fields.values[letter] = value;
					return start;
			}
		}

		private int parseZone(string text, int start, char letter, Fields fields)
		{
			if (letter == 'X' && text[start] == 'Z')
			{
				fields.offsetMillis = 0;
				return start + 1;
			}
			int pos = start;
			if (letter != 'X' && string.Compare(text, pos, "GMT", 0, 3, global::System.StringComparison.OrdinalIgnoreCase) == 0 && pos + 3 <= text.Length)
			{
				pos += 3;
				if (pos >= text.Length || (text[pos] != '+' && text[pos] != '-'))
				{
					fields.offsetMillis = 0;
					return pos;
				}
			}
			if (text[pos] == '+' || text[pos] == '-')
			{
				int sign = text[pos] == '-' ? -1 : 1;
				int p = pos + 1;
				int end = p;
				while (end < text.Length && char.IsDigit(text[end]) && end - p < 4)
				{
					end++;
				}
				int hours;
				int minutes = 0;
				int digits = end - p;
				if (end < text.Length && text[end] == ':' && digits <= 2 && digits > 0)
				{
					hours = int.Parse(text.Substring(p, digits), CultureInfo.InvariantCulture);
					int m = end + 1;
					if (m + 2 > text.Length || !char.IsDigit(text[m]) || !char.IsDigit(text[m + 1]))
					{
						return ~start;
					}
					minutes = int.Parse(text.Substring(m, 2), CultureInfo.InvariantCulture);
					end = m + 2;
				}
				else if (digits == 4)
				{
					hours = int.Parse(text.Substring(p, 2), CultureInfo.InvariantCulture);
					minutes = int.Parse(text.Substring(p + 2, 2), CultureInfo.InvariantCulture);
				}
				else if (digits > 0 && digits <= 2)
				{
					hours = int.Parse(text.Substring(p, digits), CultureInfo.InvariantCulture);
				}
				else
				{
					return ~start;
				}
				if (hours > 23 || minutes > 59)
				{
					return ~start;
				}
				fields.offsetMillis = sign * (hours * 60 + minutes) * 60000;
				return end;
			}
			if (letter == 'X')
			{
				return ~start;
			}
			// a zone name: the default zone's names, UTC/GMT, or a zone id
			long now = java.lang.System.currentTimeMillis();
			// Only the default zone's own long and short names (taken at the current instant) and
			// UTC, GMT and UT are matched as names, while Java's SimpleDateFormat matches the
			// names of every zone in its locale's zone strings.
			foreach (string name in new[] { timeZone.getLongName(now), timeZone.getShortName(now), "UTC", "GMT", "UT" })
			{
				if (!string.IsNullOrEmpty(name) && pos + name.Length <= text.Length && string.Compare(text, pos, name, 0, name.Length, global::System.StringComparison.OrdinalIgnoreCase) == 0)
				{
					// A matched name of the default zone gives that zone's offset at the current
					// instant, whether the name is the standard or the daylight one and whatever
					// date is parsed; Java takes the standard or daylight offset that the matched
					// name stands for.
					fields.offsetMillis = name == "UTC" || name == "GMT" || name == "UT" ? 0 : timeZone.getOffset(now);
					return pos + name.Length;
				}
			}
			int idEnd = pos;
			while (idEnd < text.Length && (char.IsLetterOrDigit(text[idEnd]) || text[idEnd] == '/' || text[idEnd] == '_'))
			{
				idEnd++;
			}
			for (; idEnd > pos; idEnd--)
			{
				global::System.TimeZoneInfo zone = java.util.TimeZone.findZone(text.Substring(pos, idEnd - pos));
				if (zone != null)
				{
					fields.offsetMillis = (int)zone.GetUtcOffset(global::System.DateTime.UtcNow).TotalMilliseconds;
					return idEnd;
				}
			}
			return ~start;
		}

		// The instant of the parsed fields, leniently (out-of-range values roll over), defaults from 1970-01-01 00:00:00.000.
		private java.util.Date resolve(Fields fields, bool ambiguousYear)
		{
			Dictionary<char, int> v = fields.values;
			int value;
			int year = v.TryGetValue('y', out value) ? value : 1970;
			if (v.TryGetValue('G', out value) && value == 0)
			{
				year = 1 - year;
			}
			int month = v.TryGetValue('M', out value) ? value : 0;
			global::System.DateTime d = new global::System.DateTime(1, 1, 1).AddYears(year - 1).AddMonths(month);
			// The day of month wins over the day of year, and that over the weekday, whatever
			// their order in the pattern; Java's lenient Calendar instead uses the combination of
			// fields that was set most recently.
			if (v.TryGetValue('d', out value))
			{
				d = d.AddDays(value - 1);
			}
			else if (v.TryGetValue('D', out value))
			{
				d = new global::System.DateTime(d.Year, 1, 1).AddDays(value - 1);
			}
			else if (v.TryGetValue('E', out value))
			{
				int current = (int)d.DayOfWeek + 1;
				int week = v.TryGetValue('W', out int w) ? w - 1 : 0;
				d = d.AddDays(week * 7 + (value - current + 7) % 7);
			}
			int hour;
			if (v.TryGetValue('H', out value))
			{
				hour = value;
			}
			else
			{
				hour = (v.TryGetValue('K', out value) ? value : 0) + (v.TryGetValue('a', out int pm) ? pm * 12 : 0);
			}
			d = d.AddHours(hour);
			if (v.TryGetValue('m', out value))
			{
				d = d.AddMinutes(value);
			}
			if (v.TryGetValue('s', out value))
			{
				d = d.AddSeconds(value);
			}
			if (v.TryGetValue('S', out value))
			{
				d = d.AddMilliseconds(value);
			}
			long local = (d.Ticks - new global::System.DateTime(1970, 1, 1).Ticks) / 10000L;
			long millis = fields.offsetMillis.HasValue ? local - fields.offsetMillis.Value : timeZone.toUtc(local);
			if (ambiguousYear && !v.ContainsKey('G'))
			{
				// a two-digit year on the century boundary is taken in the earlier century when it falls before the start
				long centuryStart = new global::System.DateTime(defaultCenturyStartYear, global::System.DateTime.Now.Month, global::System.DateTime.Now.Day).Ticks;
				if (d.Ticks < centuryStart)
				{
					millis = fields.offsetMillis.HasValue ? local - fields.offsetMillis.Value : timeZone.toUtc(local);
					d = d.AddYears(100);
					local = (d.Ticks - new global::System.DateTime(1970, 1, 1).Ticks) / 10000L;
					millis = fields.offsetMillis.HasValue ? local - fields.offsetMillis.Value : timeZone.toUtc(local);
				}
			}
			return new java.util.Date(millis);
		}
	}
}
