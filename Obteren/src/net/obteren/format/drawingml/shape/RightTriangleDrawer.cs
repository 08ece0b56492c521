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
			// Insets are fractions of width and height from zero, not offsets from the left or top
			// position, unlike wd(12) for the left side.
			double topInset = h() * 1.0 / 12.0;
			double rightInset = w() * 11.0 / 12.0;
			double bottomInset = h() * 11.0 / 12.0;
			double leftInset = (double) wd(12);
			double top = topInset;
			double right = rightInset;
			double bottom = bottomInset;
			var path2D = new global::java.awt.geom.Path2D.Double();
			// Draws the right angle at the bottom-left: up the left edge, then across the
			// hypotenuse to the bottom-right.
			path2D.moveTo(leftInset, bottom);
			path2D.lineTo(leftInset, top);
			path2D.lineTo(right, bottom);
			path2D.closePath();
			render(g, path2D);
		}
	}
}
