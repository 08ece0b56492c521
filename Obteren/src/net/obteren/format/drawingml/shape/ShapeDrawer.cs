/*
 * Picks and drives the drawer that paints one document shape onto a Graphics2DObject. The static
 * select method looks up the shape's preset geometry name in a registry of drawer classes and
 * creates one reflectively. If the name is not registered but the shape has a custom geometry, it
 * uses CustomDrawer; otherwise it falls back to a shared drawer that paints nothing. The chosen
 * drawer is then bound to the shape. render applies the shape's offset and flips, then its
 * rotation, fill and outline, all in that order, on the same graphics state. The remaining members
 * supply geometry helpers in EMU, dash strokes, and the line-end arrows that drawArrows adds at a
 * line's two endpoints.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element.drawing;
using net.obteren.env;
using net.obteren.rendering;
using net.obteren.util;
using Object = java.lang.Object;

namespace net.obteren.format.drawingml.shape
{
    // The document theme; drawingml's own Theme reads only a colour scheme.
    using Theme = net.obteren.document.Theme;

    public class ShapeDrawer : Object
    {
        /// <summary>
        /// The shape every geometry, colour and line query reads from; it is null until setShape
        /// runs, so drawing before select or setShape fails on the first access.
        /// </summary>
        private net.obteren.document.element.drawing.ElementShape shape;

        private static Logger log = Logger.getLogger(ClassLiteral<ShapeDrawer>.Value);


        /// <summary>
        /// One instance shared by every shape whose geometry is neither registered nor custom;
        /// since select calls setShape on it each time, it always holds the most recently selected
        /// shape.
        /// </summary>
        private static ShapeDrawer DEFAULT_DRAWER = new ShapeDrawer();

        /**
	 * Mapping from preset geometry name to drawer class.
	 */
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Class;>;")]
        private static Map KNOWN_GEOMETRIES = new HashMap();

        /// <summary>
        /// Created lazily by getCallerId and passed to Class.newInstance when select builds a
        /// registered drawer.
        /// </summary>
        private static CallerID callerId;

        /// <summary>
        /// Fills the registry once, when the class is first used. Several names share a drawer:
        /// line and both connector names go to LineDrawer, and round1Rect goes to RectangleDrawer.
        /// Any name missing here falls through to the custom-geometry check in select.
        /// </summary>
        static ShapeDrawer()
        {
            ShapeDrawer.KNOWN_GEOMETRIES.put("line", ClassLiteral<LineDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("straightConnector1", ClassLiteral<LineDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("bentConnector3", ClassLiteral<LineDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("rect", ClassLiteral<RectangleDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("roundRect", ClassLiteral<RoundRectangleDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("round1Rect", ClassLiteral<RectangleDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("ellipse", ClassLiteral<EllipseDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("triangle", ClassLiteral<TriangleDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("rtTriangle", ClassLiteral<RightTriangleDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("rightArrow", ClassLiteral<RightArrowDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("leftArrow", ClassLiteral<LeftArrowDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("downArrow", ClassLiteral<DownArrowDrawer>.Value);
            ShapeDrawer.KNOWN_GEOMETRIES.put("upArrow", ClassLiteral<UpArrowDrawer>.Value);
        }

        public virtual void setShape(ElementShape shape)
        {
            this.shape = shape;
        }

        /// <summary>
        /// Checks in a fixed order. A registered preset name wins even if the shape also carries a
        /// custom geometry. A null or unknown name with custom geometry gets a new CustomDrawer,
        /// and anything else gets the shared default. If reflective creation throws, TRAP.trap runs
        /// and the default drawer is kept. The theme is set on the shape before the shape is bound.
        /// </summary>
        public static ShapeDrawer select(ElementShape shape, Theme theme)
        {
            ShapeDrawer shapeDrawer = ShapeDrawer.DEFAULT_DRAWER;
            string text = shape.getGeometry();
            if (ShapeDrawer.KNOWN_GEOMETRIES.containsKey(text))
            {
                try
                {
                    shapeDrawer = (ShapeDrawer)((Class)ShapeDrawer.KNOWN_GEOMETRIES.get(text)).newInstance(ShapeDrawer.getCallerId());
                }
                catch (InstantiationException)
                {
                    TRAP.trap();
                }
                catch (IllegalAccessException)
                {
                    TRAP.trap();
                }
            }
            else if (shape.getCustomGeometry() != null)
            {
                shapeDrawer = new CustomDrawer();
            }
            shape.setTheme(theme);
            shapeDrawer.setShape(shape);
            return shapeDrawer;
        }

        public virtual ElementShape getShape()
        {
            return this.shape;
        }

        /// <summary>
        /// The base implementation draws nothing, so a shape left with the default drawer produces
        /// no output.
        /// </summary>
        public virtual void draw(Graphics2DObject graphics)
        {
        }

        
        /// <summary>
        /// Shape width run through Convert.twipsToEmu; every geometry helper below is expressed in
        /// these units.
        /// </summary>
        internal virtual double w()
        {
            return Convert.twipsToEmu(this.shape.getWidth());
        }

        
        internal virtual double h()
        {
            return Convert.twipsToEmu(this.shape.getHeight());
        }

        /// <summary>
        /// Order matters: translate applies flips and the offset first, so the rotation about
        /// w/2,h/2 happens in the already shifted frame. Fill is applied before stroke so the
        /// outline is painted over the fill.
        /// </summary>
        protected internal virtual void render(Graphics2DObject g, Shape p)
        {
            this.translate(g);
            this.rotate(g);
            this.fill(g, p);
            this.stroke(g, p);
        }

        
        /// <summary>
        /// Dash lengths are multiples of the line width. For example, width 2 with the dash style
        /// gives the pattern 8 on, 6 off. Unknown styles get a plain solid stroke. The value from
        /// createLineMiter is passed as the join argument, the miter limit is fixed at 1, and the
        /// dash phase is 0. A width of 0 never reaches here through stroke, which returns early.
        /// </summary>
        private Stroke createStroke()
        {
            int width = this.shape.getLineWidth();
            LineElements.Dash dash = this.shape.getDash();
            Stroke result;
            if (dash == LineElements.Dash.solid)
            {
                result = new BasicStroke(width, this.createLineCap(), this.createLineMiter());
            }
            else if (dash == LineElements.Dash.dash)
            {
                float[] dashes = new float[] { 4 * width, 3 * width };
                result = new BasicStroke(width, this.createLineCap(), this.createLineMiter(), 1f, dashes, 0f);
            }
            else if (dash == LineElements.Dash.dashDot)
            {
                float[] dashes2 = new float[]
                {
                    4 * width,
                    3 * width,
                    width,
                    3 * width
                };
                result = new BasicStroke(width, this.createLineCap(), this.createLineMiter(), 1f, dashes2, 0f);
            }
            else if (dash == LineElements.Dash.lgDash)
            {
                float[] dashes3 = new float[]
                {
                    8 * width,
                    3 * width
                };
                result = new BasicStroke(width, this.createLineCap(), this.createLineMiter(), 1f, dashes3, 0f);
            }
            else if (dash == LineElements.Dash.lgDashDot)
            {
                float[] dashes4 = new float[]
                {
                    8 * width,
                    3 * width,
                    width,
                    3 * width
                };
                result = new BasicStroke(width, this.createLineCap(), this.createLineMiter(), 1f, dashes4, 0f);
            }
            else if (dash == LineElements.Dash.lgDashDotDot)
            {
                float[] dashes5 = new float[]
                {
                    8 * width,
                    3 * width,
                    width,
                    3 * width,
                    width,
                    3 * width
                };
                result = new BasicStroke(width, this.createLineCap(), this.createLineMiter(), 1f, dashes5, 0f);
            }
            else if (dash == LineElements.Dash.sysDash)
            {
                float[] dashes6 = new float[]
                {
                    3 * width,
                    width
                };
                result = new BasicStroke(width, this.createLineCap(), this.createLineMiter(), 1f, dashes6, 0f);
            }
            else if (dash == LineElements.Dash.sysDot)
            {
                float[] dashes7 = new float[]
                {
                    width,
                    width
                };
                result = new BasicStroke(width, this.createLineCap(), this.createLineMiter(), 1f, dashes7, 0f);
            }
            else
            {
                result = new BasicStroke(width, this.createLineCap(), this.createLineMiter());
            }
            return result;
        }

        
        private int createLineCap()
        {
            return this.shape.getLineCap();
        }

        
        private int createLineMiter()
        {
            return this.shape.getLineMiter();
        }

        
        /// <summary>
        /// The half line width is added only when the effect extent is non-zero. Scaling happens
        /// before g.translate, so the shift is applied in the mirrored space.
        /// </summary>
        protected internal virtual void translate(Graphics2DObject g)
        {
            double offset = (!this.shape.getEffectExtent().isNotZero()) ? 0.0 : this.shape.getLineWidth() / 2.0;
            double dx = Convert.twipsToEmu(this.shape.getEffectExtent().getLeft()) + offset;
            double dy = Convert.twipsToEmu(this.shape.getEffectExtent().getTop()) + offset;
            if (this.shape.isFlipH())
            {
                g.scale(-1.0, 1.0);
                // With a non-zero width this reduces to dx = -w, dropping the extent. For example,
                // w 1000 and dx 50 give -1000, which maps x to 1000 - x and keeps the mirrored
                // shape inside 0..w. With w 0 it gives dx = -dx.
                dx -= ((this.w() == 0.0) ? dx : this.w()) + dx;
            }
            if (this.shape.isFlipV())
            {
                g.scale(1.0, -1.0);
                // The same reduction as the horizontal flip: dy becomes -h, or -dy when the height
                // is 0.
                dy -= ((this.h() == 0.0) ? dy : this.h()) + dy;
            }
            g.translate(dx, dy);
        }

        
        /// <summary>
        /// Left and top of the shape box are always 0; right and bottom are the EMU width and
        /// height.
        /// </summary>
        internal virtual double l()
        {
            return 0.0;
        }

        
        internal virtual double t()
        {
            return 0.0;
        }

        
        internal virtual double r()
        {
            return this.w();
        }

        
        internal virtual double b()
        {
            return this.h();
        }

        /**  returns the width divided by the given number. */
        
        internal virtual double wd(int divisor)
        {
            return this.w() / divisor;
        }

        /** returns the width divided by 2. */
        
        internal virtual double wd2()
        {
            return this.w() / 2.0;
        }

        /**  returns the height divided by 2. */
        
        internal virtual double hd2()
        {
            return this.h() / 2.0;
        }

        /**  returns the width divided by 2. */
        
        internal virtual double hc()
        {
            return this.w() / 2.0;
        }

        /**  returns the height divided by 2. */
        
        internal virtual double vc()
        {
            return this.h() / 2.0;
        }

        /**  returns the smaller of the h or w. */
        
        internal virtual double ss()
        {
            return Math.min(this.w(), this.h());
        }

        
        /// <summary>
        /// Clamps value into min..max. The lower bound is tested first, so if min exceeds max,
        /// values below min return min. For example, pin(0, 150, 100) returns 100.
        /// </summary>
        internal virtual double pin(double min, double value, double max)
        {
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }

        
        /// <summary>
        /// A zero angle is skipped. Otherwise the rotation pivots on the box centre in the frame
        /// set up by translate.
        /// </summary>
        protected internal virtual void rotate(Graphics2DObject g)
        {
            double calculatedRotationInDegrees = this.shape.getCalculatedRotationInDegrees();
            if (calculatedRotationInDegrees != 0.0)
            {
                double radians = Math.toRadians(calculatedRotationInDegrees);
                g.rotate(radians, this.w() / 2.0, this.h() / 2.0);
            }
        }

        
        /// <summary>
        /// A null fill colour leaves the interior unpainted.
        /// </summary>
        protected internal virtual void fill(Graphics2DObject g, Shape p)
        {
            Color fillColor = this.shape.getFillColor();
            if (fillColor == null)
            {
                return;
            }
            g.setPaint(fillColor);
            g.fill(p);
        }

        
        /// <summary>
        /// A zero width or a null colour draws no outline. This also keeps createStroke from
        /// building an all-zero dash pattern.
        /// </summary>
        protected internal virtual void stroke(Graphics2DObject g, Shape p)
        {
            float lineWidth = this.shape.getLineWidth();
            Color color = this.shape.getColor();
            if (lineWidth == 0f || color == null)
            {
                return;
            }
            g.setStroke(this.createStroke());
            g.setPaint(color);
            g.draw(p);
        }

        
        /// <summary>
        /// Arrow paths are built with their top edge at the endpoint's y and extend arrowH
        /// downward. Shifting up by half the height centres each arrow on the line. That shift is
        /// not reversed here, so it stays on the graphics after return.
        /// </summary>
        protected internal virtual void drawArrows(Line2D line, Graphics2DObject graphics)
        {
            Path2D headPath = this.drawHeadArrow(line, graphics);
            Path2D tailPath = this.drawTailArrow(line, graphics);

            if (headPath != null || tailPath != null)
            {
                // A vertical line has a zero x difference, giving an infinite slope, for which
                // Math.atan returns pi/2. Math.atan only yields angles between -pi/2 and pi/2.
                double slope = (line.getY2() - line.getY1()) / (line.getX2() - line.getX1());

                graphics.translate(0.0, -(this.arrowH() / 2.0));
                if (headPath != null)
                {
                    // Each arrow is rotated about its own endpoint and then rotated back, so the
                    // head's rotation does not affect the tail.
                    graphics.rotate(Math.atan(slope), line.getX1(), line.getY1());
                    // Only the open arrow type is left unfilled; every other type is filled after
                    // its outline is drawn.
                    this.drawArrow(graphics, headPath, this.shape.getHeadArrow().getType() != LineArrow.Type.arrow);
                    graphics.rotate(-Math.atan(slope), line.getX1(), line.getY1());
                }
                if (tailPath != null)
                {
                    graphics.rotate(Math.atan(slope), line.getX2(), line.getY2());
                    this.drawArrow(graphics, tailPath, this.shape.getTailArrow().getType() != LineArrow.Type.arrow);
                    graphics.rotate(-Math.atan(slope), line.getX2(), line.getY2());
                }
            }
        }

        
        private Path2D drawHeadArrow(Line2D line, Graphics2DObject graphics)
        {
            return this.drawArrowAtPoint(this.shape.getHeadArrow(), line.getP1(), graphics, true);
        }

        
        private Path2D drawTailArrow(Line2D line, Graphics2DObject graphics)
        {
            return this.drawArrowAtPoint(this.shape.getTailArrow(), line.getP2(), graphics, false);
        }

        
        /// <summary>
        /// Ten times the line width, capped at 65000. For example, width 12700 gives 127000, which
        /// is capped to 65000. arrowH uses the same formula, so arrow boxes are square.
        /// </summary>
        private double arrowW()
        {
            int lineWidth = this.shape.getLineWidth();
            return Math.min(lineWidth * 10, 65000);
        }

        
        private double arrowH()
        {
            int lineWidth = this.shape.getLineWidth();
            return Math.min(lineWidth * 10, 65000);
        }

        
        /// <summary>
        /// Uses its own stroke with cap 1 (BasicStroke.CAP_ROUND) and join 0
        /// (BasicStroke.JOIN_MITER) rather than the shape's dash. A zero width or null colour skips
        /// the arrow, as it does the outline.
        /// </summary>
        private void drawArrow(Graphics2DObject graphics, Path2D path, bool filled)
        {
            int lineWidth = this.shape.getLineWidth();
            Color color = this.shape.getColor();
            if (lineWidth == 0 || color == null)
            {
                return;
            }
            graphics.setStroke(new BasicStroke(lineWidth, 1, 0));
            graphics.setPaint(color);
            graphics.draw(path);
            if (filled)
            {
                graphics.fill(path);
            }
        }


        /// <summary>
        /// A null arrow or an unlisted type returns null, which drawArrows treats as "no arrow at
        /// this end".
        /// </summary>
        private Path2D drawArrowAtPoint(LineArrow arrow, Point2D point, Graphics2DObject graphics, bool head)
        {

            if (arrow == null)
            {
                return null;
            }

            LineArrow.Type type = arrow.getType();
            if (type == LineArrow.Type.arrow)
            {
                return this.drawOpenArrow(point, arrow, graphics, head);
            }
            if (type == LineArrow.Type.diamond)
            {
                return this.drawDiamonArrow(point, arrow, graphics, head);
            }
            if (type == LineArrow.Type.oval)
            {
                return this.drawOvalArrow(point, arrow, graphics, head);
            }
            if (type == LineArrow.Type.stealth)
            {
                return this.drawStealthArrow(point, arrow, graphics, head);
            }
            if (type == LineArrow.Type.triangle)
            {
                return this.drawTriangleArrow(point, arrow, graphics, head);
            }
            return null;
        }

        
        /// <summary>
        /// Builds an unclosed chevron. The head version points left, with its tip at the endpoint
        /// and its arms at x + arrowW. For example, endpoint (100, 200) with W = H = 50 gives (150,
        /// 200), (100, 225), (150, 250), whose tip lands on (100, 200) after the half-height shift.
        /// The tail version mirrors this to point right.
        /// </summary>
        private Path2D drawOpenArrow(Point2D point, LineArrow arrow, Graphics2DObject graphics, bool head)
        {
            Path2D.Double path = new Path2D.Double();
            double left;
            double top;
            double right;
            double bottom;
            if (head)
            {
                left = point.getX();
                top = point.getY();
                right = left + this.arrowW();
                bottom = top + this.arrowH();
                path.moveTo(right, top);
                path.lineTo(left, top + this.arrowH() / 2.0);
                path.lineTo(right, bottom);
            }
            else
            {
                left = point.getX() - this.arrowW();
                top = point.getY();
                right = point.getX();
                bottom = top + this.arrowH();
                path.moveTo(left, top);
                path.lineTo(right, top + this.arrowH() / 2.0);
                path.lineTo(left, bottom);
            }
            return path;
        }

        
        /// <summary>
        /// Both branches trace the same four edge midpoints of the arrow box and close the path.
        /// Only the box position differs: it extends rightward from the endpoint for the head and
        /// leftward for the tail.
        /// </summary>
        private Path2D drawDiamonArrow(Point2D point, LineArrow arrow, Graphics2DObject graphics, bool head)
        {
            Path2D.Double path = new Path2D.Double();
            double left;
            double top;
            double right;
            double bottom;
            double halfWidth;
            double halfHeight;
            if (head)
            {
                left = point.getX();
                top = point.getY();
                right = left + this.arrowW();
                bottom = top + this.arrowH();
                halfWidth = (right - left) / 2.0;
                halfHeight = (bottom - top) / 2.0;
                path.moveTo(halfWidth + left, top);
                path.lineTo(right, halfHeight + top);
                path.lineTo(halfWidth + left, bottom);
                path.lineTo(left, halfHeight + top);
            }
            else
            {
                left = point.getX() - this.arrowW();
                top = point.getY();
                right = point.getX();
                bottom = top + this.arrowH();
                halfWidth = (right - left) / 2.0;
                halfHeight = (bottom - top) / 2.0;
                path.moveTo(halfWidth + left, top);
                path.lineTo(right, halfHeight + top);
                path.lineTo(halfWidth + left, bottom);
                path.lineTo(left, halfHeight + top);
            }
            path.closePath();
            return path;
        }

        
        /// <summary>
        /// The head flag is ignored, so for both ends the ellipse's box starts at the endpoint and
        /// extends right and down by arrowW and arrowH.
        /// </summary>
        private Path2D drawOvalArrow(Point2D point, LineArrow arrow, Graphics2DObject graphics, bool head)
        {
            Path2D.Double path = new Path2D.Double();
            double x = point.getX();
            double y = point.getY();
            path.append(new Ellipse2D.Double(x, y, this.arrowW(), this.arrowH()), false);
            path.closePath();
            return path;
        }

        
        /// <summary>
        /// Like the triangle but with a fourth point pulled a third of the width back from the far
        /// side toward the tip, giving a notched dart. For example, a head with W = 60 places the
        /// notch at right - 20 on the centre line.
        /// </summary>
        private Path2D drawStealthArrow(Point2D point, LineArrow arrow, Graphics2DObject graphics, bool head)
        {
            Path2D.Double path = new Path2D.Double();
            double left;
            double top;
            double right;
            double bottom;
            if (head)
            {
                left = point.getX();
                top = point.getY();
                right = left + this.arrowW();
                bottom = top + this.arrowH();
                path.moveTo(right, top);
                path.lineTo(left, top + this.arrowH() / 2.0);
                path.lineTo(right, bottom);
                path.lineTo(right - this.arrowW() / 3.0, top + this.arrowH() / 2.0);
            }
            else
            {
                left = point.getX() - this.arrowW();
                top = point.getY();
                right = point.getX();
                bottom = top + this.arrowH();
                path.moveTo(left, top);
                path.lineTo(right, top + this.arrowH() / 2.0);
                path.lineTo(left, bottom);
                path.lineTo(left + this.arrowW() / 3.0, top + this.arrowH() / 2.0);
            }
            path.closePath();
            return path;
        }

        
        /// <summary>
        /// The same three points as the open arrow, but closed into a triangle so it can be filled.
        /// </summary>
        private Path2D drawTriangleArrow(Point2D point, LineArrow arrow, Graphics2DObject graphics, bool head)
        {
            Path2D.Double path = new Path2D.Double();
            double left;
            double top;
            double right;
            double bottom;
            if (head)
            {
                left = point.getX();
                top = point.getY();
                right = left + this.arrowW();
                bottom = top + this.arrowH();
                path.moveTo(right, top);
                path.lineTo(left, top + this.arrowH() / 2.0);
                path.lineTo(right, bottom);
            }
            else
            {
                left = point.getX() - this.arrowW();
                top = point.getY();
                right = point.getX();
                bottom = top + this.arrowH();
                path.moveTo(left, top);
                path.lineTo(right, top + this.arrowH() / 2.0);
                path.lineTo(left, bottom);
            }
            path.closePath();
            return path;
        }

        /// <summary>
        /// Created on the first call and then reused for every later reflective creation in select.
        /// </summary>
        internal static CallerID getCallerId()
        {
            if (callerId == null)
            {
                callerId = new ShapeDrawerCallerID();
            }
            return callerId;
        }

        private sealed class ShapeDrawerCallerID : CallerID
        {
            internal ShapeDrawerCallerID()
            {
            }
        }
    }
}
