// Replacement for the Java runtime (JDK): java.time.LocalTime, a time of day to the nanosecond.

using java.time.temporal;

namespace java.time
{
	[global::System.Serializable]
	public sealed class LocalTime : java.lang.Object, Temporal, TemporalAdjuster, java.lang.Comparable, java.io.Serializable.__Interface
	{
		internal const long NANOS_PER_SECOND = 1000000000L;
		internal const long NANOS_PER_DAY = 86400L * NANOS_PER_SECOND;

		public static readonly LocalTime MIDNIGHT = new LocalTime(0, 0, 0, 0);

		private readonly int hour;
		private readonly int minute;
		private readonly int second;
		private readonly int nano;

		private LocalTime(int hour, int minute, int second, int nano)
		{
			this.hour = hour;
			this.minute = minute;
			this.second = second;
			this.nano = nano;
		}

		public static LocalTime of(int hour, int minute, int second)
		{
			return of(hour, minute, second, 0);
		}

		internal static LocalTime of(int hour, int minute, int second, int nanoOfSecond)
		{
			ChronoField.HOUR_OF_DAY.checkValidValue(hour);
			ChronoField.MINUTE_OF_HOUR.checkValidValue(minute);
			ChronoField.SECOND_OF_MINUTE.checkValidValue(second);
			ChronoField.NANO_OF_SECOND.checkValidValue(nanoOfSecond);
			return new LocalTime(hour, minute, second, nanoOfSecond);
		}

		internal static LocalTime ofNanoOfDay(long nanoOfDay)
		{
			ChronoField.NANO_OF_DAY.checkValidValue(nanoOfDay);
			int hours = (int)(nanoOfDay / (3600L * NANOS_PER_SECOND));
			nanoOfDay -= hours * 3600L * NANOS_PER_SECOND;
			int minutes = (int)(nanoOfDay / (60L * NANOS_PER_SECOND));
			nanoOfDay -= minutes * 60L * NANOS_PER_SECOND;
			int secs = (int)(nanoOfDay / NANOS_PER_SECOND);
			nanoOfDay -= secs * NANOS_PER_SECOND;
			return new LocalTime(hours, minutes, secs, (int)nanoOfDay);
		}

		internal int getHour()
		{
			return hour;
		}

		internal int getMinute()
		{
			return minute;
		}

		internal int getSecond()
		{
			return second;
		}

		internal int getNano()
		{
			return nano;
		}

		internal int toSecondOfDay()
		{
			return hour * 3600 + minute * 60 + second;
		}

		internal long toNanoOfDay()
		{
			return toSecondOfDay() * NANOS_PER_SECOND + nano;
		}

		internal LocalTime truncatedTo(TemporalUnit unit)
		{
			if (unit == ChronoUnit.NANOS)
			{
				return this;
			}
			if (unit == ChronoUnit.DAYS)
			{
				return MIDNIGHT;
			}
			// A unit that is not a ChronoUnit is refused here even when its length divides a day;
			// Java truncates by the duration of any such unit.
			if (!(unit is ChronoUnit u) || !u.isTimeBased() || NANOS_PER_DAY % u.nanoLength() != 0)
			{
				throw new UnsupportedTemporalTypeException("Unit must divide into a standard day without remainder");
			}
			long dur = u.nanoLength();
			return ofNanoOfDay(toNanoOfDay() / dur * dur);
		}

		public LocalTime plus(long amountToAdd, TemporalUnit unit)
		{
			// A unit that is not a ChronoUnit throws here; Java hands it to unit.addTo instead.
			if (!(unit is ChronoUnit u) || !u.isTimeBased())
			{
				throw new UnsupportedTemporalTypeException("Unsupported unit: " + unit);
			}
			long nanos = LocalDate.floorMod(amountToAdd, NANOS_PER_DAY / u.nanoLength()) * u.nanoLength();
			return ofNanoOfDay(LocalDate.floorMod(toNanoOfDay() + nanos, NANOS_PER_DAY));
		}

		Temporal Temporal.plus(long amountToAdd, TemporalUnit unit)
		{
			return plus(amountToAdd, unit);
		}

