// Replacement for the Java runtime (JDK): java.util.stream.Stream.

namespace java.util.stream
{
	/// <summary>
	/// Declares only six of Java's methods.
	/// </summary>
	public interface Stream
	{
		Stream filter(java.util.function.Predicate predicate);

		Stream sorted(java.util.Comparator comparator);

		bool anyMatch(java.util.function.Predicate predicate);

		long count();

		java.util.Optional findFirst();

		object collect(Collector collector);
	}
}
