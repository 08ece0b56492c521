/*
 * Extends the double-precision Line2D with a helper that builds a line from a vector, with
 * translation, and with integer rounding of end points; translate returns a new line and leaves
 * this one unchanged.
 */
using java.awt.geom;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
namespace net.obteren.util.geom
{
	[Serializable]
	public class Line : Line2D.Double
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 163, 102, 109, 150, 143, 109, 150, 111 })]
		public static Line angleVectorToLine(Point2D.Double angle)
		{
			// A negative component goes into the start point and a positive one into the end
			// point, so coordinates stay non-negative; (-3, 4) gives a line from (3, 0) to (0, 4).
			// Values pass through float, so precision is reduced.
			Line line = new Line();
			if (angle.x < 0.0)
			{
				line.x1 = (float)java.lang.Math.abs(angle.x);
			}
			else
			{
				line.x2 = (float)angle.x;
			}
			if (angle.y < 0.0)
			{
				line.y1 = (float)java.lang.Math.abs(angle.y);
			}
			else
			{
				line.y2 = (float)angle.y;
			}
			return line;
		}

		[LineNumberTable(new byte[] { 159, 153, 102, 103, 112, 112, 112, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Line translate(double x, double y)
		{
			Line line = new Line();
			line.setLine(this);
			line.x1 = line.x1 + x;
			line.x2 = line.x2 + x;
			line.y1 = line.y1 + y;
			line.y2 = line.y2 + y;
			return line;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(35)]
		public virtual int x1AsInt()
		{
			return round(x1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(43)]
		public virtual int y1AsInt()
		{
			return round(y1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(39)]
		public virtual int x2AsInt()
		{
			return round(x2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(47)]
		public virtual int y2AsInt()
		{
			return round(y2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(9)]
		public Line()
		{
		}

		[LineNumberTable(51)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int round(double a)
		{
			// Math.round rounds halves up, so 2.5 gives 3 and -2.5 gives -2; the long result is
			// then narrowed to int.
			return (int)java.lang.Math.round(a);
		}

		[HideFromJava]
		protected Line(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
