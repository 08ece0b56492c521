// Replacement for the Java runtime (JDK): the printer-parsers of java.time.format.DateTimeFormatterBuilder (numbers, fractions, text, offsets, zones).

using System.Collections.Generic;
using System.Globalization;
using System.Text;
using java.time.temporal;

namespace java.time.format
{
	public sealed partial class DateTimeFormatterBuilder
	{
		internal enum SignStyle
		{
			NORMAL,
			ALWAYS,
			NEVER,
			NOT_NEGATIVE,
			EXCEEDS_PAD
		}

		internal enum TextStyle
		{
			FULL,
			SHORT,
			NARROW
		}

		// What printing sees: the temporal, the locale, and whether it is inside an optional section.
		internal sealed class PrintContext
		{
			internal TemporalAccessor temporal;
			internal java.util.Locale locale;
			internal ZoneId overrideZone;
			internal int optional;

			internal long? getValue(TemporalField field)
			{
				if (temporal.isSupported(field))
				{
					return temporal.getLong(field);
				}
				if (optional > 0)
				{
					return null;
				}
				throw new UnsupportedTemporalTypeException("Unsupported field: " + field);
			}

			// The zone id of the temporal (or the formatter's zone), not an offset standing for it.
			internal ZoneId getZone()
			{
				ZoneId zone = temporal is ZonedDateTime zdt ? zdt.getZone() : temporal is Parsed p ? p.zone : overrideZone;
				if (zone == null && optional == 0)
				{
					throw new DateTimeException("Unable to extract value: " + temporal.GetType().FullName);
				}
				return zone;
			}
		}

		// What parsing builds: the fields parsed so far.
		internal sealed class ParseContext
		{
			internal java.util.Locale locale;
			internal bool caseSensitive = true;
			internal Parsed parsed = new Parsed();

			internal bool matches(string text, int position, string expected)
			{
				if (position + expected.Length > text.Length)
				{
					return false;
				}
				return string.Compare(text, position, expected, 0, expected.Length, caseSensitive ? global::System.StringComparison.Ordinal : global::System.StringComparison.OrdinalIgnoreCase) == 0;
			}

			internal int setField(TemporalField field, long value, int errorPos, int successPos)
			{
				return parsed.setField(field, value) ? successPos : ~errorPos;
			}
		}

		internal abstract class Element
		{
			// Prints; false when a field is missing inside an optional section.
			internal abstract bool format(PrintContext context, StringBuilder buf);

			// Parses from a position: the position after the text taken, or the complement of the error position.
			internal abstract int parse(ParseContext context, string text, int position);
		}

		internal sealed class CompositeElement : Element
		{
			private readonly Element[] elements;
			private readonly bool optional;

			internal CompositeElement(Element[] elements, bool optional)
			{
				this.elements = elements;
				this.optional = optional;
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				int length = buf.Length;
				if (optional)
				{
					context.optional++;
				}
				try
				{
					foreach (Element element in elements)
					{
						if (!element.format(context, buf))
						{
							buf.Length = length;
							return true;
						}
					}
				}
				finally
				{
					if (optional)
					{
						context.optional--;
					}
				}
				return true;
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				if (optional)
				{
					Parsed saved = context.parsed.copy();
					int pos = position;
					foreach (Element element in elements)
					{
						pos = element.parse(context, text, pos);
						if (pos < 0)
						{
							context.parsed = saved;
							return position;
						}
					}
					return pos;
				}
				foreach (Element element in elements)
				{
					position = element.parse(context, text, position);
					if (position < 0)
					{
						break;
					}
				}
				return position;
			}
		}

		internal sealed class LiteralElement : Element
		{
			private readonly string literal;

			internal LiteralElement(string literal)
			{
				this.literal = literal;
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				buf.Append(literal);
				return true;
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				if (position > text.Length || position < 0)
				{
					throw new java.lang.IndexOutOfBoundsException();
				}
				return context.matches(text, position, literal) ? position + literal.Length : ~position;
			}
		}

		internal sealed class DefaultValueElement : Element
		{
			private readonly TemporalField field;
			private readonly long value;

