/*
 * Wraps one date-time value held as an offset, zoned or local java.time form and converts between
 * those forms, legacy Date/Calendar/SQL types and Excel serial day numbers. Every constructor
 * fills the three value fields so that getters can dispatch in a fixed order: offset, then zoned,
 * then local. Local values are read in the JVM default zone whenever an instant or offset is
 * needed. The tryParse overloads turn strings and assorted objects into instances, and parse wraps
 * them to throw on failure. Each constructor also reads the date.format.mode property into
 * isLegacy, which toString later consults. Ordering, equality and hashing all use the instant.
 */
using System;
using global::java.lang;
using global::java.util;
using global::java.util.regex;
using global::java.text;
using global::java.time;
using global::java.time.format;
using global::java.time.temporal;
using global::net.obteren.env;
using global::net.obteren;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using Object = global::java.lang.Object;
using Exception = global::java.lang.Exception;
using Boolean = global::java.lang.Boolean;

namespace net.obteren.util.datetime
{
	[Implements(new string[] { "java.lang.Comparable" })]
	public sealed class IxriZa : Object, IComparable
	{
		private static Logger log;

		// The constructors leave one of odt, zdt and ldt non-null and the other two null; the
		// getters depend on this.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private OffsetDateTime odt;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ZonedDateTime zdt;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private LocalDateTime ldt;

		// Builders for the three-argument tryParse, keyed by the pattern alone or by pattern + "^"
		// + locale, so "dd/MM/yy" with fr_FR gives the key "dd/MM/yy^fr_FR".
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/time/format/DateTimeFormatter;>;")]
		private static HashMap cacheFormatDate;

		// Set once per instance at construction, so a later change to the property only affects
		// instances built afterwards.
		private Boolean isLegacy;

		// Anchored at the start: it accepts "2024-03-05" and "24-3-5T10:00" but rejects "
		// 2024-03-05" and "05/03/2024".
		private static Pattern patternStartsWithDate;

		// Last-resort pattern for tryParse(string); because the result must become an
		// OffsetDateTime, input with no zone or offset still fails here.
		private static DateTimeFormatter formatter;

		// Tried in array order after ISO LocalDate parsing fails, and the first pattern that
		// parses wins.
		private static DateTimeFormatter[] formatterLocals;

		// Base year for two-digit years: "30" reads as 1930 and "29" as 2029.
		private const int CENTURY_CUT_OFF = 1930;

		// Excel serial day 1.
		private static LocalDate jan01_1900;

		// Day after the nonexistent 29 Feb 1900 that Excel's 1900 system counts; getExcelDatetime
		// adds one extra day only for dates strictly after it.
		private static LocalDate mar01_1900;

		/// <summary>
		/// Empty static hook: calling it runs the static initializer.
		/// </summary>
		public static void __clinit()
		{
		}

		// tryParse(object) returns non-IxriZa objects unchanged, such as strings without '-' or
		// other types, so those cases end in the IllegalArgumentException.
		public static IxriZa parse(object datetime)
		{
			object o = IxriZa.tryParse(datetime);
			if (o is IxriZa)
			{
				return (IxriZa)o;
			}
			throw new IllegalArgumentException(new StringBuilder().append("Cannot convert object of type ").append(Object.instancehelper_getClass(datetime).getName()).append(" to a IxriZa").toString());
		}

		// Builds the Date from the wall-clock fields alone, so 10:00+05:00 becomes 10:00 in the
		// JVM default zone, and fractional seconds are dropped.
		public Date getDateIgnoreOffset()
		{
			OffsetDateTime offsetDateTime = this.getOffsetDateTime();
			LocalDateTime localDateTime = offsetDateTime.toLocalDateTime();
			return IxriZa.localDateTimeToDate(localDateTime);
		}

