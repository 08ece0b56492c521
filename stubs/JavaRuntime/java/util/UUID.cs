// Replacement for the Java runtime (JDK): java.util.UUID, a 128-bit identifier held as two longs, with Java's text form.

namespace java.util
{
	[global::System.Serializable]
	public sealed class UUID : java.lang.Object, java.lang.Comparable, java.io.Serializable.__Interface
	{
		private static readonly global::System.Security.Cryptography.RandomNumberGenerator numberGenerator = global::System.Security.Cryptography.RandomNumberGenerator.Create();

		private readonly long mostSigBits;
		private readonly long leastSigBits;

		public UUID(long mostSigBits, long leastSigBits)
		{
			this.mostSigBits = mostSigBits;
			this.leastSigBits = leastSigBits;
		}

		// A version 4 UUID from a strong random source.
		public static UUID randomUUID()
		{
			byte[] bytes = new byte[16];
			lock (numberGenerator)
			{
				numberGenerator.GetBytes(bytes);
			}
			bytes[6] = (byte)((bytes[6] & 0x0f) | 0x40);
			bytes[8] = (byte)((bytes[8] & 0x3f) | 0x80);
			long msb = 0;
			long lsb = 0;
			for (int i = 0; i < 8; i++)
			{
				msb = (msb << 8) | bytes[i];
			}
			for (int i = 8; i < 16; i++)
			{
				lsb = (lsb << 8) | bytes[i];
			}
			return new UUID(msb, lsb);
		}

		public static UUID fromString(string name)
		{
			string[] components = name.Split('-');
			if (components.Length != 5)
			{
				throw new java.lang.IllegalArgumentException("Invalid UUID string: " + name);
			}
			long[] values = new long[5];
			for (int i = 0; i < 5; i++)
			{
				values[i] = java.lang.Long.parseLong(components[i], 16);
			}
			long msb = ((values[0] & 0xffffffffL) << 32) | ((values[1] & 0xffffL) << 16) | (values[2] & 0xffffL);
			long lsb = ((values[3] & 0xffffL) << 48) | (values[4] & 0xffffffffffffL);
			return new UUID(msb, lsb);
		}

		public long getLeastSignificantBits()
		{
			return leastSigBits;
		}

		public long getMostSignificantBits()
		{
			return mostSigBits;
		}

		private static string hex(long value, int digits)
		{
			long hi = 1L << (digits * 4);
			return java.lang.Long.toHexString(hi | (value & (hi - 1))).Substring(1);
		}

		public override string toString()
		{
			return hex(mostSigBits >> 32, 8) + "-" + hex(mostSigBits >> 16, 4) + "-" + hex(mostSigBits, 4) + "-"
				+ hex(leastSigBits >> 48, 4) + "-" + hex(leastSigBits, 12);
		}

		public override int hashCode()
		{
			long hilo = mostSigBits ^ leastSigBits;
			return ((int)(hilo >> 32)) ^ (int)hilo;
		}

		public override bool equals(object obj)
		{
			return obj is UUID id && id.mostSigBits == mostSigBits && id.leastSigBits == leastSigBits;
		}

		public int compareTo(object o)
		{
			UUID val = (UUID)o;
			return mostSigBits < val.mostSigBits ? -1 : (mostSigBits > val.mostSigBits ? 1
				: (leastSigBits < val.leastSigBits ? -1 : (leastSigBits > val.leastSigBits ? 1 : 0)));
		}

		/// <summary>
		/// .NET's IComparable has no Java counterpart; it orders UUIDs the same way compareTo does.
		/// </summary>
		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}
	}
}
