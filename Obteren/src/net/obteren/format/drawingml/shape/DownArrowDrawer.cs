/*
 * Builds an arrow outline from fixed adjustments of 50000 each and passes it to render. The
 * outline has a shaft from x1 to x2 running from t() to y1, and a head spanning l() to r() at y1
 * that meets at (hc(), b()).
 */
namespace net.obteren.format.drawingml.shape
{
    using System;

    using java.awt.geom;

    using net.obteren.rendering;

    internal class DownArrowDrawer : ShapeDrawer
    {
        public override void draw(Graphics2DObject g)
        {
            double adj1 = 50000d;
            double adj2 = 50000d;
            double maxAdj2 = 100000d * h() / ss();
            double a1 = pin(0d, adj1, 100000d);
            double a2 = pin(0d, adj2, maxAdj2);
            // If pin leaves a1 at 50000, dx1 is w()/4, so the shaft between x1 and x2 is half of
            // w() wide and centred on hc().
            double dx1 = w() * a1 / 200000d;
            double dy1 = ss() * a2 / 100000d;
            double y1 = b() - dy1;
            double x1 = hc() - dx1;
            double x2 = hc() + dx1;
            Path2D.Double path = new Path2D.Double();
            path.moveTo(l(), y1);
            path.lineTo(x1, y1);
            path.lineTo(x1, t());
            path.lineTo(x2, t());
            path.lineTo(x2, y1);
            path.lineTo(r(), y1);
            path.lineTo(hc(), b());
            path.closePath();
            render(g, path);
        }

        internal DownArrowDrawer()
        {
        }
    }
}
