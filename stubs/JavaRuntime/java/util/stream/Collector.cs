// Replacement for the Java runtime (JDK): java.util.stream.Collector (the sequential members: a container, adding to it, the result).

namespace java.util.stream
{
	public interface Collector
	{
		java.util.function.Supplier supplier();

		java.util.function.BiConsumer accumulator();

		java.util.function.Function finisher();
	}
}
