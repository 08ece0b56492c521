// Replacement for the Java runtime (JDK): java.time.temporal.ChronoField, the Java enum of standard date and time fields.

namespace java.time.temporal
{
	[global::System.Serializable]
	public sealed class ChronoField : java.lang.Enum, TemporalField
	{
		/// <summary>
		/// Only some of Java's constants exist here; MICRO_OF_SECOND and ALIGNED_WEEK_OF_YEAR are
		/// examples of missing ones. The ordinals keep Java's numbers, so the ordinal tests in
		/// isDateBased and isTimeBased match Java.
		/// </summary>
		internal static readonly ChronoField NANO_OF_SECOND = new ChronoField("NANO_OF_SECOND", 0, "NanoOfSecond", 0, 999999999L);
		internal static readonly ChronoField NANO_OF_DAY = new ChronoField("NANO_OF_DAY", 1, "NanoOfDay", 0, LocalTime.NANOS_PER_DAY - 1);
		internal static readonly ChronoField MILLI_OF_SECOND = new ChronoField("MILLI_OF_SECOND", 4, "MilliOfSecond", 0, 999);
		internal static readonly ChronoField MILLI_OF_DAY = new ChronoField("MILLI_OF_DAY", 5, "MilliOfDay", 0, 86400L * 1000L - 1);
		public static readonly ChronoField SECOND_OF_MINUTE = new ChronoField("SECOND_OF_MINUTE", 6, "SecondOfMinute", 0, 59);
		internal static readonly ChronoField SECOND_OF_DAY = new ChronoField("SECOND_OF_DAY", 7, "SecondOfDay", 0, 86400L - 1);
		public static readonly ChronoField MINUTE_OF_HOUR = new ChronoField("MINUTE_OF_HOUR", 8, "MinuteOfHour", 0, 59);
		internal static readonly ChronoField MINUTE_OF_DAY = new ChronoField("MINUTE_OF_DAY", 9, "MinuteOfDay", 0, 24 * 60 - 1);
		internal static readonly ChronoField HOUR_OF_AMPM = new ChronoField("HOUR_OF_AMPM", 10, "HourOfAmPm", 0, 11);
		internal static readonly ChronoField CLOCK_HOUR_OF_AMPM = new ChronoField("CLOCK_HOUR_OF_AMPM", 11, "ClockHourOfAmPm", 1, 12);
		public static readonly ChronoField HOUR_OF_DAY = new ChronoField("HOUR_OF_DAY", 12, "HourOfDay", 0, 23);
		internal static readonly ChronoField CLOCK_HOUR_OF_DAY = new ChronoField("CLOCK_HOUR_OF_DAY", 13, "ClockHourOfDay", 1, 24);
		internal static readonly ChronoField AMPM_OF_DAY = new ChronoField("AMPM_OF_DAY", 14, "AmPmOfDay", 0, 1);
		internal static readonly ChronoField DAY_OF_WEEK = new ChronoField("DAY_OF_WEEK", 15, "DayOfWeek", 1, 7);
		internal static readonly ChronoField DAY_OF_MONTH = new ChronoField("DAY_OF_MONTH", 18, "DayOfMonth", 1, 31);
		internal static readonly ChronoField DAY_OF_YEAR = new ChronoField("DAY_OF_YEAR", 19, "DayOfYear", 1, 366);
		internal static readonly ChronoField EPOCH_DAY = new ChronoField("EPOCH_DAY", 20, "EpochDay", -365243219162L, 365241780471L);
		internal static readonly ChronoField ALIGNED_WEEK_OF_MONTH = new ChronoField("ALIGNED_WEEK_OF_MONTH", 21, "AlignedWeekOfMonth", 1, 5);
		internal static readonly ChronoField MONTH_OF_YEAR = new ChronoField("MONTH_OF_YEAR", 23, "MonthOfYear", 1, 12);
		internal static readonly ChronoField PROLEPTIC_MONTH = new ChronoField("PROLEPTIC_MONTH", 24, "ProlepticMonth", -999999999L * 12, 999999999L * 12 + 11);
		internal static readonly ChronoField YEAR_OF_ERA = new ChronoField("YEAR_OF_ERA", 25, "YearOfEra", 1, 1000000000L);
		public static readonly ChronoField YEAR = new ChronoField("YEAR", 26, "Year", -999999999L, 999999999L);
		internal static readonly ChronoField ERA = new ChronoField("ERA", 27, "Era", 0, 1);
		internal static readonly ChronoField INSTANT_SECONDS = new ChronoField("INSTANT_SECONDS", 28, "InstantSeconds", long.MinValue, long.MaxValue);
		internal static readonly ChronoField OFFSET_SECONDS = new ChronoField("OFFSET_SECONDS", 29, "OffsetSeconds", -18 * 3600, 18 * 3600);

		private readonly string text;
		private readonly long minimum;
		private readonly long maximum;

		private ChronoField(string name, int ordinal, string text, long minimum, long maximum)
			: base(name, ordinal)
		{
			this.text = text;
			this.minimum = minimum;
			this.maximum = maximum;
		}

		internal bool isDateBased()
		{
			return ordinal() >= DAY_OF_WEEK.ordinal() && ordinal() <= ERA.ordinal();
		}

		internal bool isTimeBased()
		{
			return ordinal() < DAY_OF_WEEK.ordinal();
		}

		internal long checkValidValue(long value)
		{
			if (value < minimum || value > maximum)
			{
				throw new DateTimeException("Invalid value for " + text + " (valid values " + minimum + " - " + maximum + "): " + value);
			}
			return value;
		}

		/// <summary>
		/// Java throws unless the field's whole range fits an int; this stub just casts, so a large
		/// INSTANT_SECONDS value would be truncated.
		/// </summary>
		internal int checkValidIntValue(long value)
		{
			return (int)checkValidValue(value);
		}

		public bool isSupportedBy(TemporalAccessor temporal)
		{
			return temporal.isSupported(this);
		}

		public long getFrom(TemporalAccessor temporal)
		{
			return temporal.getLong(this);
		}

		internal static UnsupportedTemporalTypeException unsupported(TemporalField field)
		{
			return new UnsupportedTemporalTypeException("Unsupported field: " + field);
		}

		public override string toString()
		{
			return text;
		}
	}
}
