// Replacement for the Java runtime (JDK): java.time.ZonedDateTime, a local date-time in a zone, with the offset the zone's rules give.

using java.time.temporal;

namespace java.time
{
	[global::System.Serializable]
	public sealed class ZonedDateTime : java.lang.Object, chrono.ChronoZonedDateTime, java.io.Serializable.__Interface
	{
		private readonly LocalDateTime dateTime;
		private readonly ZoneOffset offset;
		private readonly ZoneId zone;

		private ZonedDateTime(LocalDateTime dateTime, ZoneOffset offset, ZoneId zone)
		{
			this.dateTime = dateTime;
			this.offset = offset;
			this.zone = zone;
		}

		public static ZonedDateTime of(LocalDateTime localDateTime, ZoneId zone)
		{
			return ofLocal(localDateTime, zone, null);
		}

		private static ZonedDateTime ofLocal(LocalDateTime localDateTime, ZoneId zone, ZoneOffset preferredOffset)
		{
			if (localDateTime == null || zone == null)
			{
				throw new java.lang.NullPointerException();
			}
			ZoneOffset offset = zone.offsetFor(ref localDateTime, preferredOffset);
			return new ZonedDateTime(localDateTime, offset, zone);
		}

		internal static ZonedDateTime ofInstant(Instant instant, ZoneId zone)
		{
			ZoneOffset offset = zone.getOffset(instant.getEpochSecond());
			return new ZonedDateTime(LocalDateTime.ofEpochSecond(instant.getEpochSecond(), instant.getNano(), offset), offset, zone);
		}

		public static ZonedDateTime now()
		{
			return ofInstant(Instant.now(), ZoneId.systemDefault());
		}

		public static ZonedDateTime parse(java.lang.CharSequence text)
		{
			return global::java.time.format.DateTimeFormatter.ISO_ZONED_DATE_TIME.parse(text, from);
		}

		public static ZonedDateTime from(TemporalAccessor temporal)
		{
			if (temporal is ZonedDateTime zdt)
			{
				return zdt;
			}
			if (temporal is OffsetDateTime odt)
			{
				return odt.toZonedDateTime();
			}
			ZoneId zone = Temporals.zone(temporal);
			if (zone == null)
			{
				throw Temporals.unable("ZonedDateTime", temporal);
			}
			if (temporal.isSupported(ChronoField.INSTANT_SECONDS))
			{
				return ofInstant(Instant.from(temporal), zone);
			}
			LocalDate date = Temporals.date(temporal);
			LocalTime time = Temporals.time(temporal);
			if (date == null || time == null)
			{
				throw Temporals.unable("ZonedDateTime", temporal);
			}
			return of(LocalDateTime.of(date, time), zone);
		}

		public ZoneId getZone()
		{
			return zone;
		}

		internal ZoneOffset getOffset()
		{
			return offset;
		}

		public int getYear()
		{
			return dateTime.getYear();
		}

		public LocalDateTime toLocalDateTime()
		{
			return dateTime;
		}

		public LocalDate toLocalDate()
		{
			return dateTime.toLocalDate();
		}

		public Instant toInstant()
		{
			return Instant.ofEpochSecond(dateTime.toEpochSecond(offset), dateTime.getNano());
		}

		public OffsetDateTime toOffsetDateTime()
		{
			return OffsetDateTime.of(dateTime, offset);
		}

		private ZonedDateTime resolveLocal(LocalDateTime newDateTime)
		{
			return ofLocal(newDateTime, zone, offset);
		}

		public ZonedDateTime plusDays(long days)
		{
			return resolveLocal(dateTime.plusDays(days));
		}

		public ZonedDateTime plusMonths(long months)
		{
			return resolveLocal(dateTime.plus(months, ChronoUnit.MONTHS));
		}

		public ZonedDateTime plusYears(long years)
		{
			return resolveLocal(dateTime.plus(years, ChronoUnit.YEARS));
		}

		public ZonedDateTime plus(TemporalAmount amountToAdd)
		{
			return (ZonedDateTime)amountToAdd.addTo(this);
		}

		// Date units move the local date-time, time units the instant, as in Java.
		public ZonedDateTime plus(long amountToAdd, TemporalUnit unit)
		{
			// Every unit that is not date-based goes through the instant, including units outside
			// ChronoUnit; Java hands such units to unit.addTo instead.
			if (unit.isDateBased())
			{
				return resolveLocal(dateTime.plus(amountToAdd, unit));
			}
			return ofInstant(Instant.from(toOffsetDateTime().plus(amountToAdd, unit)), zone);
		}

		Temporal Temporal.plus(long amountToAdd, TemporalUnit unit)
		{
			return plus(amountToAdd, unit);
		}

		public Temporal with(TemporalField field, long newValue)
		{
			if (field == ChronoField.INSTANT_SECONDS)
			{
				return ofInstant(Instant.ofEpochSecond(newValue, dateTime.getNano()), zone);
			}
			if (field == ChronoField.OFFSET_SECONDS)
			{
				return ofLocal(dateTime, zone, ZoneOffset.ofTotalSeconds((int)newValue));
			}
			return resolveLocal(dateTime.with(field, newValue));
		}

		public long until(Temporal endExclusive, TemporalUnit unit)
		{
			ZonedDateTime end = from(endExclusive);
			end = ofInstant(end.toInstant(), zone);
			// Every unit is measured here, including units outside ChronoUnit, which Java leaves
			// to unit.between rather than converting the end to this zone.
			if (unit.isDateBased())
			{
				return dateTime.until(end.dateTime, unit);
			}
			return toOffsetDateTime().until(end.toOffsetDateTime(), unit);
		}

		public bool isSupported(TemporalField field)
		{
			return field == ChronoField.INSTANT_SECONDS || field == ChronoField.OFFSET_SECONDS || dateTime.isSupported(field);
		}

		public int get(TemporalField field)
		{
			if (field == ChronoField.INSTANT_SECONDS)
			{
				throw new UnsupportedTemporalTypeException("Invalid field 'InstantSeconds' for get() method, use getLong() instead");
			}
			// Any field but INSTANT_SECONDS is cast from getLong without a check; Java's get also
			// refuses EPOCH_DAY, PROLEPTIC_MONTH, NANO_OF_DAY and MICRO_OF_DAY with an
			// UnsupportedTemporalTypeException that points to getLong.
			return (int)getLong(field);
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

		public string format(global::java.time.format.DateTimeFormatter formatter)
		{
			return formatter.format(this);
		}

		// By instant, then local date-time, then zone id, as in Java.
		public int compareTo(chrono.ChronoZonedDateTime other)
		{
			int cmp = toInstant().compareTo(other.toInstant());
			if (cmp != 0 || !(other is ZonedDateTime z))
			{
				return cmp;
			}
			cmp = dateTime.compareTo(z.dateTime);
			return cmp != 0 ? cmp : string.CompareOrdinal(zone.getId(), z.zone.getId());
		}

		public int compareTo(object o)
		{
			return compareTo((chrono.ChronoZonedDateTime)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public override bool equals(object obj)
		{
			return obj is ZonedDateTime other && other.dateTime.equals(dateTime) && other.offset.equals(offset) && other.zone.equals(zone);
		}

		public override int hashCode()
		{
			return dateTime.hashCode() ^ offset.hashCode() ^ ((zone.hashCode() << 3) | (int)((uint)zone.hashCode() >> 29));
		}

		public override string toString()
		{
			string str = dateTime.toString() + offset.toString();
			if (!ReferenceEquals(offset, zone) && !(zone is ZoneOffset))
			{
				str += "[" + zone.toString() + "]";
			}
			return str;
		}
	}
}
