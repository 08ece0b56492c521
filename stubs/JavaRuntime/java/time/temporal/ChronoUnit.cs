// Replacement for the Java runtime (JDK): java.time.temporal.ChronoUnit, the Java enum of standard units of time.

namespace java.time.temporal
{
	[global::System.Serializable]
	public sealed class ChronoUnit : java.lang.Enum, TemporalUnit
	{
		/// <summary>
		/// Java's MICROS, MILLIS, HALF_DAYS, ERAS and FOREVER are absent; the ordinals keep Java's
		/// numbers, so the comparisons with DAYS agree with Java.
		/// </summary>
		internal static readonly ChronoUnit NANOS = new ChronoUnit("NANOS", 0, "Nanos", 0, 1);
		public static readonly ChronoUnit SECONDS = new ChronoUnit("SECONDS", 3, "Seconds", 1, 0);
		public static readonly ChronoUnit MINUTES = new ChronoUnit("MINUTES", 4, "Minutes", 60, 0);
		public static readonly ChronoUnit HOURS = new ChronoUnit("HOURS", 5, "Hours", 3600, 0);
		public static readonly ChronoUnit DAYS = new ChronoUnit("DAYS", 7, "Days", 86400, 0);
		internal static readonly ChronoUnit WEEKS = new ChronoUnit("WEEKS", 8, "Weeks", 7 * 86400L, 0);
		public static readonly ChronoUnit MONTHS = new ChronoUnit("MONTHS", 9, "Months", 31556952L / 12, 0);
		public static readonly ChronoUnit YEARS = new ChronoUnit("YEARS", 10, "Years", 31556952L, 0);
		internal static readonly ChronoUnit DECADES = new ChronoUnit("DECADES", 11, "Decades", 31556952L * 10L, 0);
		internal static readonly ChronoUnit CENTURIES = new ChronoUnit("CENTURIES", 12, "Centuries", 31556952L * 100L, 0);
		internal static readonly ChronoUnit MILLENNIA = new ChronoUnit("MILLENNIA", 13, "Millennia", 31556952L * 1000L, 0);

		private readonly string text;
		private readonly long seconds;
		private readonly int nanos;

		private ChronoUnit(string name, int ordinal, string text, long seconds, int nanos)
			: base(name, ordinal)
		{
			this.text = text;
			this.seconds = seconds;
			this.nanos = nanos;
		}

		// The length in nanoseconds of a time-based unit (nanos to half days).
		internal long nanoLength()
		{
			return seconds * LocalTime.NANOS_PER_SECOND + nanos;
		}

		public bool isDateBased()
		{
			return ordinal() >= DAYS.ordinal();
		}

		internal bool isTimeBased()
		{
			return ordinal() < DAYS.ordinal();
		}

		public Temporal addTo(Temporal temporal, long amount)
		{
			return temporal.plus(amount, this);
		}

		public long between(Temporal temporal1Inclusive, Temporal temporal2Exclusive)
		{
			return temporal1Inclusive.until(temporal2Exclusive, this);
		}

		public override string toString()
		{
			return text;
		}
	}
}
