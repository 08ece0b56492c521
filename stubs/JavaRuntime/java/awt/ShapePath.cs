// Replacement for the Java runtime (JDK): the outline of a java.awt.Shape as a System.Drawing path (in the JDK, PathIterator).

using global::System.Drawing.Drawing2D;

namespace java.awt
{
	// Every shape of this runtime hands its outline on as a GraphicsPath in user space.
	internal interface ShapePath
	{
		GraphicsPath toGraphicsPath();
	}

	internal static class ShapePaths
	{
		public static GraphicsPath of(Shape shape)
		{
			if (shape is ShapePath path)
			{
				return path.toGraphicsPath();
			}
			throw new java.lang.IllegalArgumentException("unsupported shape " + shape.GetType().FullName);
		}

		// The bounds of a path in user space (empty for an empty path).
		public static geom.Rectangle2D boundsOf(GraphicsPath path)
		{
			if (path.PointCount == 0)
			{
				return new geom.Rectangle2D.Double();
			}
			global::System.Drawing.RectangleF r = path.GetBounds();
			return new geom.Rectangle2D.Double(r.X, r.Y, r.Width, r.Height);
		}
	}
}
