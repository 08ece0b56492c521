// Replacement for the Java runtime (JDK): java.time.Period, an amount of time in years, months and days.

using java.time.temporal;

namespace java.time
{
	[global::System.Serializable]
	public sealed class Period : java.lang.Object, TemporalAmount, java.io.Serializable.__Interface
	{
		public static readonly Period ZERO = new Period(0, 0, 0);

		private readonly int years;
		private readonly int months;
		private readonly int days;

		private Period(int years, int months, int days)
		{
			this.years = years;
			this.months = months;
			this.days = days;
		}

		public static Period of(int years, int months, int days)
		{
			return (years | months | days) == 0 ? ZERO : new Period(years, months, days);
		}

		public static Period ofDays(int days)
		{
			return of(0, 0, days);
		}

		public static Period ofMonths(int months)
		{
			return of(0, months, 0);
		}

		public static Period ofYears(int years)
		{
			return of(years, 0, 0);
		}

		public bool isZero()
		{
			return this == ZERO || (years | months | days) == 0;
		}

		private long toTotalMonths()
		{
			return years * 12L + months;
		}

		// Months (years as twelve months) first, then days.
		public Temporal addTo(Temporal temporal)
		{
			// Unlike Java, the temporal's chronology is not checked to be ISO before anything is
			// added.
			if (years != 0 && months != 0)
			{
				temporal = temporal.plus(toTotalMonths(), ChronoUnit.MONTHS);
			}
			else if (years != 0)
			{
				temporal = temporal.plus(years, ChronoUnit.YEARS);
			}
			else if (months != 0)
			{
				temporal = temporal.plus(months, ChronoUnit.MONTHS);
			}
			if (days != 0)
			{
				temporal = temporal.plus(days, ChronoUnit.DAYS);
			}
			return temporal;
		}

		public override bool equals(object obj)
		{
			return obj is Period other && other.years == years && other.months == months && other.days == days;
		}

		public override int hashCode()
		{
			return years + (months << 8 | (int)((uint)months >> 24)) + (days << 16 | (int)((uint)days >> 16));
		}

		// P1Y2M3D; P0D for zero.
		public override string toString()
		{
			if (isZero())
			{
				return "P0D";
			}
			var buf = new global::System.Text.StringBuilder("P");
			if (years != 0)
			{
				buf.Append(years).Append('Y');
			}
			if (months != 0)
			{
				buf.Append(months).Append('M');
			}
			if (days != 0)
			{
				buf.Append(days).Append('D');
			}
			return buf.ToString();
		}
	}
}
