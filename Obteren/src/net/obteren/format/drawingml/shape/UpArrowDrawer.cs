/*
 * Draws the up-arrow preset from two fixed adjustment values of 50000 each. Both are clamped with
 * pin, and from them the shaft half-width and head height are worked out. It then traces a
 * seven-point outline, from the apex down the right side of the head, around the shaft and back up
 * the left side, and passes the path to render.
 */
using System;
using System.Runtime.CompilerServices;
using net.obteren.rendering;
using java.awt.geom;

namespace net.obteren.format.drawingml.shape
{

    class UpArrowDrawer : ShapeDrawer
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void draw(Graphics2DObject g2d)
        {
            double adj1 = 50000.0;
            double adj2 = 50000.0;
            // Upper bound for adj2. For example, h() = 200 and ss() = 100 give 200000, so here a2
            // stays 50000.
            double maxAdj2 = 100000.0 * this.h() / this.ss();
            double a1 = this.pin(0.0f, adj1, 100000.0);
            double a2 = this.pin(0.0f, adj2, maxAdj2);
            // Half the shaft width. With w() = 100 and a1 = 50000, dx2 = 25, so the shaft runs
            // from hc() - 25 to hc() + 25.
            double dx2 = this.w() * a1 / 200000.0;
            // With ss() = 100 and a2 = 50000, dy2 = 50.
            double dy2 = this.ss() * a2 / 100000.0;
            double x1 = this.hc() + 0.0f - dx2;
            double x2 = this.hc() + dx2 - 0.0f;
            // The bottom of the head is measured down from t, the top of the shape.
            double y2 = this.t() + dy2 - 0.0f;
            Path2D.Double path = new Path2D.Double();
            path.moveTo(this.hc(), this.t());
            path.lineTo(this.r(), y2);
            path.lineTo(x2, y2);
            path.lineTo(x2, this.b());
            path.lineTo(x1, this.b());
            path.lineTo(x1, y2);
            path.lineTo(this.l(), y2);
            path.closePath();
            this.render(g2d, path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal UpArrowDrawer()
        {
        }
    }
}