			internal DefaultValueElement(TemporalField field, long value)
			{
				this.field = field;
				this.value = value;
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				return true;
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				if (!context.parsed.fieldValues.ContainsKey(field))
				{
					context.parsed.setField(field, value);
				}
				return position;
			}
		}

		internal class NumberElement : Element
		{
			private static readonly long[] EXCEED_POINTS = { 0L, 10L, 100L, 1000L, 10000L, 100000L, 1000000L, 10000000L, 100000000L, 1000000000L, 10000000000L };

			internal readonly TemporalField field;
			internal readonly int minWidth;
			internal readonly int maxWidth;
			internal readonly SignStyle signStyle;
			internal readonly int subsequentWidth;

			internal NumberElement(TemporalField field, int minWidth, int maxWidth, SignStyle signStyle)
				: this(field, minWidth, maxWidth, signStyle, 0)
			{
			}

			protected NumberElement(TemporalField field, int minWidth, int maxWidth, SignStyle signStyle, int subsequentWidth)
			{
				this.field = field;
				this.minWidth = minWidth;
				this.maxWidth = maxWidth;
				this.signStyle = signStyle;
				this.subsequentWidth = subsequentWidth;
			}

			internal virtual NumberElement withFixedWidth()
			{
				return subsequentWidth == -1 ? this : new NumberElement(field, minWidth, maxWidth, signStyle, -1);
			}

			internal virtual NumberElement withSubsequentWidth(int width)
			{
				return new NumberElement(field, minWidth, maxWidth, signStyle, subsequentWidth + width);
			}

			protected virtual long getValue(PrintContext context, long value)
			{
				return value;
			}

			protected virtual bool isFixedWidth()
			{
				return subsequentWidth == -1 || (subsequentWidth > 0 && minWidth == maxWidth && signStyle == SignStyle.NOT_NEGATIVE);
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				long? valueLong = context.getValue(field);
				if (valueLong == null)
				{
					return false;
				}
				long value = getValue(context, valueLong.Value);
				string str = value == long.MinValue ? "9223372036854775808" : global::System.Math.Abs(value).ToString(CultureInfo.InvariantCulture);
				if (str.Length > maxWidth)
				{
					throw new DateTimeException("Field " + field + " cannot be printed as the value " + value + " exceeds the maximum print width of " + maxWidth);
				}
				if (value >= 0)
				{
					if (signStyle == SignStyle.EXCEEDS_PAD)
					{
						if (minWidth < 19 && value >= EXCEED_POINTS[global::System.Math.Min(minWidth, 10)])
						{
							buf.Append('+');
						}
					}
					else if (signStyle == SignStyle.ALWAYS)
					{
						buf.Append('+');
					}
				}
				else
				{
					if (signStyle == SignStyle.NOT_NEGATIVE)
					{
						throw new DateTimeException("Field " + field + " cannot be printed as the value " + value + " cannot be negative according to the SignStyle");
					}
					// With SignStyle.NEVER a negative value still gets '-' here; Java prints only
					// its digits.
					buf.Append('-');
				}
				buf.Append('0', global::System.Math.Max(0, minWidth - str.Length)).Append(str);
				return true;
			}