		// Whole days come from truncating the double, and the fraction becomes seconds of the day.
		public static IxriZa fromExcelDatetime(double excelDateTime, bool countsFeb29)
		{
			LocalDateTime localDateTime = LocalDateTime.of(1900, 1, 1, 0, 0);
			long wholeDays = ByteCodeHelper.d2l(excelDateTime);
			// Serial 1 maps to 1 Jan 1900, hence the minus 1. With countsFeb29, serials from 60 up
			// subtract 2 so that the fictional leap day is skipped, and 61 becomes 1 Jan + 59 days
			// = 1 Mar 1900.
			localDateTime = localDateTime.plusDays(wholeDays - ((countsFeb29 && wholeDays >= 60L) ? 2 : 1));
			// For example, a fraction of 0.75 gives 64800 seconds, which is 18:00; anything below
			// one second is truncated.
			long seconds = ByteCodeHelper.d2l((excelDateTime - wholeDays) * 24.0 * 60.0 * 60.0);
			localDateTime = localDateTime.plusSeconds(seconds);
			return new IxriZa(localDateTime);
		}

		// A GregorianCalendar keeps its time zone as zdt. If the cast or conversion throws, the
		// calendar's instant is stored at UTC offset in odt instead.
		public IxriZa(Calendar calendar)
		{
			ldt = null;
			ZonedDateTime zonedDateTime = null;
			OffsetDateTime offsetDateTime = null;
			try
			{
				zonedDateTime = ((GregorianCalendar)calendar).toZonedDateTime();
			}
			catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
			{
				offsetDateTime = OffsetDateTime.ofInstant(calendar.getTime().toInstant(), ZoneOffset.UTC);
			}
			odt = offsetDateTime;
			zdt = zonedDateTime;
			checkDateTimeFormat();
		}

		// Keeps the offset or zoned form, while a local value is first resolved in the default
		// zone and so comes back in offset form.
		public IxriZa plus(TemporalAmount span)
		{
			if (odt != null)
			{
				return new IxriZa(odt.plus(span));
			}
			if (zdt != null)
			{
				return new IxriZa(zdt.plus(span));
			}
			return new IxriZa(this.getOffsetDateTime().plus(span));
		}

		// Only the six exact steps listed are supported. Each truncates down, so 10:47:30 rounded
		// by one hour gives 10:00:00. Any other step is logged and the value is returned in offset
		// form, unrounded.
		public IxriZa round(TemporalAmount step)
		{
			OffsetDateTime offsetDateTime = this.getOffsetDateTime();
			if (Object.instancehelper_equals(step, Duration.ofSeconds(1L)))
			{
				offsetDateTime = offsetDateTime.truncatedTo(ChronoUnit.SECONDS);
			}
			else if (Object.instancehelper_equals(step, Duration.ofMinutes(1L)))
			{
				offsetDateTime = offsetDateTime.truncatedTo(ChronoUnit.MINUTES);
			}
			else if (Object.instancehelper_equals(step, Duration.ofHours(1L)))
			{
				offsetDateTime = offsetDateTime.truncatedTo(ChronoUnit.HOURS);
			}
			else if (Object.instancehelper_equals(step, Period.ofDays(1)))
			{
				offsetDateTime = offsetDateTime.truncatedTo(ChronoUnit.DAYS);
			}
			else if (Object.instancehelper_equals(step, Period.ofMonths(1)))
			{
				offsetDateTime = offsetDateTime.with(TemporalAdjusters.firstDayOfMonth()).truncatedTo(ChronoUnit.DAYS);
			}
			else if (Object.instancehelper_equals(step, Period.ofYears(1)))
			{
				offsetDateTime = offsetDateTime.with(TemporalAdjusters.firstDayOfYear()).truncatedTo(ChronoUnit.DAYS);
			}
			else
			{
				// Duration.ofHours(24) does not equal Period.ofDays(1), so it also ends here.
				IxriZa.log.error(new StringBuilder().append("Cannot round IxriZa to TemporalAmount: ").append(Object.instancehelper_toString(step)).toString());
			}
			return new IxriZa(offsetDateTime);
		}

		// Throws ClassCastException for a non-IxriZa argument. Values in different forms compare
		// by the real moment, so 12:00+02:00 sorts equal to 10:00Z.
		public int compareTo(object o)
		{
			IxriZa ixriZa = (IxriZa)o;
			return this.getInstant().compareTo(ixriZa.getInstant());
		}

