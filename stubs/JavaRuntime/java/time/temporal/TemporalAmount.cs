// Replacement for the Java runtime (JDK): java.time.temporal.TemporalAmount, an amount of time (Duration, Period) that moves a Temporal.

namespace java.time.temporal
{
	public interface TemporalAmount
	{
		Temporal addTo(Temporal temporal);
	}
}
