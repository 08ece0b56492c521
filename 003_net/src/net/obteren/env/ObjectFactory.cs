using System;

namespace net.obteren.env
{
	/// <summary>
	/// Converts values between the Java types the engine works with and the .NET types the API and the
	/// chart and data layers hand on, and creates the writers the text outputs use.
	/// </summary>
	public sealed class ObjectFactory : java.lang.Object
	{
		/// <summary>.NET ticks (100 ns) at 1970-01-01T00:00:00Z.</summary>
		private static readonly long EPOCH_TICKS = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

		private ObjectFactory()
		{
		}

		/// <summary>
		/// A writer that encodes characters to the stream in the named charset.
		/// </summary>
		/// <param name="out"> the stream written to. </param>
		/// <param name="charset"> the Java name of the charset. </param>
		public static java.io.Writer createOutputStreamWriter(java.io.OutputStream @out, string charset)
		{
			return new java.io.OutputStreamWriter(@out, charset);
		}

		/// <returns> the instant of the date with no offset (UTC). </returns>
		public static DateTimeOffset toDateTimeOffset(java.util.Date date)
		{
			return new DateTimeOffset(EPOCH_TICKS + date.getTime() * TimeSpan.TicksPerMillisecond, TimeSpan.Zero);
		}

		/// <returns> the same local date and time with the same offset. </returns>
		public static DateTimeOffset toDateTimeOffset(java.time.OffsetDateTime dateTime)
		{
			return new DateTimeOffset(toDateTime(dateTime.toLocalDateTime()).Ticks, TimeSpan.FromSeconds(dateTime.getOffset().getTotalSeconds()));
		}

		/// <returns> the local date and time (of no kind). </returns>
		public static DateTime toDateTime(java.time.LocalDateTime dateTime)
		{
			return new DateTime(dateTime.getYear(), dateTime.getMonthValue(), dateTime.getDayOfMonth(), dateTime.getHour(), dateTime.getMinute(), dateTime.getSecond(), DateTimeKind.Unspecified)
				.AddTicks(dateTime.getNano() / 100);
		}

		/// <returns> the date and time in the zone as a local time of this machine. </returns>
		public static DateTime toDateTime(java.time.ZonedDateTime dateTime)
		{
			return new DateTime(toTicks(dateTime.toInstant()), DateTimeKind.Utc).ToLocalTime();
		}

		/// <returns> the instant as a UTC date and time. </returns>
		public static DateTime toDateTime(java.time.OffsetDateTime dateTime)
		{
			return new DateTime(toTicks(dateTime.toInstant()), DateTimeKind.Utc);
		}

		private static long toTicks(java.time.Instant instant)
		{
			return EPOCH_TICKS + instant.getEpochSecond() * TimeSpan.TicksPerSecond + instant.getNano() / 100;
		}
	}
}
