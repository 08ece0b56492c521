// Replacement for the Java runtime (JDK): java.io.Flushable.

namespace java.io
{
	public interface Flushable
	{
		void flush();
	}
}
