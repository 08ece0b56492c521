// Replacement for the Java runtime (JDK): java.util.function.IntSupplier.

namespace java.util.function
{
	public interface IntSupplier
	{
		int getAsInt();
	}
}
