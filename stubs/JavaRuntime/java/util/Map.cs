// Replacement for the Java runtime (JDK): java.util.Map (minimal; owned by slice B).

namespace java.util
{
	public interface Map
	{
		object get(object key);

		Set keySet();
	}
}
