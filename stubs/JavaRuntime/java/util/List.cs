// Replacement for the Java runtime (JDK): java.util.List.

namespace java.util
{
	public interface List : Collection
	{
		object get(int index);

		object set(int index, object element);

		void add(int index, object element);

		object remove(int index);

		int indexOf(object o);

		ListIterator listIterator();

		ListIterator listIterator(int index);

		List subList(int fromIndex, int toIndex);

		void sort(Comparator c);
	}
}
