// Replacement for the Java runtime (JDK): java.util.function.ToDoubleFunction.

namespace java.util.function
{
	public interface ToDoubleFunction
	{
		double applyAsDouble(object value);
	}
}
