// Replacement for the Java runtime (JDK): java.io.Reader, the abstract character source.

namespace java.io
{
	public abstract class Reader : java.lang.Object, Closeable
	{
		protected object @lock;

		protected Reader()
		{
			this.@lock = this;
		}

		public virtual int read()
		{
			char[] cb = new char[1];
			return read(cb, 0, 1) == -1 ? -1 : cb[0];
		}

		public abstract int read(char[] cbuf, int off, int len);

		public abstract void close();
	}
}
