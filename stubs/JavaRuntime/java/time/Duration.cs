// Replacement for the Java runtime (JDK): java.time.Duration, an amount of time in seconds and nanoseconds.

using java.time.temporal;

namespace java.time
{
	[global::System.Serializable]
	public sealed class Duration : java.lang.Object, TemporalAmount, java.lang.Comparable, java.io.Serializable.__Interface
	{
		private readonly long seconds;
		private readonly int nanos;

		private Duration(long seconds, int nanos)
		{
			this.seconds = seconds;
			this.nanos = nanos;
		}

		public static Duration ofDays(long days)
		{
			// checked makes an overflow throw System.OverflowException here, where the JDK throws
			// java.lang.ArithmeticException; the same goes for the other checked steps in this
			// class.
			return new Duration(checked(days * 86400L), 0);
		}

		public static Duration ofHours(long hours)
		{
			return new Duration(checked(hours * 3600L), 0);
		}

		public static Duration ofMinutes(long minutes)
		{
			return new Duration(checked(minutes * 60L), 0);
		}

		public static Duration ofSeconds(long seconds)
		{
			return new Duration(seconds, 0);
		}

		/// <summary>
		/// This overload is internal in this stub, though public in the JDK.
		/// </summary>
		internal static Duration ofSeconds(long seconds, long nanoAdjustment)
		{
			long secs = checked(seconds + LocalDate.floorDiv(nanoAdjustment, LocalTime.NANOS_PER_SECOND));
			return new Duration(secs, (int)LocalDate.floorMod(nanoAdjustment, LocalTime.NANOS_PER_SECOND));
		}

		// The time between two temporals of the same kind (the end converted to the start's kind).
		public static Duration between(Temporal startInclusive, Temporal endExclusive)
		{
			try
			{
				return ofSeconds(0, startInclusive.until(endExclusive, ChronoUnit.NANOS));
			}
			catch (global::System.Exception ex) when (ex is java.lang.ArithmeticException || ex is global::System.OverflowException || ex is DateTimeException)
			{
				long secs = startInclusive.until(endExclusive, ChronoUnit.SECONDS);
				long nanos;
				try
				{
					nanos = endExclusive.getLong(ChronoField.NANO_OF_SECOND) - startInclusive.getLong(ChronoField.NANO_OF_SECOND);
					if (secs > 0 && nanos < 0)
					{
						secs++;
					}
					else if (secs < 0 && nanos > 0)
					{
						secs--;
					}
				}
				catch (DateTimeException)
				{
					nanos = 0;
				}
				return ofSeconds(secs, nanos);
			}
		}

		public long getSeconds()
		{
			return seconds;
		}

		public bool isZero()
		{
			return (seconds | (long)nanos) == 0;
		}

		public Duration plus(Duration duration)
		{
			return ofSeconds(checked(seconds + duration.seconds), (long)nanos + duration.nanos);
		}

		public Temporal addTo(Temporal temporal)
		{
			if (seconds != 0)
			{
				temporal = temporal.plus(seconds, ChronoUnit.SECONDS);
			}
			if (nanos != 0)
			{
				temporal = temporal.plus(nanos, ChronoUnit.NANOS);
			}
			return temporal;
		}

		public int compareTo(object o)
		{
			Duration other = (Duration)o;
			int cmp = seconds.CompareTo(other.seconds);
			return cmp != 0 ? cmp : nanos - other.nanos;
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public override bool equals(object obj)
		{
			return obj is Duration other && other.seconds == seconds && other.nanos == nanos;
		}

		public override int hashCode()
		{
			return ((int)(seconds ^ (long)((ulong)seconds >> 32))) + 51 * nanos;
		}

		// PT8H6M12.345S; PT0S for zero.
		public override string toString()
		{
			if (isZero())
			{
				return "PT0S";
			}
			long hours = seconds / 3600;
			int minutes = (int)(seconds % 3600 / 60);
			int secs = (int)(seconds % 60);
			var buf = new global::System.Text.StringBuilder("PT");
			if (hours != 0)
			{
				buf.Append(hours).Append('H');
			}
			if (minutes != 0)
			{
				buf.Append(minutes).Append('M');
			}
			if (secs == 0 && nanos == 0 && buf.Length > 2)
			{
				return buf.ToString();
			}
			if (secs < 0 && nanos > 0)
			{
				buf.Append(secs == -1 ? "-0" : (secs + 1).ToString());
			}
			else
			{
				buf.Append(secs);
			}
			if (nanos > 0)
			{
				int pos = buf.Length;
				buf.Append(secs < 0 ? 2 * LocalTime.NANOS_PER_SECOND - nanos : nanos + LocalTime.NANOS_PER_SECOND);
				while (buf[buf.Length - 1] == '0')
				{
					buf.Length = buf.Length - 1;
				}
				buf[pos] = '.';
			}
			return buf.Append('S').ToString();
		}
	}
}
