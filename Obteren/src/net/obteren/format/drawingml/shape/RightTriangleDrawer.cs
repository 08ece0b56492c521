/*
 * Draws a closed triangle with its right angle at l() and b()—one leg up to l(), t() and the other
 * across to r(), b()—then passes it to render.
 */
namespace net.obteren.format.drawingml.shape
{
	internal class RightTriangleDrawer : global::net.obteren.format.drawingml.shape.ShapeDrawer
	{
		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal RightTriangleDrawer()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void draw(global::net.obteren.rendering.Graphics2DObject g)
		{
			var path2D = new global::java.awt.geom.Path2D.Double();
			path2D.moveTo((double) l(), (double) b());
			path2D.lineTo((double) l(), (double) t());
			path2D.lineTo((double) r(), (double) b());
			// closePath adds the hypotenuse from r(), b() back to the right-angle corner.
			path2D.closePath();
			render(g, path2D);
		}
	}
}
