// Replacement for the Java runtime (JDK): java.awt.Point, an int location.

namespace java.awt
{
	[global::System.Serializable]
	public class Point : geom.Point2D
	{
		public int x;
		public int y;

		public Point(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public override double getX()
		{
			return x;
		}

		public override double getY()
		{
			return y;
		}

		// Rounds to the nearest int, as Java does.
		public override void setLocation(double x, double y)
		{
			this.x = (int)global::System.Math.Floor(x + 0.5);
			this.y = (int)global::System.Math.Floor(y + 0.5);
		}

		public override bool equals(object obj)
		{
			return obj is Point p && p.x == x && p.y == y;
		}

		public override int hashCode()
		{
			return x * 31 + y;
		}

		public override string toString()
		{
			return getClass().getName() + "[x=" + x + ",y=" + y + "]";
		}
	}
}
