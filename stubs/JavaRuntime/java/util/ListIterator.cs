// Replacement for the Java runtime (JDK): java.util.ListIterator (next and previous redeclared, as IKVM shows them).

namespace java.util
{
	public interface ListIterator : Iterator
	{
		new object next();

		bool hasPrevious();

		object previous();

		int nextIndex();

		int previousIndex();

		void set(object e);

		void add(object e);
	}
}
