/*
 * Builds the closed outline of a left-pointing arrow from the bounds accessors inherited from
 * ShapeDrawer, then passes it to render. The head starts at the tip at l() and vc(), and the shaft
 * runs on to r().
 */
namespace net.obteren.format.drawingml.shape
{
	internal class LeftArrowDrawer : global::net.obteren.format.drawingml.shape.ShapeDrawer
	{
		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal LeftArrowDrawer()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void draw(global::net.obteren.rendering.Graphics2DObject g)
		{
			// Both adjust values are fixed here rather than read from the shape's guides.
			double adjust1 = 50000;
			double adjust2 = 50000;
			// This is the adjust2 at which headLength below would equal w(). For example, w() =
			// 200 and ss() = 100 give 200000.
			double maxAdjust2 = 100000.0 * w() / (double) ss();
			double pinnedAdjust1 = (double) pin(0, adjust1, 100000);
			double pinnedAdjust2 = (double) pin(0, adjust2, maxAdjust2);
			// With pinnedAdjust1 at 50000, halfShaft is h()/4, so the shaft covers the middle half
			// of the height.
			double halfShaft = (double) (h() * pinnedAdjust1 / 200000);
			double shaftTop = (double) (vc() + 0 - halfShaft);
			// With pinnedAdjust2 at 50000, the head is ss()/2 long.
			double headLength = (double) (ss() * pinnedAdjust2 / 100000);
			double headEnd = (double) (l() + headLength - 0);
			double shaftBottom = (double) (vc() + halfShaft - 0);
			var path2D = new global::java.awt.geom.Path2D.Double();
			// The path goes from the tip, up to t() at headEnd, in to the shaft top, across to
			// r(), down to the shaft bottom, back to headEnd, and out to b(). closePath then
			// returns it to the tip.
			path2D.moveTo((double) l(), (double) vc());
			path2D.lineTo((double) headEnd, (double) t());
			path2D.lineTo((double) headEnd, (double) shaftTop);
			path2D.lineTo((double) r(), (double) shaftTop);
			path2D.lineTo((double) r(), (double) shaftBottom);
			path2D.lineTo((double) headEnd, (double) shaftBottom);
			path2D.lineTo((double) headEnd, (double) b());
			path2D.closePath();
			render(g, path2D);
		}
	}
}
