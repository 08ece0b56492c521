// Replacement for the Java runtime (JDK): java.awt.BasicStroke, a pen's width, caps, joins and dashes, handed on to a System.Drawing Pen.

using global::System.Drawing.Drawing2D;

namespace java.awt
{
	/// <summary>
	/// Checks and keeps a stroke's settings as Java's BasicStroke does, and also turns them into a
	/// System.Drawing Pen for drawing.
	/// </summary>
	public class BasicStroke : java.lang.Object, Stroke
	{
		public const int CAP_BUTT = 0;
		public const int CAP_ROUND = 1;
		public const int CAP_SQUARE = 2;
		public const int JOIN_MITER = 0;
		public const int JOIN_ROUND = 1;
		public const int JOIN_BEVEL = 2;

		private readonly float width;
		private readonly int cap;
		private readonly int join;
		private readonly float miterlimit;
		private readonly float[] dash;
		private readonly float dashPhase;

		public BasicStroke(float width, int cap, int join, float miterlimit, float[] dash, float dashPhase)
		{
			if (width < 0.0f)
			{
				throw new java.lang.IllegalArgumentException("negative width");
			}
			if (cap != CAP_BUTT && cap != CAP_ROUND && cap != CAP_SQUARE)
			{
				throw new java.lang.IllegalArgumentException("illegal end cap value");
			}
			if (join == JOIN_MITER)
			{
				if (miterlimit < 1.0f)
				{
					throw new java.lang.IllegalArgumentException("miter limit < 1");
				}
			}
			else if (join != JOIN_ROUND && join != JOIN_BEVEL)
			{
				throw new java.lang.IllegalArgumentException("illegal line join value");
			}
			if (dash != null)
			{
				if (dashPhase < 0.0f)
				{
					throw new java.lang.IllegalArgumentException("negative dash phase");
				}
				bool allzero = true;
				foreach (float d in dash)
				{
					if (d > 0.0f)
					{
						allzero = false;
					}
					else if (d < 0.0f)
					{
						throw new java.lang.IllegalArgumentException("negative dash length");
					}
				}
				if (allzero)
				{
					throw new java.lang.IllegalArgumentException("dash lengths all zero");
				}
				dash = (float[])dash.Clone();
			}
			this.width = width;
			this.cap = cap;
			this.join = join;
			this.miterlimit = miterlimit;
			this.dash = dash;
			this.dashPhase = dashPhase;
		}

		public BasicStroke(float width, int cap, int join)
			: this(width, cap, join, 10.0f, null, 0.0f)
		{
		}

		public BasicStroke(float width)
			: this(width, CAP_SQUARE, JOIN_MITER, 10.0f, null, 0.0f)
		{
		}

		public BasicStroke()
			: this(1.0f, CAP_SQUARE, JOIN_MITER, 10.0f, null, 0.0f)
		{
		}

		public virtual float getLineWidth()
		{
			return width;
		}

		public virtual int getEndCap()
		{
			return cap;
		}

		public virtual int getLineJoin()
		{
			return join;
		}

		public virtual float getMiterLimit()
		{
			return miterlimit;
		}

		public virtual float[] getDashArray()
		{
			return dash == null ? null : (float[])dash.Clone();
		}

		public virtual float getDashPhase()
		{
			return dashPhase;
		}

		// A pen in user space: the graphics' transform scales its width and dashes as Java does.
		internal global::System.Drawing.Pen toPen(global::System.Drawing.Brush brush)
		{
			global::System.Drawing.Pen pen = new global::System.Drawing.Pen(brush, width);
			LineCap lineCap = cap == CAP_ROUND ? LineCap.Round : cap == CAP_SQUARE ? LineCap.Square : LineCap.Flat;
			// Dashes of a square-capped stroke get flat ends, since DashCap has no square value;
			// Java caps every dash with the stroke's cap.
			pen.SetLineCap(lineCap, lineCap, cap == CAP_ROUND ? DashCap.Round : DashCap.Flat);
			pen.LineJoin = join == JOIN_ROUND ? LineJoin.Round : join == JOIN_BEVEL ? LineJoin.Bevel : LineJoin.MiterClipped;
			pen.MiterLimit = miterlimit;
			if (dash != null)
			{
				// System.Drawing counts dashes in pen widths, Java in user units; a zero length is not allowed there.
				float unit = width > 0.0f ? width : 1.0f;
				// An odd dash array is taken twice to make it even: width 2 and {4, 2, 1} give {2,
				// 1, 0.5, 2, 1, 0.5}.
				float[] pattern = new float[dash.Length % 2 == 0 ? dash.Length : dash.Length * 2];
				for (int i = 0; i < pattern.Length; i++)
				{
					pattern[i] = global::System.Math.Max(dash[i % dash.Length] / unit, 0.0001f);
				}
				pen.DashPattern = pattern;
				pen.DashOffset = dashPhase / unit;
			}
			return pen;
		}
	}
}
