/*
 * Draws a shape's custom geometry one path at a time. Each path's ops are replayed into one reused
 * Path2D, which is rendered under a transform scaled from the shape's size to the path's own size
 * and then cleared.
 */
namespace net.obteren.format.drawingml.shape
{
    using System;

    using java.awt.geom;
    using java.util;

    using net.obteren.document.element.drawing;
    using net.obteren.rendering;

    public class CustomDrawer : ShapeDrawer
    {
        public override void draw(Graphics2DObject g)
        {
            Path2D.Double path = new Path2D.Double();
            Iterator paths = getShape().getCustomGeometry().iterator();
            while (paths.hasNext())
            {
                ElementShape.Path shapePath = (ElementShape.Path)paths.next();
                Iterator ops = shapePath.getOps().iterator();
                while (ops.hasNext())
                {
                    ElementShape.Path.PathOp op = (ElementShape.Path.PathOp)ops.next();
                    op.execute(path);
                }
                AffineTransform transform = g.getTransform();
                // The scale is the shape width over 20, divided by the integer value of the path
                // width; shape width 2000 and path width 50 give 2000/20/50 = 2. A missing path
                // width gives 1.
                double scaleX = shapePath.getWidth() == null ? 1 : getShape().getWidth() / 20d / shapePath.getWidth().intValue();
                // A path width of 0 makes the division infinite and a shape width of 0 makes it
                // zero, and both fall back to 1.
                if (double.IsInfinity(scaleX) || scaleX == 0)
                {
                    scaleX = 1;
                }
                double scaleY = shapePath.getHeight() == null ? 1 : getShape().getHeight() / 20d / shapePath.getHeight().intValue();
                if (double.IsInfinity(scaleY) || scaleY == 0)
                {
                    scaleY = 1;
                }
                // The scale is applied on top of the current transform, which is restored below.
                AffineTransform scaled = new AffineTransform(transform);
                scaled.scale(scaleX, scaleY);
                g.setTransform(scaled);
                render(g, path);
                // Clearing the path keeps one custom path's ops out of the next, and the transform
                // is restored only after rendering.
                path.reset();
                g.setTransform(transform);
            }
        }

        public CustomDrawer()
        {
        }
    }
}
