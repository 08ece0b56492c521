// Replacement for the Java runtime (JDK): java.util.function.ToLongFunction.

namespace java.util.function
{
	public interface ToLongFunction
	{
		long applyAsLong(object value);
	}
}
