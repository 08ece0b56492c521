// Replacement for the Java runtime (JDK): java.io.Closeable.

namespace java.io
{
	public interface Closeable : java.lang.AutoCloseable
	{
	}
}
