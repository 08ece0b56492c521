/*
 * Traces a closed rectangle clockwise from the l(), t() corner through the r() corners to l(),
 * b(), then passes it to render.
 */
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
			var path2D = new global::java.awt.geom.Path2D.Double();
			path2D.moveTo((double) l(), (double) t());
			path2D.lineTo((double) r(), (double) t());
			path2D.lineTo((double) r(), (double) b());
			path2D.lineTo((double) l(), (double) b());
			// closePath adds the fourth edge from l(), b() back to the starting corner.
			path2D.closePath();
			render(g, path2D);
		}
	}
}
