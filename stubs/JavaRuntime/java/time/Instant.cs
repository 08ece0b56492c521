// Replacement for the Java runtime (JDK): java.time.Instant, a point on the time-line in seconds and nanoseconds from 1970-01-01T00:00Z.

using java.time.temporal;

namespace java.time
{
	[global::System.Serializable]
	public sealed class Instant : java.lang.Object, Temporal, TemporalAdjuster, java.lang.Comparable, java.io.Serializable.__Interface
	{
		private readonly long seconds;
		private readonly int nanos;

		/// <summary>
		/// No range check is made, so seconds beyond the JDK's minimum and maximum instant are
		/// kept, where the JDK throws DateTimeException.
		/// </summary>
		private Instant(long epochSecond, int nanos)
		{
			this.seconds = epochSecond;
			this.nanos = nanos;
		}

		internal static Instant ofEpochSecond(long epochSecond, long nanoAdjustment)
		{
			long secs = checked(epochSecond + LocalDate.floorDiv(nanoAdjustment, LocalTime.NANOS_PER_SECOND));
			int nos = (int)LocalDate.floorMod(nanoAdjustment, LocalTime.NANOS_PER_SECOND);
			return new Instant(secs, nos);
		}

		public static Instant now()
		{
			long ticks = global::System.DateTime.UtcNow.Ticks - 621355968000000000L;
			return ofEpochSecond(ticks / 10000000L, ticks % 10000000L * 100L);
		}

		public static Instant ofEpochMilli(long epochMilli)
		{
			return new Instant(LocalDate.floorDiv(epochMilli, 1000), (int)LocalDate.floorMod(epochMilli, 1000) * 1000000);
		}

		public static Instant parse(java.lang.CharSequence text)
		{
			return format.DateTimeFormatter.ISO_INSTANT.parse(text, from);
		}

		internal static Instant from(TemporalAccessor temporal)
		{
			if (temporal is Instant instant)
			{
				return instant;
			}
			if (temporal.isSupported(ChronoField.INSTANT_SECONDS))
			{
				// A temporal with instant seconds but no nano-of-second gets nanos 0 here, where
				// the JDK throws DateTimeException.
				long nano = temporal.isSupported(ChronoField.NANO_OF_SECOND) ? temporal.getLong(ChronoField.NANO_OF_SECOND) : 0;
				return ofEpochSecond(temporal.getLong(ChronoField.INSTANT_SECONDS), nano);
			}
			throw Temporals.unable("Instant", temporal);
		}

		public long getEpochSecond()
		{
			return seconds;
		}

		public int getNano()
		{
			return nanos;
		}

		public long toEpochMilli()
		{
			return checked(seconds * 1000L + nanos / 1000000);
		}

		public ZonedDateTime atZone(ZoneId zone)
		{
			return ZonedDateTime.ofInstant(this, zone);
		}

		private Instant plus(long secondsToAdd, long nanosToAdd)
		{
			if ((secondsToAdd | nanosToAdd) == 0)
			{
				return this;
			}
			long epochSec = checked(seconds + secondsToAdd + nanosToAdd / LocalTime.NANOS_PER_SECOND);
			return ofEpochSecond(epochSec, nanos + nanosToAdd % LocalTime.NANOS_PER_SECOND);
		}

		public Instant plus(long amountToAdd, TemporalUnit unit)
		{
			// A unit that is not a ChronoUnit throws here and in until, where the JDK passes it to
			// the unit's addTo or between.
			if (!(unit is ChronoUnit u) || !(u.isTimeBased() || u == ChronoUnit.DAYS))
			{
				throw new UnsupportedTemporalTypeException("Unsupported unit: " + unit);
			}
			if (u == ChronoUnit.DAYS)
			{
				return plus(checked(amountToAdd * 86400L), 0);
			}
			long unitNanos = u.nanoLength();
			if (unitNanos % LocalTime.NANOS_PER_SECOND == 0)
			{
				return plus(checked(amountToAdd * (unitNanos / LocalTime.NANOS_PER_SECOND)), 0);
			}
			long perSecond = LocalTime.NANOS_PER_SECOND / unitNanos;
			return plus(amountToAdd / perSecond, amountToAdd % perSecond * unitNanos);
		}

