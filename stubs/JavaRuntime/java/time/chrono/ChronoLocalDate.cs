// Replacement for the Java runtime (JDK): java.time.chrono.ChronoLocalDate, a date without time or zone (LocalDate in the ISO calendar).

namespace java.time.chrono
{
	public interface ChronoLocalDate : java.time.temporal.Temporal, java.time.temporal.TemporalAdjuster, java.lang.Comparable
	{
		long toEpochDay();
	}
}
