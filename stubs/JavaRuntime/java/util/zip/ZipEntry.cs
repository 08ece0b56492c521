// Replacement for the Java runtime (JDK): java.util.zip.ZipEntry, one entry of a zip archive.

namespace java.util.zip
{
	/// <summary>
	/// Has no public getters for size, CRC, method or time, unlike Java's ZipEntry; the zip streams
	/// use the internal fields.
	/// </summary>
	public class ZipEntry : java.lang.Object
	{
		internal const int STORED = 0;

		internal const int DEFLATED = 8;

		internal string name;

		internal long time = -1;

		internal long crc = -1;

		internal long size = -1;

		internal long csize = -1;

		internal int method = -1;

		internal int flag;

		public ZipEntry(string name)
		{
			if (name == null)
			{
				throw new java.lang.NullPointerException("name");
			}
			if (name.Length > 0xFFFF)
			{
				throw new java.lang.IllegalArgumentException("entry name too long");
			}
			this.name = name;
		}


		public virtual string getName()
		{
			return name;
		}

		public virtual bool isDirectory()
		{
			return name.EndsWith("/");
		}

		public virtual void setSize(long size)
		{
			if (size < 0)
			{
				throw new java.lang.IllegalArgumentException("invalid entry size");
			}
			this.size = size;
		}

		public virtual void setCompressedSize(long csize)
		{
			this.csize = csize;
		}

		public virtual void setCrc(long crc)
		{
			if (crc < 0 || crc > 0xFFFFFFFFL)
			{
				throw new java.lang.IllegalArgumentException("invalid entry crc-32");
			}
			this.crc = crc;
		}

		public virtual void setMethod(int method)
		{
			if (method != STORED && method != DEFLATED)
			{
				throw new java.lang.IllegalArgumentException("invalid compression method");
			}
			this.method = method;
		}

		public override string toString()
		{
			return name;
		}

		// DOS date and time of a Java time (milliseconds since 1970, local time as zip tools read it).
		internal static long javaToDosTime(long javaTime)
		{
			global::System.DateTime t = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc).AddMilliseconds(javaTime).ToLocalTime();
			if (t.Year < 1980)
			{
				return (1 << 21) | (1 << 16);
			}
			return ((long)(t.Year - 1980) << 25) | ((long)t.Month << 21) | ((long)t.Day << 16) | ((long)t.Hour << 11) | ((long)t.Minute << 5) | ((long)t.Second >> 1);
		}

		internal static long dosToJavaTime(long dosTime)
		{
			try
			{
				global::System.DateTime t = new global::System.DateTime((int)(((dosTime >> 25) & 0x7f) + 1980), (int)((dosTime >> 21) & 0x0f), (int)((dosTime >> 16) & 0x1f), (int)((dosTime >> 11) & 0x1f), (int)((dosTime >> 5) & 0x3f), (int)((dosTime << 1) & 0x3e), global::System.DateTimeKind.Local);
				return (long)(t.ToUniversalTime() - new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc)).TotalMilliseconds;
			}
			catch (global::System.ArgumentOutOfRangeException)
			{
				// Out-of-range fields give -1 here, while Java rolls them over into a valid time.
				return -1;
			}
		}
	}
}
