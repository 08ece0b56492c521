/*
 * Draws a straight segment from l(), t() to r(), b(). Each end is pulled in by an amount taken
 * from the arrowhead width at that end. Arrow.render then draws the arrowheads using the
 * unshortened endpoints.
 */
namespace net.obteren.format.drawingml.shape
{
	internal class LineDrawer : global::net.obteren.format.drawingml.shape.ShapeDrawer
	{
		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal LineDrawer()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void draw(global::net.obteren.rendering.Graphics2DObject g)
		{
			var path2D = new global::java.awt.geom.Path2D.Double();
			double left = (double) l();
			double top = (double) t();
			double right = (double) r();
			double bottom = (double) b();
			var elementShape = getShape();
			// The offset stays 0 when the tail arrow is the shared NONE instance, which is
			// compared by reference.
			int tailOffset = 0;
			if (!object.ReferenceEquals(elementShape.getTailArrow(), global::net.obteren.document.element.drawing.LineArrow.NONE))
			{
				if (object.ReferenceEquals(elementShape.getTailArrow().getType(), global::net.obteren.document.element.drawing.LineArrow.Type.stealth))
				{
					// Integer division applies, so a stealth width of 30000 gives 20000.
					tailOffset = 2 * elementShape.getTailArrow().getWidth() / 3;
				}
				else
				{
					// A width of 30000 gives 20000 here. A width below 10000 gives a negative
					// offset, which lengthens that end instead of shortening it.
					tailOffset = elementShape.getTailArrow().getWidth() - 10000;
				}
			}
			int headOffset = 0;
			if (!object.ReferenceEquals(elementShape.getHeadArrow(), global::net.obteren.document.element.drawing.LineArrow.NONE))
			{
				if (object.ReferenceEquals(elementShape.getHeadArrow().getType(), global::net.obteren.document.element.drawing.LineArrow.Type.stealth))
				{
					headOffset = 2 * elementShape.getHeadArrow().getWidth() / 3;
				}
				else
				{
					headOffset = elementShape.getHeadArrow().getWidth() - 10000;
				}
			}
			// The head offset moves the start forward and the tail offset moves the end back
			// along the direction of the line.
			double dx = right - left;
			double dy = bottom - top;
			// A zero-length line leaves the unit vector at 0, which avoids dividing by zero and
			// makes both offsets have no effect.
			double length = global::System.Math.Sqrt(dx * dx + dy * dy);
			double ux = length > 0 ? dx / length : 0;
			double uy = length > 0 ? dy / length : 0;
			// For a line from 0,0 to 30000,40000, the length is 50000 and ux, uy are 0.6 and 0.8.
			// A headOffset of 20000 then starts the line at 12000,16000.
			path2D.moveTo(left + headOffset * ux, top + headOffset * uy);
			path2D.lineTo(right - tailOffset * ux, bottom - tailOffset * uy);
			render(g, path2D);
			// The arrowheads get the original corner points, not the shortened ones, so they sit
			// at the true ends of the line.
			global::net.obteren.format.drawingml.shape.Arrow.render(g, getShape(), left, top, right, bottom);
		}
	}
}
