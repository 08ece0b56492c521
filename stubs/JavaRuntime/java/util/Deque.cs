// Replacement for the Java runtime (JDK): java.util.Deque (with the Queue members called through it).

namespace java.util
{
	public interface Deque : Collection
	{
		void addFirst(object e);

		object peekFirst();

		object removeFirst();

		void push(object e);

		object pop();

		object peek();
	}
}