			/// <summary>
			/// Signs are judged as in Java's strict parsing whatever the formatter's strict flag,
			/// which reaches only resolving: NORMAL takes only '-', NEVER and NOT_NEGATIVE take
			/// none, and the fixedWidth argument goes unused. Java's lenient parsing also takes '+'
			/// under NORMAL, and takes any sign under NEVER or NOT_NEGATIVE for a field of varying
			/// width. The width checks below likewise always use minWidth and maxWidth, not the
			/// looser lenient bounds.
			/// </summary>
			private bool signAllowed(bool positive, bool fixedWidth)
			{
				switch (signStyle)
				{
					case SignStyle.NORMAL:
						return !positive;
					case SignStyle.ALWAYS:
					case SignStyle.EXCEEDS_PAD:
						return true;
					default:
						return false;
				}
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				int length = text.Length;
				if (position == length)
				{
					return ~position;
				}
				char sign = text[position];
				bool negative = false;
				bool positive = false;
				if (sign == '+')
				{
					if (!signAllowed(true, isFixedWidth()))
					{
						return ~position;
					}
					positive = true;
					position++;
				}
				else if (sign == '-')
				{
					if (!signAllowed(false, isFixedWidth()))
					{
						return ~position;
					}
					negative = true;
					position++;
				}
				else if (signStyle == SignStyle.ALWAYS)
				{
					return ~position;
				}
				int effMinWidth = minWidth;
				int minEndPos = position + effMinWidth;
				if (minEndPos > length)
				{
					return ~position;
				}
				int effMaxWidth = maxWidth + global::System.Math.Max(subsequentWidth, 0);
				long total = 0;
				int pos = position;
				for (int pass = 0; pass < 2; pass++)
				{
					int maxEndPos = global::System.Math.Min(pos + effMaxWidth, length);
					while (pos < maxEndPos)
					{
						char ch = text[pos++];
						if (ch < '0' || ch > '9')
						{
							pos--;
							if (pos < minEndPos)
							{
								return ~position;
							}
							break;
						}
						// A nineteenth digit fails the parse here; Java carries on in BigInteger
						// and keeps as many leading digits as fit in a long, leaving the rest
						// unparsed.
						if (pos - position > 18)
						{
							return ~position;
						}
						total = total * 10 + (ch - '0');
					}
					if (subsequentWidth > 0 && pass == 0)
					{
						int parseLen = pos - position;
						effMaxWidth = global::System.Math.Max(effMinWidth, parseLen - subsequentWidth);
						pos = position;
						total = 0;
					}
					else
					{
						break;
					}
				}
				if (negative)
				{
					if (total == 0)
					{
						return ~(position - 1);
					}
					total = -total;
				}
				else if (signStyle == SignStyle.EXCEEDS_PAD)
				{
					int parseLen = pos - position;
					if (positive)
					{
						if (parseLen <= minWidth)
						{
							return ~(position - 1);
						}
					}
					else if (parseLen > minWidth)
					{
						return ~position;
					}
				}
				return setValue(context, total, position, pos);
			}

			protected virtual int setValue(ParseContext context, long value, int errorPos, int successPos)
			{
				return context.setField(field, value, errorPos, successPos);
			}
		}

		// Two (or more) digits of a year from a base: 2-digit text parses into [base, base + 100).
		internal sealed class ReducedElement : NumberElement
		{
			private static readonly long[] RANGE = { 1L, 10L, 100L, 1000L, 10000L, 100000L, 1000000L, 10000000L, 100000000L, 1000000000L, 10000000000L };

			private readonly int baseValue;

			internal ReducedElement(TemporalField field, int minWidth, int maxWidth, int baseValue)
				: this(field, minWidth, maxWidth, baseValue, 0)
			{
			}

			private ReducedElement(TemporalField field, int minWidth, int maxWidth, int baseValue, int subsequentWidth)
				: base(field, minWidth, maxWidth, SignStyle.NOT_NEGATIVE, subsequentWidth)
			{
				this.baseValue = baseValue;
			}

			internal override NumberElement withFixedWidth()
			{
				return subsequentWidth == -1 ? this : new ReducedElement(field, minWidth, maxWidth, baseValue, -1);
			}

			internal override NumberElement withSubsequentWidth(int width)
			{
				return new ReducedElement(field, minWidth, maxWidth, baseValue, subsequentWidth + width);
			}

			protected override long getValue(PrintContext context, long value)
			{
				long absValue = global::System.Math.Abs(value);
				if (value >= baseValue && value < baseValue + RANGE[minWidth])
				{
					return absValue % RANGE[minWidth];
				}
				return absValue % RANGE[maxWidth];
			}

			protected override int setValue(ParseContext context, long value, int errorPos, int successPos)
			{
				int parseLen = successPos - errorPos;
				if (parseLen == minWidth && value >= 0)
				{
					long range = RANGE[minWidth];
					long lastPart = baseValue % range;
					long basePart = baseValue - lastPart;
					value = baseValue > 0 ? basePart + value : basePart - value;
					if (value < baseValue)
					{
						value += range;
					}
				}
				return context.setField(field, value, errorPos, successPos);
			}
		}

		// The fraction of a second: at least minWidth and at most maxWidth digits, after a point if decimalPoint.
		internal sealed class FractionElement : Element
		{
			private readonly TemporalField field;
			private readonly int minWidth;
			private readonly int maxWidth;
			private readonly bool decimalPoint;

