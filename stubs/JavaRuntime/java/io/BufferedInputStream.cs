// Replacement for the Java runtime (JDK): java.io.BufferedInputStream, an input stream read through a buffer, with mark and reset.

namespace java.io
{
	public class BufferedInputStream : FilterInputStream
	{
		protected volatile byte[] buf;

		protected int count;

		protected int pos;

		protected int markpos = -1;

		protected int marklimit;

		/// <summary>
		/// Java also has a constructor taking the buffer size; here the buffer always starts at
		/// 8192 bytes.
		/// </summary>
		public BufferedInputStream(InputStream @in)
			: base(@in)
		{
			buf = new byte[8192];
		}

		private InputStream getInIfOpen()
		{
			InputStream input = @in;
			if (input == null)
			{
				throw new IOException("Stream closed");
			}
			return input;
		}

		// Refills the buffer, keeping the marked bytes while the mark is valid.
		private void fill()
		{
			if (markpos < 0)
			{
				pos = 0;
			}
			else if (pos >= buf.Length)
			{
				if (markpos > 0)
				{
					int sz = pos - markpos;
					global::System.Array.Copy(buf, markpos, buf, 0, sz);
					pos = sz;
					markpos = 0;
				}
				else if (buf.Length >= marklimit)
				{
					markpos = -1;
					pos = 0;
				}
				else
				{
					int nsz = global::System.Math.Min(pos * 2, marklimit);
					byte[] nbuf = new byte[nsz];
					global::System.Array.Copy(buf, 0, nbuf, 0, pos);
					buf = nbuf;
				}
			}
			count = pos;
			int n = getInIfOpen().read(buf, pos, buf.Length - pos);
			if (n > 0)
			{
				count = n + pos;
			}
		}

		public override int read()
		{
			lock (this)
			{
				if (pos >= count)
				{
					fill();
					if (pos >= count)
					{
						return -1;
					}
				}
				// Java checks for close here and throws IOException("Stream closed"); in this
				// stub, once close has nulled buf, bytes still counted as buffered end in a .NET
				// null error instead, in both read methods.
				return buf[pos++] & 0xff;
			}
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
			lock (this)
			{
				int n = 0;
				while (n < len)
				{
					int avail = count - pos;
					if (avail <= 0)
					{
						if (n > 0 && getInIfOpen().available() <= 0)
						{
							break;
						}
						if (len - n >= buf.Length && markpos < 0)
						{
							int direct = getInIfOpen().read(b, off + n, len - n);
							if (direct <= 0)
							{
								return n == 0 ? direct : n;
							}
							n += direct;
							continue;
						}
						fill();
						avail = count - pos;
						if (avail <= 0)
						{
							return n == 0 ? -1 : n;
						}
					}
					int cnt = global::System.Math.Min(avail, len - n);
					global::System.Array.Copy(buf, pos, b, off + n, cnt);
					pos += cnt;
					n += cnt;
				}
				return n;
			}
		}

		public override long skip(long n)
		{
			lock (this)
			{
				if (n <= 0)
				{
					return 0;
				}
				long avail = count - pos;
				if (avail <= 0)
				{
					if (markpos < 0)
					{
						return getInIfOpen().skip(n);
					}
					fill();
					avail = count - pos;
					if (avail <= 0)
					{
						return 0;
					}
				}
				long skipped = avail < n ? avail : n;
				pos += (int)skipped;
				return skipped;
			}
		}

		public override int available()
		{
			lock (this)
			{
				int n = count - pos;
				int avail = getInIfOpen().available();
				return n > int.MaxValue - avail ? int.MaxValue : n + avail;
			}
		}

		public override void mark(int readlimit)
		{
			lock (this)
			{
				marklimit = readlimit;
				markpos = pos;
			}
		}

		public override void reset()
		{
			lock (this)
			{
				getInIfOpen();
				if (markpos < 0)
				{
					throw new IOException("Resetting to invalid mark");
				}
				pos = markpos;
			}
		}

		public override bool markSupported()
		{
			return true;
		}

		public override void close()
		{
			InputStream input = @in;
			@in = null;
			buf = null;
			input?.close();
		}
	}
}
