// Replacement for the Java runtime (JDK): java.util.function.ToIntFunction.

namespace java.util.function
{
	public interface ToIntFunction
	{
		int applyAsInt(object value);
	}
}