			internal FractionElement(TemporalField field, int minWidth, int maxWidth, bool decimalPoint)
			{
				this.field = field;
				this.minWidth = minWidth;
				this.maxWidth = maxWidth;
				this.decimalPoint = decimalPoint;
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				long? value = context.getValue(field);
				if (value == null)
				{
					return false;
				}
				// The value is taken as nine digits of a nanosecond count, which matches Java only
				// for NANO_OF_SECOND; Java scales any field by its range, so a MILLI_OF_SECOND of
				// 5 prints there as .005.
				string digits = value.Value.ToString("000000000", CultureInfo.InvariantCulture);
				int scale = digits.TrimEnd('0').Length;
				if (scale == 0)
				{
					if (minWidth > 0)
					{
						if (decimalPoint)
						{
							buf.Append('.');
						}
						buf.Append('0', minWidth);
					}
					return true;
				}
				int outputScale = global::System.Math.Min(global::System.Math.Max(scale, minWidth), maxWidth);
				if (decimalPoint)
				{
					buf.Append('.');
				}
				buf.Append(digits, 0, outputScale);
				return true;
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				int length = text.Length;
				if (position == length)
				{
					return minWidth > 0 ? ~position : position;
				}
				if (decimalPoint)
				{
					if (text[position] != '.')
					{
						return minWidth > 0 ? ~position : position;
					}
					position++;
				}
				int minEndPos = position + minWidth;
				if (minEndPos > length)
				{
					return ~position;
				}
				int maxEndPos = global::System.Math.Min(position + maxWidth, length);
				long total = 0;
				int pos = position;
				while (pos < maxEndPos)
				{
					char ch = text[pos++];
					if (ch < '0' || ch > '9')
					{
						if (pos < minEndPos)
						{
							return ~position;
						}
						pos--;
						break;
					}
					total = total * 10 + (ch - '0');
				}
				// The digits read are likewise padded to nine places as nanoseconds, where Java
				// turns the fraction back into a value through the field's range.
				for (int i = pos - position; i < 9; i++)
				{
					total *= 10;
				}
				return context.setField(field, total, position, pos);
			}
		}

		// Month, day-of-week, am/pm and era names of the locale.
		internal sealed class TextElement : Element
		{
			private readonly TemporalField field;
			private readonly TextStyle style;

			internal TextElement(TemporalField field, TextStyle style)
			{
				this.field = field;
				this.style = style;
			}

			internal static string[] texts(TemporalField field, TextStyle style, java.util.Locale locale, bool genitive)
			{
				DateTimeFormatInfo info = locale.toCulture().DateTimeFormat;
				string[] full;
				string[] shortNames;
				if (field == ChronoField.MONTH_OF_YEAR)
				{
					full = genitive ? info.MonthGenitiveNames : info.MonthNames;
					shortNames = genitive ? info.AbbreviatedMonthGenitiveNames : info.AbbreviatedMonthNames;
				}
				else if (field == ChronoField.DAY_OF_WEEK)
				{
					full = new string[7];
					shortNames = new string[7];
					for (int i = 0; i < 7; i++)
					{
						full[i] = info.DayNames[(i + 1) % 7];
						shortNames[i] = info.AbbreviatedDayNames[(i + 1) % 7];
					}
				}
				else if (field == ChronoField.AMPM_OF_DAY)
				{
					string am = string.IsNullOrEmpty(info.AMDesignator) ? "AM" : info.AMDesignator;
					string pm = string.IsNullOrEmpty(info.PMDesignator) ? "PM" : info.PMDesignator;
					return new[] { am, pm };
				}
				else if (field == IsoFields.QUARTER_OF_YEAR)
				{
					// Quarter and era names here are English for every locale; Java takes them
					// from the locale's data.
					full = new[] { "1st quarter", "2nd quarter", "3rd quarter", "4th quarter" };
					shortNames = new[] { "Q1", "Q2", "Q3", "Q4" };
				}
				else if (field == ChronoField.ERA)
				{
					full = new[] { "Before Christ", "Anno Domini" };
					shortNames = new[] { "BC", "AD" };
				}
				else
				{
					return null;
				}
				if (style == TextStyle.FULL)
				{
					return full;
				}
				if (style == TextStyle.SHORT)
				{
					return shortNames;
				}
				// Narrow names are the first letter of each full name here; Java uses the locale's
				// own narrow names.
				string[] narrow = new string[full.Length];
				for (int i = 0; i < full.Length; i++)
				{
					narrow[i] = full[i].Length == 0 ? "" : full[i].Substring(0, 1);
				}
				return narrow;
			}

