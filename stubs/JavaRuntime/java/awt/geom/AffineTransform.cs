// Replacement for the Java runtime (JDK): java.awt.geom.AffineTransform, a 2D affine map kept in doubles and handed on to System.Drawing as a Matrix.

using global::System.Drawing.Drawing2D;

namespace java.awt.geom
{
	/// <summary>
	/// A 2D affine map kept in six doubles. Unlike Java, it keeps no type flags, has no transform,
	/// inverse or equality methods, and its shear is internal.
	/// </summary>
	[global::System.Serializable]
	public class AffineTransform : java.lang.Object, java.lang.Cloneable.__Interface
	{
		// [ m00 m01 m02 ]
		// [ m10 m11 m12 ]
		internal double m00, m10, m01, m11, m02, m12;

		public AffineTransform()
		{
			m00 = m11 = 1.0;
		}

		public AffineTransform(AffineTransform tx)
		{
			setTransform(tx);
		}

		public AffineTransform(double m00, double m10, double m01, double m11, double m02, double m12)
		{
			this.m00 = m00;
			this.m10 = m10;
			this.m01 = m01;
			this.m11 = m11;
			this.m02 = m02;
			this.m12 = m12;
		}

		public static AffineTransform getScaleInstance(double sx, double sy)
		{
			return new AffineTransform(sx, 0.0, 0.0, sy, 0.0, 0.0);
		}

		public virtual double getScaleX()
		{
			return m00;
		}

		public virtual double getScaleY()
		{
			return m11;
		}

		public virtual void setTransform(AffineTransform tx)
		{
			m00 = tx.m00;
			m10 = tx.m10;
			m01 = tx.m01;
			m11 = tx.m11;
			m02 = tx.m02;
			m12 = tx.m12;
		}

		public virtual void setToTranslation(double tx, double ty)
		{
			m00 = m11 = 1.0;
			m10 = m01 = 0.0;
			m02 = tx;
			m12 = ty;
		}

		// this = this x Tx: Tx is applied to a point first.
		public virtual void concatenate(AffineTransform tx)
		{
			double n00 = m00 * tx.m00 + m01 * tx.m10;
			double n01 = m00 * tx.m01 + m01 * tx.m11;
			double n02 = m00 * tx.m02 + m01 * tx.m12 + m02;
			double n10 = m10 * tx.m00 + m11 * tx.m10;
			double n11 = m10 * tx.m01 + m11 * tx.m11;
			double n12 = m10 * tx.m02 + m11 * tx.m12 + m12;
			m00 = n00;
			m01 = n01;
			m02 = n02;
			m10 = n10;
			m11 = n11;
			m12 = n12;
		}

		public virtual void scale(double sx, double sy)
		{
			m00 *= sx;
			m10 *= sx;
			m01 *= sy;
			m11 *= sy;
		}

		public virtual void translate(double tx, double ty)
		{
			m02 = tx * m00 + ty * m01 + m02;
			m12 = tx * m10 + ty * m11 + m12;
		}

		public virtual void rotate(double theta)
		{
			// Java snaps exact quarter turns to exact matrices, but here rotate(Math.PI / 2)
			// leaves about 6e-17 in m00 and m11.
			double sin = global::System.Math.Sin(theta);
			double cos = global::System.Math.Cos(theta);
			concatenate(new AffineTransform(cos, sin, -sin, cos, 0.0, 0.0));
		}

		public virtual void rotate(double theta, double x, double y)
		{
			translate(x, y);
			rotate(theta);
			translate(-x, -y);
		}

		internal void shear(double shx, double shy)
		{
			concatenate(new AffineTransform(1.0, shy, shx, 1.0, 0.0, 0.0));
		}

		internal Matrix toMatrix()
		{
			return new Matrix((float)m00, (float)m10, (float)m01, (float)m11, (float)m02, (float)m12);
		}
	}
}
