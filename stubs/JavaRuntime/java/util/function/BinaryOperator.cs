// Replacement for the Java runtime (JDK): java.util.function.BinaryOperator.

namespace java.util.function
{
	public interface BinaryOperator : BiFunction
	{
	}
}
