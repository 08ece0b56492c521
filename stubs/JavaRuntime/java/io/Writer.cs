// Replacement for the Java runtime (JDK): java.io.Writer, the abstract character sink.

namespace java.io
{
	public abstract class Writer : java.lang.Object, Closeable
	{
		protected object @lock;

		protected Writer()
		{
			this.@lock = this;
		}

		public virtual void write(int c)
		{
			write(new char[] { (char)c }, 0, 1);
		}

		public abstract void write(char[] cbuf, int off, int len);

		public virtual void write(string str)
		{
			write(str, 0, str.Length);
		}

		public virtual void write(string str, int off, int len)
		{
			char[] cbuf = new char[len];
			str.CopyTo(off, cbuf, 0, len);
			write(cbuf, 0, len);
		}

		public abstract void flush();

		public abstract void close();
	}
}
