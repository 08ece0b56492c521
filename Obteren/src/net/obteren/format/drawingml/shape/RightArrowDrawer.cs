/*
 * Builds the closed outline of a right-pointing arrow and passes it to render. It mirrors the left
 * arrow: the tip is at r() and vc(), and the head begins headLength back from r().
 */
namespace net.obteren.format.drawingml.shape
{
	internal class RightArrowDrawer : global::net.obteren.format.drawingml.shape.ShapeDrawer
	{
		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal RightArrowDrawer()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void draw(global::net.obteren.rendering.Graphics2DObject g)
		{
			// Both adjust values are fixed at 50000 here, not read from guides.
			double adjust1 = 50000;
			double adjust2 = 50000;
			// This is the adjust2 at which headLength would equal w(). For example, w() = 200 and
			// ss() = 100 give 200000.
			double maxAdjust2 = 100000.0 * w() / (double) ss();
			double pinnedAdjust1 = (double) pin(0, adjust1, 100000);
			double pinnedAdjust2 = (double) pin(0, adjust2, maxAdjust2);
			double headLength = (double) (ss() * pinnedAdjust2 / 100000);
			// With pinnedAdjust1 at 50000, halfShaft is h()/4, so the shaft fills the middle half
			// of the height.
			double halfShaft = (double) (h() * pinnedAdjust1 / 200000);
			double shaftTop = (double) (vc() + 0 - halfShaft);
			// With pinnedAdjust2 at 50000, the head starts ss()/2 before r().
			double headStart = (double) (r() + 0 - headLength);
			double shaftBottom = (double) (vc() + halfShaft - 0);
			var path2D = new global::java.awt.geom.Path2D.Double();
			// The path runs along the shaft top to headStart, up to t(), to the tip, down to b(),
			// back in to the shaft bottom, and to l(). closePath then returns it to the start.
			path2D.moveTo((double) l(), (double) shaftTop);
			path2D.lineTo((double) headStart, (double) shaftTop);
			path2D.lineTo((double) headStart, (double) t());
			path2D.lineTo((double) r(), (double) vc());
			path2D.lineTo((double) headStart, (double) b());
			path2D.lineTo((double) headStart, (double) shaftBottom);
			path2D.lineTo((double) l(), (double) shaftBottom);
			path2D.closePath();
			render(g, path2D);
		}
	}
}
