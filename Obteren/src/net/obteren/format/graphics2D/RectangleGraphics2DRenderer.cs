/*
 * Keeps an axis-aligned rectangle with optional fill and outline colors and paints it on a
 * Graphics2D; a null color skips that part.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.lang;
using java.awt;

namespace net.obteren.format.graphics2D
{
	public class RectangleGraphics2DRenderer : java.lang.Object, IElementGraphics2DRenderer
	{
		private float x;
		
		private float y;
		
		private float width;
		
		private float height;
		
		private Color fillColor;
		
		private Color lineColor;
		
		private float lineWidth;
		
		[LineNumberTable(new byte[]
		{
			11,
			104,
			104,
			104,
			104,
			105,
			104,
			104,
			105
		})]
		public RectangleGraphics2DRenderer(float x, float y, float width, float height, Color fillColor, Color lineColor, float lineWidth)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			this.fillColor = fillColor;
			this.lineColor = lineColor;
			this.lineWidth = lineWidth;
		}
		
		[LineNumberTable(new byte[]
		{
			29,
			104,
			108,
			223,
			19,
			104,
			113,
			108,
			159,
			19
		})]
		public virtual int draw(Graphics2D g2d)
		{
			// The fill goes first so the outline is drawn over its edge. fillRect covers width by
			// height pixels, while drawRect's outline spans one pixel more in each direction.
			// Coordinates are truncated to int.
			if (fillColor != null)
			{
				g2d.setColor(fillColor);
				g2d.fillRect(ByteCodeHelper.f2i(x), ByteCodeHelper.f2i(y), ByteCodeHelper.f2i(width), ByteCodeHelper.f2i(height));
			}
			if (lineColor != null)
			{
				// The stroke is set only for the outline and stays on g2d afterwards; a
				// BasicStroke built from a width alone uses square caps and miter joins.
				g2d.setStroke(new BasicStroke(lineWidth));
				g2d.setColor(lineColor);
				g2d.drawRect(ByteCodeHelper.f2i(x), ByteCodeHelper.f2i(y), ByteCodeHelper.f2i(width), ByteCodeHelper.f2i(height));
			}
			return 0;
		}
		
		[LineNumberTable(new byte[]
		{
			65,
			134,
			159,
			74
		})]
		public override string toString()
		{
			string text = new java.lang.StringBuilder().append("[(").append(x).append(",").append(y).append("), w:").append(width).append(", h:")
				.append(height).append("]").toString();
			return text;
		}
	}
}
