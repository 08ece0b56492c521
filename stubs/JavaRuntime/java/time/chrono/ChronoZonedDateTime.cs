// Replacement for the Java runtime (JDK): java.time.chrono.ChronoZonedDateTime, a date-time with a zone (ZonedDateTime in the ISO calendar).

namespace java.time.chrono
{
	public interface ChronoZonedDateTime : java.time.temporal.Temporal, java.lang.Comparable
	{
		java.time.Instant toInstant();
	}
}
