/*
 * Keeps one straight line segment with its stroke width, color and optional dash pattern, and
 * draws it on a Graphics2D. PathGraphics2DRenderer builds a list of these, one per lineTo.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.lang;
using java.awt;
using org.apache.xmlgraphics.java2d.ps;

namespace net.obteren.format.graphics2D
{
	public class LineGraphics2DRenderer : java.lang.Object, IElementGraphics2DRenderer
	{
		private float x1;
		
		private float y1;
		
		private float x2;
		
		private float y2;
		
		private float width;
		
		private bool dashed;
		
		private float unitsOn;
		
		private float unitsOff;
		
		private Color color;
		
		[LineNumberTable(new byte[]
		{
			159,
			125,
			131,
			104,
			104,
			104,
			104,
			105,
			105,
			104,
			103,
			105,
			105
		})]
		public LineGraphics2DRenderer(float x1, float y1, float x2, float y2, float width, Color color, bool dashed, float unitsOn, float unitsOff)
		{
			this.x1 = x1;
			this.y1 = y1;
			this.x2 = x2;
			this.y2 = y2;
			this.width = width;
			this.color = color;
			this.dashed = (dashed ? 1 : 0)!=0;
			this.unitsOn = unitsOn;
			this.unitsOff = unitsOff;
		}
		
		public virtual float getWidth()
		{
			return width;
		}
		
		public virtual float getX1()
		{
			return x1;
		}
		
		public virtual void setX1(float x)
		{
			x1 = x;
		}
		
		public virtual float getY1()
		{
			return y1;
		}
		
		public virtual void setY1(float y)
		{
			y1 = y;
		}
		
		public virtual float getX2()
		{
			return x2;
		}
		
		public virtual void setX2(float x)
		{
			x2 = x;
		}
		
		public virtual float getY2()
		{
			return y2;
		}
		
		public virtual void setY2(float y)
		{
			y2 = y;
		}
		
		[LineNumberTable(new byte[]
		{
			160,
			71,
			134,
			159,
			74
		})]
		public override string toString()
		{
			// Gives the end points only, for example [(1.0,2.0), (3.0,4.0)]; width, color and
			// dashing are left out.
			string text = new java.lang.StringBuilder().append("[(").append(x1).append(",").append(y1).append("), (").append(x2).append(",").append(y2).
				append(")]").toString();
			return text;
		}
		
		[LineNumberTable(new byte[]
		{
			160,
			83,
			172,
			104,
			243,
			70,
			127,
			19
		})]
		public virtual int draw(Graphics2D g2d)
		{
			// The color is set first and a new stroke is set on every call, so each segment
			// carries its own look whatever the previous draw left on g2d.
			g2d.setColor(color);
			if (!dashed)
			{
				// Cap 2 and join 2 are BasicStroke.CAP_SQUARE and JOIN_BEVEL, so the solid line
				// reaches half its width past each end.
				g2d.setStroke(new BasicStroke(width, 2, 2));
				// The end points are truncated to int before drawing, so a coordinate of 2.9 lands
				// on pixel 2 and sub-pixel positions are lost.
				g2d.drawLine(ByteCodeHelper.f2i(x1), ByteCodeHelper.f2i(y1), ByteCodeHelper.f2i(x2), ByteCodeHelper.f2i(y2));
			}
			else
			{
				// Draws with a dashed stroke of the same cap and join, using unitsOn and unitsOff
				// as the dash pattern and the default miter limit of 10.
				g2d.setStroke(new BasicStroke(width, 2, 2, 10f, new float[] { unitsOn, unitsOff }, 0f));
				g2d.drawLine(ByteCodeHelper.f2i(x1), ByteCodeHelper.f2i(y1), ByteCodeHelper.f2i(x2), ByteCodeHelper.f2i(y2));
			}
			return 0;
		}
	}
}
