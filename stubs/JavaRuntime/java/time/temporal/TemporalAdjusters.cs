// Replacement for the Java runtime (JDK): java.time.temporal.TemporalAdjusters, the common adjusters.

namespace java.time.temporal
{
	public sealed class TemporalAdjusters : java.lang.Object
	{
		private TemporalAdjusters()
		{
		}

		public static TemporalAdjuster firstDayOfMonth()
		{
			return new FieldAdjuster(ChronoField.DAY_OF_MONTH, 1);
		}

		public static TemporalAdjuster firstDayOfYear()
		{
			return new FieldAdjuster(ChronoField.DAY_OF_YEAR, 1);
		}

		// Sets one field to a value.
		private sealed class FieldAdjuster : java.lang.Object, TemporalAdjuster
		{
			private readonly TemporalField field;
			private readonly long value;

			internal FieldAdjuster(TemporalField field, long value)
			{
				this.field = field;
				this.value = value;
			}

			public Temporal adjustInto(Temporal temporal)
			{
				return temporal.with(field, value);
			}
		}
	}
}
