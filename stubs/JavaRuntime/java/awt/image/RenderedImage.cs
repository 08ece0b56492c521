// Replacement for the Java runtime (JDK): java.awt.image.RenderedImage, an image held as pixels.

namespace java.awt.image
{
	public interface RenderedImage
	{
	}
}
