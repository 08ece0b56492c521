// Replacement for the Java runtime (JDK): java.time.temporal.TemporalAdjuster, a rule that moves a Temporal (TemporalAdjusters).

namespace java.time.temporal
{
	public interface TemporalAdjuster
	{
		Temporal adjustInto(Temporal temporal);
	}
}
