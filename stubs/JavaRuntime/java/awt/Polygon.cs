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

		public Polygon()
		{
			xpoints = new int[4];
			ypoints = new int[4];
		}

		public Polygon(int[] xpoints, int[] ypoints, int npoints)
		{
			if (npoints > xpoints.Length || npoints > ypoints.Length)
			{
				throw new java.lang.IndexOutOfBoundsException("npoints > xpoints.length || npoints > ypoints.length");
			}
			if (npoints < 0)
			{
				throw new java.lang.NegativeArraySizeException("npoints < 0");
			}
			this.npoints = npoints;
			this.xpoints = (int[])xpoints.Clone();
			this.ypoints = (int[])ypoints.Clone();
		}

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
