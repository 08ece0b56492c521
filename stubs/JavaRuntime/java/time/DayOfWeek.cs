// Replacement for the Java runtime (JDK): java.time.DayOfWeek, the Java enum of the days of the week, Monday = 1.

namespace java.time
{
	[global::System.Serializable]
	public sealed class DayOfWeek : java.lang.Enum
	{
		/// <summary>
		/// These constants and of are internal in this stub, where the JDK makes them public.
		/// </summary>
		internal static readonly DayOfWeek MONDAY = new DayOfWeek("MONDAY", 0);
		internal static readonly DayOfWeek TUESDAY = new DayOfWeek("TUESDAY", 1);
		internal static readonly DayOfWeek WEDNESDAY = new DayOfWeek("WEDNESDAY", 2);
		internal static readonly DayOfWeek THURSDAY = new DayOfWeek("THURSDAY", 3);
		internal static readonly DayOfWeek FRIDAY = new DayOfWeek("FRIDAY", 4);
		internal static readonly DayOfWeek SATURDAY = new DayOfWeek("SATURDAY", 5);
		internal static readonly DayOfWeek SUNDAY = new DayOfWeek("SUNDAY", 6);

		private static readonly DayOfWeek[] days = { MONDAY, TUESDAY, WEDNESDAY, THURSDAY, FRIDAY, SATURDAY, SUNDAY };

		private DayOfWeek(string name, int ordinal)
			: base(name, ordinal)
		{
		}

		internal static DayOfWeek of(int dayOfWeek)
		{
			if (dayOfWeek < 1 || dayOfWeek > 7)
			{
				throw new DateTimeException("Invalid value for DayOfWeek: " + dayOfWeek);
			}
			return days[dayOfWeek - 1];
		}

		public int getValue()
		{
			return ordinal() + 1;
		}
	}
}
