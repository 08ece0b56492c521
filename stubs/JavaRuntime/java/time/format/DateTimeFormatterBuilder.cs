// Replacement for the Java runtime (JDK): java.time.format.DateTimeFormatterBuilder, building a DateTimeFormatter from Java's pattern letters and elements.

using System.Collections.Generic;
using java.time.temporal;

namespace java.time.format
{
	public sealed partial class DateTimeFormatterBuilder : java.lang.Object
	{
		private readonly DateTimeFormatterBuilder parent;
		private readonly bool optional;
		private readonly List<Element> elements = new List<Element>();
		private DateTimeFormatterBuilder active;
		private int valueParserIndex = -1;

		public DateTimeFormatterBuilder()
		{
			active = this;
		}

		private DateTimeFormatterBuilder(DateTimeFormatterBuilder parent, bool optional)
		{
			this.parent = parent;
			this.optional = optional;
			active = this;
		}

		private DateTimeFormatterBuilder appendInternal(Element element)
		{
			active.elements.Add(element);
			active.valueParserIndex = -1;
			return this;
		}

		// A numeric value; fixed-width values right after a variable-width one are parsed adjacent to it
		// (the first leaves them their digits), as Java does for "yyyyMMdd".
		private DateTimeFormatterBuilder appendValue(NumberElement element)
		{
			DateTimeFormatterBuilder level = active;
			// Unlike Java, which fixes the width of the earlier variable-width value when another
			// variable-width value follows it, this stub leaves that value as it is and makes the
			// new one the base for later adjacent values.
			if (level.valueParserIndex >= 0 && level.elements[level.valueParserIndex] is NumberElement basePP)
			{
				if (element.minWidth == element.maxWidth && element.signStyle == SignStyle.NOT_NEGATIVE)
				{
					level.elements[level.valueParserIndex] = basePP.withSubsequentWidth(element.maxWidth);
					level.elements.Add(element.withFixedWidth());
					return this;
				}
			}
			level.elements.Add(element);
			level.valueParserIndex = level.elements.Count - 1;
			return this;
		}

		internal DateTimeFormatterBuilder appendValue(TemporalField field)
		{
			return appendValue(new NumberElement(field, 1, 19, SignStyle.NORMAL));
		}

		/// <summary>
		/// Java throws IllegalArgumentException for a width outside 1 to 19; this stub checks no
		/// width here or in the overload below.
		/// </summary>
		internal DateTimeFormatterBuilder appendValue(TemporalField field, int width)
		{
			return appendValue(new NumberElement(field, width, width, SignStyle.NOT_NEGATIVE));
		}

		internal DateTimeFormatterBuilder appendValue(TemporalField field, int minWidth, int maxWidth, SignStyle signStyle)
		{
			if (minWidth == maxWidth && signStyle == SignStyle.NOT_NEGATIVE)
			{
				return appendValue(field, maxWidth);
			}
			return appendValue(new NumberElement(field, minWidth, maxWidth, signStyle));
		}

		public DateTimeFormatterBuilder appendValueReduced(TemporalField field, int width, int maxWidth, int baseValue)
		{
			return appendValue(new ReducedElement(field, width, maxWidth, baseValue));
		}

		internal DateTimeFormatterBuilder appendFraction(TemporalField field, int minWidth, int maxWidth, bool decimalPoint)
		{
			return appendInternal(new FractionElement(field, minWidth, maxWidth, decimalPoint));
		}

		internal DateTimeFormatterBuilder appendText(TemporalField field, TextStyle style)
		{
			return appendInternal(new TextElement(field, style));
		}

		internal DateTimeFormatterBuilder appendLiteral(string literal)
		{
			return literal.Length == 0 ? this : appendInternal(new LiteralElement(literal));
		}

		internal DateTimeFormatterBuilder appendOffset(string pattern, string noOffsetText)
		{
			return appendInternal(new OffsetElement(pattern, noOffsetText));
		}

		internal DateTimeFormatterBuilder appendLocalizedOffset(bool full)
		{
			return appendInternal(new LocalizedOffsetElement(full));
		}

		internal DateTimeFormatterBuilder appendZoneId()
		{
			return appendInternal(new ZoneIdElement());
		}

		internal DateTimeFormatterBuilder appendZoneText(bool full)
		{
			return appendInternal(new ZoneTextElement(full));
		}

		internal DateTimeFormatterBuilder appendLocalized(FormatStyle dateStyle, FormatStyle timeStyle)
		{
			return appendInternal(new LocalizedElement(dateStyle, timeStyle));
		}

		internal DateTimeFormatterBuilder appendInstant()
		{
			return appendInternal(new InstantElement());
		}

		// Parsing sets the field to the value where the text gave none; printing ignores it.
		public DateTimeFormatterBuilder parseDefaulting(TemporalField field, long value)
		{
			if (field == null)
			{
				throw new java.lang.NullPointerException("field");
			}
			return appendInternal(new DefaultValueElement(field, value));
		}