		// The timestamp's local fields are relabelled as UTC rather than converted from the
		// default zone.
		public IxriZa(global::java.sql.Timestamp timestamp)
		{
			ldt = null;
			zdt = null;
			LocalDateTime localDateTime = timestamp.toLocalDateTime();
			odt = localDateTime.atOffset(ZoneOffset.UTC);
			checkDateTimeFormat();
		}

		// Inverse of fromExcelDatetime using the wall-clock date and time. With countsFeb29, 2 Mar
		// 1900 gives 60 days + 1 + 1 = 62. Noon adds 43200 / 86400 = 0.5, and nanoseconds are
		// ignored.
		public double getExcelDatetime(bool countsFeb29)
		{
			LocalDateTime localDateTime = this.getLocalDateTime();
			LocalDate localDate = localDateTime.toLocalDate();
			long days = ChronoUnit.DAYS.between(IxriZa.jan01_1900, localDate);
			double excelDate = days + 1L;
			if (countsFeb29 && localDate.isAfter(IxriZa.mar01_1900))
			{
				excelDate += 1.0;
			}
			Duration duration = Duration.between(LocalTime.MIDNIGHT, localDateTime.toLocalTime());
			return excelDate + duration.getSeconds() / 86400.0;
		}

		// The date is read with formatCode as a date or a year-month, and a ParseException with
		// offset 0 is thrown when that yields nothing.
		[Throws(new string[] { "java.text.ParseException" })]
		public static IxriZa parse(string datetime, string formatCode)
		{
			IxriZa ixriZa = IxriZa.tryParse(datetime, formatCode);
			if (ixriZa != null)
			{
				return ixriZa;
			}
			string msg = new StringBuilder().append("Cannot convert ").append(datetime).append(" to a IxriZa").toString();
			throw new ParseException(msg, 0);
		}

		// Returns an IxriZa for known temporal types. For strings containing '-' it returns an
		// IxriZa only when the string overload parses them. Anything else, including unparsable
		// strings, is returned as given, so callers must check the result type.
		public static object tryParse(object obj)
		{
			if (obj == null)
			{
				return null;
			}
			if (obj is IxriZa)
			{
				return obj;
			}
			if (obj is OffsetDateTime)
			{
				return new IxriZa((OffsetDateTime)obj);
			}
			if (obj is LocalDateTime)
			{
				return new IxriZa((LocalDateTime)obj);
			}
			if (obj is LocalDate)
			{
				return new IxriZa((LocalDate)obj);
			}
			if (obj is ZonedDateTime)
			{
				return new IxriZa((ZonedDateTime)obj);
			}
			if (obj is Instant)
			{
				return new IxriZa((Instant)obj);
			}
			if (obj is Date)
			{
				return new IxriZa((Date)obj);
			}
			if (obj is Calendar)
			{
				return new IxriZa((Calendar)obj);
			}
			if (!(obj is string))
			{
				return obj;
			}
			string text = (string)obj;
			// Strings without a dash cannot match patternStartsWithDate, so they are returned
			// without any parse attempt.
			if (!text.Contains("-"))
			{
				return obj;
			}
			IxriZa ixriZa = IxriZa.tryParse(text);
			if (ixriZa != null)
			{
				return ixriZa;
			}
			return obj;
		}

		// Returns whichever stored form is set, in the same dispatch order as the other getters.
		public Temporal getTemporal()
		{
			if (odt != null)
			{
				return odt;
			}
			if (zdt != null)
			{
				return zdt;
			}
			return ldt;
		}

		// Formats the date part only, using the default locale's style.
		public string toLocalizedString(FormatStyle style)
		{
			DateTimeFormatter dateTimeFormatter = DateTimeFormatter.ofLocalizedDate(style);
			if (odt != null)
			{
				return dateTimeFormatter.format(odt);
			}
			if (zdt != null)
			{
				return dateTimeFormatter.format(zdt);
			}
			return dateTimeFormatter.format(ldt);
		}

