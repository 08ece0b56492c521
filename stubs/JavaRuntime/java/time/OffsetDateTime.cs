// Replacement for the Java runtime (JDK): java.time.OffsetDateTime, a local date-time with a fixed offset from UTC.

using java.time.temporal;

namespace java.time
{
	[global::System.Serializable]
	public sealed class OffsetDateTime : java.lang.Object, Temporal, TemporalAdjuster, java.lang.Comparable, java.io.Serializable.__Interface
	{
		private readonly LocalDateTime dateTime;
		private readonly ZoneOffset offset;

		private OffsetDateTime(LocalDateTime dateTime, ZoneOffset offset)
		{
			if (dateTime == null || offset == null)
			{
				throw new java.lang.NullPointerException();
			}
			this.dateTime = dateTime;
			this.offset = offset;
		}

		public static OffsetDateTime of(LocalDateTime dateTime, ZoneOffset offset)
		{
			return new OffsetDateTime(dateTime, offset);
		}

		public static OffsetDateTime of(LocalDate date, LocalTime time, ZoneOffset offset)
		{
			return new OffsetDateTime(LocalDateTime.of(date, time), offset);
		}

		public static OffsetDateTime of(int year, int month, int dayOfMonth, int hour, int minute, int second, int nanoOfSecond, ZoneOffset offset)
		{
			return new OffsetDateTime(LocalDateTime.of(LocalDate.of(year, month, dayOfMonth), LocalTime.of(hour, minute, second, nanoOfSecond)), offset);
		}

		public static OffsetDateTime ofInstant(Instant instant, ZoneId zone)
		{
			ZoneOffset offset = zone.getOffset(instant.getEpochSecond());
			return new OffsetDateTime(LocalDateTime.ofEpochSecond(instant.getEpochSecond(), instant.getNano(), offset), offset);
		}

		public static OffsetDateTime now(ZoneId zone)
		{
			return ofInstant(Instant.now(), zone);
		}

		public static OffsetDateTime parse(java.lang.CharSequence text)
		{
			return parse(text, format.DateTimeFormatter.ISO_OFFSET_DATE_TIME);
		}

		public static OffsetDateTime parse(java.lang.CharSequence text, format.DateTimeFormatter formatter)
		{
			return formatter.parse(text, from);
		}

		public static OffsetDateTime from(TemporalAccessor temporal)
		{
			if (temporal is OffsetDateTime odt)
			{
				return odt;
			}
			if (temporal is ZonedDateTime zdt)
			{
				return zdt.toOffsetDateTime();
			}
			ZoneOffset offset = Temporals.offset(temporal);
			if (offset == null)
			{
				throw Temporals.unable("OffsetDateTime", temporal);
			}
			LocalDate date = Temporals.date(temporal);
			LocalTime time = Temporals.time(temporal);
			if (date != null && time != null)
			{
				return new OffsetDateTime(LocalDateTime.of(date, time), offset);
			}
			if (temporal.isSupported(ChronoField.INSTANT_SECONDS))
			{
				return ofInstant(Instant.from(temporal), offset);
			}
			throw Temporals.unable("OffsetDateTime", temporal);
		}

		public ZoneOffset getOffset()
		{
			return offset;
		}

		public LocalDateTime toLocalDateTime()
		{
			return dateTime;
		}

		public int getYear()
		{
			return dateTime.getYear();
		}

		public Month getMonth()
		{
			return dateTime.toLocalDate().getMonth();
		}

		public int getDayOfMonth()
		{
			return dateTime.getDayOfMonth();
		}

		public DayOfWeek getDayOfWeek()
		{
			return dateTime.getDayOfWeek();
		}

		public int getHour()
		{
			return dateTime.getHour();
		}

		public int getMinute()
		{
			return dateTime.getMinute();
		}

		public int getSecond()
		{
			return dateTime.getSecond();
		}

		public Instant toInstant()
		{
			return Instant.ofEpochSecond(dateTime.toEpochSecond(offset), dateTime.getNano());
		}

		public ZonedDateTime toZonedDateTime()
		{
			return ZonedDateTime.of(dateTime, offset);
		}

