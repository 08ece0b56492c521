// Replacement for the Java runtime (JDK): java.awt.geom.RoundRectangle2D and its Double and Float forms.

using global::System.Drawing.Drawing2D;

namespace java.awt.geom
{
	[global::System.Serializable]
	public abstract class RoundRectangle2D : RectangularShape
	{
		protected RoundRectangle2D()
		{
		}

		/// <summary>
		/// Java exposes the arc sizes as public getArcWidth and getArcHeight; in this stub they are
		/// only internal arcWidth and arcHeight.
		/// </summary>
		internal abstract double arcWidth();

		internal abstract double arcHeight();

		// Corners are quarter ellipses of the arc width and height, cut to the rectangle's size.
		internal override GraphicsPath toGraphicsPath()
		{
			float x = (float)getX();
			float y = (float)getY();
			float w = (float)getWidth();
			float h = (float)getHeight();
			float aw = (float)global::System.Math.Min(global::System.Math.Abs(arcWidth()), global::System.Math.Abs(getWidth()));
			float ah = (float)global::System.Math.Min(global::System.Math.Abs(arcHeight()), global::System.Math.Abs(getHeight()));
			GraphicsPath path = new GraphicsPath();
			if (aw <= 0f || ah <= 0f)
			{
				path.AddRectangle(new global::System.Drawing.RectangleF(x, y, w, h));
				return path;
			}
			path.AddArc(x, y, aw, ah, 180f, 90f);
			path.AddArc(x + w - aw, y, aw, ah, 270f, 90f);
			path.AddArc(x + w - aw, y + h - ah, aw, ah, 0f, 90f);
			path.AddArc(x, y + h - ah, aw, ah, 90f, 90f);
			path.CloseFigure();
			return path;
		}

		[global::System.Serializable]
		public class Double : RoundRectangle2D
		{
			public double x;
			public double y;
			public double width;
			public double height;
			public double arcwidth;
			public double archeight;

			public Double(double x, double y, double w, double h, double arcw, double arch)
			{
				this.x = x;
				this.y = y;
				this.width = w;
				this.height = h;
				this.arcwidth = arcw;
				this.archeight = arch;
			}

			public override double getX()
			{
				return x;
			}

			public override double getY()
			{
				return y;
			}

			public override double getWidth()
			{
				return width;
			}

			public override double getHeight()
			{
				return height;
			}

			internal override double arcWidth()
			{
				return arcwidth;
			}

			internal override double arcHeight()
			{
				return archeight;
			}
		}

		/// <summary>
		/// Java's Float form overrides getBounds2D to give a Rectangle2D.Float, but this one
		/// inherits the version that gives a Rectangle2D.Double.
		/// </summary>
		[global::System.Serializable]
		public class Float : RoundRectangle2D
		{
			public float x;
			public float y;
			public float width;
			public float height;
			public float arcwidth;
			public float archeight;

			public Float(float x, float y, float w, float h, float arcw, float arch)
			{
				this.x = x;
				this.y = y;
				this.width = w;
				this.height = h;
				this.arcwidth = arcw;
				this.archeight = arch;
			}

			public override double getX()
			{
				return x;
			}

			public override double getY()
			{
				return y;
			}

			public override double getWidth()
			{
				return width;
			}

			public override double getHeight()
			{
				return height;
			}

			internal override double arcWidth()
			{
				return arcwidth;
			}

			internal override double arcHeight()
			{
				return archeight;
			}
		}
	}
}
