// Replacement for the Java runtime (JDK): java.util.Set.

namespace java.util
{
	public interface Set : Collection
	{
	}
}
