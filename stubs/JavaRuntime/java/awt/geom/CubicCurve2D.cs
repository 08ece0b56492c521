// Replacement for the Java runtime (JDK): java.awt.geom.CubicCurve2D and its Double form, a cubic Bezier segment.

using global::System.Drawing.Drawing2D;

namespace java.awt.geom
{
	/// <summary>
	/// A cubic Bezier segment. Unlike Java, there is no Float form, Double has no no-argument
	/// constructor, and there are no setCurve or point getters.
	/// </summary>
	[global::System.Serializable]
	public abstract class CubicCurve2D : java.lang.Object, Shape, ShapePath, java.lang.Cloneable.__Interface
	{
		protected CubicCurve2D()
		{
		}

		internal abstract double[] points();

		public virtual Rectangle2D getBounds2D()
		{
			using (GraphicsPath path = ((ShapePath)this).toGraphicsPath())
			{
				return ShapePaths.boundsOf(path);
			}
		}

		GraphicsPath ShapePath.toGraphicsPath()
		{
			double[] p = points();
			GraphicsPath path = new GraphicsPath();
			path.AddBezier((float)p[0], (float)p[1], (float)p[2], (float)p[3], (float)p[4], (float)p[5], (float)p[6], (float)p[7]);
			return path;
		}

		[global::System.Serializable]
		public class Double : CubicCurve2D
		{
			public double x1;
			public double y1;
			public double ctrlx1;
			public double ctrly1;
			public double ctrlx2;
			public double ctrly2;
			public double x2;
			public double y2;

			public Double(double x1, double y1, double ctrlx1, double ctrly1, double ctrlx2, double ctrly2, double x2, double y2)
			{
				this.x1 = x1;
				this.y1 = y1;
				this.ctrlx1 = ctrlx1;
				this.ctrly1 = ctrly1;
				this.ctrlx2 = ctrlx2;
				this.ctrly2 = ctrly2;
				this.x2 = x2;
				this.y2 = y2;
			}

			internal override double[] points()
			{
				return new double[] { x1, y1, ctrlx1, ctrly1, ctrlx2, ctrly2, x2, y2 };
			}
		}
	}
}
