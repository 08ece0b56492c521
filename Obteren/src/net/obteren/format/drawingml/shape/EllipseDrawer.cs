/*
 * Builds an ellipse whose bounding box has corner (l(), t()) and size w() by h(), and passes it to
 * render.
 */
namespace net.obteren.format.drawingml.shape
{
    using System;

    using java.awt.geom;

    using net.obteren.rendering;

    public class EllipseDrawer : ShapeDrawer
    {
        public override void draw(Graphics2DObject g)
        {
            Ellipse2D.Double ellipse = new Ellipse2D.Double(l(), t(), w(), h());
            render(g, ellipse);
        }

        public EllipseDrawer()
        {
        }
    }
}
