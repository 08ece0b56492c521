// Replacement for the Java runtime (JDK): java.awt.print.PageFormat, the size of a printed page in points (Java's default, US Letter portrait).

namespace java.awt.print
{
	public class PageFormat : java.lang.Object, java.lang.Cloneable.__Interface
	{
		// 8.5 by 11 inches at 72 points an inch.
		private double width = 612.0;
		private double height = 792.0;

		public virtual double getWidth()
		{
			return width;
		}

		public virtual double getHeight()
		{
			return height;
		}
	}
}
