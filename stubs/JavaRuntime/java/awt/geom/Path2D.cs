// Replacement for the Java runtime (JDK): java.awt.geom.Path2D and its Double and Float forms, a path of segments handed on to a System.Drawing GraphicsPath.

using global::System.Collections.Generic;
using global::System.Drawing;
using global::System.Drawing.Drawing2D;

namespace java.awt.geom
{
	/// <summary>
	/// Paths kept as lists of segments. Unlike Java, there is no quadTo, curveTo or setWindingRule,
	/// so the rule stays non-zero and curves enter only through append.
	/// </summary>
	[global::System.Serializable]
	public abstract class Path2D : java.lang.Object, Shape, ShapePath, java.lang.Cloneable.__Interface
	{
		internal const int SEG_MOVETO = 0;
		internal const int SEG_LINETO = 1;
		internal const int SEG_CUBICTO = 3;
		internal const int SEG_CLOSE = 4;

		// Each segment is its kind followed by its points (x, y pairs), in the path's precision.
		internal readonly List<double[]> segments = new List<double[]>();

		internal Path2D()
		{
		}

		internal abstract double round(double v);

		private void add(int kind, params double[] coords)
		{
			double[] segment = new double[coords.Length + 1];
			segment[0] = kind;
			for (int i = 0; i < coords.Length; i++)
			{
				segment[i + 1] = round(coords[i]);
			}
			segments.Add(segment);
		}

		public virtual void moveTo(double x, double y)
		{
			// A move right after a move replaces it, as in Java.
			if (segments.Count > 0 && segments[segments.Count - 1][0] == SEG_MOVETO)
			{
				segments.RemoveAt(segments.Count - 1);
			}
			add(SEG_MOVETO, x, y);
		}

		public virtual void lineTo(double x, double y)
		{
			checkMoveTo();
			add(SEG_LINETO, x, y);
		}

		public virtual void closePath()
		{
			if (segments.Count == 0 || segments[segments.Count - 1][0] != SEG_CLOSE)
			{
				checkMoveTo();
				add(SEG_CLOSE);
			}
		}

		private void checkMoveTo()
		{
			if (segments.Count == 0)
			{
				throw new IllegalPathStateException("missing initial moveto in path definition");
			}
		}

		public virtual void reset()
		{
			segments.Clear();
		}

		public virtual Point2D getCurrentPoint()
		{
			if (segments.Count == 0)
			{
				return null;
			}
			double[] last = segments[segments.Count - 1];
			if (last[0] == SEG_CLOSE)
			{
				for (int i = segments.Count - 1; i >= 0; i--)
				{
					if (segments[i][0] == SEG_MOVETO)
					{
						last = segments[i];
						break;
					}
				}
			}
			return new Point2D.Double(last[last.Length - 2], last[last.Length - 1]);
		}

		// Adds the outline of s; with connect, its first move becomes a line from the current point.
		public virtual void append(Shape s, bool connect)
		{
			// The appended shape passes through a float GraphicsPath, so Path2D.Double keeps only
			// float precision of its points, where Java keeps doubles.
			GraphicsPath other = ShapePaths.of(s);
			if (other.PointCount == 0)
			{
				return;
			}
			PointF[] points = other.PathPoints;
			byte[] types = other.PathTypes;
			for (int i = 0; i < points.Length; i++)
			{
				int type = types[i] & 0x07;
				if (type == (int)PathPointType.Start)
				{
					if (connect && segments.Count > 0 && segments[segments.Count - 1][0] != SEG_CLOSE)
					{
						add(SEG_LINETO, points[i].X, points[i].Y);
					}
					else
					{
						add(SEG_MOVETO, points[i].X, points[i].Y);
					}
					connect = false;
				}
				else if (type == (int)PathPointType.Bezier3 && i + 2 < points.Length)
				{
					add(SEG_CUBICTO, points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y, points[i + 2].X, points[i + 2].Y);
					i += 2;
				}
				else
				{
					add(SEG_LINETO, points[i].X, points[i].Y);
				}
				if ((types[i] & (int)PathPointType.CloseSubpath) != 0)
				{
					add(SEG_CLOSE);
				}
			}
		}

		public virtual Rectangle2D getBounds2D()
		{
			using (GraphicsPath path = toGraphicsPath())
			{
				return ShapePaths.boundsOf(path);
			}
		}

		// Java fills paths by the non-zero winding rule unless told otherwise.
		internal GraphicsPath toGraphicsPath()
		{
			GraphicsPath path = new GraphicsPath(FillMode.Winding);
			PointF current = PointF.Empty;
			PointF start = PointF.Empty;
			foreach (double[] segment in segments)
			{
				switch ((int)segment[0])
				{
					case SEG_MOVETO:
						path.StartFigure();
						current = start = new PointF((float)segment[1], (float)segment[2]);
						break;
					case SEG_LINETO:
					{
						PointF to = new PointF((float)segment[1], (float)segment[2]);
						path.AddLine(current, to);
						current = to;
						break;
					}
					case SEG_CUBICTO:
					{
						PointF to = new PointF((float)segment[5], (float)segment[6]);
						path.AddBezier(current, new PointF((float)segment[1], (float)segment[2]), new PointF((float)segment[3], (float)segment[4]), to);
						current = to;
						break;
					}
					case SEG_CLOSE:
						path.CloseFigure();
						current = start;
						break;
				}
			}
			return path;
		}

		GraphicsPath ShapePath.toGraphicsPath()
		{
			return toGraphicsPath();
		}

		[global::System.Serializable]
		public class Double : Path2D
		{
			public Double()
			{
			}

			internal override double round(double v)
			{
				return v;
			}

			public override void moveTo(double x, double y)
			{
				base.moveTo(x, y);
			}

			public override void lineTo(double x, double y)
			{
				base.lineTo(x, y);
			}
		}

		[global::System.Serializable]
		public class Float : Path2D
		{
			public Float()
			{
			}

			internal override double round(double v)
			{
				return (float)v;
			}

			public virtual void moveTo(float x, float y)
			{
				base.moveTo(x, y);
			}

			public virtual void lineTo(float x, float y)
			{
				base.lineTo(x, y);
			}
		}
	}
}
