// Replacement for the Java runtime (IKVM + JDK): java.lang.Comparable, also a System.IComparable so .NET sorting sees the same order.

namespace java.lang
{
	public interface Comparable : global::System.IComparable
	{
		int compareTo(object o);
	}
}
