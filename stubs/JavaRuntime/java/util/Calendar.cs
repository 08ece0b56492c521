// Replacement for the Java runtime (JDK): java.util.Calendar, the fields of an instant in a zone, months from 0 and days of week from Sunday = 1.

namespace java.util
{
	[global::System.Serializable]
	public abstract class Calendar : java.lang.Object, java.lang.Comparable, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		public const int ERA = 0;
		public const int YEAR = 1;
		public const int MONTH = 2;
		public const int WEEK_OF_YEAR = 3;
		public const int WEEK_OF_MONTH = 4;
		public const int DATE = 5;
		public const int DAY_OF_MONTH = 5;
		public const int DAY_OF_YEAR = 6;
		public const int DAY_OF_WEEK = 7;
		public const int DAY_OF_WEEK_IN_MONTH = 8;
		public const int AM_PM = 9;
		public const int HOUR = 10;
		public const int HOUR_OF_DAY = 11;
		public const int MINUTE = 12;
		public const int SECOND = 13;
		public const int MILLISECOND = 14;
		public const int ZONE_OFFSET = 15;
		public const int DST_OFFSET = 16;

		private static readonly global::System.DateTime epoch = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Unspecified);

		private long time;
		private TimeZone zone;
		private int firstDayOfWeek;
		private int minimalDaysInFirstWeek;

		protected Calendar()
			: this(TimeZone.getDefault(), Locale.getDefault())
		{
		}

		protected Calendar(TimeZone zone, Locale locale)
		{
			this.zone = zone;
			this.time = java.lang.System.currentTimeMillis();
			global::System.Globalization.CultureInfo culture = locale.toCulture();
			this.firstDayOfWeek = (int)culture.DateTimeFormat.FirstDayOfWeek + 1;
			// ISO weeks (first week with 4 days) in Europe, weeks from 1 January elsewhere, as Java's locale data says
			this.minimalDaysInFirstWeek = culture.DateTimeFormat.CalendarWeekRule == global::System.Globalization.CalendarWeekRule.FirstFourDayWeek ? 4 : 1;
		}

		public static Calendar getInstance()
		{
			return new GregorianCalendar();
		}

		public Date getTime()
		{
			return new Date(time);
		}

		public void setTime(Date date)
		{
			time = date.getTime();
		}

		public virtual long getTimeInMillis()
		{
			return time;
		}

		internal TimeZone getZone()
		{
			return zone;
		}

		// The wall-clock time of the instant in the calendar's zone.
		internal global::System.DateTime local()
		{
			long millis = time + zone.getOffset(time);
			return TimeZone.toDateTime(millis);
		}

		internal void setLocal(global::System.DateTime local)
		{
			long millis = (local.Ticks - epoch.Ticks) / 10000L;
			time = zone.toUtc(millis);
		}

		public int get(int field)
		{
			global::System.DateTime d = local();
			switch (field)
			{
				case ERA:
					// ERA is always 1 (AD) here; Java's GregorianCalendar gives 0 (BC) for years
					// before year 1.
					return 1;
				case YEAR:
					return d.Year;
				case MONTH:
					return d.Month - 1;
				case WEEK_OF_YEAR:
					return weekOfYear(d, firstDayOfWeek, minimalDaysInFirstWeek, out int weekYear);
				case WEEK_OF_MONTH:
					return weekNumber(d.Day, dayOfWeek(d.AddDays(1 - d.Day)), firstDayOfWeek, minimalDaysInFirstWeek);
				case DAY_OF_MONTH:
					return d.Day;
				case DAY_OF_YEAR:
					return d.DayOfYear;
				case DAY_OF_WEEK:
					return dayOfWeek(d);
				case DAY_OF_WEEK_IN_MONTH:
					return (d.Day - 1) / 7 + 1;
				case AM_PM:
					return d.Hour < 12 ? 0 : 1;
				case HOUR:
					return d.Hour % 12;
				case HOUR_OF_DAY:
					return d.Hour;
				case MINUTE:
					return d.Minute;
				case SECOND:
					return d.Second;
				case MILLISECOND:
					return d.Millisecond;
				case ZONE_OFFSET:
					return zone.getRawOffset();
				case DST_OFFSET:
					return zone.getOffset(time) - zone.getRawOffset();
				default:
					throw new java.lang.ArrayIndexOutOfBoundsException(field);
			}
		}

		private static int dayOfWeek(global::System.DateTime d)
		{
			return (int)d.DayOfWeek + 1;
		}

		// The week of a day in a period (month or year) whose first day falls on firstDay, by the week rules given
		// (Calendar day numbers, Sunday = 1); SimpleDateFormat counts its weeks here too.
		internal static int weekNumber(int dayOfPeriod, int firstDay, int firstDayOfWeek, int minimalDaysInFirstWeek)
		{
			int lead = (firstDay - firstDayOfWeek + 7) % 7;
			int week = (dayOfPeriod + lead - 1) / 7;
			if (7 - lead >= minimalDaysInFirstWeek)
			{
				week++;
			}
			return week;
		}

		// The week of the year and the year it belongs to.
		internal static int weekOfYear(global::System.DateTime d, int firstDayOfWeek, int minimalDaysInFirstWeek, out int weekYear)
		{
			weekYear = d.Year;
			int week = weekNumber(d.DayOfYear, dayOfWeek(new global::System.DateTime(d.Year, 1, 1)), firstDayOfWeek, minimalDaysInFirstWeek);
			if (week == 0)
			{
				weekYear = d.Year - 1;
				return weekOfYear(new global::System.DateTime(d.Year - 1, 12, 31), firstDayOfWeek, minimalDaysInFirstWeek, out int ignored);
			}
			global::System.DateTime nextYear = new global::System.DateTime(d.Year, 12, 31).AddDays(1);
			int nextFirst = dayOfWeek(nextYear);
			int lead = (nextFirst - firstDayOfWeek + 7) % 7;
			if (7 - lead >= minimalDaysInFirstWeek && (nextYear - d.Date).Days <= lead)
			{
				weekYear = d.Year + 1;
				return 1;
			}
			return week;
		}

		// Java's add: months and years keep the day where the month has it, else the month's last day; the rest move the time.
		public virtual void add(int field, int amount)
		{
			if (amount == 0)
			{
				return;
			}
			global::System.DateTime d = local();
			switch (field)
			{
				case YEAR:
					setLocal(d.AddYears(amount));
					return;
				case MONTH:
					setLocal(d.AddMonths(amount));
					return;
				case WEEK_OF_YEAR:
				case WEEK_OF_MONTH:
				case DAY_OF_WEEK_IN_MONTH:
					setLocal(d.AddDays(7.0 * amount));
					return;
				case DAY_OF_MONTH:
				case DAY_OF_YEAR:
				case DAY_OF_WEEK:
					setLocal(d.AddDays(amount));
					return;
				case AM_PM:
					time += amount * 12L * 3600000L;
					return;
				case HOUR:
				case HOUR_OF_DAY:
					time += amount * 3600000L;
					return;
				case MINUTE:
					time += amount * 60000L;
					return;
				case SECOND:
					time += amount * 1000L;
					return;
				case MILLISECOND:
					time += amount;
					return;
				default:
					// ERA lands here and throws, while Java's GregorianCalendar.add accepts ERA
					// and throws IllegalArgumentException only for ZONE_OFFSET, DST_OFFSET and
					// unknown fields.
					throw new java.lang.IllegalArgumentException();
			}
		}

		public virtual int compareTo(object o)
		{
			long other = ((Calendar)o).getTimeInMillis();
			return time < other ? -1 : (time == other ? 0 : 1);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public override bool equals(object obj)
		{
			// Only the instant and the zone are compared; Java's Calendar.equals also requires the
			// same class, leniency, first day of week and minimal days in the first week, and its
			// hashCode mixes those in too.
			return obj is Calendar other && other.getTimeInMillis() == time && other.zone.equals(zone);
		}

		public override int hashCode()
		{
			return (int)time ^ (int)(time >> 32) ^ zone.hashCode();
		}

		protected override object clone()
		{
			// The copy shares this calendar's TimeZone object, whereas Java's Calendar.clone gives
			// the copy its own clone of the zone.
			return MemberwiseClone();
		}
	}
}
