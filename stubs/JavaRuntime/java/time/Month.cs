// Replacement for the Java runtime (JDK): java.time.Month, the Java enum of the months, January = 1.

namespace java.time
{
	[global::System.Serializable]
	public sealed class Month : java.lang.Enum
	{
		private static readonly Month[] months = {
			new Month("JANUARY", 0), new Month("FEBRUARY", 1), new Month("MARCH", 2), new Month("APRIL", 3),
			new Month("MAY", 4), new Month("JUNE", 5), new Month("JULY", 6), new Month("AUGUST", 7),
			new Month("SEPTEMBER", 8), new Month("OCTOBER", 9), new Month("NOVEMBER", 10), new Month("DECEMBER", 11) };

		private Month(string name, int ordinal)
			: base(name, ordinal)
		{
		}

		internal static Month of(int month)
		{
			if (month < 1 || month > 12)
			{
				throw new DateTimeException("Invalid value for MonthOfYear: " + month);
			}
			return months[month - 1];
		}

		public int getValue()
		{
			return ordinal() + 1;
		}

		internal int length(bool leapYear)
		{
			switch (getValue())
			{
				case 2:
					return leapYear ? 29 : 28;
				case 4:
				case 6:
				case 9:
				case 11:
					return 30;
				default:
					return 31;
			}
		}
	}
}
