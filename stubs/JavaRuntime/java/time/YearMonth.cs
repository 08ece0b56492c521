// Replacement for the Java runtime (JDK): java.time.YearMonth, a year and a month of it.

using java.time.temporal;

namespace java.time
{
	[global::System.Serializable]
	public sealed class YearMonth : java.lang.Object, java.io.Serializable.__Interface
	{
		private readonly int year;
		private readonly int month;

		private YearMonth(int year, int month)
		{
			this.year = year;
			this.month = month;
		}

		public static YearMonth parse(java.lang.CharSequence text, format.DateTimeFormatter formatter)
		{
			return formatter.parse(text, from);
		}

		/// <summary>
		/// Private here, while Java's YearMonth.from is public and serves as the query
		/// YearMonth::from.
		/// </summary>
		private static YearMonth from(TemporalAccessor parsed)
		{
			LocalDate date = Temporals.date(parsed);
			if (date != null)
			{
				return new YearMonth(date.getYear(), date.getMonthValue());
			}
			if (parsed.isSupported(ChronoField.YEAR) && parsed.isSupported(ChronoField.MONTH_OF_YEAR))
			{
				return new YearMonth(ChronoField.YEAR.checkValidIntValue(parsed.getLong(ChronoField.YEAR)),
					ChronoField.MONTH_OF_YEAR.checkValidIntValue(parsed.getLong(ChronoField.MONTH_OF_YEAR)));
			}
			throw Temporals.unable("YearMonth", parsed);
		}

		public LocalDate atDay(int dayOfMonth)
		{
			return LocalDate.of(year, month, dayOfMonth);
		}

		public override bool equals(object obj)
		{
			return obj is YearMonth other && other.year == year && other.month == month;
		}

		public override int hashCode()
		{
			return year ^ (month << 27);
		}

		public override string toString()
		{
			return LocalDate.of(year, month, 1).toString().Substring(0, year > 9999 || year < 0 ? 8 : 7);
		}
	}
}