			private long firstValue()
			{
				return field == ChronoField.MONTH_OF_YEAR || field == ChronoField.DAY_OF_WEEK || field == IsoFields.QUARTER_OF_YEAR ? 1 : 0;
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				long? value = context.getValue(field);
				if (value == null)
				{
					return false;
				}
				string[] names = texts(field, style, context.locale, true);
				long index = value.Value - firstValue();
				if (names == null || index < 0 || index >= names.Length || names[index].Length == 0)
				{
					buf.Append(value.Value);
				}
				else
				{
					buf.Append(names[index]);
				}
				return true;
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				if (position > text.Length || position < 0)
				{
					throw new java.lang.IndexOutOfBoundsException();
				}
				int best = -1;
				long bestValue = 0;
				foreach (bool genitive in new[] { true, false })
				{
					string[] names = texts(field, style, context.locale, genitive);
					if (names == null)
					{
						break;
					}
					for (int i = 0; i < names.Length; i++)
					{
						if (names[i].Length > best && context.matches(text, position, names[i]))
						{
							best = names[i].Length;
							bestValue = i + firstValue();
						}
					}
				}
				// A field for which texts gives null cannot be parsed here; Java parses such a
				// field as a number.
				if (best <= 0)
				{
					return ~position;
				}
				return context.setField(field, bestValue, position, position + best);
			}
		}

		// An offset such as +01:00 by one of Java's offset patterns, with its text for zero ("Z", "+0000").
		internal sealed class OffsetElement : Element
		{
			internal static readonly string[] PATTERNS = { "+HH", "+HHmm", "+HH:mm", "+HHMM", "+HH:MM", "+HHMMss", "+HH:MM:ss", "+HHMMSS", "+HH:MM:SS" };

			private readonly string noOffsetText;
			private readonly int type;

			internal OffsetElement(string pattern, string noOffsetText)
			{
				this.noOffsetText = noOffsetText;
				this.type = global::System.Array.IndexOf(PATTERNS, pattern);
				if (type < 0)
				{
					throw new java.lang.IllegalArgumentException("Invalid zone offset pattern: " + pattern);
				}
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				long? offsetSecs = context.getValue(ChronoField.OFFSET_SECONDS);
				if (offsetSecs == null)
				{
					return false;
				}
				int totalSecs = (int)offsetSecs.Value;
				if (totalSecs == 0)
				{
					buf.Append(noOffsetText);
					return true;
				}
				int absHours = global::System.Math.Abs(totalSecs / 3600 % 100);
				int absMinutes = global::System.Math.Abs(totalSecs / 60 % 60);
				int absSeconds = global::System.Math.Abs(totalSecs % 60);
				int bufPos = buf.Length;
				int output = absHours;
				buf.Append(totalSecs < 0 ? "-" : "+").Append(absHours.ToString("00"));
				if (type >= 3 || (type >= 1 && absMinutes > 0))
				{
					buf.Append(type % 2 == 0 ? ":" : "").Append(absMinutes.ToString("00"));
					output += absMinutes;
					if (type >= 7 || (type >= 5 && absSeconds > 0))
					{
						buf.Append(type % 2 == 0 ? ":" : "").Append(absSeconds.ToString("00"));
						output += absSeconds;
					}
				}
				if (output == 0)
				{
					buf.Length = bufPos;
					buf.Append(noOffsetText);
				}
				return true;
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				int length = text.Length;
				int noOffsetLen = noOffsetText.Length;
				if (noOffsetLen == 0)
				{
					if (position == length)
					{
						return context.setField(ChronoField.OFFSET_SECONDS, 0, position, position);
					}
				}
				else
				{
					if (position == length)
					{
						return ~position;
					}
					if (context.matches(text, position, noOffsetText))
					{
						return context.setField(ChronoField.OFFSET_SECONDS, 0, position, position + noOffsetLen);
					}
				}
				char sign = text[position];
				if (sign == '+' || sign == '-')
				{
					int negative = sign == '-' ? -1 : 1;
					int[] array = new int[4];
					array[0] = position + 1;
					if (!(parseNumber(array, 1, text, true) || parseNumber(array, 2, text, type >= 3) || parseNumber(array, 3, text, false)))
					{
						long offsetSecs = negative * (array[1] * 3600L + array[2] * 60L + array[3]);
						return context.setField(ChronoField.OFFSET_SECONDS, offsetSecs, position, array[0]);
					}
				}
				if (noOffsetLen == 0)
				{
					return context.setField(ChronoField.OFFSET_SECONDS, 0, position, position);
				}
				return ~position;
			}

