// Replacement for the Java runtime (JDK): java.awt.Stroke, how the graphics draw outlines.

namespace java.awt
{
	public interface Stroke
	{
	}
}
