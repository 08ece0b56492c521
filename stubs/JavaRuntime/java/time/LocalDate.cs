// Replacement for the Java runtime (JDK): java.time.LocalDate, a date in the proleptic ISO calendar, counted in days from 1970-01-01.

using java.time.temporal;

namespace java.time
{
	[global::System.Serializable]
	public sealed class LocalDate : java.lang.Object, chrono.ChronoLocalDate, java.io.Serializable.__Interface
	{
		private const long DAYS_0000_TO_1970 = 719528L;

		private readonly int year;
		private readonly int month;
		private readonly int day;

		private LocalDate(int year, int month, int day)
		{
			this.year = year;
			this.month = month;
			this.day = day;
		}

		public static LocalDate of(int year, int month, int dayOfMonth)
		{
			ChronoField.YEAR.checkValidValue(year);
			ChronoField.MONTH_OF_YEAR.checkValidValue(month);
			ChronoField.DAY_OF_MONTH.checkValidValue(dayOfMonth);
			if (dayOfMonth > 28 && dayOfMonth > Month.of(month).length(isLeap(year)))
			{
				if (dayOfMonth == 29)
				{
					throw new DateTimeException("Invalid date 'February 29' as '" + year + "' is not a leap year");
				}
				throw new DateTimeException("Invalid date '" + Month.of(month).name() + " " + dayOfMonth + "'");
			}
			return new LocalDate(year, month, dayOfMonth);
		}

		public static LocalDate of(int year, Month month, int dayOfMonth)
		{
			return of(year, month.getValue(), dayOfMonth);
		}

		public static LocalDate now()
		{
			return now(ZoneId.systemDefault());
		}

		public static LocalDate now(ZoneId zone)
		{
			return Instant.now().atZone(zone).toLocalDate();
		}

		public static LocalDate parse(java.lang.CharSequence text)
		{
			return parse(text, format.DateTimeFormatter.ISO_LOCAL_DATE);
		}

		public static LocalDate parse(java.lang.CharSequence text, format.DateTimeFormatter formatter)
		{
			return formatter.parse(text, from);
		}

		public static LocalDate from(TemporalAccessor temporal)
		{
			LocalDate date = Temporals.date(temporal);
			if (date == null)
			{
				throw Temporals.unable("LocalDate", temporal);
			}
			return date;
		}

		internal static bool isLeap(long year)
		{
			return (year & 3) == 0 && (year % 100 != 0 || year % 400 == 0);
		}

		internal static long floorDiv(long x, long y)
		{
			long r = x / y;
			if ((x ^ y) < 0 && r * y != x)
			{
				r--;
			}
			return r;
		}

		internal static long floorMod(long x, long y)
		{
			return x - floorDiv(x, y) * y;
		}

		/// <summary>
		/// ofEpochDay, ofYearDay, getMonthValue, getDayOfYear and plusYears are internal in this
		/// stub, where the JDK makes them public.
		/// </summary>
		internal static LocalDate ofEpochDay(long epochDay)
		{
			ChronoField.EPOCH_DAY.checkValidValue(epochDay);
			long zeroDay = epochDay + DAYS_0000_TO_1970 - 60;
			long adjust = 0;
			if (zeroDay < 0)
			{
				long adjustCycles = (zeroDay + 1) / 146097 - 1;
				adjust = adjustCycles * 400;
				zeroDay += -adjustCycles * 146097;
			}
			long yearEst = (400 * zeroDay + 591) / 146097;
			long doyEst = zeroDay - (365 * yearEst + yearEst / 4 - yearEst / 100 + yearEst / 400);
			if (doyEst < 0)
			{
				yearEst--;
				doyEst = zeroDay - (365 * yearEst + yearEst / 4 - yearEst / 100 + yearEst / 400);
			}
			yearEst += adjust;
			int marchDoy0 = (int)doyEst;
			int marchMonth0 = (marchDoy0 * 5 + 2) / 153;
			int month = (marchMonth0 + 2) % 12 + 1;
			int dom = marchDoy0 - (marchMonth0 * 306 + 5) / 10 + 1;
			yearEst += marchMonth0 / 10;
			return new LocalDate((int)yearEst, month, dom);
		}

		internal static LocalDate ofYearDay(int year, int dayOfYear)
		{
			ChronoField.DAY_OF_YEAR.checkValidValue(dayOfYear);
			if (dayOfYear == 366 && !isLeap(year))
			{
				throw new DateTimeException("Invalid date 'DayOfYear 366' as '" + year + "' is not a leap year");
			}
			return ofEpochDay(of(year, 1, 1).toEpochDay() + dayOfYear - 1);
		}

