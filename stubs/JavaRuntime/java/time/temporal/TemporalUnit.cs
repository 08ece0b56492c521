// Replacement for the Java runtime (JDK): java.time.temporal.TemporalUnit, a unit of time (ChronoUnit).

namespace java.time.temporal
{
	public interface TemporalUnit
	{
		bool isDateBased();

		Temporal addTo(Temporal temporal, long amount);

		long between(Temporal temporal1Inclusive, Temporal temporal2Exclusive);
	}
}
