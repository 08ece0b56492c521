// Replacement for the Java runtime (JDK): java.awt.GraphicsConfiguration, what a graphics draws onto.

namespace java.awt
{
	public abstract class GraphicsConfiguration : java.lang.Object
	{
		// The configuration of every in-memory image.
		internal static readonly GraphicsConfiguration image = new ImageConfiguration();

		protected GraphicsConfiguration()
		{
		}

		private sealed class ImageConfiguration : GraphicsConfiguration
		{
		}
	}
}