			// True when a required part is missing (the parse fails).
			private bool parseNumber(int[] array, int arrayIndex, string text, bool required)
			{
				if ((type + 3) / 2 < arrayIndex)
				{
					return false;
				}
				int pos = array[0];
				if (type % 2 == 0 && arrayIndex > 1)
				{
					if (pos + 1 > text.Length || text[pos] != ':')
					{
						return required;
					}
					pos++;
				}
				if (pos + 2 > text.Length)
				{
					return required;
				}
				char ch1 = text[pos++];
				char ch2 = text[pos++];
				if (ch1 < '0' || ch1 > '9' || ch2 < '0' || ch2 > '9')
				{
					return required;
				}
				int value = (ch1 - '0') * 10 + (ch2 - '0');
				if (value > 59)
				{
					return required;
				}
				array[arrayIndex] = value;
				array[0] = pos;
				return false;
			}
		}

		// GMT, GMT+1 (short) or GMT+01:00 (full).
		internal sealed class LocalizedOffsetElement : Element
		{
			private readonly bool full;

			internal LocalizedOffsetElement(bool full)
			{
				this.full = full;
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				long? offsetSecs = context.getValue(ChronoField.OFFSET_SECONDS);
				if (offsetSecs == null)
				{
					return false;
				}
				buf.Append("GMT");
				int totalSecs = (int)offsetSecs.Value;
				if (totalSecs != 0)
				{
					int absHours = global::System.Math.Abs(totalSecs / 3600 % 100);
					int absMinutes = global::System.Math.Abs(totalSecs / 60 % 60);
					int absSeconds = global::System.Math.Abs(totalSecs % 60);
					buf.Append(totalSecs < 0 ? "-" : "+");
					if (full)
					{
						buf.Append(absHours.ToString("00")).Append(':').Append(absMinutes.ToString("00"));
						if (absSeconds != 0)
						{
							buf.Append(':').Append(absSeconds.ToString("00"));
						}
					}
					else
					{
						buf.Append(absHours);
						if (absMinutes != 0 || absSeconds != 0)
						{
							buf.Append(':').Append(absMinutes.ToString("00"));
							if (absSeconds != 0)
							{
								buf.Append(':').Append(absSeconds.ToString("00"));
							}
						}
					}
				}
				return true;
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				if (!context.matches(text, position, "GMT"))
				{
					return ~position;
				}
				int pos = position + 3;
				if (pos == text.Length || (text[pos] != '+' && text[pos] != '-'))
				{
					return context.setField(ChronoField.OFFSET_SECONDS, 0, position, pos);
				}
				int end = pos + 1;
				while (end < text.Length && ((text[end] >= '0' && text[end] <= '9') || text[end] == ':'))
				{
					end++;
				}
				string offset = text.Substring(pos, end - pos);
				// Both styles accept every form that ZoneOffset.parseOffsetSeconds takes, such as
				// +0100 or +1. Java reads only its style's own form and so does not take all of
				// GMT+0100 in either style.
				int seconds = ZoneOffset.parseOffsetSeconds(offset);
				if (seconds == int.MinValue)
				{
					return ~pos;
				}
				return context.setField(ChronoField.OFFSET_SECONDS, seconds, position, end);
			}
		}

