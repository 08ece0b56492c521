// Replacement for the Java runtime (IKVM + JDK): java.lang.Runnable.

namespace java.lang
{
	public interface Runnable
	{
		void run();
	}
}
