// Replacement for the Java runtime (JDK): java.io.FilterOutputStream, an output stream handing on to another.

namespace java.io
{
	public class FilterOutputStream : OutputStream
	{
		protected OutputStream @out;

		private bool closed;

		public FilterOutputStream(OutputStream @out)
		{
			this.@out = @out;
		}

		public override void write(int b)
		{
			@out.write(b);
		}

		public override void write(byte[] b)
		{
			write(b, 0, b.Length);
		}

		public override void write(byte[] b, int off, int len)
		{
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			for (int i = 0; i < len; i++)
			{
				write(b[off + i]);
			}
		}

		public override void flush()
		{
			@out.flush();
		}

		public override void close()
		{
			if (closed)
			{
				return;
			}
			closed = true;
			try
			{
				flush();
			}
			finally
			{
				@out.close();
			}
		}
	}
}
