/*
 * Draws a rounded rectangle over l(), t(), w(), h(). Its corner size comes from the shape's "adj"
 * guide, or from a default when the guide is absent.
 */
namespace net.obteren.format.drawingml.shape
{
	internal class RoundRectangleDrawer : global::net.obteren.format.drawingml.shape.ShapeDrawer
	{
		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal RoundRectangleDrawer()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void draw(global::net.obteren.rendering.Graphics2DObject g)
		{
			// This default is used only when the shape has no "adj" guide.
			double adjust = 16667;
			if (getShape().getGuides().containsKey("adj"))
			{
				// The guide map is looked up by key and its value is cast to ElementShape.Guide
				// before reading.
				adjust = (double) ((global::net.obteren.document.element.drawing.ElementShape.Guide) getShape().getGuides().get("adj")).getValue();
			}
			double pinnedAdjust = (double) pin(0, adjust, 50000);
			// With the default 16667 and ss() = 300, cornerSize is about 100. At 50000 it equals
			// ss().
			double cornerSize = (double) (ss() * pinnedAdjust / 50000);
			var path2D = new global::java.awt.geom.Path2D.Double();
			// RoundRectangle2D takes cornerSize as the full width and height of each corner arc,
			// so the rounding on each edge is half of cornerSize.
			path2D.append(new global::java.awt.geom.RoundRectangle2D.Double(
				(double) l(), 
				(double) t(), 
				(double) w(), 
				(double) h(), 
				(double) cornerSize, 
				(double) cornerSize), 
				false);
			// The appended round rectangle is already a closed outline. closePath ends the path
			// before it is passed to render.
			path2D.closePath();
			render(g, path2D);
		}
	}
}
