// Replacement for the Java runtime (JDK): java.time.LocalDateTime, a date and a time of day without zone.

using java.time.temporal;

namespace java.time
{
	[global::System.Serializable]
	public sealed class LocalDateTime : java.lang.Object, Temporal, TemporalAdjuster, java.lang.Comparable, java.io.Serializable.__Interface
	{
		private readonly LocalDate date;
		private readonly LocalTime time;

		private LocalDateTime(LocalDate date, LocalTime time)
		{
			this.date = date;
			this.time = time;
		}

		internal static LocalDateTime of(LocalDate date, LocalTime time)
		{
			if (date == null || time == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new LocalDateTime(date, time);
		}

		public static LocalDateTime of(int year, int month, int dayOfMonth, int hour, int minute)
		{
			return new LocalDateTime(LocalDate.of(year, month, dayOfMonth), LocalTime.of(hour, minute, 0, 0));
		}

		public static LocalDateTime of(int year, int month, int dayOfMonth, int hour, int minute, int second)
		{
			return new LocalDateTime(LocalDate.of(year, month, dayOfMonth), LocalTime.of(hour, minute, second, 0));
		}

		internal static LocalDateTime ofEpochSecond(long epochSecond, int nanoOfSecond, ZoneOffset offset)
		{
			// Unlike Java, nanoOfSecond is not range-checked on its own here, so a value of
			// 1000000000 or more is accepted as long as the resulting nanosecond of day still lies
			// within one day.
			long localSecond = epochSecond + offset.getTotalSeconds();
			long localEpochDay = LocalDate.floorDiv(localSecond, 86400);
			int secsOfDay = (int)LocalDate.floorMod(localSecond, 86400);
			return new LocalDateTime(LocalDate.ofEpochDay(localEpochDay), LocalTime.ofNanoOfDay(secsOfDay * LocalTime.NANOS_PER_SECOND + nanoOfSecond));
		}

		public static LocalDateTime parse(java.lang.CharSequence text)
		{
			return parse(text, format.DateTimeFormatter.ISO_LOCAL_DATE_TIME);
		}

		public static LocalDateTime parse(java.lang.CharSequence text, format.DateTimeFormatter formatter)
		{
			return formatter.parse(text, from);
		}

		public static LocalDateTime from(TemporalAccessor temporal)
		{
			if (temporal is LocalDateTime ldt)
			{
				return ldt;
			}
			LocalDate date = Temporals.date(temporal);
			LocalTime time = Temporals.time(temporal);
			if (date == null || time == null)
			{
				throw Temporals.unable("LocalDateTime", temporal);
			}
			return new LocalDateTime(date, time);
		}

		public LocalDate toLocalDate()
		{
			return date;
		}

		public LocalTime toLocalTime()
		{
			return time;
		}

		public int getYear()
		{
			return date.getYear();
		}

		public int getMonthValue()
		{
			return date.getMonthValue();
		}

		public int getDayOfMonth()
		{
			return date.getDayOfMonth();
		}

		internal DayOfWeek getDayOfWeek()
		{
			return date.getDayOfWeek();
		}

		public int getHour()
		{
			return time.getHour();
		}

		public int getMinute()
		{
			return time.getMinute();
		}

		public int getSecond()
		{
			return time.getSecond();
		}

		public int getNano()
		{
			return time.getNano();
		}

		// Seconds from 1970-01-01T00:00 at the offset given.
		internal long toEpochSecond(ZoneOffset offset)
		{
			return date.toEpochDay() * 86400L + time.toSecondOfDay() - offset.getTotalSeconds();
		}

		public OffsetDateTime atOffset(ZoneOffset offset)
		{
			return OffsetDateTime.of(this, offset);
		}

		public ZonedDateTime atZone(ZoneId zone)
		{
			return ZonedDateTime.of(this, zone);
		}

		public LocalDateTime plusDays(long days)
		{
			return with(date.plusDays(days), time);
		}

		public LocalDateTime plusSeconds(long seconds)
		{
			// The single product seconds * NANOS_PER_SECOND overflows a long beyond about 9.2e9
			// seconds, whereas Java splits whole days out of the seconds first and stays exact up
			// to the date range.
			return plusWithOverflow(seconds * LocalTime.NANOS_PER_SECOND);
		}

		private LocalDateTime with(LocalDate newDate, LocalTime newTime)
		{
			return date == newDate && time == newTime ? this : new LocalDateTime(newDate, newTime);
		}

		// Nanoseconds added to the time, whole days carried into the date.
		private LocalDateTime plusWithOverflow(long nanos)
		{
			if (nanos == 0)
			{
				return this;
			}
			long total = time.toNanoOfDay() + nanos;
			long days = LocalDate.floorDiv(total, LocalTime.NANOS_PER_DAY);
			long nod = LocalDate.floorMod(total, LocalTime.NANOS_PER_DAY);
			return with(date.plusDays(days), LocalTime.ofNanoOfDay(nod));
		}

		private LocalDateTime plusUnits(long amount, long unitNanos)
		{
			// whole days first, so that large amounts of seconds do not overflow the nanosecond count
			long perDay = LocalTime.NANOS_PER_DAY / unitNanos;
			long days = amount / perDay;
			long rest = amount % perDay;
			return with(date.plusDays(days), time).plusWithOverflow(rest * unitNanos);
		}

		public LocalDateTime plus(long amountToAdd, TemporalUnit unit)
		{
			if (unit is ChronoUnit u && u.isTimeBased())
			{
				return plusUnits(amountToAdd, u.nanoLength());
			}
			return with(date.plus(amountToAdd, unit), time);
		}

		Temporal Temporal.plus(long amountToAdd, TemporalUnit unit)
		{
			return plus(amountToAdd, unit);
		}

		public LocalDateTime with(TemporalField field, long newValue)
		{
			if (field is ChronoField f && f.isTimeBased())
			{
				return with(date, time.with(field, newValue));
			}
			return with(date.with(field, newValue), time);
		}

		Temporal Temporal.with(TemporalField field, long newValue)
		{
			return with(field, newValue);
		}

		internal LocalDateTime with(TemporalAdjuster adjuster)
		{
			if (adjuster is LocalDate d)
			{
				return with(d, time);
			}
			if (adjuster is LocalTime t)
			{
				return with(date, t);
			}
			return (LocalDateTime)adjuster.adjustInto(this);
		}

		public Temporal adjustInto(Temporal temporal)
		{
			return temporal.with(ChronoField.EPOCH_DAY, date.toEpochDay()).with(ChronoField.NANO_OF_DAY, time.toNanoOfDay());
		}

		internal LocalDateTime truncatedTo(TemporalUnit unit)
		{
			return with(date, time.truncatedTo(unit));
		}

		public long until(Temporal endExclusive, TemporalUnit unit)
		{
			LocalDateTime end = from(endExclusive);
			if (!(unit is ChronoUnit u))
			{
				return unit.between(this, end);
			}
			if (u.isTimeBased())
			{
				long days = end.date.toEpochDay() - date.toEpochDay();
				long nanos = end.time.toNanoOfDay() - time.toNanoOfDay();
				if (days > 0 && nanos < 0)
				{
					days--;
					nanos += LocalTime.NANOS_PER_DAY;
				}
				else if (days < 0 && nanos > 0)
				{
					days++;
					nanos -= LocalTime.NANOS_PER_DAY;
				}
				long unitNanos = u.nanoLength();
				long perDay = LocalTime.NANOS_PER_DAY / unitNanos;
				return checked(days * perDay + nanos / unitNanos);
			}
			LocalDate endDate = end.date;
			if (endDate.isAfter(date) && end.time.compareTo(time) < 0)
			{
				endDate = endDate.plusDays(-1);
			}
			else if (date.isAfter(endDate) && end.time.compareTo(time) > 0)
			{
				endDate = endDate.plusDays(1);
			}
			return date.until(endDate, unit);
		}

		public bool isSupported(TemporalField field)
		{
			return field is ChronoField f ? f.isDateBased() || f.isTimeBased() : field != null && field.isSupportedBy(this);
		}

		public long getLong(TemporalField field)
		{
			if (field is ChronoField f)
			{
				return f.isTimeBased() ? time.getLong(field) : date.getLong(field);
			}
			return field.getFrom(this);
		}

		public int compareTo(LocalDateTime other)
		{
			int cmp = date.compareTo(other.date);
			return cmp != 0 ? cmp : time.compareTo(other.time);
		}

		public int compareTo(object o)
		{
			return compareTo((LocalDateTime)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public override bool equals(object obj)
		{
			return obj is LocalDateTime other && other.date.equals(date) && other.time.equals(time);
		}

		public override int hashCode()
		{
			return date.hashCode() ^ time.hashCode();
		}

		public override string toString()
		{
			return date.toString() + "T" + time.toString();
		}
	}
}
