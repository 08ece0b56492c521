namespace net.obteren.format.drawingml.shape
{
	public class RectangleDrawer : global::net.obteren.format.drawingml.shape.ShapeDrawer
	{
		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RectangleDrawer()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void draw(global::net.obteren.rendering.Graphics2DObject g)
		{
			// Traces the corners clockwise from top-left and closes back to the start, so four
			// points make all four edges.
			var path2D = new global::java.awt.geom.Path2D.Double();
			path2D.moveTo((double) getLeftToUse(), (double) getTopToUse());
			path2D.lineTo((double) getRightToUse(), (double) getTopToUse());
			path2D.lineTo((double) getRightToUse(), (double) getBottomToUse());
			path2D.lineTo((double) getLeftToUse(), (double) getBottomToUse());
			path2D.closePath();
			render(g, path2D);
		}
	}
}
