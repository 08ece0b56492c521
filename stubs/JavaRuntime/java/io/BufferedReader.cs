// Replacement for the Java runtime (JDK): java.io.BufferedReader, a reader through a character buffer, with lines.

namespace java.io
{
	public class BufferedReader : Reader
	{
		private Reader @in;

		private char[] cb;

		private int nChars;

		private int nextChar;

		private bool skipLF;

		/// <summary>
		/// Java also takes a buffer size; here it is fixed at 8192 chars, which is Java's default.
		/// </summary>
		public BufferedReader(Reader @in)
		{
			this.@in = @in;
			cb = new char[8192];
		}

		private void ensureOpen()
		{
			if (@in == null)
			{
				throw new IOException("Stream closed");
			}
		}

		private bool fill()
		{
			int n;
			do
			{
				n = @in.read(cb, 0, cb.Length);
			}
			while (n == 0);
			if (n < 0)
			{
				nChars = nextChar = 0;
				return false;
			}
			nChars = n;
			nextChar = 0;
			return true;
		}

		public override int read()
		{
			lock (@lock)
			{
				ensureOpen();
				while (true)
				{
					if (nextChar >= nChars && !fill())
					{
						return -1;
					}
					if (skipLF)
					{
						skipLF = false;
						if (cb[nextChar] == '\n')
						{
							nextChar++;
							continue;
						}
					}
					return cb[nextChar++];
				}
			}
		}

		public override int read(char[] cbuf, int off, int len)
		{
			if (off < 0 || len < 0 || len > cbuf.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return 0;
			}
			lock (@lock)
			{
				ensureOpen();
				if (nextChar >= nChars && !fill())
				{
					return -1;
				}
				if (skipLF)
				{
					skipLF = false;
					if (cb[nextChar] == '\n')
					{
						nextChar++;
						if (nextChar >= nChars && !fill())
						{
							return -1;
						}
					}
				}
				// Java keeps reading while the wrapped reader is ready and reads large requests
				// straight into cbuf; this stub returns at most the chars left in its buffer after
				// one fill.
				int n = global::System.Math.Min(len, nChars - nextChar);
				global::System.Array.Copy(cb, nextChar, cbuf, off, n);
				nextChar += n;
				return n;
			}
		}

		// The next line without its terminator (\n, \r or \r\n), or null at the end.
		public virtual string readLine()
		{
			lock (@lock)
			{
				ensureOpen();
				global::System.Text.StringBuilder line = null;
				while (true)
				{
					if (nextChar >= nChars && !fill())
					{
						return line?.ToString();
					}
					if (skipLF)
					{
						skipLF = false;
						if (cb[nextChar] == '\n')
						{
							nextChar++;
							continue;
						}
					}
					int start = nextChar;
					while (nextChar < nChars)
					{
						char c = cb[nextChar];
						if (c == '\n' || c == '\r')
						{
							line = (line ?? new global::System.Text.StringBuilder()).Append(cb, start, nextChar - start);
							nextChar++;
							skipLF = c == '\r';
							return line.ToString();
						}
						nextChar++;
					}
					line = (line ?? new global::System.Text.StringBuilder()).Append(cb, start, nextChar - start);
				}
			}
		}

		public override void close()
		{
			lock (@lock)
			{
				if (@in == null)
				{
					return;
				}
				@in.close();
				@in = null;
				cb = null;
			}
		}
	}
}
