// Replacement for the Java runtime (IKVM + JDK): java.lang.AutoCloseable.

namespace java.lang
{
	public interface AutoCloseable
	{
		void close();
	}
}
