/*
 * Draws the end decorations of a straight segment from p to q: a head arrow with its tip at p and
 * a tail arrow with its tip at q. For each end a ratio is chosen that places the arrow's base
 * centre its width away from the tip along the segment. calcArrowPoints then spreads the two base
 * corners half the arrow's height to either side. The LineArrow type picks the drawing routine:
 * the filled styles close a path through the tip and the corners, and the open style strokes two
 * lines.
 */
namespace net.obteren.format.drawingml.shape
{
    using System;

    using java.awt;
    using java.awt.geom;

    using net.obteren.document.element.drawing;
    using net.obteren.rendering;

    internal class Arrow : java.lang.Object
    {
        /// <summary>
        /// The two base corners of an arrow, one on each side of the segment, as computed by
        /// calcArrowPoints.
        /// </summary>
        internal class ArrowPoints : java.lang.Object
        {
            internal double p1x;

            internal double p1y;

            internal double p2x;

            internal double p2y;

            internal ArrowPoints(double px, double py, double qx, double qy)
            {
                p1x = px;
                p1y = py;
                p2x = qx;
                p2y = qy;
            }
        }

        private static void renderHeadArrow(LineArrow arrow, Graphics2DObject g, double px, double py, double qx, double qy)
        {
            // The ratio w over (L minus w) puts the base centre w away from p. For example, with
            // p=(0,0), q=(10,0) and width 2 the ratio is 0.25, and the centre x is (0 + 0.25 times
            // 10)/1.25 = 2.
            renderArrow(g, arrow, px, py, qx, qy, arrow.getWidth() / (segmentLength(px, py, qx, qy) - arrow.getWidth()), px, py);
        }

        private static void renderTailArrow(LineArrow arrow, Graphics2DObject g, double px, double py, double qx, double qy)
        {
            // The inverse ratio (L minus w) over w puts the base centre w back from q. With the
            // same numbers the ratio is 4, and the centre x is (0 + 4 times 10)/5 = 8.
            renderArrow(g, arrow, px, py, qx, qy, (segmentLength(px, py, qx, qy) - arrow.getWidth()) / arrow.getWidth(), qx, qy);
        }

        internal static double segmentLength(double px, double py, double qx, double qy)
        {
            // Euclidean length of the segment, used both for the placement ratios and to normalise
            // the perpendicular in calcArrowPoints.
            return Math.Sqrt(Math.Pow(qx - px, 2d) + Math.Pow(qy - py, 2d));
        }

        private static void renderArrow(Graphics2DObject g, LineArrow arrow, double px, double py, double qx, double qy, double q, double m, double n)
        {
            // Types not matched by these branches draw nothing.
            LineArrow.Type type = arrow.getType();
            if (type == LineArrow.Type.triangle)
            {
                renderTriangleArrow(g, arrow, px, py, qx, qy, q, m, n);
            }
            else if (type == LineArrow.Type.arrow)
            {
                renderOpenArrow(g, arrow, px, py, qx, qy, q, m, n);
            }
            else if (type == LineArrow.Type.stealth)
            {
                renderStealthArrow(g, arrow, px, py, qx, qy, q, m, n);
            }
            else if (type == LineArrow.Type.diamond)
            {
                renderDiamondArrow(g, arrow, px, py, qx, qy, q, m, n);
            }
            else if (type == LineArrow.Type.oval)
            {
                renderOvalArrow(g, arrow, px, py, qx, qy, q, m, n);
            }
        }

        private static void renderTriangleArrow(Graphics2DObject g, LineArrow arrow, double px, double py, double qx, double qy, double q, double m, double n)
        {
            ArrowPoints points = calcArrowPoints(px, py, qx, qy, q, arrow.getHeight() / 2d);
            g.setStroke(new BasicStroke(arrow.getLineWidth(), BasicStroke.CAP_ROUND, BasicStroke.JOIN_MITER));
            g.setPaint(arrow.getColor());
            Path2D.Double path = new Path2D.Double();
            path.moveTo(points.p1x, points.p1y);
            path.lineTo(m, n);
            path.lineTo(points.p2x, points.p2y);
            path.closePath();
            g.fill(path);
        }

