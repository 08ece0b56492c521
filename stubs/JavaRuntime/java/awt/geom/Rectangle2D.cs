// Replacement for the Java runtime (JDK): java.awt.geom.Rectangle2D and its Double and Float forms.

using global::System.Drawing.Drawing2D;

namespace java.awt.geom
{
	/// <summary>
	/// Rectangles as in Java, except that Float lacks the no-argument constructor that Double and
	/// Java's Float have.
	/// </summary>
	[global::System.Serializable]
	public abstract class Rectangle2D : RectangularShape
	{
		protected Rectangle2D()
		{
		}

		internal override GraphicsPath toGraphicsPath()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(new global::System.Drawing.RectangleF((float)getX(), (float)getY(), (float)getWidth(), (float)getHeight()));
			return path;
		}

		[global::System.Serializable]
		public class Double : Rectangle2D
		{
			public double x;
			public double y;
			public double width;
			public double height;

			public Double()
			{
			}

			public Double(double x, double y, double w, double h)
			{
				this.x = x;
				this.y = y;
				this.width = w;
				this.height = h;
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
		}

		[global::System.Serializable]
		public class Float : Rectangle2D
		{
			public float x;
			public float y;
			public float width;
			public float height;

			public Float(float x, float y, float w, float h)
			{
				this.x = x;
				this.y = y;
				this.width = w;
				this.height = h;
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
		}
	}
}
