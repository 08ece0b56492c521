// Replacement for the Java runtime (JDK): java.time.temporal.TemporalField, a field of a date or time (ChronoField, IsoFields).

namespace java.time.temporal
{
	public interface TemporalField
	{
		bool isSupportedBy(TemporalAccessor temporal);

		long getFrom(TemporalAccessor temporal);
	}
}
