// Replacement for the Java runtime (JDK): java.time.ZoneRegion, a region zone whose rules come from System.TimeZoneInfo.

namespace java.time
{
	[global::System.Serializable]
	internal sealed class ZoneRegion : ZoneId
	{
		private static readonly global::System.DateTime epoch = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc);

		private readonly string id;

		[global::System.NonSerialized]
		private readonly global::System.TimeZoneInfo info;

		internal ZoneRegion(string id, global::System.TimeZoneInfo info)
		{
			this.id = id;
			this.info = info;
		}

		public override string getId()
		{
			return id;
		}

		internal override java.util.TimeZone toTimeZone()
		{
			return new java.util.TimeZone(id, info);
		}

		private static global::System.DateTime clamp(long seconds, global::System.DateTimeKind kind)
		{
			long min = (global::System.DateTime.MinValue.Ticks - epoch.Ticks) / 10000000L + 86400L * 2;
			long max = (global::System.DateTime.MaxValue.Ticks - epoch.Ticks) / 10000000L - 86400L * 2;
			seconds = global::System.Math.Max(min, global::System.Math.Min(max, seconds));
			return new global::System.DateTime(epoch.Ticks + seconds * 10000000L, kind);
		}

		internal override ZoneOffset getOffset(long epochSecond)
		{
			return ZoneOffset.ofTotalSeconds((int)info.GetUtcOffset(clamp(epochSecond, global::System.DateTimeKind.Utc)).TotalSeconds);
		}

		internal override ZoneOffset offsetFor(ref LocalDateTime local, ZoneOffset preferred)
		{
			long localSecond = local.toEpochSecond(ZoneOffset.UTC);
			global::System.DateTime wall = clamp(localSecond, global::System.DateTimeKind.Unspecified);
			if (info.IsInvalidTime(wall))
			{
				// The length of the gap comes from the offsets one day before and one day after,
				// where Java's rules use the transition itself; the two differ when two
				// transitions fall within one day.
				int before = (int)info.GetUtcOffset(wall.AddDays(-1)).TotalSeconds;
				int after = (int)info.GetUtcOffset(wall.AddDays(1)).TotalSeconds;
				local = local.plusSeconds(after - before);
				return ZoneOffset.ofTotalSeconds(after);
			}
			if (info.IsAmbiguousTime(wall))
			{
				int earlier = int.MinValue;
				foreach (global::System.TimeSpan offset in info.GetAmbiguousTimeOffsets(wall))
				{
					int seconds = (int)offset.TotalSeconds;
					if (preferred != null && preferred.getTotalSeconds() == seconds)
					{
						return preferred;
					}
					earlier = global::System.Math.Max(earlier, seconds);
				}
				return ZoneOffset.ofTotalSeconds(earlier);
			}
			return ZoneOffset.ofTotalSeconds((int)info.GetUtcOffset(wall).TotalSeconds);
		}

		// The short or long name of the zone at an instant, as a 'z' pattern letter prints it.
		internal string getName(long epochSecond, bool full)
		{
			java.util.TimeZone zone = toTimeZone();
			return full ? zone.getLongName(epochSecond * 1000L) : zone.getShortName(epochSecond * 1000L);
		}
	}
}