		// Timestamps keep their local fields and SQL dates keep their day, both labelled UTC.
		public IxriZa(Date date)
		{
			ldt = null;
			zdt = null;
			if (date is global::java.sql.Timestamp)
			{
				global::java.sql.Timestamp timestamp = (global::java.sql.Timestamp)date;
				LocalDateTime localDateTime = timestamp.toLocalDateTime();
				odt = localDateTime.atOffset(ZoneOffset.UTC);
			}
			else if (date is global::java.sql.Date)
			{
				global::java.sql.Date sqlDate = (global::java.sql.Date)date;
				LocalDate localDate = sqlDate.toLocalDate();
				odt = localDate.atStartOfDay().atOffset(ZoneOffset.UTC);
			}
			else
			{
				// Plain Dates are turned into default-zone wall-clock time and then labelled UTC.
				// With the default zone at +02:00, an instant of 08:00Z becomes 10:00Z.
				LocalDateTime localDateTime = Instant.ofEpochMilli(date.getTime()).atZone(ZoneId.systemDefault()).toLocalDateTime();
				odt = localDateTime.atOffset(ZoneOffset.UTC);
			}
			checkDateTimeFormat();
		}

		// Midnight at UTC offset.
		public IxriZa(int year, int month, int day)
		{
			ldt = null;
			zdt = null;
			odt = OffsetDateTime.of(year, month, day, 0, 0, 0, 0, ZoneOffset.UTC);
			checkDateTimeFormat();
		}

		public LocalDate getLocalDate()
		{
			return this.getLocalDateTime().toLocalDate();
		}

		// Returns null instead of throwing. Inputs with a 'T' try the ISO forms picked by their
		// ending, then Instant. Date-only inputs try ISO and then the lenient patterns. Every path
		// that has not returned by then ends with the fallback formatter.
		public static IxriZa tryParse(string datetime)
		{
			// The regex gate rejects anything that does not start with a date of the form
			// year-month-day.
			if (StringUtils.isNullOrEmpty(datetime) || !IxriZa.patternStartsWithDate.matcher(CharSequence.Cast(datetime)).find())
			{
				return null;
			}
			int indexT = datetime.IndexOf('T');
			if (indexT != -1)
			{
				char lastChar = datetime[datetime.Length - 1];
				// Ending in ']' as in "...+01:00[Europe/Paris]", or in a letter other than Z,
				// marks a region zone.
				bool isZoned = datetime.EndsWith("]", StringComparison.Ordinal) || (Character.isLetter(lastChar) && lastChar != 'Z');
				// A '+' or '-' at or after the 'T' signals an offset, as in
				// "2024-03-05T10:00-05:00"; dashes in the date part come before the T and do not
				// count.
				bool hasOffset = !isZoned && (datetime.EndsWith("Z", StringComparison.Ordinal) || datetime.IndexOf('+', indexT) != -1 || datetime.IndexOf('-', indexT) != -1);
				if (hasOffset)
				{
					try
					{
						return new IxriZa(OffsetDateTime.parse(CharSequence.Cast(datetime)));
					}
					catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
					{
					}
				}
				if (isZoned)
				{
					try
					{
						return new IxriZa(ZonedDateTime.parse(CharSequence.Cast(datetime)));
					}
					catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
					{
					}
				}
				if (!hasOffset && !isZoned)
				{
					try
					{
						// With neither offset nor zone, the wall clock is taken as UTC.
						return new IxriZa(LocalDateTime.parse(CharSequence.Cast(datetime)).atOffset(ZoneOffset.UTC));
					}
					catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
					{
					}
				}
				// Reached when the chosen ISO parse fails; this gives another chance to inputs
				// such as those with a trailing Z.
				try
				{
					return new IxriZa(Instant.parse(CharSequence.Cast(datetime)));
				}
				catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
				{
				}
			}
			else
			{
				try
				{
					LocalDate localDate = null;
					try
					{
						localDate = LocalDate.parse(CharSequence.Cast(datetime));
					}
					catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
					{
						// For example, "2024-3-5" fails ISO parsing because it has single-digit
						// fields, so the patterns are tried in order until one accepts it.
						for (int i = 0; i < IxriZa.formatterLocals.Length; i++)
						{
							try
							{
								localDate = LocalDate.parse(CharSequence.Cast(datetime), IxriZa.formatterLocals[i]);
								break;
							}
							catch (global::System.Exception e) when (ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.Unused) != null)
							{
							}
						}
					}
					if (localDate != null)
					{
						return new IxriZa(localDate.atStartOfDay().atOffset(ZoneOffset.UTC));
					}
				}
				catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
				{
				}
			}
			// Fallback for input not already returned above.
			try
			{
				return new IxriZa(OffsetDateTime.parse(CharSequence.Cast(datetime), IxriZa.formatter));
			}
			catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
			{
			}
			return null;
		}