		// A zone id (VV), printed as the id and parsed as an offset, "Z", UTC/GMT/UT or a region id.
		internal class ZoneIdElement : Element
		{
			internal override bool format(PrintContext context, StringBuilder buf)
			{
				ZoneId zone = context.temporal is ZonedDateTime || context.temporal is Parsed || context.overrideZone != null
					? context.getZone() : Temporals.zone(context.temporal);
				if (zone == null)
				{
					if (context.optional > 0)
					{
						return false;
					}
					throw new DateTimeException("Unable to extract ZoneId from temporal " + context.temporal);
				}
				buf.Append(zone.getId());
				return true;
			}

			internal static bool isZoneChar(char c)
			{
				return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '/' || c == '_' || c == '-' || c == '+' || c == '~' || c == '.' || c == ':';
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				int end = position;
				while (end < text.Length && isZoneChar(text[end]))
				{
					end++;
				}
				for (; end > position; end--)
				{
					ZoneId zone = toZone(text.Substring(position, end - position));
					if (zone != null)
					{
						context.parsed.zone = zone;
						return end;
					}
				}
				return ~position;
			}

			internal static ZoneId toZone(string id)
			{
				try
				{
					return ZoneId.of(id);
				}
				catch (DateTimeException)
				{
					return null;
				}
			}
		}

		// A zone name (z, zzzz): the zone's short or long name, or its id where it has none.
		internal sealed class ZoneTextElement : ZoneIdElement
		{
			private static readonly Dictionary<string, string> abbreviations = new Dictionary<string, string>
			{
				{ "EST", "America/New_York" }, { "EDT", "America/New_York" }, { "CST", "America/Chicago" }, { "CDT", "America/Chicago" },
				{ "MST", "America/Denver" }, { "MDT", "America/Denver" }, { "PST", "America/Los_Angeles" }, { "PDT", "America/Los_Angeles" },
				{ "CET", "Europe/Paris" }, { "CEST", "Europe/Paris" }, { "BST", "Europe/London" }, { "EET", "Europe/Athens" },
				{ "EEST", "Europe/Athens" }, { "WET", "Europe/Lisbon" }, { "WEST", "Europe/Lisbon" },
			};

			private readonly bool full;

			internal ZoneTextElement(bool full)
			{
				this.full = full;
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				ZoneId zone = context.getZone();
				if (zone == null)
				{
					return false;
				}
				string name = zone.getId();
				if (zone is ZoneRegion region)
				{
					// Without an instant in the temporal, the name in force now is printed, and
					// getName takes no locale; Java prints the zone's generic name in that case
					// and uses the formatter's locale.
					long epochSecond = context.temporal.isSupported(ChronoField.INSTANT_SECONDS)
						? context.temporal.getLong(ChronoField.INSTANT_SECONDS) : Instant.now().getEpochSecond();
					name = region.getName(epochSecond, full);
				}
				buf.Append(name);
				return true;
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				int end = position;
				while (end < text.Length && isZoneChar(text[end]))
				{
					end++;
				}
				string id;
				// Only the fifteen abbreviations above are read as names, each as the region
				// listed, and they are matched by exact case. Java matches the locale's short and
				// long names of every zone and follows the formatter's case setting.
				if (end > position && abbreviations.TryGetValue(text.Substring(position, end - position), out id))
				{
					context.parsed.zone = ZoneId.of(id);
					return end;
				}
				return base.parse(context, text, position);
			}
		}

		// The locale's date and/or time pattern for a style (ofLocalizedDate).
		internal sealed class LocalizedElement : Element
		{
			private readonly FormatStyle dateStyle;
			private readonly FormatStyle timeStyle;

			internal LocalizedElement(FormatStyle dateStyle, FormatStyle timeStyle)
			{
				this.dateStyle = dateStyle;
				this.timeStyle = timeStyle;
			}

			private Element formatter(java.util.Locale locale)
			{
				string pattern = java.text.DateFormat.localizedPattern(dateStyle == null ? -1 : dateStyle.ordinal(), timeStyle == null ? -1 : timeStyle.ordinal(), locale);
				return new DateTimeFormatterBuilder().appendPattern(pattern).toFormatter(locale).printerParser;
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				return formatter(context.locale).format(context, buf);
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				return formatter(context.locale).parse(context, text, position);
			}
		}

