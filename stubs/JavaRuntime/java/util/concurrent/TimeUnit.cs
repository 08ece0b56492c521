// Replacement for the Java runtime (JDK): java.util.concurrent.TimeUnit, the Java enum of time units with conversion between them.

namespace java.util.concurrent
{
	[global::System.Serializable]
	public sealed class TimeUnit : java.lang.Enum
	{
		public static readonly TimeUnit MILLISECONDS = new TimeUnit("MILLISECONDS", 2, 1000000L);
		public static readonly TimeUnit SECONDS = new TimeUnit("SECONDS", 3, 1000000000L);

		// The length of the unit in nanoseconds.
		private readonly long nanos;

		private TimeUnit(string name, int ordinal, long nanos)
			: base(name, ordinal)
		{
			this.nanos = nanos;
		}

		// Truncates toward zero; saturates at long's bounds as Java does.
		public long convert(long sourceDuration, TimeUnit sourceUnit)
		{
			if (sourceUnit.nanos >= nanos)
			{
				long ratio = sourceUnit.nanos / nanos;
				long max = long.MaxValue / ratio;
				if (sourceDuration > max)
				{
					return long.MaxValue;
				}
				if (sourceDuration < -max)
				{
					return long.MinValue;
				}
				return sourceDuration * ratio;
			}
			return sourceDuration / (nanos / sourceUnit.nanos);
		}
	}
}
