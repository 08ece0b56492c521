// Replacement for the Java runtime (JDK): java.awt.geom.Point2D and its Double and Float forms.

namespace java.awt.geom
{
	/// <summary>
	/// Points as in Java, but without the no-argument constructors, the distance methods, or equals
	/// and hashCode.
	/// </summary>
	[global::System.Serializable]
	public abstract class Point2D : java.lang.Object, java.lang.Cloneable.__Interface
	{
		protected Point2D()
		{
		}

		public abstract double getX();

		public abstract double getY();

		public abstract void setLocation(double x, double y);

		public virtual void setLocation(Point2D p)
		{
			setLocation(p.getX(), p.getY());
		}

		[global::System.Serializable]
		public class Double : Point2D
		{
			public double x;
			public double y;

			public Double(double x, double y)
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

			public override void setLocation(double x, double y)
			{
				this.x = x;
				this.y = y;
			}
		}

		[global::System.Serializable]
		public class Float : Point2D
		{
			public float x;
			public float y;

			public Float(float x, float y)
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

			public override void setLocation(double x, double y)
			{
				this.x = (float)x;
				this.y = (float)y;
			}
		}
	}
}
