// Replacement for the Java runtime (JDK): java.io.StringReader, a reader over a string.

namespace java.io
{
	public class StringReader : Reader
	{
		private string str;

		private int next;

		public StringReader(string s)
		{
			// Null is accepted here, so reads fail later as if closed; Java's constructor throws
			// NullPointerException at once.
			this.str = s;
		}

		private void ensureOpen()
		{
			if (str == null)
			{
				throw new IOException("Stream closed");
			}
		}

		public override int read()
		{
			lock (@lock)
			{
				ensureOpen();
				return next >= str.Length ? -1 : str[next++];
			}
		}

		public override int read(char[] cbuf, int off, int len)
		{
			if (off < 0 || len < 0 || len > cbuf.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			lock (@lock)
			{
				ensureOpen();
				if (len == 0)
				{
					return 0;
				}
				if (next >= str.Length)
				{
					return -1;
				}
				int n = global::System.Math.Min(str.Length - next, len);
				str.CopyTo(next, cbuf, off, n);
				next += n;
				return n;
			}
		}

		public override void close()
		{
			str = null;
		}
	}
}
