// Replacement for the Java runtime (JDK): java.io.DataInputStream, reading big-endian primitive values.

namespace java.io
{
	public class DataInputStream : FilterInputStream
	{
		public DataInputStream(InputStream @in)
			: base(@in)
		{
		}

		private int readInt()
		{
			int ch1 = @in.read();
			int ch2 = @in.read();
			int ch3 = @in.read();
			int ch4 = @in.read();
			if ((ch1 | ch2 | ch3 | ch4) < 0)
			{
				throw new EOFException();
			}
			return (ch1 << 24) + (ch2 << 16) + (ch3 << 8) + ch4;
		}

		public float readFloat()
		{
			return java.lang.Float.intBitsToFloat(readInt());
		}
	}
}
