// Replacement for the Java runtime (JDK): java.time.temporal.Temporal, a date, time or offset that can be moved and measured.

namespace java.time.temporal
{
	public interface Temporal : TemporalAccessor
	{
		Temporal plus(long amountToAdd, TemporalUnit unit);

		Temporal with(TemporalField field, long newValue);

		long until(Temporal endExclusive, TemporalUnit unit);
	}
}