		// A local value is resolved in the JVM default zone, so the result depends on the host's
		// zone setting.
		public OffsetDateTime getOffsetDateTime()
		{
			if (odt != null)
			{
				return odt;
			}
			if (ldt != null)
			{
				// During a DST gap or overlap, the zone rules of atZone choose the offset.
				return ldt.atZone(ZoneId.systemDefault()).toOffsetDateTime();
			}
			return zdt.toOffsetDateTime();
		}

		public IxriZa(OffsetDateTime offsetDatetime)
		{
			ldt = null;
			odt = offsetDatetime;
			zdt = null;
			checkDateTimeFormat();
		}

		public IxriZa(LocalDateTime localDatetime)
		{
			ldt = localDatetime;
			odt = null;
			zdt = null;
			checkDateTimeFormat();
		}

		public IxriZa(ZonedDateTime zdt)
		{
			ldt = null;
			odt = null;
			this.zdt = zdt;
			checkDateTimeFormat();
		}

		// Returns a stored local value unchanged; otherwise it takes the wall clock at the stored
		// offset or zone.
		public LocalDateTime getLocalDateTime()
		{
			if (ldt != null)
			{
				return ldt;
			}
			return this.getOffsetDateTime().toLocalDateTime();
		}

		// A new formatter is built on every call. Patterns containing zone or offset letters fail
		// for local values.
		public string toString(string format)
		{
			DateTimeFormatter dateTimeFormatter = DateTimeFormatter.ofPattern(format);
			if (odt != null)
			{
				return dateTimeFormatter.format(odt);
			}
			if (zdt != null)
			{
				return dateTimeFormatter.format(zdt);
			}
			return dateTimeFormatter.format(ldt);
		}

