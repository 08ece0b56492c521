// Replacement for the Java runtime (JDK): java.util.GregorianCalendar, the proleptic Gregorian calendar over System.DateTime.

namespace java.util
{
	[global::System.Serializable]
	public class GregorianCalendar : Calendar
	{
		public GregorianCalendar()
		{
		}

		// Month from 0; out-of-range fields roll over into the next ones, as a lenient Java calendar does.
		public GregorianCalendar(int year, int month, int dayOfMonth, int hourOfDay, int minute, int second)
		{
			global::System.DateTime d = new global::System.DateTime(year, 1, 1, 0, 0, 0, global::System.DateTimeKind.Unspecified);
			d = d.AddMonths(month).AddDays(dayOfMonth - 1).AddHours(hourOfDay).AddMinutes(minute).AddSeconds(second);
			setLocal(d);
		}

		public override void add(int field, int amount)
		{
			base.add(field, amount);
		}

		public java.time.ZonedDateTime toZonedDateTime()
		{
			return java.time.ZonedDateTime.ofInstant(java.time.Instant.ofEpochMilli(getTimeInMillis()), java.time.ZoneId.ofTimeZone(getZone()));
		}
	}
}
