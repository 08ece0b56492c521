/*
 * Builds a closed GraphicsPath outlining a rectangle whose corners are each either rounded with a
 * quarter-circle arc or left square. The nested flags class gives each corner its own bit. Create
 * walks the outline clockwise from the top-left corner and checks the flag for each corner as it
 * reaches it. The shorter overloads chain down to the full one, supplying all corners and then a
 * radius of 5.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace net.obteren.env.graphics
{
	/// <summary>Creates the path of a typical GUI widget shape:
	/// a rectangle with rounded corners.</summary>
	public abstract class RoundedRectangle : java.lang.Object
	{
		/// <summary>
		/// Bit-flag set of corners. Each corner owns a separate hex digit, so values can be
		/// combined by OR-ing their numbers.
		/// </summary>
		public class RectangleCorners : java.lang.Object
		{
			internal static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners none;

			internal static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners topLeft;

			internal static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners topRight;

			internal static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners bottomLeft;

			internal static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners bottomRight;

			internal static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners all;

			private int value;

			[LineNumberTable(new byte[] { 159, 167, 104, 103 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public RectangleCorners(int value)
			{
				this.value = value;
			}

			[LineNumberTable(31)]
			public virtual bool @is(global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners corners)
			{
				// True when every bit of the argument is also set here. For example,
				// all.is(topRight) gives 4369 & 16 = 16, so true. Any value is(none), since 0 & v
				// == 0.
				return (corners.value & value) == corners.value;
			}

			[LineNumberTable(new byte[] { 159, 157, 107, 107, 108, 111, 111 })]
			static RectangleCorners()
			{
				none = new global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners(0);
				topLeft = new global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners(1);
				topRight = new global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners(16);
				bottomLeft = new global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners(256);
				bottomRight = new global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners(4096);
				// 4369 = 1 + 16 + 256 + 4096, the union of all four corner bits.
				all = new global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners(4369);
			}

			public static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners None
			{
				[HideFromJava]
				get
				{
					return none;
				}
			}

			public static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners TopLeft
			{
				[HideFromJava]
				get
				{
					return topLeft;
				}
			}

			public static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners TopRight
			{
				[HideFromJava]
				get
				{
					return topRight;
				}
			}

			public static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners BottomLeft
			{
				[HideFromJava]
				get
				{
					return bottomLeft;
				}
			}

			public static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners BottomRight
			{
				[HideFromJava]
				get
				{
					return bottomRight;
				}
			}

			public static global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners All
			{
				[HideFromJava]
				get
				{
					return all;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GraphicsPath Create(int x, int y, int width, int height, int radius, global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners corners)
		{
			// Inner coordinates mark where straight edges meet the corners. For x=0, width=100,
			// radius=10: right=100, innerRight=90, innerLeft=10, diameter=20 and arcLeft=80, so
			// the top-right arc's bounding box spans 80 to 100.
			int right = x + width;
			int bottom = y + height;
			int innerRight = right - radius;
			int innerBottom = bottom - radius;
			int innerLeft = x + radius;
			int innerTop = y + radius;
			int diameter = radius * 2;
			int arcLeft = right - diameter;
			int arcTop = bottom - diameter;
			GraphicsPath path = new GraphicsPath();
			path.StartFigure();
			// The top-left arc starts at 180 degrees (the left side) and sweeps 90 degrees
			// clockwise to the top, ending at (innerLeft, y), where the top edge begins.
			if (corners.@is(global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners.topLeft))
			{
				path.AddArc(x, y, diameter, diameter, 180f, 90f);
			}
			else
			{
				// A square corner goes from where the arc would start, out to the corner point,
				// and on to where the arc would end. The straight edge that follows therefore
				// starts at the same point in both cases.
				path.AddLine(x, innerTop, x, y);
				path.AddLine(x, y, innerLeft, y);
			}
			path.AddLine(innerLeft, y, innerRight, y);
			if (corners.@is(global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners.topRight))
			{
				path.AddArc(arcLeft, y, diameter, diameter, 270f, 90f);
			}
			else
			{
				path.AddLine(innerRight, y, right, y);
				path.AddLine(right, y, right, innerTop);
			}
			// Right edge, from the end of the top-right corner down to the start of the
			// bottom-right corner.
			path.AddLine(right, innerTop, right, innerBottom);
			if (corners.@is(global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners.bottomRight))
			{
				path.AddArc(arcLeft, arcTop, diameter, diameter, 0f, 90f);
			}
			else
			{
				path.AddLine(right, innerBottom, right, bottom);
				path.AddLine(right, bottom, innerRight, bottom);
			}
			// Bottom edge, drawn right to left because the outline runs clockwise.
			path.AddLine(innerRight, bottom, innerLeft, bottom);
			if (corners.@is(global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners.bottomLeft))
			{
				path.AddArc(x, arcTop, diameter, diameter, 90f, 90f);
			}
			else
			{
				path.AddLine(innerLeft, bottom, x, bottom);
				path.AddLine(x, bottom, x, innerBottom);
			}
			// Left edge, back up to innerTop. CloseFigure then joins the last point to the
			// figure's start.
			path.AddLine(x, innerBottom, x, innerTop);
			path.CloseFigure();
			return path;
		}

		[LineNumberTable(115)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GraphicsPath Create(int x, int y, int width, int height, int radius)
		{
			// Rounds every corner.
			return Create(x, y, width, height, radius, global::net.obteren.env.graphics.RoundedRectangle.RectangleCorners.all);
		}

		[LineNumberTable(121)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GraphicsPath Create(int x, int y, int width, int height)
		{
			// Uses a default radius of 5 with all corners rounded.
			return Create(x, y, width, height, 5);
		}

		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoundedRectangle()
		{
		}
	}
}
