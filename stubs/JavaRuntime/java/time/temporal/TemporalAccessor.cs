// Replacement for the Java runtime (JDK): java.time.temporal.TemporalAccessor, read access to the fields of a date, time or offset.

namespace java.time.temporal
{
	public interface TemporalAccessor
	{
		bool isSupported(TemporalField field);

		long getLong(TemporalField field);
	}
}
