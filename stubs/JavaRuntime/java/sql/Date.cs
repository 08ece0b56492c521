// Replacement for the Java runtime (JDK): java.sql.Date, a date as the time of its local midnight.

namespace java.sql
{
	[global::System.Serializable]
	public class Date : java.util.Date
	{
		public Date(long date)
			: base(date)
		{
		}

		// The local midnight that starts the date.
		public static Date valueOf(java.time.LocalDate date)
		{
			if (date == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new Date(date.atStartOfDay().atZone(java.time.ZoneId.systemDefault()).toInstant().toEpochMilli());
		}

		public virtual java.time.LocalDate toLocalDate()
		{
			return java.time.Instant.ofEpochMilli(getTime()).atZone(java.time.ZoneId.systemDefault()).toLocalDate();
		}
	}
}
