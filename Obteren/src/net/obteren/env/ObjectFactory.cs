using System;

namespace net.obteren.env
{
	/// <summary>
	/// Makes the platform's objects from the engine's Java ones: text writers over a stream and
	/// .NET dates from java.util and java.time dates.
	/// </summary>
	public class ObjectFactory : java.lang.Object
	{
		public static java.io.OutputStreamWriter createOutputStreamWriter(java.io.OutputStream output, string charset)
		{
			return new java.io.OutputStreamWriter(output, charset);
		}

		/// <summary>
		/// The instant of the date at the local offset.
		/// </summary>
		public static DateTimeOffset toDateTimeOffset(java.util.Date date)
		{
			return DateTimeOffset.FromUnixTimeMilliseconds(date.getTime()).ToLocalTime();
		}

		public static DateTimeOffset toDateTimeOffset(java.time.OffsetDateTime dateTime)
		{
			return DateTimeOffset.FromUnixTimeMilliseconds(dateTime.toInstant().toEpochMilli()).ToOffset(TimeSpan.FromSeconds(dateTime.getOffset().getTotalSeconds()));
		}

		/// <summary>
		/// The wall-clock time, with no time zone.
		/// </summary>
		public static DateTime toDateTime(java.time.LocalDateTime dateTime)
		{
			return DateTime.SpecifyKind(toDateTimeOffset(dateTime.atOffset(java.time.ZoneOffset.UTC)).DateTime, DateTimeKind.Unspecified);
		}

		/// <summary>
		/// The time in this machine's time zone (the callers pass times of the default zone).
		/// </summary>
		public static DateTime toDateTime(java.time.ZonedDateTime dateTime)
		{
			return toDateTimeOffset(dateTime.toOffsetDateTime()).LocalDateTime;
		}

		/// <summary>
		/// A UTC time (the callers pass times at offset 0).
		/// </summary>
		public static DateTime toDateTime(java.time.OffsetDateTime dateTime)
		{
			return toDateTimeOffset(dateTime).UtcDateTime;
		}
	}
}
