// Replacement for the Java runtime (JDK): java.io.InputStream, the abstract byte source that the project reads and subclasses.

namespace java.io
{
	public abstract class InputStream : java.lang.Object, Closeable
	{
		private const int MaxSkipBufferSize = 2048;

		public InputStream()
		{
		}

		// The next byte (0-255), or -1 at the end.
		public abstract int read();

		public virtual int read(byte[] b)
		{
			return read(b, 0, b.Length);
		}

		public virtual int read(byte[] b, int off, int len)
		{
			if (b == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return 0;
			}
			int c = read();
			if (c == -1)
			{
				return -1;
			}
			b[off] = (byte)c;
			int i = 1;
			try
			{
				for (; i < len; i++)
				{
					c = read();
					if (c == -1)
					{
						break;
					}
					b[off + i] = (byte)c;
				}
			}
			catch (IOException)
			{
			}
			return i;
		}

		public virtual long skip(long n)
		{
			long remaining = n;
			if (n <= 0)
			{
				return 0;
			}
			byte[] skipBuffer = new byte[(int)global::System.Math.Min(MaxSkipBufferSize, remaining)];
			while (remaining > 0)
			{
				int nr = read(skipBuffer, 0, (int)global::System.Math.Min(skipBuffer.Length, remaining));
				if (nr < 0)
				{
					break;
				}
				remaining -= nr;
			}
			return n - remaining;
		}

		public virtual int available()
		{
			return 0;
		}

		public virtual void close()
		{
		}

		public virtual void mark(int readlimit)
		{
		}

		public virtual void reset()
		{
			throw new IOException("mark/reset not supported");
		}

		public virtual bool markSupported()
		{
			return false;
		}
	}
}
