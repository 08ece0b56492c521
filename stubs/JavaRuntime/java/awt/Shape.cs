// Replacement for the Java runtime (JDK): java.awt.Shape, a geometric outline that the graphics draw and fill.

namespace java.awt
{
	public interface Shape
	{
		geom.Rectangle2D getBounds2D();
	}
}