		public ZonedDateTime atZoneSameInstant(ZoneId zone)
		{
			return ZonedDateTime.ofInstant(toInstant(), zone);
		}

		public OffsetDateTime truncatedTo(TemporalUnit unit)
		{
			return new OffsetDateTime(dateTime.truncatedTo(unit), offset);
		}

		public OffsetDateTime with(TemporalAdjuster adjuster)
		{
			if (adjuster is LocalDate || adjuster is LocalTime || adjuster is LocalDateTime)
			{
				return new OffsetDateTime(dateTime.with(adjuster), offset);
			}
			return (OffsetDateTime)adjuster.adjustInto(this);
		}

		public OffsetDateTime with(TemporalField field, long newValue)
		{
			if (field == ChronoField.INSTANT_SECONDS)
			{
				return ofInstant(Instant.ofEpochSecond(newValue, dateTime.getNano()), offset);
			}
			if (field == ChronoField.OFFSET_SECONDS)
			{
				return new OffsetDateTime(dateTime, ZoneOffset.ofTotalSeconds(ChronoField.OFFSET_SECONDS.checkValidIntValue(newValue)));
			}
			return new OffsetDateTime(dateTime.with(field, newValue), offset);
		}

		Temporal Temporal.with(TemporalField field, long newValue)
		{
			return with(field, newValue);
		}

		public Temporal adjustInto(Temporal temporal)
		{
			return temporal.with(ChronoField.EPOCH_DAY, dateTime.toLocalDate().toEpochDay())
				.with(ChronoField.NANO_OF_DAY, dateTime.toLocalTime().toNanoOfDay())
				.with(ChronoField.OFFSET_SECONDS, offset.getTotalSeconds());
		}

		public OffsetDateTime plus(TemporalAmount amountToAdd)
		{
			return (OffsetDateTime)amountToAdd.addTo(this);
		}

		public OffsetDateTime plus(long amountToAdd, TemporalUnit unit)
		{
			return new OffsetDateTime(dateTime.plus(amountToAdd, unit), offset);
		}

		Temporal Temporal.plus(long amountToAdd, TemporalUnit unit)
		{
			return plus(amountToAdd, unit);
		}

		public long until(Temporal endExclusive, TemporalUnit unit)
		{
			OffsetDateTime end = from(endExclusive);
			end = end.offset.equals(offset) ? end : new OffsetDateTime(end.dateTime.plusSeconds(offset.getTotalSeconds() - end.offset.getTotalSeconds()), offset);
			// For a unit that is not a ChronoUnit, unit.between ends up receiving two
			// LocalDateTimes, with the end shifted to this offset; Java passes it the two
			// OffsetDateTimes unchanged.
			return dateTime.until(end.dateTime, unit);
		}

		public bool isSupported(TemporalField field)
		{
			// For a field that is not a ChronoField, isSupportedBy is called with the
			// LocalDateTime rather than with this OffsetDateTime, as Java does.
			return field == ChronoField.INSTANT_SECONDS || field == ChronoField.OFFSET_SECONDS || dateTime.isSupported(field);
		}

		public long getLong(TemporalField field)
		{
			if (field == ChronoField.INSTANT_SECONDS)
			{
				return dateTime.toEpochSecond(offset);
			}
			if (field == ChronoField.OFFSET_SECONDS)
			{
				return offset.getTotalSeconds();
			}
			return field is ChronoField ? dateTime.getLong(field) : field.getFrom(this);
		}

		// By instant, then by local date-time, as in Java.
		public int compareTo(OffsetDateTime other)
		{
			int cmp = toInstant().compareTo(other.toInstant());
			return cmp != 0 ? cmp : dateTime.compareTo(other.dateTime);
		}

		public int compareTo(object o)
		{
			return compareTo((OffsetDateTime)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public override bool equals(object obj)
		{
			return obj is OffsetDateTime other && other.dateTime.equals(dateTime) && other.offset.equals(offset);
		}

		public override int hashCode()
		{
			return dateTime.hashCode() ^ offset.hashCode();
		}

		public override string toString()
		{
			return dateTime.toString() + offset.toString();
		}
	}
}
