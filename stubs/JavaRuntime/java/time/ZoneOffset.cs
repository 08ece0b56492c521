// Replacement for the Java runtime (JDK): java.time.ZoneOffset, a fixed offset from UTC ("Z", "+01:00").

using System.Globalization;

namespace java.time
{
	[global::System.Serializable]
	public sealed class ZoneOffset : ZoneId, temporal.TemporalAccessor, java.lang.Comparable
	{
		public static readonly ZoneOffset UTC = new ZoneOffset(0);

		private readonly int totalSeconds;
		private readonly string id;

		private ZoneOffset(int totalSeconds)
		{
			this.totalSeconds = totalSeconds;
			this.id = buildId(totalSeconds);
		}

		private static string buildId(int totalSeconds)
		{
			if (totalSeconds == 0)
			{
				return "Z";
			}
			int abs = global::System.Math.Abs(totalSeconds);
			string text = (totalSeconds < 0 ? "-" : "+") + (abs / 3600).ToString("00") + ":" + (abs / 60 % 60).ToString("00");
			if (abs % 60 != 0)
			{
				text += ":" + (abs % 60).ToString("00");
			}
			return text;
		}

		internal static ZoneOffset ofTotalSeconds(int totalSeconds)
		{
			if (totalSeconds < -18 * 3600 || totalSeconds > 18 * 3600)
			{
				throw new DateTimeException("Zone offset not in valid range: -18:00 to +18:00");
			}
			// Only UTC is a shared instance here; Java also caches every offset that is a whole
			// number of quarter hours, so reference equality of equal offsets can differ from
			// Java.
			return totalSeconds == 0 ? UTC : new ZoneOffset(totalSeconds);
		}

		internal static new ZoneOffset of(string offsetId)
		{
			if (offsetId == "Z")
			{
				return UTC;
			}
			int seconds = parseOffsetSeconds(offsetId);
			if (seconds == int.MinValue)
			{
				throw new DateTimeException("Invalid ID for ZoneOffset, invalid format: " + offsetId);
			}
			return ofTotalSeconds(seconds);
		}

		// The seconds of "+h", "+hh", "+hh:mm", "+hhmm", "+hh:mm:ss" or "+hhmmss"; int.MinValue when it is none of these.
		internal static int parseOffsetSeconds(string text)
		{
			if (text.Length < 2 || (text[0] != '+' && text[0] != '-'))
			{
				return int.MinValue;
			}
			string body = text.Substring(1);
			int hours;
			int minutes = 0;
			int seconds = 0;
			switch (body.Length)
			{
				case 1:
				case 2:
					hours = digits(body, 0, body.Length);
					break;
				case 4:
					hours = digits(body, 0, 2);
					minutes = digits(body, 2, 2);
					break;
				case 5:
					hours = body[2] == ':' ? digits(body, 0, 2) : -1;
					minutes = digits(body, 3, 2);
					break;
				case 6:
					hours = digits(body, 0, 2);
					minutes = digits(body, 2, 2);
					seconds = digits(body, 4, 2);
					break;
				case 8:
					hours = body[2] == ':' && body[5] == ':' ? digits(body, 0, 2) : -1;
					minutes = digits(body, 3, 2);
					seconds = digits(body, 6, 2);
					break;
				default:
					return int.MinValue;
			}
			if (hours < 0 || minutes < 0 || seconds < 0 || hours > 18 || minutes > 59 || seconds > 59)
			{
				return int.MinValue;
			}
			int total = hours * 3600 + minutes * 60 + seconds;
			return text[0] == '-' ? -total : total;
		}

		private static int digits(string s, int start, int length)
		{
			int value = 0;
			for (int i = start; i < start + length; i++)
			{
				if (s[i] < '0' || s[i] > '9')
				{
					return -1;
				}
				value = value * 10 + (s[i] - '0');
			}
			return value;
		}

		public int getTotalSeconds()
		{
			return totalSeconds;
		}

		public override string getId()
		{
			return id;
		}

		internal override ZoneOffset getOffset(long epochSecond)
		{
			return this;
		}

		internal override ZoneOffset offsetFor(ref LocalDateTime local, ZoneOffset preferred)
		{
			return this;
		}

		internal override java.util.TimeZone toTimeZone()
		{
			string name = totalSeconds == 0 ? "UTC" : "GMT" + id;
			return new java.util.TimeZone(name, totalSeconds == 0 ? global::System.TimeZoneInfo.Utc
				: global::System.TimeZoneInfo.CreateCustomTimeZone(name, global::System.TimeSpan.FromSeconds(totalSeconds), name, name));
		}

		/// <summary>
		/// A field that is not a ChronoField gives false here and makes getLong throw, whereas Java
		/// asks such a field itself through isSupportedBy and getFrom.
		/// </summary>
		public bool isSupported(temporal.TemporalField field)
		{
			return field == temporal.ChronoField.OFFSET_SECONDS;
		}

		public long getLong(temporal.TemporalField field)
		{
			if (field == temporal.ChronoField.OFFSET_SECONDS)
			{
				return totalSeconds;
			}
			throw temporal.ChronoField.unsupported(field);
		}

		// Larger offsets first, as in Java.
		public int compareTo(object o)
		{
			return ((ZoneOffset)o).totalSeconds - totalSeconds;
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public override bool equals(object obj)
		{
			return obj is ZoneOffset other && other.totalSeconds == totalSeconds;
		}

		public override int hashCode()
		{
			return totalSeconds;
		}
	}
}
