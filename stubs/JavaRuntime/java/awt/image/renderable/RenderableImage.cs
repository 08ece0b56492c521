// Replacement for the Java runtime (JDK): java.awt.image.renderable.RenderableImage, an image independent of resolution.

namespace java.awt.image.renderable
{
	public interface RenderableImage
	{
	}
}