		public long toEpochDay()
		{
			long y = year;
			long m = month;
			long total = 365 * y;
			if (y >= 0)
			{
				total += (y + 3) / 4 - (y + 99) / 100 + (y + 399) / 400;
			}
			else
			{
				total -= y / -4 - y / -100 + y / -400;
			}
			total += (367 * m - 362) / 12;
			total += day - 1;
			if (m > 2)
			{
				total--;
				if (!isLeap(year))
				{
					total--;
				}
			}
			return total - DAYS_0000_TO_1970;
		}

		public int getYear()
		{
			return year;
		}

		internal int getMonthValue()
		{
			return month;
		}

		public Month getMonth()
		{
			return Month.of(month);
		}

		public int getDayOfMonth()
		{
			return day;
		}

		internal int getDayOfYear()
		{
			return (int)(toEpochDay() - of(year, 1, 1).toEpochDay()) + 1;
		}

		public DayOfWeek getDayOfWeek()
		{
			return DayOfWeek.of((int)floorMod(toEpochDay() + 3, 7) + 1);
		}

		public bool isLeapYear()
		{
			return isLeap(year);
		}

		public LocalDate plusDays(long daysToAdd)
		{
			return daysToAdd == 0 ? this : ofEpochDay(checked(toEpochDay() + daysToAdd));
		}

		// Months and years keep the day of month where the target month has it, else its last day.
		public LocalDate plusMonths(long monthsToAdd)
		{
			if (monthsToAdd == 0)
			{
				return this;
			}
			long monthCount = year * 12L + (month - 1);
			long calcMonths = monthCount + monthsToAdd;
			int newYear = ChronoField.YEAR.checkValidIntValue(floorDiv(calcMonths, 12));
			int newMonth = (int)floorMod(calcMonths, 12) + 1;
			return resolvePreviousValid(newYear, newMonth, day);
		}

		internal LocalDate plusYears(long yearsToAdd)
		{
			return yearsToAdd == 0 ? this : resolvePreviousValid(ChronoField.YEAR.checkValidIntValue(year + yearsToAdd), month, day);
		}

		public LocalDate withYear(int year)
		{
			return this.year == year ? this : resolvePreviousValid(ChronoField.YEAR.checkValidIntValue(year), month, day);
		}

		private static LocalDate resolvePreviousValid(int year, int month, int day)
		{
			int length = Month.of(month).length(isLeap(year));
			return new LocalDate(year, month, System.Math.Min(day, length));
		}

		public LocalDateTime atStartOfDay()
		{
			return LocalDateTime.of(this, LocalTime.MIDNIGHT);
		}

		public LocalDate plus(long amountToAdd, TemporalUnit unit)
		{
			if (!(unit is ChronoUnit u))
			{
				return (LocalDate)unit.addTo(this, amountToAdd);
			}
			if (u == ChronoUnit.DAYS)
			{
				return plusDays(amountToAdd);
			}
			if (u == ChronoUnit.WEEKS)
			{
				return plusDays(checked(amountToAdd * 7));
			}
			if (u == ChronoUnit.MONTHS)
			{
				return plusMonths(amountToAdd);
			}
			if (u == ChronoUnit.YEARS)
			{
				return plusYears(amountToAdd);
			}
			if (u == ChronoUnit.DECADES)
			{
				return plusYears(checked(amountToAdd * 10));
			}
			if (u == ChronoUnit.CENTURIES)
			{
				return plusYears(checked(amountToAdd * 100));
			}
			if (u == ChronoUnit.MILLENNIA)
			{
				return plusYears(checked(amountToAdd * 1000));
			}
			// ChronoUnit.ERAS throws here and in until, whereas the JDK adds to or counts the era.
			throw new UnsupportedTemporalTypeException("Unsupported unit: " + unit);
		}

		Temporal Temporal.plus(long amountToAdd, TemporalUnit unit)
		{
			return plus(amountToAdd, unit);
		}

		public LocalDate with(TemporalField field, long newValue)
		{
			// Besides a field that is not a ChronoField, which the JDK passes to the field's
			// adjustInto, this stub throws for the four aligned fields, PROLEPTIC_MONTH,
			// YEAR_OF_ERA and ERA, all of which the JDK can set.
			if (!(field is ChronoField f))
			{
				throw ChronoField.unsupported(field);
			}
			f.checkValidValue(newValue);
			if (f == ChronoField.DAY_OF_MONTH)
			{
				return of(year, month, (int)newValue);
			}
			if (f == ChronoField.DAY_OF_YEAR)
			{
				return ofYearDay(year, (int)newValue);
			}
			if (f == ChronoField.MONTH_OF_YEAR)
			{
				return resolvePreviousValid(year, (int)newValue, day);
			}
			if (f == ChronoField.YEAR)
			{
				return resolvePreviousValid((int)newValue, month, day);
			}
			if (f == ChronoField.DAY_OF_WEEK)
			{
				return plusDays(newValue - getDayOfWeek().getValue());
			}
			if (f == ChronoField.EPOCH_DAY)
			{
				return ofEpochDay(newValue);
			}
			throw ChronoField.unsupported(field);
		}