		public DateTimeFormatterBuilder optionalStart()
		{
			active.valueParserIndex = -1;
			active = new DateTimeFormatterBuilder(active, true);
			return this;
		}

		public DateTimeFormatterBuilder optionalEnd()
		{
			if (active.parent == null)
			{
				throw new java.lang.IllegalStateException("Cannot call optionalEnd() as there was no previous call to optionalStart()");
			}
			DateTimeFormatterBuilder closed = active;
			active = active.parent;
			if (closed.elements.Count > 0)
			{
				appendInternal(new CompositeElement(closed.elements.ToArray(), closed.optional));
			}
			return this;
		}

		public DateTimeFormatter toFormatter()
		{
			return toFormatter(java.util.Locale.getDefault());
		}

		public DateTimeFormatter toFormatter(java.util.Locale locale)
		{
			return toFormatter(locale, false);
		}

		internal DateTimeFormatter toFormatter(java.util.Locale locale, bool strict)
		{
			while (active.parent != null)
			{
				optionalEnd();
			}
			return new DateTimeFormatter(new CompositeElement(elements.ToArray(), false), locale, strict, null);
		}

		// Java's pattern letters of java.time (not those of SimpleDateFormat): quotes, [optional] sections, and the letters
		// G u y D M L d Q q E e c a h K k H m s S A n N V z O X x Z.
		public DateTimeFormatterBuilder appendPattern(string pattern)
		{
			if (pattern == null)
			{
				throw new java.lang.NullPointerException("pattern");
			}
			for (int pos = 0; pos < pattern.Length; pos++)
			{
				char cur = pattern[pos];
				if ((cur >= 'A' && cur <= 'Z') || (cur >= 'a' && cur <= 'z'))
				{
					int start = pos++;
					while (pos < pattern.Length && pattern[pos] == cur)
					{
						pos++;
					}
					int count = pos - start;
					pos--;
					parseField(cur, count, pattern);
				}
				else if (cur == '\'')
				{
					int start = pos++;
					for (; pos < pattern.Length; pos++)
					{
						if (pattern[pos] == '\'')
						{
							if (pos + 1 < pattern.Length && pattern[pos + 1] == '\'')
							{
								pos++;
							}
							else
							{
								break;
							}
						}
					}
					if (pos >= pattern.Length)
					{
						throw new java.lang.IllegalArgumentException("Pattern ends with an incomplete string literal: " + pattern);
					}
					string str = pattern.Substring(start + 1, pos - start - 1);
					appendLiteral(str.Length == 0 ? "'" : str.Replace("''", "'"));
				}
				else if (cur == '[')
				{
					optionalStart();
				}
				else if (cur == ']')
				{
					if (active.parent == null)
					{
						throw new java.lang.IllegalArgumentException("Pattern invalid as it contains ] without previous [");
					}
					optionalEnd();
				}
				else if (cur == '{' || cur == '}' || cur == '#')
				{
					throw new java.lang.IllegalArgumentException("Pattern includes reserved character: '" + cur + "'");
				}
				else
				{
					appendLiteral(cur.ToString());
				}
			}
			return this;
		}

