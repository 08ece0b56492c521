// Replacement for the Java runtime (IKVM + JDK): java.util.Spliterator (the core's minimal shape; slice B, java.util, owns it).

namespace java.util
{
	public interface Spliterator
	{
		bool tryAdvance(java.util.function.Consumer action);
	}
}
