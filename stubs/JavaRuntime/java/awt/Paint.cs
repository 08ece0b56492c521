// Replacement for the Java runtime (JDK): java.awt.Paint, what the graphics fill with.

namespace java.awt
{
	public interface Paint
	{
	}
}
