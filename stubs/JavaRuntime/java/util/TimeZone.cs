// Replacement for the Java runtime (JDK): java.util.TimeZone, handing on to System.TimeZoneInfo.

namespace java.util
{
	[global::System.Serializable]
	public class TimeZone : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private static readonly global::System.DateTime epoch = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc);

		private static TimeZone defaultZone;

		private readonly string id;

		[global::System.NonSerialized]
		private global::System.TimeZoneInfo info;

		internal TimeZone(string id, global::System.TimeZoneInfo info)
		{
			this.id = id;
			this.info = info;
		}

		public static TimeZone getDefault()
		{
			if (defaultZone == null)
			{
				global::System.TimeZoneInfo local = global::System.TimeZoneInfo.Local;
				defaultZone = new TimeZone(localId(local), local);
			}
			// The one cached instance is returned each time; Java's getDefault returns a clone on
			// each call.
			return defaultZone;
		}

		// The IANA name of the machine's zone where .NET knows it only as "Local".
		internal static string localId(global::System.TimeZoneInfo local)
		{
			if (local.Id != "Local")
			{
				return local.Id;
			}
			string tz = global::System.Environment.GetEnvironmentVariable("TZ");
			if (!string.IsNullOrEmpty(tz))
			{
				return tz.TrimStart(':');
			}
			return local.BaseUtcOffset == global::System.TimeSpan.Zero ? "UTC" : local.StandardName;
		}

		internal static global::System.TimeZoneInfo findZone(string id)
		{
			if (id == "UTC" || id == "GMT" || id == "Z" || id == "UT")
			{
				return global::System.TimeZoneInfo.Utc;
			}
			if ((id.StartsWith("GMT") || id.StartsWith("UTC")) && id.Length > 3)
			{
				int seconds = java.time.ZoneOffset.parseOffsetSeconds(id.Substring(3));
				if (seconds == int.MinValue)
				{
					return null;
				}
				return global::System.TimeZoneInfo.CreateCustomTimeZone(id, global::System.TimeSpan.FromSeconds(seconds), id, id);
			}
			try
			{
				return global::System.TimeZoneInfo.FindSystemTimeZoneById(id);
			}
			catch (global::System.Exception)
			{
				return null;
			}
		}

		public virtual int getRawOffset()
		{
			return (int)info.BaseUtcOffset.TotalMilliseconds;
		}

		internal string getID()
		{
			return id;
		}

		internal global::System.TimeZoneInfo toTimeZoneInfo()
		{
			return info;
		}

		// The offset from UTC in milliseconds at an instant.
		internal int getOffset(long millis)
		{
			return (int)info.GetUtcOffset(toDateTime(millis)).TotalMilliseconds;
		}

		internal bool inDaylightTime(long millis)
		{
			return info.IsDaylightSavingTime(toDateTime(millis));
		}

		// The instant of a wall-clock time (milliseconds as if UTC); a time in a gap counts in the offset before it,
		// an ambiguous one in standard time, as java.util.Calendar does.
		internal long toUtc(long localMillis)
		{
			global::System.DateTime local = new global::System.DateTime(clampTicks(localMillis), global::System.DateTimeKind.Unspecified);
			if (info.IsInvalidTime(local))
			{
				return localMillis - (long)info.GetUtcOffset(local.AddHours(-3)).TotalMilliseconds;
			}
			return localMillis - (long)info.GetUtcOffset(local).TotalMilliseconds;
		}

		// The short name Java prints for the zone at an instant ("UTC", "CET", "GMT+02:00").
		internal string getShortName(long millis)
		{
			bool daylight = inDaylightTime(millis);
			string name = daylight ? info.DaylightName : info.StandardName;
			if (id == "UTC" || id == "GMT")
			{
				return id;
			}
			if (name != null && name.Length > 0 && name.Length <= 5 && name.IndexOf(' ') < 0 && !name.StartsWith("+") && !name.StartsWith("-"))
			{
				return name;
			}
			return gmtText(getOffset(millis));
		}

		// Java's long names of the common zone abbreviations (Mono's zone data has only the abbreviations).
		private static readonly global::System.Collections.Generic.Dictionary<string, string> longNames = new global::System.Collections.Generic.Dictionary<string, string>
		{
			{ "UTC", "Coordinated Universal Time" }, { "GMT", "Greenwich Mean Time" }, { "BST", "British Summer Time" },
			{ "CET", "Central European Time" }, { "CEST", "Central European Summer Time" },
			{ "EET", "Eastern European Time" }, { "EEST", "Eastern European Summer Time" },
			{ "WET", "Western European Time" }, { "WEST", "Western European Summer Time" },
			{ "EST", "Eastern Standard Time" }, { "EDT", "Eastern Daylight Time" }, { "CST", "Central Standard Time" }, { "CDT", "Central Daylight Time" },
			{ "MST", "Mountain Standard Time" }, { "MDT", "Mountain Daylight Time" }, { "PST", "Pacific Standard Time" }, { "PDT", "Pacific Daylight Time" },
		};

		internal string getLongName(long millis)
		{
			string name = inDaylightTime(millis) ? info.DaylightName : info.StandardName;
			if (id == "UTC" || id == "GMT")
			{
				name = id;
			}
			string longName;
			if (name != null && longNames.TryGetValue(name, out longName))
			{
				return longName;
			}
			return string.IsNullOrEmpty(name) || name.StartsWith("+") || name.StartsWith("-") ? gmtText(getOffset(millis)) : name;
		}

		internal static string gmtText(int offsetMillis)
		{
			int minutes = offsetMillis / 60000;
			char sign = minutes < 0 ? '-' : '+';
			minutes = global::System.Math.Abs(minutes);
			return "GMT" + sign + (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00");
		}

		private static long clampTicks(long millis)
		{
			long ticks = epoch.Ticks + millis * 10000L;
			if (ticks < global::System.DateTime.MinValue.Ticks + 864000000000L)
			{
				return global::System.DateTime.MinValue.Ticks + 864000000000L;
			}
			if (ticks > global::System.DateTime.MaxValue.Ticks - 864000000000L)
			{
				return global::System.DateTime.MaxValue.Ticks - 864000000000L;
			}
			return ticks;
		}

		internal static global::System.DateTime toDateTime(long millis)
		{
			return new global::System.DateTime(clampTicks(millis), global::System.DateTimeKind.Utc);
		}

		public override bool equals(object obj)
		{
			return obj is TimeZone other && other.id == id;
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(id);
		}

		public override string toString()
		{
			// Java's default zones are sun.util.calendar.ZoneInfo, whose toString also lists
			// dstSavings, useDaylight, transitions and lastRule; this one gives only the id and
			// raw offset.
			return GetType().FullName + "[id=\"" + id + "\",offset=" + getRawOffset() + "]";
		}
	}
}
