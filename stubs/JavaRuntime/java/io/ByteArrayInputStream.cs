// Replacement for the Java runtime (JDK): java.io.ByteArrayInputStream, an input stream over a byte array.

namespace java.io
{
	public class ByteArrayInputStream : InputStream
	{
		protected byte[] buf;

		protected int pos;

		/// <summary>
		/// Java names this protected field mark; it starts at 0 in both, so reset without a mark
		/// goes back to the start.
		/// </summary>
		protected int markPos;

		protected int count;

		public ByteArrayInputStream(byte[] buf)
		{
			this.buf = buf;
			this.pos = 0;
			this.count = buf.Length;
		}

		public override int read()
		{
			lock (this)
			{
				return pos < count ? buf[pos++] & 0xff : -1;
			}
		}

		public override int read(byte[] b, int off, int len)
		{
			if (b == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			lock (this)
			{
				if (pos >= count)
				{
					return -1;
				}
				int avail = count - pos;
				if (len > avail)
				{
					len = avail;
				}
				if (len <= 0)
				{
					return 0;
				}
				global::System.Array.Copy(buf, pos, b, off, len);
				pos += len;
				return len;
			}
		}

		public override long skip(long n)
		{
			lock (this)
			{
				long k = count - pos;
				if (n < k)
				{
					k = n < 0 ? 0 : n;
				}
				pos += (int)k;
				return k;
			}
		}

		public override int available()
		{
			lock (this)
			{
				return count - pos;
			}
		}

		public override bool markSupported()
		{
			return true;
		}

		public override void mark(int readAheadLimit)
		{
			markPos = pos;
		}

		public override void reset()
		{
			lock (this)
			{
				pos = markPos;
			}
		}

		public override void close()
		{
		}
	}
}
