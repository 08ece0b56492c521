// Replacement for the Java runtime (JDK): java.time.format.DateTimeFormatter, formatting and parsing java.time values by Java's patterns.

using java.time.temporal;

namespace java.time.format
{
	public sealed class DateTimeFormatter : java.lang.Object
	{
		internal static readonly DateTimeFormatter ISO_LOCAL_DATE = new DateTimeFormatterBuilder()
			.appendValue(ChronoField.YEAR, 4, 10, DateTimeFormatterBuilder.SignStyle.EXCEEDS_PAD).appendLiteral("-")
			.appendValue(ChronoField.MONTH_OF_YEAR, 2).appendLiteral("-").appendValue(ChronoField.DAY_OF_MONTH, 2)
			.toFormatter(java.util.Locale.US, true);

		internal static readonly DateTimeFormatter ISO_LOCAL_TIME = new DateTimeFormatterBuilder()
			.appendValue(ChronoField.HOUR_OF_DAY, 2).appendLiteral(":").appendValue(ChronoField.MINUTE_OF_HOUR, 2)
			.optionalStart().appendLiteral(":").appendValue(ChronoField.SECOND_OF_MINUTE, 2)
			.optionalStart().appendFraction(ChronoField.NANO_OF_SECOND, 0, 9, true)
			.toFormatter(java.util.Locale.US, true);

		internal static readonly DateTimeFormatter ISO_LOCAL_DATE_TIME = new DateTimeFormatterBuilder()
			.append(ISO_LOCAL_DATE).appendLiteral("T").append(ISO_LOCAL_TIME)
			.toFormatter(java.util.Locale.US, true).caseInsensitive();

		internal static readonly DateTimeFormatter ISO_OFFSET_DATE_TIME = new DateTimeFormatterBuilder()
			.append(ISO_LOCAL_DATE_TIME).appendOffset("+HH:MM:ss", "Z")
			.toFormatter(java.util.Locale.US, true).caseInsensitive();

		internal static readonly DateTimeFormatter ISO_ZONED_DATE_TIME = new DateTimeFormatterBuilder()
			.append(ISO_OFFSET_DATE_TIME).optionalStart().appendLiteral("[").appendZoneId().appendLiteral("]")
			.toFormatter(java.util.Locale.US, true).caseInsensitive();

		internal static readonly DateTimeFormatter ISO_INSTANT = new DateTimeFormatterBuilder()
			.appendInstant().toFormatter(java.util.Locale.US, true).caseInsensitive();

		internal readonly DateTimeFormatterBuilder.CompositeElement printerParser;
		private readonly java.util.Locale locale;
		private readonly bool strict;
		private readonly ZoneId zone;
		private bool caseSensitive = true;

		internal DateTimeFormatter(DateTimeFormatterBuilder.CompositeElement printerParser, java.util.Locale locale, bool strict, ZoneId zone)
		{
			this.printerParser = printerParser;
			this.locale = locale;
			this.strict = strict;
			this.zone = zone;
		}

		/// <summary>
		/// The flag covers the whole formatter; Java's parseCaseInsensitive and parseCaseSensitive
		/// switch it only from their place in the builder onward.
		/// </summary>
		private DateTimeFormatter caseInsensitive()
		{
			caseSensitive = false;
			return this;
		}

		public static DateTimeFormatter ofPattern(string pattern)
		{
			return new DateTimeFormatterBuilder().appendPattern(pattern).toFormatter();
		}

		public static DateTimeFormatter ofPattern(string pattern, java.util.Locale locale)
		{
			return new DateTimeFormatterBuilder().appendPattern(pattern).toFormatter(locale);
		}

		public static DateTimeFormatter ofLocalizedDate(FormatStyle dateStyle)
		{
			if (dateStyle == null)
			{
				throw new java.lang.NullPointerException("dateStyle");
			}
			return new DateTimeFormatterBuilder().appendLocalized(dateStyle, null).toFormatter();
		}

		public DateTimeFormatter withZone(ZoneId zone)
		{
			DateTimeFormatter copy = new DateTimeFormatter(printerParser, locale, strict, zone);
			copy.caseSensitive = caseSensitive;
			return copy;
		}

		public string format(TemporalAccessor temporal)
		{
			if (temporal == null)
			{
				throw new java.lang.NullPointerException("temporal");
			}
			DateTimeFormatterBuilder.PrintContext context = new DateTimeFormatterBuilder.PrintContext();
			context.locale = locale;
			context.temporal = temporal;
			if (zone != null)
			{
				if (temporal.isSupported(ChronoField.INSTANT_SECONDS))
				{
					context.temporal = ZonedDateTime.ofInstant(Instant.from(temporal), zone);
				}
				else
				{
					context.overrideZone = zone;
				}
			}
			var buf = new global::System.Text.StringBuilder(32);
			printerParser.format(context, buf);
			return buf.ToString();
		}

		public TemporalAccessor parse(java.lang.CharSequence text)
		{
			return parseResolved(text.toString());
		}

		// Parses and hands the result to a query (LocalDate.from...), its DateTimeException becoming a DateTimeParseException.
		internal T parse<T>(java.lang.CharSequence text, global::System.Func<TemporalAccessor, T> query)
		{
			string str = text.toString();
			Parsed parsed = parseResolved(str);
			try
			{
				return query(parsed);
			}
			catch (DateTimeParseException)
			{
				throw;
			}
			catch (java.lang.RuntimeException ex)
			{
				throw new DateTimeParseException("Text '" + abbreviate(str) + "' could not be parsed: " + ex.getMessage(), str, 0, ex);
			}
		}

		private static string abbreviate(string text)
		{
			return text.Length > 64 ? text.Substring(0, 64) + "..." : text;
		}

		private Parsed parseResolved(string text)
		{
			DateTimeFormatterBuilder.ParseContext context = new DateTimeFormatterBuilder.ParseContext();
			context.locale = locale;
			context.caseSensitive = caseSensitive;
			int pos;
			try
			{
				pos = printerParser.parse(context, text, 0);
			}
			catch (DateTimeException ex)
			{
				throw new DateTimeParseException("Text '" + abbreviate(text) + "' could not be parsed: " + ex.getMessage(), text, 0, ex);
			}
			if (pos < 0)
			{
				throw new DateTimeParseException("Text '" + abbreviate(text) + "' could not be parsed at index " + ~pos, text, ~pos);
			}
			if (pos < text.Length)
			{
				throw new DateTimeParseException("Text '" + abbreviate(text) + "' could not be parsed, unparsed text found at index " + pos, text, pos);
			}
			Parsed parsed = context.parsed;
			if (parsed.zone == null && zone != null)
			{
				parsed.zone = zone;
			}
			try
			{
				parsed.resolve(strict);
			}
			catch (DateTimeException ex)
			{
				throw new DateTimeParseException("Text '" + abbreviate(text) + "' could not be parsed: " + ex.getMessage(), text, 0, ex);
			}
			return parsed;
		}

		public override string toString()
		{
			// A fixed text here; Java describes the formatter's elements, as in
			// Value(Year,4,10,EXCEEDS_PAD)'-'Value(MonthOfYear,2).
			return "DateTimeFormatter";
		}
	}
}
