// Replacement for the Java runtime (JDK): java.util.Collection.

namespace java.util
{
	/// <summary>
	/// Lacks the JDK's containsAll, removeAll, retainAll and removeIf.
	/// </summary>
	public interface Collection : java.lang.Iterable
	{
		int size();

		bool isEmpty();

		bool contains(object o);

		object[] toArray();

		object[] toArray(object[] a);

		bool add(object e);

		bool remove(object o);

		bool addAll(Collection c);

		void clear();

		bool equals(object o);

		int hashCode();

		java.util.stream.Stream stream();
	}
}
