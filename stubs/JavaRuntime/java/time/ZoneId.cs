// Replacement for the Java runtime (JDK): java.time.ZoneId, a time-zone id (a region such as Europe/Paris, or a fixed ZoneOffset).

namespace java.time
{
	[global::System.Serializable]
	public abstract class ZoneId : java.lang.Object, java.io.Serializable.__Interface
	{
		internal ZoneId()
		{
		}

		// "Z" and "+01:00" give a ZoneOffset; "UTC", "GMT", "UTC+01:00" and region ids a region with the rules .NET has for it.
		public static ZoneId of(string zoneId)
		{
			if (zoneId == null)
			{
				throw new java.lang.NullPointerException("zoneId");
			}
			if (zoneId.Length <= 1 || zoneId.StartsWith("+") || zoneId.StartsWith("-"))
			{
				return ZoneOffset.of(zoneId);
			}
			if (zoneId == "UTC" || zoneId == "GMT" || zoneId == "UT")
			{
				return new ZoneRegion(zoneId, global::System.TimeZoneInfo.Utc);
			}
			foreach (string prefix in new[] { "UTC", "GMT", "UT" })
			{
				if (zoneId.StartsWith(prefix) && (zoneId[prefix.Length] == '+' || zoneId[prefix.Length] == '-'))
				{
					ZoneOffset offset = ZoneOffset.of(zoneId.Substring(prefix.Length));
					string id = offset.getTotalSeconds() == 0 ? prefix : prefix + offset.getId();
					return new ZoneRegion(id, global::System.TimeZoneInfo.CreateCustomTimeZone(id, global::System.TimeSpan.FromSeconds(offset.getTotalSeconds()), id, id));
				}
			}
			global::System.TimeZoneInfo info = java.util.TimeZone.findZone(zoneId);
			if (info == null)
			{
				throw new DateTimeException("Unknown time-zone ID: " + zoneId);
			}
			return new ZoneRegion(zoneId, info);
		}

		public static ZoneId systemDefault()
		{
			return ofTimeZone(java.util.TimeZone.getDefault());
		}

		internal static ZoneId ofTimeZone(java.util.TimeZone zone)
		{
			return new ZoneRegion(zone.getID(), zone.toTimeZoneInfo());
		}

		public abstract string getId();

		// The offset in force at an instant.
		internal abstract ZoneOffset getOffset(long epochSecond);

		// The offset for a local date-time: the one valid there, the preferred one where two are (else the earlier),
		// and for a time in a gap the offset after it, with the time moved on by the length of the gap.
		internal abstract ZoneOffset offsetFor(ref LocalDateTime local, ZoneOffset preferred);

		// The java.util zone of the same id and rules.
		internal abstract java.util.TimeZone toTimeZone();

		public override bool equals(object obj)
		{
			return obj is ZoneId other && other.GetType() == GetType() && other.getId() == getId();
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(getId());
		}

		public override string toString()
		{
			return getId();
		}
	}
}
