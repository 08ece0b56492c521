// Replacement for the Java runtime (JDK): java.awt.Image, a picture the graphics can draw.

namespace java.awt
{
	public abstract class Image : java.lang.Object
	{
		protected Image()
		{
		}

		public abstract int getWidth(image.ImageObserver observer);

		public abstract int getHeight(image.ImageObserver observer);

		// The System.Drawing picture the graphics draw.
		internal abstract global::System.Drawing.Image toDrawing();
	}
}
