// Replacement for the Java runtime (JDK): java.awt.geom.RectangularShape, a shape framed by a rectangle.

using global::System.Drawing.Drawing2D;

namespace java.awt.geom
{
	[global::System.Serializable]
	public abstract class RectangularShape : java.lang.Object, Shape, ShapePath, java.lang.Cloneable.__Interface
	{
		protected RectangularShape()
		{
		}

		public abstract double getX();

		public abstract double getY();

		public abstract double getWidth();

		public abstract double getHeight();

		/// <summary>
		/// Java's RectangularShape leaves getBounds2D to its subclasses; this stub builds it here
		/// from the four getters.
		/// </summary>
		public virtual Rectangle2D getBounds2D()
		{
			return new Rectangle2D.Double(getX(), getY(), getWidth(), getHeight());
		}

		internal abstract GraphicsPath toGraphicsPath();

		GraphicsPath ShapePath.toGraphicsPath()
		{
			return toGraphicsPath();
		}
	}
}