		private void parseField(char cur, int count, string pattern)
		{
			switch (cur)
			{
				case 'G':
					// Java throws "Too many pattern letters" for six or more G letters; this stub
					// maps them to SHORT.
					appendText(ChronoField.ERA, count == 4 ? TextStyle.FULL : count == 5 ? TextStyle.NARROW : TextStyle.SHORT);
					return;
				case 'u':
				case 'y':
					TemporalField yearField = cur == 'u' ? ChronoField.YEAR : ChronoField.YEAR_OF_ERA;
					if (count == 2)
					{
						appendValueReduced(yearField, 2, 2, 2000);
					}
					else if (count < 4)
					{
						appendValue(yearField, count, 19, SignStyle.NORMAL);
					}
					else
					{
						appendValue(yearField, count, 19, SignStyle.EXCEEDS_PAD);
					}
					return;
				case 'M':
				// Java gives L, q and c stand-alone text styles (SHORT_STANDALONE and so on); this
				// stub uses the same styles as M, Q and e.
				case 'L':
					if (count == 1)
					{
						appendValue(ChronoField.MONTH_OF_YEAR);
					}
					else if (count == 2)
					{
						appendValue(ChronoField.MONTH_OF_YEAR, 2);
					}
					else if (count <= 5)
					{
						appendText(ChronoField.MONTH_OF_YEAR, count == 3 ? TextStyle.SHORT : count == 4 ? TextStyle.FULL : TextStyle.NARROW);
					}
					else
					{
						throw tooMany(cur);
					}
					return;
				case 'Q':
				case 'q':
					if (count <= 2)
					{
						appendValue(IsoFields.QUARTER_OF_YEAR, count, 2, SignStyle.NOT_NEGATIVE);
					}
					else if (count <= 5)
					{
						appendText(IsoFields.QUARTER_OF_YEAR, count == 3 ? TextStyle.SHORT : count == 4 ? TextStyle.FULL : TextStyle.NARROW);
					}
					else
					{
						throw tooMany(cur);
					}
					return;
				case 'w':
				case 'W':
				case 'Y':
					if ((cur == 'w' && count > 2) || (cur == 'W' && count > 1))
					{
						throw tooMany(cur);
					}
					appendInternal(new WeekBasedElement(cur, count));
					return;
				case 'E':
					if (count > 5)
					{
						throw tooMany(cur);
					}
					appendText(ChronoField.DAY_OF_WEEK, count == 4 ? TextStyle.FULL : count == 5 ? TextStyle.NARROW : TextStyle.SHORT);
					return;
				case 'e':
				// Java rejects "cc" and any e or c run longer than five letters; this stub treats
				// "cc" as "ee" and maps six or more letters to SHORT.
				case 'c':
					if (count <= 2)
					{
						appendInternal(new WeekBasedElement('e', count));
					}
					else
					{
						appendText(ChronoField.DAY_OF_WEEK, count == 4 ? TextStyle.FULL : count == 5 ? TextStyle.NARROW : TextStyle.SHORT);
					}
					return;
				case 'a':
					if (count != 1)
					{
						throw tooMany(cur);
					}
					appendText(ChronoField.AMPM_OF_DAY, TextStyle.SHORT);
					return;
				case 'd':
					smallValue(ChronoField.DAY_OF_MONTH, count, cur);
					return;
				case 'h':
					smallValue(ChronoField.CLOCK_HOUR_OF_AMPM, count, cur);
					return;
				case 'K':
					smallValue(ChronoField.HOUR_OF_AMPM, count, cur);
					return;
				case 'k':
					smallValue(ChronoField.CLOCK_HOUR_OF_DAY, count, cur);
					return;
				case 'H':
					smallValue(ChronoField.HOUR_OF_DAY, count, cur);
					return;
				case 'm':
					smallValue(ChronoField.MINUTE_OF_HOUR, count, cur);
					return;
				case 's':
					smallValue(ChronoField.SECOND_OF_MINUTE, count, cur);
					return;
				case 'D':
					if (count == 1)
					{
						appendValue(ChronoField.DAY_OF_YEAR);
					}
					else if (count <= 3)
					{
						appendValue(ChronoField.DAY_OF_YEAR, count, 3, SignStyle.NOT_NEGATIVE);
					}
					else
					{
						throw tooMany(cur);
					}
					return;
				case 'S':
					appendFraction(ChronoField.NANO_OF_SECOND, count, count, false);
					return;
				case 'A':
					appendValue(ChronoField.MILLI_OF_DAY, count, 19, SignStyle.NOT_NEGATIVE);
					return;
				case 'n':
					appendValue(ChronoField.NANO_OF_SECOND, count, 19, SignStyle.NOT_NEGATIVE);
					return;
				case 'N':
					appendValue(ChronoField.NANO_OF_DAY, count, 19, SignStyle.NOT_NEGATIVE);
					return;
				case 'V':
					if (count != 2)
					{
						throw new java.lang.IllegalArgumentException("Pattern letter count must be 2: " + cur);
					}
					appendZoneId();
					return;
				case 'z':
					if (count > 4)
					{
						throw tooMany(cur);
					}
					appendZoneText(count == 4);
					return;
				case 'O':
					if (count != 1 && count != 4)
					{
						throw new java.lang.IllegalArgumentException("Pattern letter count must be 1 or 4: " + cur);
					}
					appendLocalizedOffset(count == 4);
					return;
				case 'X':
					if (count > 5)
					{
						throw tooMany(cur);
					}
					appendOffset(OffsetElement.PATTERNS[count + (count == 1 ? 0 : 1)], "Z");
					return;
				case 'x':
					if (count > 5)
					{
						throw tooMany(cur);
					}
					string zero = count == 1 ? "+00" : (count % 2 == 0 ? "+0000" : "+00:00");
					appendOffset(OffsetElement.PATTERNS[count + (count == 1 ? 0 : 1)], zero);
					return;
				case 'Z':
					if (count < 4)
					{
						appendOffset("+HHMM", "+0000");
					}
					else if (count == 4)
					{
						appendLocalizedOffset(true);
					}
					else if (count == 5)
					{
						appendOffset("+HH:MM:ss", "Z");
					}
					else
					{
						throw tooMany(cur);
					}
					return;
				// Java reads 'p' as a pad modifier for the next field; this stub throws for it as
				// an unknown letter.
				default:
					throw new java.lang.IllegalArgumentException("Unknown pattern letter: " + cur);
			}
		}

		private void smallValue(TemporalField field, int count, char cur)
		{
			if (count == 1)
			{
				appendValue(field);
			}
			else if (count == 2)
			{
				appendValue(field, 2);
			}
			else
			{
				throw tooMany(cur);
			}
		}

		private static java.lang.IllegalArgumentException tooMany(char cur)
		{
			return new java.lang.IllegalArgumentException("Too many pattern letters: " + cur);
		}
	}
}
