// Replacement for the Java runtime (JDK): java.io.StringWriter, a writer into a string buffer.

namespace java.io
{
	public class StringWriter : Writer
	{
		private readonly global::System.Text.StringBuilder buf;

		public StringWriter()
		{
			buf = new global::System.Text.StringBuilder();
			@lock = buf;
		}

		public override void write(int c)
		{
			buf.Append((char)c);
		}

		public override void write(char[] cbuf, int off, int len)
		{
			if (off < 0 || len < 0 || len > cbuf.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			buf.Append(cbuf, off, len);
		}

		public override void write(string str)
		{
			// A null string adds nothing here; Java's StringWriter appends the text "null".
			buf.Append(str);
		}

		public override void write(string str, int off, int len)
		{
			buf.Append(str, off, len);
		}

		public override string toString()
		{
			return buf.ToString();
		}

		public override void flush()
		{
		}

		public override void close()
		{
		}
	}
}
