// Replacement for the Java runtime (JDK): the queries of java.time.temporal.TemporalQueries (date, time, offset, zone of a temporal), for the java.time classes.

using java.time.temporal;

namespace java.time
{
	internal static class Temporals
	{
		internal static LocalDate date(TemporalAccessor temporal)
		{
			switch (temporal)
			{
				case LocalDate d:
					return d;
				case LocalDateTime ldt:
					return ldt.toLocalDate();
				case OffsetDateTime odt:
					return odt.toLocalDateTime().toLocalDate();
				case ZonedDateTime zdt:
					return zdt.toLocalDate();
				case format.Parsed parsed:
					return parsed.date;
				// Any other temporal gives null in this and the next two queries, whereas Java's
				// TemporalQueries read EPOCH_DAY, NANO_OF_DAY or OFFSET_SECONDS from any temporal
				// that supports them.
				default:
					return null;
			}
		}

		internal static LocalTime time(TemporalAccessor temporal)
		{
			switch (temporal)
			{
				case LocalTime t:
					return t;
				case LocalDateTime ldt:
					return ldt.toLocalTime();
				case OffsetDateTime odt:
					return odt.toLocalDateTime().toLocalTime();
				case ZonedDateTime zdt:
					return zdt.toLocalDateTime().toLocalTime();
				case format.Parsed parsed:
					return parsed.time;
				default:
					return null;
			}
		}

		internal static ZoneOffset offset(TemporalAccessor temporal)
		{
			switch (temporal)
			{
				case ZoneOffset o:
					return o;
				case OffsetDateTime odt:
					return odt.getOffset();
				case ZonedDateTime zdt:
					return zdt.getOffset();
				case format.Parsed parsed:
					return parsed.offset();
				default:
					return null;
			}
		}

		// The zone, or else the offset, of a temporal.
		internal static ZoneId zone(TemporalAccessor temporal)
		{
			switch (temporal)
			{
				case ZonedDateTime zdt:
					return zdt.getZone();
				case format.Parsed parsed:
					return parsed.zone ?? parsed.offset();
				default:
					return offset(temporal);
			}
		}

		internal static DateTimeException unable(string type, TemporalAccessor temporal)
		{
			return new DateTimeException("Unable to obtain " + type + " from TemporalAccessor: " + temporal + " of type " + temporal.GetType().FullName);
		}
	}
}
