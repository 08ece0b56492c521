// Replacement for the Java runtime (JDK): java.io.BufferedWriter, a writer through a character buffer.

namespace java.io
{
	/// <summary>
	/// Java's BufferedWriter also has newLine, which this stub lacks.
	/// </summary>
	public class BufferedWriter : Writer
	{
		private Writer @out;

		private char[] cb;

		private int nChars;

		public BufferedWriter(Writer @out)
			: this(@out, 8192)
		{
		}

		public BufferedWriter(Writer @out, int sz)
		{
			if (sz <= 0)
			{
				throw new java.lang.IllegalArgumentException("Buffer size <= 0");
			}
			this.@out = @out;
			cb = new char[sz];
		}

		private void ensureOpen()
		{
			if (@out == null)
			{
				throw new IOException("Stream closed");
			}
		}

		private void flushBuffer()
		{
			ensureOpen();
			if (nChars > 0)
			{
				@out.write(cb, 0, nChars);
				nChars = 0;
			}
		}

		public override void write(int c)
		{
			lock (@lock)
			{
				ensureOpen();
				if (nChars >= cb.Length)
				{
					flushBuffer();
				}
				cb[nChars++] = (char)c;
			}
		}

		public override void write(char[] cbuf, int off, int len)
		{
			if (off < 0 || len < 0 || len > cbuf.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			lock (@lock)
			{
				ensureOpen();
				if (len >= cb.Length)
				{
					flushBuffer();
					@out.write(cbuf, off, len);
					return;
				}
				if (len > cb.Length - nChars)
				{
					flushBuffer();
				}
				global::System.Array.Copy(cbuf, off, cb, nChars, len);
				nChars += len;
			}
		}

		public override void write(string s, int off, int len)
		{
			lock (@lock)
			{
				ensureOpen();
				while (len > 0)
				{
					if (nChars >= cb.Length)
					{
						flushBuffer();
					}
					int d = global::System.Math.Min(cb.Length - nChars, len);
					s.CopyTo(off, cb, nChars, d);
					nChars += d;
					off += d;
					len -= d;
				}
			}
		}

		public override void flush()
		{
			lock (@lock)
			{
				flushBuffer();
				@out.flush();
			}
		}

		public override void close()
		{
			lock (@lock)
			{
				if (@out == null)
				{
					return;
				}
				try
				{
					flushBuffer();
				}
				finally
				{
					@out.close();
					@out = null;
					cb = null;
				}
			}
		}
	}
}