		Temporal Temporal.plus(long amountToAdd, TemporalUnit unit)
		{
			return plus(amountToAdd, unit);
		}

		public Instant plusMillis(long millisToAdd)
		{
			return plus(millisToAdd / 1000, (millisToAdd % 1000) * 1000000);
		}

		public Temporal with(TemporalField field, long newValue)
		{
			if (field == ChronoField.INSTANT_SECONDS)
			{
				return new Instant(newValue, nanos);
			}
			if (field == ChronoField.NANO_OF_SECOND)
			{
				return new Instant(seconds, ChronoField.NANO_OF_SECOND.checkValidIntValue(newValue));
			}
			throw ChronoField.unsupported(field);
		}

		public Temporal adjustInto(Temporal temporal)
		{
			return temporal.with(ChronoField.INSTANT_SECONDS, seconds).with(ChronoField.NANO_OF_SECOND, nanos);
		}

		public long until(Temporal endExclusive, TemporalUnit unit)
		{
			Instant end = from(endExclusive);
			if (!(unit is ChronoUnit u) || !(u.isTimeBased() || u == ChronoUnit.DAYS))
			{
				throw new UnsupportedTemporalTypeException("Unsupported unit: " + unit);
			}
			long secs = end.seconds - seconds;
			long nanoDiff = end.nanos - nanos;
			if (u == ChronoUnit.DAYS || u.nanoLength() % LocalTime.NANOS_PER_SECOND == 0)
			{
				long unitSeconds = u == ChronoUnit.DAYS ? 86400L : u.nanoLength() / LocalTime.NANOS_PER_SECOND;
				if (secs > 0 && nanoDiff < 0)
				{
					secs--;
				}
				else if (secs < 0 && nanoDiff > 0)
				{
					secs++;
				}
				return secs / unitSeconds;
			}
			return checked(secs * LocalTime.NANOS_PER_SECOND + nanoDiff) / u.nanoLength();
		}

		public bool isSupported(TemporalField field)
		{
			// MICRO_OF_SECOND is missing from isSupported, getLong and with, and with also rejects
			// MILLI_OF_SECOND, all of which the JDK supports; a field that is not a ChronoField
			// gives false here instead of being asked.
			return field == ChronoField.INSTANT_SECONDS || field == ChronoField.NANO_OF_SECOND || field == ChronoField.MILLI_OF_SECOND;
		}

		public long getLong(TemporalField field)
		{
			if (field == ChronoField.INSTANT_SECONDS)
			{
				return seconds;
			}
			if (field == ChronoField.NANO_OF_SECOND)
			{
				return nanos;
			}
			if (field == ChronoField.MILLI_OF_SECOND)
			{
				return nanos / 1000000;
			}
			throw ChronoField.unsupported(field);
		}

		public int compareTo(Instant other)
		{
			int cmp = seconds.CompareTo(other.seconds);
			return cmp != 0 ? cmp : nanos - other.nanos;
		}

		public int compareTo(object o)
		{
			return compareTo((Instant)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public bool isAfter(Instant otherInstant)
		{
			return compareTo(otherInstant) > 0;
		}

		public override bool equals(object obj)
		{
			return obj is Instant other && other.seconds == seconds && other.nanos == nanos;
		}

		public override int hashCode()
		{
			return ((int)(seconds ^ (long)((ulong)seconds >> 32))) + 51 * nanos;
		}

		// The UTC date-time with seconds always and a fraction in groups of three digits, ending in Z.
		public override string toString()
		{
			LocalDateTime ldt = LocalDateTime.ofEpochSecond(seconds, 0, ZoneOffset.UTC);
			var buf = new global::System.Text.StringBuilder();
			buf.Append(ldt.toLocalDate().toString()).Append('T').Append(ldt.getHour().ToString("00")).Append(':')
				.Append(ldt.getMinute().ToString("00")).Append(':').Append(ldt.getSecond().ToString("00"));
			if (nanos > 0)
			{
				if (nanos % 1000000 == 0)
				{
					buf.Append('.').Append((nanos / 1000000).ToString("000"));
				}
				else if (nanos % 1000 == 0)
				{
					buf.Append('.').Append((nanos / 1000).ToString("000000"));
				}
				else
				{
					buf.Append('.').Append(nanos.ToString("000000000"));
				}
			}
			return buf.Append('Z').ToString();
		}
	}
}
