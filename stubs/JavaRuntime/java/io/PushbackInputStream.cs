// Replacement for the Java runtime (JDK): java.io.PushbackInputStream, an input stream that can take bytes back.

namespace java.io
{
	public class PushbackInputStream : FilterInputStream
	{
		/// <summary>
		/// Java's close drops this buffer and later calls throw IOException; this stub keeps
		/// FilterInputStream's close, so pushed-back bytes stay readable after close.
		/// </summary>
		protected byte[] buf;

		protected int pos;

		public PushbackInputStream(InputStream @in, int size)
			: base(@in)
		{
			if (size <= 0)
			{
				throw new java.lang.IllegalArgumentException("size <= 0");
			}
			buf = new byte[size];
			pos = size;
		}

		public override int read()
		{
			if (pos < buf.Length)
			{
				return buf[pos++] & 0xff;
			}
			return base.read();
		}

		public override int read(byte[] b, int off, int len)
		{
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return 0;
			}
			int avail = buf.Length - pos;
			if (avail > 0)
			{
				if (len < avail)
				{
					avail = len;
				}
				global::System.Array.Copy(buf, pos, b, off, avail);
				pos += avail;
				off += avail;
				len -= avail;
			}
			if (len > 0)
			{
				len = base.read(b, off, len);
				if (len == -1)
				{
					return avail == 0 ? -1 : avail;
				}
				return avail + len;
			}
			return avail;
		}

		public virtual void unread(byte[] b, int off, int len)
		{
			if (len > pos)
			{
				throw new IOException("Push back buffer is full");
			}
			pos -= len;
			global::System.Array.Copy(b, off, buf, pos, len);
		}

		public override int available()
		{
			int n = buf.Length - pos;
			int avail = base.available();
			return n > int.MaxValue - avail ? int.MaxValue : n + avail;
		}

		public override long skip(long n)
		{
			if (n <= 0)
			{
				return 0;
			}
			long pskip = buf.Length - pos;
			if (pskip > 0)
			{
				if (n < pskip)
				{
					pskip = n;
				}
				pos += (int)pskip;
				n -= pskip;
			}
			if (n > 0)
			{
				pskip += base.skip(n);
			}
			return pskip;
		}

		public override bool markSupported()
		{
			return false;
		}

		public override void mark(int readlimit)
		{
		}

		public override void reset()
		{
			throw new IOException("mark/reset not supported");
		}
	}
}