        private static void renderOpenArrow(Graphics2DObject g, LineArrow arrow, double px, double py, double qx, double qy, double q, double m, double n)
        {
            ArrowPoints points = calcArrowPoints(px, py, qx, qy, q, arrow.getHeight() / 2d);
            g.setStroke(new BasicStroke(arrow.getLineWidth(), BasicStroke.CAP_ROUND, BasicStroke.JOIN_MITER));
            g.setPaint(arrow.getColor());
            // Only the two sides running from the base corners to the tip are stroked, with the
            // arrow's line width, so the base stays open.
            g.draw(new Line2D.Double(points.p1x, points.p1y, m, n));
            g.draw(new Line2D.Double(m, n, points.p2x, points.p2y));
        }

        private static void renderStealthArrow(Graphics2DObject g, LineArrow arrow, double px, double py, double qx, double qy, double q, double m, double n)
        {
            ArrowPoints points = calcArrowPoints(px, py, qx, qy, q, arrow.getHeight() / 2d);
            g.setStroke(new BasicStroke(arrow.getLineWidth(), BasicStroke.CAP_ROUND, BasicStroke.JOIN_MITER));
            g.setPaint(arrow.getColor());
            Path2D.Double path = new Path2D.Double();
            path.moveTo(points.p1x, points.p1y);
            path.lineTo(m, n);
            path.lineTo(points.p2x, points.p2y);
            // The notch point sits two thirds of the height back from the tip, on the side where
            // the base lies. It is offset along the line, towards the other end of the segment.
            double dir = (m == px && n == py) ? 1d : -1d;
            // For a head tip at (0,0) on a segment to (10,0) with height 3, off is 2/10 = 0.2 and
            // the notch lands at (2,0). For a tail tip, dir of -1 reverses the direction.
            double off = dir * 2 * arrow.getHeight() / 3d / segmentLength(px, py, qx, qy);
            path.lineTo(m + off * (qx - px), n + off * (qy - py));
            path.closePath();
            g.fill(path);
        }

        private static void renderDiamondArrow(Graphics2DObject g, LineArrow arrow, double px, double py, double qx, double qy, double q, double m, double n)
        {
        }

        private static void renderOvalArrow(Graphics2DObject g, LineArrow arrow, double px, double py, double qx, double qy, double q, double m, double n)
        {
        }

        /// <summary>
        /// Here m is half the arrow height, not the tip x it names in the render methods.
        /// </summary>
        internal static ArrowPoints calcArrowPoints(double px, double py, double qx, double qy, double q, double m)
        {
            double length = segmentLength(px, py, qx, qy);
            // The centre divides the segment from p in the given ratio. The unit normal (-(py-qy),
            // px-qx)/length, scaled by m, gives the corners. With centre (2,0), length 10 and m=2,
            // p1 is (2,-2) and p2 is (2,2).
            double cx = (px + q * qx) / (1 + q);
            double cy = (py + q * qy) / (1 + q);
            double p1x = cx - m * ((py - qy) / length);
            double p1y = cy + m * ((px - qx) / length);
            double p2x = cx + m * ((py - qy) / length);
            double p2y = cy - m * ((px - qx) / length);
            return new ArrowPoints(p1x, p1y, p2x, p2y);
        }

        internal Arrow()
        {
        }

        internal static void render(Graphics2DObject g, ElementShape shape, double px, double py, double qx, double qy)
        {
            float lineWidth = shape.getLineWidth();
            Color color = shape.getColor();
            // Nothing is drawn when the shape's line has zero width or no colour. Otherwise both
            // ends are drawn, head first, and the stroke and paint set for them stay on g
            // afterwards.
            if (lineWidth == 0f || color == null)
            {
                return;
            }
            renderHeadArrow(shape.getHeadArrow(), g, px, py, qx, qy);
            renderTailArrow(shape.getTailArrow(), g, px, py, qx, qy);
        }
    }
}