		Temporal Temporal.with(TemporalField field, long newValue)
		{
			return with(field, newValue);
		}

		public Temporal adjustInto(Temporal temporal)
		{
			return temporal.with(ChronoField.EPOCH_DAY, toEpochDay());
		}

		private long prolepticMonth()
		{
			return year * 12L + month - 1;
		}

		internal long monthsUntil(LocalDate end)
		{
			long packed1 = prolepticMonth() * 32L + day;
			long packed2 = end.prolepticMonth() * 32L + end.day;
			return (packed2 - packed1) / 32;
		}

		public long until(Temporal endExclusive, TemporalUnit unit)
		{
			LocalDate end = from(endExclusive);
			if (!(unit is ChronoUnit u))
			{
				return unit.between(this, end);
			}
			if (u == ChronoUnit.DAYS)
			{
				return end.toEpochDay() - toEpochDay();
			}
			if (u == ChronoUnit.WEEKS)
			{
				return (end.toEpochDay() - toEpochDay()) / 7;
			}
			if (u == ChronoUnit.MONTHS)
			{
				return monthsUntil(end);
			}
			if (u == ChronoUnit.YEARS)
			{
				return monthsUntil(end) / 12;
			}
			if (u == ChronoUnit.DECADES)
			{
				return monthsUntil(end) / 120;
			}
			if (u == ChronoUnit.CENTURIES)
			{
				return monthsUntil(end) / 1200;
			}
			if (u == ChronoUnit.MILLENNIA)
			{
				return monthsUntil(end) / 12000;
			}
			throw new UnsupportedTemporalTypeException("Unsupported unit: " + unit);
		}

		public bool isSupported(TemporalField field)
		{
			return field is ChronoField f ? f.isDateBased() : field != null && field.isSupportedBy(this);
		}

		public long getLong(TemporalField field)
		{
			if (!(field is ChronoField f))
			{
				return field.getFrom(this);
			}
			if (f == ChronoField.DAY_OF_WEEK)
			{
				return getDayOfWeek().getValue();
			}
			if (f == ChronoField.DAY_OF_MONTH)
			{
				return day;
			}
			if (f == ChronoField.DAY_OF_YEAR)
			{
				return getDayOfYear();
			}
			if (f == ChronoField.EPOCH_DAY)
			{
				return toEpochDay();
			}
			if (f == ChronoField.ALIGNED_WEEK_OF_MONTH)
			{
				return (day - 1) / 7 + 1;
			}
			if (f == ChronoField.MONTH_OF_YEAR)
			{
				return month;
			}
			if (f == ChronoField.PROLEPTIC_MONTH)
			{
				return prolepticMonth();
			}
			if (f == ChronoField.YEAR_OF_ERA)
			{
				return year >= 1 ? year : 1 - year;
			}
			if (f == ChronoField.YEAR)
			{
				return year;
			}
			if (f == ChronoField.ERA)
			{
				return year >= 1 ? 1 : 0;
			}
			// isSupported reports every date-based ChronoField, yet ALIGNED_DAY_OF_WEEK_IN_MONTH,
			// ALIGNED_DAY_OF_WEEK_IN_YEAR and ALIGNED_WEEK_OF_YEAR reach this throw, though the
			// JDK returns values for them.
			throw ChronoField.unsupported(field);
		}

		public int compareTo(chrono.ChronoLocalDate other)
		{
			long a = toEpochDay();
			long b = other.toEpochDay();
			// Only -1, 0 or 1 is returned; the JDK gives the year, month or day difference when
			// other is a LocalDate, and for other dates breaks an epoch-day tie by chronology.
			return a < b ? -1 : (a > b ? 1 : 0);
		}

		public int compareTo(object o)
		{
			return compareTo((chrono.ChronoLocalDate)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public bool isAfter(chrono.ChronoLocalDate other)
		{
			return compareTo(other) > 0;
		}

		public bool isEqual(chrono.ChronoLocalDate other)
		{
			return compareTo(other) == 0;
		}

		public override bool equals(object obj)
		{
			return obj is LocalDate other && other.year == year && other.month == month && other.day == day;
		}

		public override int hashCode()
		{
			return (year & unchecked((int)0xFFFFF800)) ^ ((year << 11) + (month << 6) + day);
		}

		// yyyy-MM-dd; four digits at least, a sign past 9999 or before year 0.
		public override string toString()
		{
			var buf = new global::System.Text.StringBuilder(10);
			int absYear = System.Math.Abs(year);
			if (absYear < 1000)
			{
				buf.Append(year < 0 ? "-" : "").Append(absYear.ToString("0000"));
			}
			else
			{
				if (year > 9999)
				{
					buf.Append('+');
				}
				buf.Append(year);
			}
			buf.Append(month < 10 ? "-0" : "-").Append(month).Append(day < 10 ? "-0" : "-").Append(day);
			return buf.ToString();
		}
	}
}
