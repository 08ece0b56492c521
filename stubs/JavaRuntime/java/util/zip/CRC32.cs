// Replacement for the Java runtime (JDK): java.util.zip.CRC32, the CRC-32 checksum of zip entries (the .NET Framework has no public one).

namespace java.util.zip
{
	public class CRC32 : java.lang.Object
	{
		private static readonly uint[] Table = makeTable();

		private uint crc;

		public CRC32()
		{
		}

		private static uint[] makeTable()
		{
			uint[] table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}
				table[n] = c;
			}
			return table;
		}

		internal static uint update(uint crc, byte[] b, int off, int len)
		{
			uint c = ~crc;
			for (int i = off; i < off + len; i++)
			{
				c = Table[(c ^ b[i]) & 0xff] ^ (c >> 8);
			}
			return ~c;
		}

		public virtual void update(byte[] b)
		{
			if (b == null)
			{
				throw new java.lang.NullPointerException();
			}
			crc = update(crc, b, 0, b.Length);
		}

		public virtual long getValue()
		{
			return crc;
		}

		public virtual void reset()
		{
			crc = 0;
		}
	}
}