		// An instant in UTC as ISO-8601 (2011-12-03T10:15:30Z), parsed into instant seconds and nanoseconds.
		internal sealed class InstantElement : Element
		{
			internal override bool format(PrintContext context, StringBuilder buf)
			{
				long? seconds = context.getValue(ChronoField.INSTANT_SECONDS);
				if (seconds == null)
				{
					return false;
				}
				long nanos = context.temporal.isSupported(ChronoField.NANO_OF_SECOND) ? context.temporal.getLong(ChronoField.NANO_OF_SECOND) : 0;
				buf.Append(Instant.ofEpochSecond(seconds.Value, nanos).toString());
				return true;
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				DateTimeFormatter local = new DateTimeFormatterBuilder().append(DateTimeFormatter.ISO_LOCAL_DATE).appendLiteral("T")
					.appendValue(ChronoField.HOUR_OF_DAY, 2).appendLiteral(":").appendValue(ChronoField.MINUTE_OF_HOUR, 2).appendLiteral(":")
					.appendValue(ChronoField.SECOND_OF_MINUTE, 2).appendFraction(ChronoField.NANO_OF_SECOND, 0, 9, true).appendLiteral("Z")
					.toFormatter(context.locale, true);
				ParseContext inner = new ParseContext();
				inner.locale = context.locale;
				inner.caseSensitive = context.caseSensitive;
				int pos = local.printerParser.parse(inner, text, position);
				if (pos < 0)
				{
					return pos;
				}
				Dictionary<TemporalField, long> f = inner.parsed.fieldValues;
				long yearParsed = f[ChronoField.YEAR];
				LocalDate date = LocalDate.of((int)yearParsed, (int)f[ChronoField.MONTH_OF_YEAR], (int)f[ChronoField.DAY_OF_MONTH]);
				long nano;
				f.TryGetValue(ChronoField.NANO_OF_SECOND, out nano);
				// The seconds are summed straight from the parsed fields, with no leap-second or
				// end-of-day step. Java turns 23:59:60 into 23:59:59 and marks a leap second, and
				// turns 24:00:00 into midnight of the next day.
				long seconds = date.toEpochDay() * 86400L + f[ChronoField.HOUR_OF_DAY] * 3600L + f[ChronoField.MINUTE_OF_HOUR] * 60L + f[ChronoField.SECOND_OF_MINUTE];
				int successPos = pos;
				successPos = context.setField(ChronoField.INSTANT_SECONDS, seconds, position, successPos);
				return successPos < 0 ? successPos : context.setField(ChronoField.NANO_OF_SECOND, nano, position, successPos);
			}
		}

		// A field of the locale's week rules (e/c: day of week, W: week of month, w: week of week-based year, Y: week-based year).
		internal sealed class WeekBasedElement : Element
		{
			private readonly char letter;
			private readonly int count;

			internal WeekBasedElement(char letter, int count)
			{
				this.letter = letter;
				this.count = count;
			}

			private Element element(java.util.Locale locale)
			{
				WeekFields rules = WeekFields.of(locale);
				switch (letter)
				{
					case 'e':
						return new NumberElement(rules.dayOfWeek, count, count, SignStyle.NOT_NEGATIVE);
					case 'W':
						return new NumberElement(rules.weekOfMonth, 1, 1, SignStyle.NOT_NEGATIVE);
					case 'w':
						return new NumberElement(rules.weekOfWeekBasedYear, count, 2, SignStyle.NOT_NEGATIVE);
					default:
						if (count == 2)
						{
							return new ReducedElement(rules.weekBasedYear, 2, 2, 2000);
						}
						return new NumberElement(rules.weekBasedYear, count, 19, count < 4 ? SignStyle.NORMAL : SignStyle.EXCEEDS_PAD);
				}
			}

			internal override bool format(PrintContext context, StringBuilder buf)
			{
				return element(context.locale).format(context, buf);
			}

			internal override int parse(ParseContext context, string text, int position)
			{
				return element(context.locale).parse(context, text, position);
			}
		}

		internal DateTimeFormatterBuilder append(DateTimeFormatter formatter)
		{
			return appendInternal(formatter.printerParser);
		}
	}
}
