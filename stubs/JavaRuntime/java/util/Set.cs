// Replacement for the Java runtime (JDK): java.util.Set (minimal; owned by slice B).

namespace java.util
{
	public interface Set : java.lang.Iterable
	{
	}
}
