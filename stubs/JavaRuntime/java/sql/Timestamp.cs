// Replacement for the Java runtime (JDK): java.sql.Timestamp, an instant read as the local date and time.

namespace java.sql
{
	[global::System.Serializable]
	public class Timestamp : java.util.Date
	{
		public virtual java.time.LocalDateTime toLocalDateTime()
		{
			return java.time.Instant.ofEpochMilli(getTime()).atZone(java.time.ZoneId.systemDefault()).toLocalDateTime();
		}
	}
}