		// Builds and caches a formatter that tolerates two- or four-digit years and lowercase
		// fraction letters, then parses into the form implied by the string. It returns null on
		// any failure.
		public static IxriZa tryParse(string datetime, string pattern, Locale locale)
		{
			// The key must include the locale because the same pattern gives different formatters
			// per locale.
			string text = pattern + ((locale == null) ? "" : ("^" + locale.toString()));
			DateTimeFormatter dateTimeFormatter;
			if (IxriZa.cacheFormatDate.containsKey(text))
			{
				dateTimeFormatter = (DateTimeFormatter)IxriZa.cacheFormatDate.get(text);
			}
			else
			{
				DateTimeFormatterBuilder dateTimeFormatterBuilder = new DateTimeFormatterBuilder();
				string[] array = global::java.lang.String.instancehelper_split(pattern, "yy");
				// Java split drops trailing empties, so "dd/MM/yy" splits to ["dd/MM/"] and
				// "yy-MM-dd" to ["", "-MM-dd"]. A pattern with two "yy" groups gives three or more
				// parts and is used as written.
				if (pattern.Contains("yy") && !pattern.Contains("yyyy") && array.Length < 3)
				{
					// An optional four-digit year is tried first, then an optional reduced
					// two-digit year, so both "05/03/2024" and "05/03/24" parse.
					dateTimeFormatterBuilder.appendPattern(array[0]).optionalStart().appendPattern("yyyy").optionalEnd().optionalStart().appendValueReduced(ChronoField.YEAR, 2, 2, CENTURY_CUT_OFF).optionalEnd();
					if (array.Length == 2)
					{
						dateTimeFormatterBuilder.appendPattern(array[1]);
					}
				}
				else if (pattern.Contains("s.s"))
				{
					// Uppercases everything after the seconds, turning "HH:mm:ss.sss" into
					// "HH:mm:ss.SSS" so that the fraction reads as fraction-of-second.
					int fractionPos = pattern.LastIndexOf("s.s", StringComparison.Ordinal);
					string secondsPart = pattern.Substring(0, fractionPos + 1);
					string fractionPart = global::java.lang.String.instancehelper_toUpperCase(pattern.Substring(fractionPos + 1));
					dateTimeFormatterBuilder.appendPattern(secondsPart + fractionPart);
				}
				else
				{
					dateTimeFormatterBuilder.appendPattern(pattern);
				}
				dateTimeFormatter = ((locale != null) ? dateTimeFormatterBuilder.toFormatter(locale) : dateTimeFormatterBuilder.toFormatter());
				IxriZa.cacheFormatDate.put(text, dateTimeFormatter);
			}
			int indexT = datetime.IndexOf('T');
			if (indexT != -1)
			{
				// Only a trailing ']' counts as zoned here, which is narrower than in
				// tryParse(string).
				bool isZoned = datetime.EndsWith("]", StringComparison.Ordinal);
				bool hasOffset = !isZoned && (datetime.EndsWith("Z", StringComparison.Ordinal) || datetime.IndexOf('+', indexT) != -1 || datetime.IndexOf('-', indexT) != -1);
				if (hasOffset)
				{
					try
					{
						return new IxriZa(OffsetDateTime.from(dateTimeFormatter.parse(CharSequence.Cast(datetime))));
					}
					catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
					{
					}
				}
				if (isZoned)
				{
					try
					{
						return new IxriZa(ZonedDateTime.from(dateTimeFormatter.parse(CharSequence.Cast(datetime))));
					}
					catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
					{
					}
				}
				if (!hasOffset && !isZoned)
				{
					try
					{
						return new IxriZa(LocalDateTime.from(dateTimeFormatter.parse(CharSequence.Cast(datetime))));
					}
					catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
					{
					}
				}
			}
			else
			{
				try
				{
					string[] patternParts = global::java.lang.String.instancehelper_split(pattern, " ");
					// The second space-separated token of the pattern, lowercased, decides whether
					// a time part is expected. "dd MMM yyyy" gives "mmm", which is excluded as a
					// month name.
					string timePattern = patternParts.Length <= 1 ? null : global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_split(pattern, " ")[1]);
					if (timePattern != null && (timePattern.Contains("h") || (timePattern.Contains("m") && !timePattern.Contains("mmm")) || timePattern.Contains("s")))
					{
						try
						{
							return new IxriZa(LocalDateTime.from(dateTimeFormatter.parse(CharSequence.Cast(datetime))));
						}
						catch (DateTimeException dateTimeException)
						{
							// If the time fields do not resolve, the error is logged and the date
							// alone is used at midnight.
							IxriZa.log.error(dateTimeException.getMessage(), dateTimeException);
							return new IxriZa(LocalDate.from(dateTimeFormatter.parse(CharSequence.Cast(datetime))).atStartOfDay());
						}
					}
					// Date-only results are kept as local values, not tied to UTC.
					return new IxriZa(LocalDate.from(dateTimeFormatter.parse(CharSequence.Cast(datetime))).atStartOfDay());
				}
				catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
				{
				}
			}
			return null;
		}

		// An offset-only value becomes a ZonedDateTime whose zone is that fixed offset.
		public ZonedDateTime getZonedDateTime()
		{
			if (zdt != null)
			{
				return zdt;
			}
			return this.getOffsetDateTime().toZonedDateTime();
		}

		// Case-insensitive: null or "default" gives false, any value containing "legacy" such as
		// "Legacy_Mode" gives true, and anything else logs a warning and gives false.
		private void checkDateTimeFormat()
		{
			string property = ObterenWrapper.getProperty("date.format.mode");
			if (property == null || global::java.lang.String.instancehelper_equalsIgnoreCase(property, "default"))
			{
				isLegacy = Boolean.valueOf(false);
				return;
			}
			if (global::java.lang.String.instancehelper_toLowerCase(property).Contains("legacy"))
			{
				isLegacy = Boolean.valueOf(true);
				return;
			}
			IxriZa.log.warn("Invalid format for date.format.mode property in ObriTro.properties. Forcing value to 'default'.");
			isLegacy = Boolean.valueOf(false);
		}

		// A case-insensitive 'd' in the pattern means a full date. Otherwise the input is a
		// year-month and day 1 is used, so "03/2024" with "MM/yyyy" becomes 1 Mar 2024 as a local
		// value.
		public static IxriZa tryParse(string datetime, string formatCode)
		{
			try
			{
				DateTimeFormatter formatter = DateTimeFormatter.ofPattern(formatCode);
				LocalDate localDate;
				if (global::java.lang.String.instancehelper_toLowerCase(formatCode).Contains("d"))
				{
					localDate = LocalDate.parse(CharSequence.Cast(datetime), formatter);
				}
				else
				{
					YearMonth yearMonth = YearMonth.parse(CharSequence.Cast(datetime), formatter);
					localDate = yearMonth.atDay(1);
				}
				return new IxriZa(localDate);
			}
			catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
			{
			}
			return null;
		}

		// Stored at UTC offset, which keeps the same instant.
		public IxriZa(Instant instant)
		{
			ldt = null;
			odt = OffsetDateTime.ofInstant(instant, ZoneOffset.UTC);
			zdt = null;
			checkDateTimeFormat();
		}

		// Kept as local midnight with no zone, so the instant depends on the default zone.
		public IxriZa(LocalDate localDate)
		{
			ldt = localDate.atStartOfDay();
			odt = null;
			zdt = null;
			checkDateTimeFormat();
		}

		// Calendar months are zero-based, hence the -1. The calendar uses the default zone and a
		// zero millisecond field.
		private static Date localDateTimeToDate(LocalDateTime localDateTime)
		{
			GregorianCalendar calendar = new GregorianCalendar(localDateTime.getYear(), localDateTime.getMonthValue() - 1, localDateTime.getDayOfMonth(), localDateTime.getHour(), localDateTime.getMinute(), localDateTime.getSecond());
			return calendar.getTime();
		}

		// Local values are placed in the default zone, so equality and ordering of local instances
		// can change with the host zone.
		public Instant getInstant()
		{
			if (odt != null)
			{
				return odt.toInstant();
			}
			if (zdt != null)
			{
				return zdt.toInstant();
			}
			return ldt.atZone(ZoneId.systemDefault()).toInstant();
		}

		public IxriZa(global::java.sql.Date date)
		{
			ldt = null;
			LocalDate localDate = date.toLocalDate();
			odt = localDate.atStartOfDay().atOffset(ZoneOffset.UTC);
			zdt = null;
			checkDateTimeFormat();
		}

		// Time fields at UTC offset with zero nanoseconds.
		public IxriZa(int year, int month, int day, int hour, int minute, int second)
		{
			ldt = null;
			zdt = null;
			odt = OffsetDateTime.of(year, month, day, hour, minute, second, 0, ZoneOffset.UTC);
			checkDateTimeFormat();
		}

		// Throws ParseException with offset 0 when tryParse(string) yields null.
		[Throws(new string[] { "java.text.ParseException" })]
		public static IxriZa parse(string datetime)
		{
			IxriZa ixriZa = IxriZa.tryParse(datetime);
			if (ixriZa != null)
			{
				return ixriZa;
			}
			string msg = new StringBuilder().append("Cannot convert ").append(datetime).append(" to a IxriZa").toString();
			throw new ParseException(msg, 0);
		}

		// Parses with the pattern and pins the result to the UTC zone "Z", stored in zoned form;
		// on any failure it returns null.
		public static IxriZa mockParse(string datetime, string formatCode)
		{
			try
			{
				DateTimeFormatter formatter = DateTimeFormatter.ofPattern(formatCode);
				LocalDateTime localDateTime = LocalDateTime.parse(CharSequence.Cast(datetime), formatter);
				ZonedDateTime zdt = localDateTime.atZone(ZoneId.of("Z"));
				return new IxriZa(zdt);
			}
			catch (global::System.Exception ex) when (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
			{
			}
			return null;
		}

		// Offset and zoned values keep their real instant, while a local value is read as wall
		// clock in the default zone.
		public Date getDateApplyOffset()
		{
			if (zdt != null || odt != null)
			{
				return Date.from(this.getOffsetDateTime().toInstant());
			}
			return IxriZa.localDateTimeToDate(ldt);
		}

		// Uses the wall-clock date, so 23:30-05:00 keeps its own calendar day.
		public global::java.sql.Date getSqlDate()
		{
			return global::java.sql.Date.valueOf(this.getLocalDate());
		}

		// Equal when the instants match, whatever the stored form, so 10:00+02:00 equals 08:00Z.
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			if (o == null || GetType() != o.GetType())
			{
				return false;
			}
			IxriZa ixriZa = (IxriZa)o;
			return this.getInstant().equals(ixriZa.getInstant());
		}

		// Hashes the instant, in step with equals.
		public override int hashCode()
		{
			return this.getInstant().hashCode();
		}

		// Prints the stored form in ISO text, so local values have no offset and zoned values add
		// their zone in brackets.
		public string toISO()
		{
			if (ldt != null)
			{
				return ldt.toString();
			}
			if (zdt != null)
			{
				return zdt.toString();
			}
			return odt.toString();
		}

		// In legacy mode, every form is shown with a zone in a Date-style text. Otherwise it is
		// the stored form's ISO text, or "null" if none is set.
		public override string toString()
		{
			if (isLegacy.booleanValue())
			{
				ZonedDateTime zonedDateTime;
				if (odt != null)
				{
					zonedDateTime = odt.toZonedDateTime();
				}
				else if (zdt != null)
				{
					zonedDateTime = zdt;
				}
				else
				{
					zonedDateTime = ldt.atZone(ZoneId.systemDefault());
				}
				// kk is clock-hour-of-day 1–24, so midnight prints as 24.
				return zonedDateTime.format(DateTimeFormatter.ofPattern("E MMM dd kk:mm:ss zzz yyyy"));
			}
			if (odt != null)
			{
				return odt.toString();
			}
			if (zdt != null)
			{
				return zdt.toString();
			}
			if (ldt != null)
			{
				return ldt.toString();
			}
			return "null";
		}

		static IxriZa()
		{
			IxriZa.log = Logger.getLogger(ClassLiteral<IxriZa>.Value);
			IxriZa.cacheFormatDate = new HashMap();
			// Year of two to four digits and month and day of one or two, anchored at the start
			// only.
			IxriZa.patternStartsWithDate = Pattern.compile("^(\\d{2,4})-(\\d{1,2})-(\\d{1,2})");
			IxriZa.formatter = DateTimeFormatter.ofPattern("yyyy-MM-dd['T'[HH:mm:ss][.SSSSS]][z][x]");
			// Order matters because the first pattern that parses wins; four-digit-year patterns
			// come before the two-digit "yy" ones.
			IxriZa.formatterLocals = new DateTimeFormatter[]
			{
				DateTimeFormatter.ofPattern("yyyy-M-dd"),
				DateTimeFormatter.ofPattern("yyyy-MM-d"),
				DateTimeFormatter.ofPattern("yyyy-M-d"),
				DateTimeFormatter.ofPattern("yy-MM-dd"),
				DateTimeFormatter.ofPattern("yy-M-dd"),
				DateTimeFormatter.ofPattern("yy-MM-d"),
				DateTimeFormatter.ofPattern("yy-M-d")
			};
			IxriZa.jan01_1900 = LocalDate.of(1900, 1, 1);
			IxriZa.mar01_1900 = LocalDate.of(1900, 3, 1);
		}

		// Lets .NET sorting use the same instant-based ordering.
		int IComparable.CompareTo(object obj)
		{
			return this.compareTo(obj);
		}
	}
}
