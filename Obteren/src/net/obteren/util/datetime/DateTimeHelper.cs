/*
 * Converts between java.util.Date and java.time values in a given zone, and turns several kinds of
 * objects into OffsetDateTime. Conversions from Date go through Instant and then the zone.
 * Conversions to Date go the other way, with a LocalDate taken at the start of its day.
 * toOffsetDateTime builds an ISO-like parse pattern from the shape of a string, and mapFormatters
 * caches one formatter per distinct pattern.
 */
using System;
using java.lang;
using java.time;
using java.time.format;
using java.time.temporal;
using java.util;

namespace net.obteren.util.datetime
{
	[Obsolete]
	public class DateTimeHelper : java.lang.Object
	{
		private static Map mapFormatters;

		public DateTimeHelper()
		{
		}

		public static LocalDateTime convertToLocalDateTime(Date date, ZoneId zone)
		{
			return date.toInstant().atZone(zone).toLocalDateTime();
		}

		public static LocalDate convertToLocalDate(Date date, ZoneId zone)
		{
			return date.toInstant().atZone(zone).toLocalDate();
		}

		public static ZonedDateTime convertToZonedDateTime(Date date, ZoneId zone)
		{
			LocalDateTime ldt = date.toInstant().atZone(zone).toLocalDateTime();
			return ZonedDateTime.of(ldt, zone);
		}

		public static ZonedDateTime convertToZonedDateTime(int year, int month, int dayOfMonth, int hour, int minute, int second, ZoneId zone)
		{
			LocalDateTime ldt = LocalDateTime.of(year, month, dayOfMonth, hour, minute, second);
			return ZonedDateTime.of(ldt, zone);
		}

		public static Date LocalDateTimeToDate(LocalDateTime ldt, ZoneId zone)
		{
			return Date.from(ldt.atZone(zone).toInstant());
		}

		public static Date LocalDateToDate(LocalDate ldt, ZoneId zone)
		{
			return Date.from(ldt.atStartOfDay().atZone(zone).toInstant());
		}

		public static Date ZonedDateTimeToDate(ZonedDateTime zdt)
		{
			return Date.from(zdt.toInstant());
		}

		/// <summary>
		/// null and OffsetDateTime values are returned as they are. Other TemporalAccessor values
		/// must carry an offset for OffsetDateTime.from to succeed. Any other non-string type
		/// throws IllegalArgumentException.
		/// </summary>
		public static OffsetDateTime toOffsetDateTime(object datetime)
		{
			if (datetime == null || datetime is OffsetDateTime)
			{
				return (OffsetDateTime)datetime;
			}
			if (datetime is IxriZa)
			{
				return ((IxriZa)datetime).getOffsetDateTime();
			}
			if (datetime is TemporalAccessor)
			{
				return OffsetDateTime.from((TemporalAccessor)datetime);
			}
			if (!(datetime is string))
			{
				string message = new StringBuilder().append("Cannot convert object of type ").append(java.lang.Object.instancehelper_getClass(datetime).getName()).append(" to OffsetDateTime").toString();
				throw new IllegalArgumentException(message);
			}
			string text = (string)datetime;
			// The pattern's optional parts let date-only text, date-time text, and text with a
			// zone or offset all parse. The digits after the first '.' set the fraction width, so
			// ".123" adds "[.SSS]", giving "yyyy-MM-dd['T'[HH:mm:ss][.SSS]][z][x]".
			StringBuilder stringBuilder = new StringBuilder("yyyy-MM-dd['T'[HH:mm:ss]");
			int dot = text.IndexOf('.');
			if (dot >= 0)
			{
				stringBuilder.append("[.");
				int pos = dot + 1;
				while (pos < text.Length && char.IsDigit(text[pos]))
				{
					stringBuilder.append("S");
					pos++;
				}
				stringBuilder.append("]");
			}
			stringBuilder.append("][z][x]");
			string pattern = stringBuilder.toString();
			DateTimeFormatter dateTimeFormatter = (DateTimeFormatter)net.obteren.util.datetime.DateTimeHelper.mapFormatters.get(pattern);
			if (dateTimeFormatter == null)
			{
				// Missing time fields default to zero, so a bare date parses as midnight.
				dateTimeFormatter = new DateTimeFormatterBuilder().appendPattern(pattern).parseDefaulting(ChronoField.HOUR_OF_DAY, 0L).parseDefaulting(ChronoField.MINUTE_OF_HOUR, 0L).parseDefaulting(ChronoField.SECOND_OF_MINUTE, 0L).toFormatter();
				net.obteren.util.datetime.DateTimeHelper.mapFormatters.put(pattern, dateTimeFormatter);
			}
			// Text with a zone or offset parses directly. Otherwise it is read as a local
			// date-time and given the offset UTC. Only if that also fails is
			// IllegalArgumentException thrown, with the parse error as its cause.
			try
			{
				return OffsetDateTime.parse((CharSequence)text, dateTimeFormatter);
			}
			catch (System.Exception)
			{
			}
			try
			{
				LocalDateTime ldt = LocalDateTime.parse((CharSequence)text, dateTimeFormatter);
				return OffsetDateTime.of(ldt, ZoneOffset.UTC);
			}
			catch (System.Exception ex)
			{
				string message = "Cannot parse string " + text;
				throw new IllegalArgumentException(message, ex);
			}
		}

		static DateTimeHelper()
		{
			net.obteren.util.datetime.DateTimeHelper.mapFormatters = new HashMap();
		}
	}
}
