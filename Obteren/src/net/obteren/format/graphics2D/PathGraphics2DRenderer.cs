/*
 * Builds a polyline as a chain of LineGraphics2DRenderer segments and draws them in insertion
 * order. moveTo must come first to set the pen position. Each lineTo then adds a segment from the
 * previous pen position to the new one, with its own width, color and dash settings.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document;
using java.awt;
using java.awt.geom;
using Point2D = java.awt.geom.Point2D;

namespace net.obteren.format.graphics2D
{
	public class PathGraphics2DRenderer : java.lang.Object, IElementGraphics2DRenderer
	{
		private Point2D currentPoint;
		
		private Point2D previousPoint;
		
		private ListWrapper lineSegments;
		
		[LineNumberTable(new byte[]
		{
			159,
			189,
			104,
			103,
			103,
			107
		})]
		public PathGraphics2DRenderer()
		{
			currentPoint = null;
			previousPoint = null;
			lineSegments = new ListWrapper();
		}
		
		[LineNumberTable(new byte[]
		{
			159,
			123,
			99,
			113,
			113,
			126,
			159,
			4,
			110
		})]
		public virtual void lineTo(float x, float y, float width, Color color, bool isDashed, float unitsOn, float unitsOff)
		{
			int isDashed2 = (isDashed ? 1 : 0);
			// Throws NullPointerException if moveTo was not called first, since both points start
			// null. The points are updated in place; each segment copies the coordinates as
			// floats, so later moves leave it unchanged.
			previousPoint.setLocation(currentPoint);
			currentPoint.setLocation((float)x, (float)y);
			// Example: moveTo(0,0), lineTo(10,0), lineTo(10,5) yields the segments (0,0)-(10,0)
			// and (10,0)-(10,5).
			LineGraphics2DRenderer lineGraphics2DRenderer = new LineGraphics2DRenderer((float)previousPoint.getX(), (float)previousPoint.getY(), (float)currentPoint.getX(), (float)currentPoint.getY(), (float)width, color, isDashed2 != 0, (float)unitsOn, (float)unitsOff);
			lineSegments.addLast(lineGraphics2DRenderer);
		}
		
		[LineNumberTable(new byte[]
		{
			59,
			112,
			56,
			166
		})]
		public virtual int draw(Graphics2D g2d)
		{
			for (int num = 0; num < lineSegments.size(); num++)
			{
				((LineGraphics2DRenderer)lineSegments.get(num)).draw(g2d);
			}
			return 0;
		}
		
		[LineNumberTable(new byte[]
		{
			10,
			111,
			111
		})]
		public virtual void moveTo(float x, float y)
		{
			currentPoint = new Point2D.Float((float)x, (float)y);
			previousPoint = new Point2D.Float((float)x, (float)y);
		}
		
		[LineNumberTable(91)]
		public virtual float getStartX()
		{
			// Reads the start of the first segment, which needs at least one lineTo; a later
			// moveTo does not change it.
			return ((LineGraphics2DRenderer)lineSegments.get(0)).getX1();
		}
		
		[LineNumberTable(100)]
		public virtual float getStartY()
		{
			return ((LineGraphics2DRenderer)lineSegments.get(0)).getY1();
		}
	}
}