		public LocalTime with(TemporalField field, long newValue)
		{
			// A field that is not a ChronoField throws here; Java hands it to field.adjustInto
			// instead.
			if (!(field is ChronoField f))
			{
				throw ChronoField.unsupported(field);
			}
			f.checkValidValue(newValue);
			if (f == ChronoField.NANO_OF_SECOND)
			{
				return of(hour, minute, second, (int)newValue);
			}
			if (f == ChronoField.SECOND_OF_MINUTE)
			{
				return of(hour, minute, (int)newValue, nano);
			}
			if (f == ChronoField.MINUTE_OF_HOUR)
			{
				return of(hour, (int)newValue, second, nano);
			}
			if (f == ChronoField.HOUR_OF_DAY)
			{
				return of((int)newValue, minute, second, nano);
			}
			if (f == ChronoField.NANO_OF_DAY)
			{
				return ofNanoOfDay(newValue);
			}
			// Other time fields that Java can set, such as MILLI_OF_SECOND, SECOND_OF_DAY or
			// HOUR_OF_AMPM, throw in this stub.
			throw ChronoField.unsupported(field);
		}

		Temporal Temporal.with(TemporalField field, long newValue)
		{
			return with(field, newValue);
		}

		public Temporal adjustInto(Temporal temporal)
		{
			return temporal.with(ChronoField.NANO_OF_DAY, toNanoOfDay());
		}

		public long until(Temporal endExclusive, TemporalUnit unit)
		{
			LocalTime end = Temporals.time(endExclusive);
			if (end == null)
			{
				throw Temporals.unable("LocalTime", endExclusive);
			}
			// A unit that is not a ChronoUnit throws here; Java hands it to unit.between instead.
			if (!(unit is ChronoUnit u) || !u.isTimeBased())
			{
				throw new UnsupportedTemporalTypeException("Unsupported unit: " + unit);
			}
			return (end.toNanoOfDay() - toNanoOfDay()) / u.nanoLength();
		}

		public bool isSupported(TemporalField field)
		{
			return field is ChronoField f ? f.isTimeBased() : field != null && field.isSupportedBy(this);
		}

		public long getLong(TemporalField field)
		{
			if (!(field is ChronoField f))
			{
				return field.getFrom(this);
			}
			if (f == ChronoField.NANO_OF_SECOND)
			{
				return nano;
			}
			if (f == ChronoField.NANO_OF_DAY)
			{
				return toNanoOfDay();
			}
			if (f == ChronoField.MILLI_OF_SECOND)
			{
				return nano / 1000000;
			}
			if (f == ChronoField.MILLI_OF_DAY)
			{
				return toNanoOfDay() / 1000000;
			}
			if (f == ChronoField.SECOND_OF_MINUTE)
			{
				return second;
			}
			if (f == ChronoField.SECOND_OF_DAY)
			{
				return toSecondOfDay();
			}
			if (f == ChronoField.MINUTE_OF_HOUR)
			{
				return minute;
			}
			if (f == ChronoField.MINUTE_OF_DAY)
			{
				return hour * 60 + minute;
			}
			if (f == ChronoField.HOUR_OF_AMPM)
			{
				return hour % 12;
			}
			if (f == ChronoField.CLOCK_HOUR_OF_AMPM)
			{
				return hour % 12 == 0 ? 12 : hour % 12;
			}
			if (f == ChronoField.HOUR_OF_DAY)
			{
				return hour;
			}
			if (f == ChronoField.CLOCK_HOUR_OF_DAY)
			{
				return hour == 0 ? 24 : hour;
			}
			if (f == ChronoField.AMPM_OF_DAY)
			{
				return hour / 12;
			}
			// MICRO_OF_SECOND and MICRO_OF_DAY, which Java answers, throw in this stub.
			throw ChronoField.unsupported(field);
		}

		public int compareTo(LocalTime other)
		{
			long a = toNanoOfDay();
			long b = other.toNanoOfDay();
			return a < b ? -1 : (a > b ? 1 : 0);
		}

		public int compareTo(object o)
		{
			return compareTo((LocalTime)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public override bool equals(object obj)
		{
			return obj is LocalTime other && other.toNanoOfDay() == toNanoOfDay();
		}

		public override int hashCode()
		{
			long nod = toNanoOfDay();
			return (int)(nod ^ (long)((ulong)nod >> 32));
		}

		// HH:mm, then :ss and a fraction in groups of three digits where they are not zero.
		public override string toString()
		{
			var buf = new global::System.Text.StringBuilder(18);
			buf.Append(hour.ToString("00")).Append(':').Append(minute.ToString("00"));
			if (second > 0 || nano > 0)
			{
				buf.Append(':').Append(second.ToString("00"));
				if (nano > 0)
				{
					if (nano % 1000000 == 0)
					{
						buf.Append('.').Append((nano / 1000000).ToString("000"));
					}
					else if (nano % 1000 == 0)
					{
						buf.Append('.').Append((nano / 1000).ToString("000000"));
					}
					else
					{
						buf.Append('.').Append(nano.ToString("000000000"));
					}
				}
			}
			return buf.ToString();
		}
	}
}
