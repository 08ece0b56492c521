// Replacement for the Java runtime (JDK): java.awt.Rectangle, an int rectangle.

namespace java.awt
{
	[global::System.Serializable]
	public class Rectangle : geom.Rectangle2D
	{
		public int x;
		public int y;
		public int width;
		public int height;

		public Rectangle(int x, int y, int width, int height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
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

		// The smallest int rectangle holding the given bounds.
		internal static Rectangle enclosing(double x, double y, double w, double h)
		{
			int x1 = (int)global::System.Math.Floor(x);
			int y1 = (int)global::System.Math.Floor(y);
			int x2 = (int)global::System.Math.Ceiling(x + w);
			int y2 = (int)global::System.Math.Ceiling(y + h);
			return new Rectangle(x1, y1, x2 - x1, y2 - y1);
		}

		/// <summary>
		/// Unlike Java, a Rectangle2D of the same values that is not a Rectangle never equals this,
		/// and hashCode is not Java's hash over the values as doubles.
		/// </summary>
		public override bool equals(object obj)
		{
			return obj is Rectangle r && r.x == x && r.y == y && r.width == width && r.height == height;
		}

		public override int hashCode()
		{
			return ((x * 31 + y) * 31 + width) * 31 + height;
		}

		public override string toString()
		{
			return getClass().getName() + "[x=" + x + ",y=" + y + ",width=" + width + ",height=" + height + "]";
		}
	}
}
