// Replacement for the Java runtime (JDK): java.util.SortedMap.

namespace java.util
{
	public interface SortedMap : Map
	{
	}
}
