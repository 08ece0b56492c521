/*
 * Draws the outline of a rectangle in a given colour with a 1-unit stroke, then puts back the
 * Graphics2D's previous stroke and paint so later drawing keeps its own settings.
 */
namespace net.obteren.format.drawingml
{
    using System;

    using java.awt;
    using java.awt.geom;

    internal class GraphicsDebug : java.lang.Object
    {
        internal static void frame(Graphics2D g, double x, double y, double w, double h, Color c)
        {
            Paint oldPaint = g.getPaint();
            Stroke oldStroke = g.getStroke();
            g.setPaint(c);
            g.setStroke(new BasicStroke(1f));
            g.draw(new Rectangle2D.Double(x, y, w, h));
            g.setStroke(oldStroke);
            g.setPaint(oldPaint);
        }

        internal GraphicsDebug()
        {
        }
    }
}
