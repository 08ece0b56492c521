// Replacement for the Java runtime (JDK): java.awt.geom.Line2D and its Double and Float forms.

using global::System.Drawing.Drawing2D;
using global::System.Runtime.Serialization;

namespace java.awt.geom
{
	/// <summary>
	/// Lines as in Java, but neither form has Java's constructor from two points, and Float has no
	/// no-argument constructor and no setLine(float, ...) overload.
	/// </summary>
	[global::System.Serializable]
	public abstract class Line2D : java.lang.Object, Shape, ShapePath, java.lang.Cloneable.__Interface
	{
		protected Line2D()
		{
		}

		public abstract double getX1();

		public abstract double getY1();

		public abstract double getX2();

		public abstract double getY2();

		public abstract Point2D getP1();

		public abstract Point2D getP2();

		public abstract void setLine(double x1, double y1, double x2, double y2);

		public virtual void setLine(Line2D l)
		{
			setLine(l.getX1(), l.getY1(), l.getX2(), l.getY2());
		}

		/// <summary>
		/// Returns a Rectangle2D.Double for both forms, where Java's Line2D.Float returns a
		/// Rectangle2D.Float.
		/// </summary>
		public virtual Rectangle2D getBounds2D()
		{
			double x = global::System.Math.Min(getX1(), getX2());
			double y = global::System.Math.Min(getY1(), getY2());
			return new Rectangle2D.Double(x, y, global::System.Math.Max(getX1(), getX2()) - x, global::System.Math.Max(getY1(), getY2()) - y);
		}

		GraphicsPath ShapePath.toGraphicsPath()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddLine((float)getX1(), (float)getY1(), (float)getX2(), (float)getY2());
			return path;
		}

		[global::System.Serializable]
		public class Double : Line2D, java.io.Serializable.__Interface, ISerializable
		{
			public double x1;
			public double y1;
			public double x2;
			public double y2;

			public Double()
			{
			}

			public Double(double x1, double y1, double x2, double y2)
			{
				setLine(x1, y1, x2, y2);
			}

			// .NET serialization of a Java serializable class, field by field as IKVM does it.
			protected Double(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}

			[global::System.Security.SecurityCritical]
			protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				GetObjectData(info, context);
			}

			public override double getX1()
			{
				return x1;
			}

			public override double getY1()
			{
				return y1;
			}

			public override double getX2()
			{
				return x2;
			}

			public override double getY2()
			{
				return y2;
			}

			public override Point2D getP1()
			{
				return new Point2D.Double(x1, y1);
			}

			public override Point2D getP2()
			{
				return new Point2D.Double(x2, y2);
			}

			public override void setLine(double x1, double y1, double x2, double y2)
			{
				this.x1 = x1;
				this.y1 = y1;
				this.x2 = x2;
				this.y2 = y2;
			}
		}

		[global::System.Serializable]
		public class Float : Line2D
		{
			public float x1;
			public float y1;
			public float x2;
			public float y2;

			public Float(float x1, float y1, float x2, float y2)
			{
				setLine(x1, y1, x2, y2);
			}

			public override double getX1()
			{
				return x1;
			}

			public override double getY1()
			{
				return y1;
			}

			public override double getX2()
			{
				return x2;
			}

			public override double getY2()
			{
				return y2;
			}

			public override Point2D getP1()
			{
				return new Point2D.Float(x1, y1);
			}

			public override Point2D getP2()
			{
				return new Point2D.Float(x2, y2);
			}

			public override void setLine(double x1, double y1, double x2, double y2)
			{
				this.x1 = (float)x1;
				this.y1 = (float)y1;
				this.x2 = (float)x2;
				this.y2 = (float)y2;
			}
		}
	}
}
