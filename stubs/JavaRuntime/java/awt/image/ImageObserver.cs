// Replacement for the Java runtime (JDK): java.awt.image.ImageObserver, told of an image's loading (images here are always loaded).

namespace java.awt.image
{
	public interface ImageObserver
	{
	}
}
