// Replacement for the Java runtime (JDK): java.awt.Polygon, a closed outline of int points.

using global::System.Drawing.Drawing2D;

namespace java.awt
{
	[global::System.Serializable]
	public class Polygon : java.lang.Object, Shape, ShapePath
	{
		public int npoints;
		public int[] xpoints;
		public int[] ypoints;

		public virtual geom.Rectangle2D getBounds2D()
		{
			using (GraphicsPath path = ((ShapePath)this).toGraphicsPath())
			{
				return ShapePaths.boundsOf(path);
			}
		}

		// Polygons fill by the even-odd rule in Java.
		GraphicsPath ShapePath.toGraphicsPath()
		{
			GraphicsPath path = new GraphicsPath(FillMode.Alternate);
			if (npoints > 1)
			{
				path.AddPolygon(Graphics.points(xpoints, ypoints, npoints));
			}
			return path;
		}
	}
}
