// Replacement for the Java runtime (JDK): java.time.temporal.IsoFields, the ISO-8601 week fields.

namespace java.time.temporal
{
	public sealed class IsoFields : java.lang.Object
	{
		/// <summary>
		/// Only these two of Java's IsoFields exist here, and unlike Java neither one checks that
		/// the temporal uses the ISO chronology.
		/// </summary>
		public static readonly TemporalField WEEK_OF_WEEK_BASED_YEAR = new WeekOfWeekBasedYear();

		internal static readonly TemporalField QUARTER_OF_YEAR = new QuarterOfYear();

		private IsoFields()
		{
		}

		// The ISO week of a date: the week (from Monday) whose Thursday falls in the same week-based year.
		internal static int isoWeek(LocalDate date)
		{
			LocalDate thursday = date.plusDays(4 - date.getDayOfWeek().getValue());
			return (thursday.getDayOfYear() - 1) / 7 + 1;
		}

		private sealed class QuarterOfYear : java.lang.Object, TemporalField
		{
			public bool isSupportedBy(TemporalAccessor temporal)
			{
				return temporal.isSupported(ChronoField.MONTH_OF_YEAR);
			}

			public long getFrom(TemporalAccessor temporal)
			{
				if (!isSupportedBy(temporal))
				{
					throw new UnsupportedTemporalTypeException("Unsupported field: QuarterOfYear");
				}
				return (temporal.getLong(ChronoField.MONTH_OF_YEAR) + 2) / 3;
			}

			public override string toString()
			{
				return "QuarterOfYear";
			}
		}

		private sealed class WeekOfWeekBasedYear : java.lang.Object, TemporalField
		{
			public bool isSupportedBy(TemporalAccessor temporal)
			{
				return temporal.isSupported(ChronoField.EPOCH_DAY);
			}

			public long getFrom(TemporalAccessor temporal)
			{
				if (!isSupportedBy(temporal))
				{
					throw new UnsupportedTemporalTypeException("Unsupported field: WeekOfWeekBasedYear");
				}
				return isoWeek(LocalDate.ofEpochDay(temporal.getLong(ChronoField.EPOCH_DAY)));
			}

			public override string toString()
			{
				return "WeekOfWeekBasedYear";
			}
		}
	}
}
