// Replacement for the Java runtime (JDK): java.io.OutputStream (minimal; owned by slice D).

namespace java.io
{
	public abstract class OutputStream : java.lang.Object
	{
		public OutputStream()
		{
		}

		public abstract void write(int b);

		public virtual void write(byte[] b, int off, int len)
		{
			for (int i = 0; i < len; i++)
			{
				write(b[off + i]);
			}
		}
	}
}
