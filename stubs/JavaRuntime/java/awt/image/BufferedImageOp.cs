// Replacement for the Java runtime (JDK): java.awt.image.BufferedImageOp, an operation from one image to another.

namespace java.awt.image
{
	public interface BufferedImageOp
	{
		BufferedImage filter(BufferedImage src, BufferedImage dest);
	}
}
