using System;
using System.Runtime.CompilerServices;
using java.awt.geom;
using net.obteren.rendering;

namespace net.obteren.format.drawingml.shape
{

    /// <summary>
    /// Draws a triangle whose base runs along the bottom edge and whose apex sits on the top edge.
    /// </summary>
    class TriangleDrawer : ShapeDrawer
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void draw(Graphics2DObject g2d)
        {
            Path2D.Double path = new Path2D.Double();
            path.moveTo(this.l(), this.h());
            path.lineTo(this.w(), this.h());
            // The apex x is (l + w) / 2, halfway between l and w; for example l = 0 and w = 100
            // put it at 50.
            path.lineTo((this.l() + this.w()) / 2.0, this.t());
            path.closePath();
            this.render(g2d, path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TriangleDrawer()
        {
        }
    }
}
