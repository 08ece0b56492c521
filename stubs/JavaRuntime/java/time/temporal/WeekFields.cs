// Replacement for the Java runtime (JDK): java.time.temporal.WeekFields, the week rules of a locale (first day of week, minimal days
// in the first week) and the fields they give (localized day of week, week of month, week of week-based year, week-based year).

namespace java.time.temporal
{
	internal sealed class WeekFields : java.lang.Object
	{
		private readonly int firstDayOfWeek;
		private readonly int minimalDays;

		internal readonly TemporalField dayOfWeek;
		internal readonly TemporalField weekOfMonth;
		internal readonly TemporalField weekOfWeekBasedYear;
		internal readonly TemporalField weekBasedYear;

		private WeekFields(int firstDayOfWeek, int minimalDays)
		{
			this.firstDayOfWeek = firstDayOfWeek;
			this.minimalDays = minimalDays;
			dayOfWeek = new Field(this, 0, "DayOfWeek");
			weekOfMonth = new Field(this, 1, "WeekOfMonth");
			weekOfWeekBasedYear = new Field(this, 2, "WeekOfWeekBasedYear");
			weekBasedYear = new Field(this, 3, "WeekBasedYear");
		}

		// The rules of a locale from its .NET culture (ISO rules in Europe, Sunday and 1 day in the US).
		internal static WeekFields of(java.util.Locale locale)
		{
			global::System.Globalization.DateTimeFormatInfo info = locale.toCulture().DateTimeFormat;
			int first = info.FirstDayOfWeek == global::System.DayOfWeek.Sunday ? 7 : (int)info.FirstDayOfWeek;
			// Java takes week rules from its locale data; this stub reads the .NET culture
			// instead, and every CalendarWeekRule other than FirstFourDayWeek, FirstFullWeek
			// included, gives 1 minimal day.
			return new WeekFields(first, info.CalendarWeekRule == global::System.Globalization.CalendarWeekRule.FirstFourDayWeek ? 4 : 1);
		}

		private int localizedDayOfWeek(LocalDate date)
		{
			return (int)LocalDate.floorMod(date.getDayOfWeek().getValue() - firstDayOfWeek, 7) + 1;
		}

		private int startOfWeekOffset(int day, int dow)
		{
			int weekStart = (int)LocalDate.floorMod(day - dow, 7);
			int offset = -weekStart;
			if (weekStart + 1 > minimalDays)
			{
				offset = 7 - weekStart;
			}
			return offset;
		}

		private static int computeWeek(int offset, int day)
		{
			return (7 + offset + (day - 1)) / 7;
		}

		private int yearLength(LocalDate date)
		{
			return date.isLeapYear() ? 366 : 365;
		}

		private int weekBasedYearOf(LocalDate date)
		{
			int dow = localizedDayOfWeek(date);
			int doy = date.getDayOfYear();
			int offset = startOfWeekOffset(doy, dow);
			int week = computeWeek(offset, doy);
			if (week == 0)
			{
				return date.getYear() - 1;
			}
			int newYearWeek = computeWeek(offset, yearLength(date) + minimalDays);
			return week >= newYearWeek ? date.getYear() + 1 : date.getYear();
		}

		private int weekOfWeekBasedYearOf(LocalDate date)
		{
			int dow = localizedDayOfWeek(date);
			int doy = date.getDayOfYear();
			int offset = startOfWeekOffset(doy, dow);
			int week = computeWeek(offset, doy);
			if (week == 0)
			{
				return weekOfWeekBasedYearOf(date.plusDays(-doy));
			}
			if (week > 50)
			{
				int newYearWeek = computeWeek(offset, yearLength(date) + minimalDays);
				if (week >= newYearWeek)
				{
					week = week - newYearWeek + 1;
				}
			}
			return week;
		}

		private sealed class Field : java.lang.Object, TemporalField
		{
			private readonly WeekFields rules;
			private readonly int kind;
			private readonly string name;

			internal Field(WeekFields rules, int kind, string name)
			{
				this.rules = rules;
				this.kind = kind;
				this.name = name;
			}

			/// <summary>
			/// Java's fields check DAY_OF_WEEK and, for most, a day-of-month, day-of-year or year
			/// field; this stub needs EPOCH_DAY for all four and rebuilds a LocalDate from it.
			/// </summary>
			public bool isSupportedBy(TemporalAccessor temporal)
			{
				return temporal.isSupported(ChronoField.EPOCH_DAY);
			}

			public long getFrom(TemporalAccessor temporal)
			{
				if (!isSupportedBy(temporal))
				{
					throw new UnsupportedTemporalTypeException("Unsupported field: " + name);
				}
				LocalDate date = LocalDate.ofEpochDay(temporal.getLong(ChronoField.EPOCH_DAY));
				switch (kind)
				{
					case 0:
						return rules.localizedDayOfWeek(date);
					case 1:
						int dow = rules.localizedDayOfWeek(date);
						return computeWeek(rules.startOfWeekOffset(date.getDayOfMonth(), dow), date.getDayOfMonth());
					case 2:
						return rules.weekOfWeekBasedYearOf(date);
					default:
						return rules.weekBasedYearOf(date);
				}
			}

			public override string toString()
			{
				return name + "[WeekFields[" + rules.firstDayOfWeek + "," + rules.minimalDays + "]]";
			}
		}
	}
}
