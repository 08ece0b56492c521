using System;

using java.awt;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.awt.image.renderable;
using java.lang;
using java.text;
using java.util;
using net.obteren.xmlreport;

namespace net.obteren.rendering
{
    /// <summary>
    /// Extends Graphics2D by including methods that the drawing tool
    /// will need.
    /// <para>
    /// Note that this is based upon Graphics2D because that is meant
    /// to be the standard drawing space - it allows the drawing tool
    /// to be used with as many things as possible.
    /// </para>
    /// <para>
    /// The primary difference between a Graphics2D object and a
    /// Graphics2DObject is that we allow you to retrieve the size
    /// of the drawing area and to get the graphics object that's
    /// actually being used to paint.  The second is stupid - they
    /// should have placed this into Graphics2D.
    /// </para>
    /// </summary>
    public abstract class Graphics2DObject : Graphics2D
    {
        /// <summary>
        /// The setter is private, so only this class can change the value through the property.
        /// Subclasses in the assembly can still write the internal field directly.
        /// </summary>
        protected internal float DEFAULT_EMUS_TO_PIXEL_SCALING
        {
            get { return defaultEmusToPixelScaling; }

            private set { defaultEmusToPixelScaling = value; }
        }

        internal float defaultEmusToPixelScaling;


        /// <summary>
        /// 914400 EMUs per inch divided by 72 points per inch gives the 12700 EMUs per point below.
        /// </summary>
        public const int EMUS_PER_INCH = 914400;

        public const int EMUS_PER_POINT = 12700;

        /// <summary>
        /// Fallback resolution, used when the default.drawing.dpi setting is missing or not a whole
        /// number.
        /// </summary>
        protected internal const int DEFAULT_DPI = 600;

        /// <summary>
        /// Height and width are pixel sizes fixed at construction, and getWidth and getHeight
        /// return them unchanged.
        /// </summary>
        protected internal int height;

        protected internal int width;

        /// <summary>
        /// Every drawing and state call below is forwarded here. It is null until a subclass
        /// assigns it.
        /// </summary>
        protected internal Graphics2D graphics;

        protected internal AffineTransform unscaledTransform;

        protected internal float scaleEmusToPixels = 1f;


        /// <param name="width">pixel width</param>
        /// <param name="height">pixel height</param>
        protected internal Graphics2DObject(int width, int height)
        {
            // Both scale factors start at 1, meaning one EMU per pixel, until a subclass sets the
            // real factor.
            defaultEmusToPixelScaling = 1f;
            scaleEmusToPixels = 1f;
            this.width = width;
            this.height = height;
            // Keeps this object reachable until the constructor finishes; it has no other effect
            // on the fields.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Prepares the supplied graphics for drawing: quality hints, background, then a full
        /// clear. It does not assign the graphics field, so a subclass must set that itself or
        /// every forwarding method below will fail.
        /// </summary>
        protected internal virtual void initializeBaseClass(int width, int height, Graphics2D graphics, Color backgroundColor)
        {
            // Hints are set before the clear so that they are already in place for everything
            // drawn afterwards.
            turnOnAntiAliasing(graphics);
            // The background must be set before clearRect, because clearRect fills with the
            // current background colour.
            setBackgroundColor(graphics, backgroundColor);
            // Clears the full pixel area given here, which may differ from the stored width and
            // height fields.
            graphics.clearRect(0, 0, width, height);
        }

        protected internal virtual void turnOnAntiAliasing(Graphics2D graphics)
        {
            graphics.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
            graphics.setRenderingHint(RenderingHints.KEY_FRACTIONALMETRICS, RenderingHints.VALUE_FRACTIONALMETRICS_ON);
            graphics.setRenderingHint(RenderingHints.KEY_INTERPOLATION, RenderingHints.VALUE_INTERPOLATION_BICUBIC);
            graphics.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
            graphics.setRenderingHint(RenderingHints.KEY_RENDERING, RenderingHints.VALUE_RENDER_QUALITY);
        }

        protected internal virtual int computeDPI(int defaultDpi)
        {
            ReportProperties reportProperties = new ReportProperties();
            // The setting is read again on every call, because a new ReportProperties is built
            // each time; nothing is cached.
            string strDpi = reportProperties.getString("default.drawing.dpi");
            return getDPI(strDpi, defaultDpi);
        }

        /// <summary>
        /// Turns the settings text into a DPI value, or returns the default.
        /// </summary>
        protected internal virtual int getDPI(string requestedDpi, int defaultDpi)
        {
            // An unset or empty setting falls back to the caller's default rather than failing.
            if (requestedDpi == null || requestedDpi.Length == 0)
            {
                return defaultDpi;
            }
            try
            {
                // A value that parses may still be zero or negative, and it is returned as is.
                // Only text that is not an integer falls back to the default.
                return Integer.parseInt(requestedDpi);
            }
            catch (NumberFormatException)
            {
                return defaultDpi;
            }
        }

        protected internal virtual int calculatePixelSize(int size, int dpi, int emusPerInch)
        {
            // Computed in double so that size * dpi does not overflow int. At 600 dpi, int
            // arithmetic would overflow once size passes about 3.5 million EMUs, under four
            // inches.
            double sizeInPixels = size * (double)dpi / emusPerInch;
            // Rounds up and never returns less than 1, so any nonzero size covers at least one
            // whole pixel. With 600 dpi, 914400 EMUs (one inch) gives 600 pixels, 12700 EMUs (one
            // point) gives 600/72 = 8.33, rounded up to 9, and 0 or a negative size gives 1.
            return (int)java.lang.Math.max((double)1f, java.lang.Math.ceil(sizeInPixels));
        }

        /// <summary>
        /// <para>
        /// We're going to ignore this.  We do not want our drawing tool
        /// to be able to transform the space that we're drawing within.
        /// </para>
        /// <para>
        /// We add this to prevent people from accidentally transforming our
        /// drawing space.
        /// </para>
        /// </summary>
        public override void transform(AffineTransform Tx)
        {
            // ignore
        }

        /// <summary>
        /// The tools should not be modifying this value.
        /// </summary>
        public override void setTransform(AffineTransform Tx)
        {
            // ignore
        }

        public override AffineTransform getTransform()
        {
            // Returns null rather than a transform, so callers must not assume a non-null result.
            // This matches transform and setTransform, which ignore their input.
            return null;
        }

        public override void addRenderingHints(Map hints)
        {
            graphics.addRenderingHints(hints);
        }

        /// <summary>
        /// The tools should no be modifying this value.
        /// </summary>
        public override void rotate(double theta)
        {
            // Despite the note above, the rotation is passed through and does change the
            // underlying coordinate space.
            graphics.rotate(theta);
        }

        /// <summary>
        /// For the moment we'll just leave this functioning.
        /// A future version may downsample the image to make it smaller
        /// and save time.
        /// </summary>
        public override bool drawImage(java.awt.Image img, int x, int y, int width, int height, ImageObserver observer)
        {
            return graphics.drawImage(img, x, y, width, height, observer);
        }

        /// <summary>
        /// For the moment we'll just leave this functioning.
        /// A future version may downsample the image to make it smaller
        /// and save time.
        /// </summary>
        public override bool drawImage(java.awt.Image img, AffineTransform xform, ImageObserver obs)
        {
            return graphics.drawImage(img, xform, obs);
        }

        /// <summary>
        /// Should never be called by tools
        /// </summary>
        public override void drawString(string str, int x, int y)
        {
            graphics.drawString(str, x, y);
        }

        public override void drawString(string str, float x, float y)
        {
            graphics.drawString(str, x, y);
        }

        /// <summary>
        /// For the moment we'll just leave this functioning.
        ///
        /// A future version may downsample the image to make it smaller
        /// and save time.
        /// </summary>
        public override void drawRenderedImage(RenderedImage img, AffineTransform xform)
        {
            graphics.drawRenderedImage(img, xform);
        }

        /// <summary>
        /// For the moment we'll just leave this functioning.
        /// A future version may downsample the image to make it smaller
        /// and save time.
        /// Should never be called by tools.
        /// </summary>
        public override void drawRenderableImage(RenderableImage img, AffineTransform xform)
        {
            graphics.drawRenderableImage(img, xform);
        }

        /// <summary>
        /// The tools should not override the established coordinate
        /// space.
        /// </summary>
        public override void translate(int x, int y)
        {
            graphics.translate(x, y);
        }

        /// <summary>
        /// Not sure why we would ever call this but...
        /// </summary>
        public override void drawImage(BufferedImage img, BufferedImageOp op, int x, int y)
        {
            graphics.drawImage(img, op, x, y);
        }

        /// <summary>
        /// I honestly don't know why anyone would ever call this.
        /// </summary>
        public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
        {
            graphics.fillArc(x, y, width, height, startAngle, arcAngle);
        }

        /// <summary>
        /// Should not be overridden.
        /// </summary>
        public override Font getFont()
        {
            return graphics.getFont();
        }

        /// <summary>
        /// I don't know why anyone would call this either.
        /// </summary>
        public override void copyArea(int x, int y, int width, int height, int dx, int dy)
        {
            graphics.copyArea(x, y, width, height, dx, dy);
        }

        public override void setClip(int x, int y, int width, int height)
        {
            graphics.setClip(x, y, width, height);
        }

        public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
        {
            graphics.drawArc(x, y, width, height, startAngle, arcAngle);
        }

        /// <summary>
        /// A better drawing of the object might benefit from a changed stroke.
        /// </summary>
        public override void setStroke(Stroke s)
        {
            graphics.setStroke(s);
        }

        /// <summary>
        /// The need to override this is closely tied to when the color chosen
        /// is white.
        /// </summary>
        public override void setPaint(Paint paint)
        {
            graphics.setPaint(paint);
        }

        protected internal virtual void setBackgroundColor(Graphics2D graphics, Color backgroundColor)
        {
            // A caller-supplied colour always wins; only null falls back to transparent.
            if (backgroundColor != null)
            {
                graphics.setBackground(backgroundColor);
                return;
            }
            Color color; //we need transparent
            // The true flag makes the high byte of 0xFFFFFF the alpha. That byte is 0, so this is
            // fully transparent white, and clearRect fills the surface with transparency instead
            // of opaque white.
            color = new Color(0xFFFFFF, true); //we need transparent
            graphics.setBackground(color);
        }

        /// <summary>
        /// Call this as your "fill"/"setFill" handler.
        /// </summary>
        public override void fill(Shape s)
        {
            graphics.fill(s);
        }

        /// <summary>
        /// Call this as your "stroke", "setStroke" handler.
        /// </summary>
        public override void draw(Shape s)
        {
            graphics.draw(s);
        }

        /// <summary>
        /// Left empty on purpose, like transform and setTransform, so tools cannot rescale the
        /// drawing space. Translate, rotate and shear still pass through to the underlying
        /// graphics.
        /// </summary>
        public override void scale(double sx, double sy)
        {
        }

        /// <summary>
        /// This method should not be called. We need to have the
        /// origin 0,0 for the area we're drawing or we cannot "parse"
        /// the embedded XML properly.
        /// </summary>
        public override void translate(double tx, double ty)
        {
            // This still changes the origin of the underlying graphics, even though the note above
            // says it should not be called.
            graphics.translate(tx, ty);
        }

        public override void rotate(double theta, double x, double y)
        {
            graphics.rotate(theta, x, y);
        }

        /// <summary>
        /// Returns pixel width - we will be plotting at 100% scale.
        /// <para>
        /// This method disintegrates the lies we were forced to put into
        /// OfficeOpenXMLDocx and OfficeOpenXMLPptx before with their native
        /// coordinate systems.
        /// </para>
        /// </summary>
        public virtual int getWidth()
        {
            return width;
        }

        public virtual int getHeight()
        {
            return height;
        }

        public virtual Graphics2D getGraphics()
        {
            return graphics;
        }

        [Obsolete]
        public override Rectangle getClipRect()
        {
            return graphics.getClipRect();
        }

        public override bool drawImage(java.awt.Image img, int x, int y, ImageObserver observer)
        {
            return graphics.drawImage(img, x, y, observer);
        }

        public override FontMetrics getFontMetrics(java.awt.Font f)
        {
            return graphics.getFontMetrics(f);
        }

        public override void fillOval(int x, int y, int width, int height)
        {
            graphics.fillOval(x, y, width, height);
        }

        public override void drawOval(int x, int y, int width, int height)
        {
            graphics.drawOval(x, y, width, height);
        }

        public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
        {
            graphics.fillPolygon(xPoints, yPoints, nPoints);
        }

        public override Rectangle getClipBounds(Rectangle r)
        {
            return graphics.getClipBounds(r);
        }

        public override bool drawImage(java.awt.Image img, int x, int y, int width, int height, Color bgcolor, ImageObserver observer)
        {
            return graphics.drawImage(img, x, y, width, height, bgcolor, observer);
        }

        public override void setRenderingHint(RenderingHints.Key hintKey, object hintValue)
        {
            graphics.setRenderingHint(hintKey, hintValue);
        }

        public override Rectangle getClipBounds()
        {
            return graphics.getClipBounds();
        }

        public override Shape getClip()
        {
            return graphics.getClip();
        }

        public override void setClip(Shape clip)
        {
            graphics.setClip(clip);
        }

        public override FontMetrics getFontMetrics()
        {
            return graphics.getFontMetrics();
        }

        public override void drawRect(int x, int y, int width, int height)
        {
            graphics.drawRect(x, y, width, height);
        }

        public override void drawString(AttributedCharacterIterator iterator, int x, int y)
        {
            graphics.drawString(iterator, x, y);
        }

        public override void drawString(AttributedCharacterIterator iterator, float x, float y)
        {
            graphics.drawString(iterator, x, y);
        }

        public override void drawBytes(byte[] data, int offset, int length, int x, int y)
        {
            graphics.drawBytes(data, offset, length, x, y);
        }

        public override void shear(double shx, double shy)
        {
            graphics.shear(shx, shy);
        }

        public override void drawGlyphVector(GlyphVector g, float x, float y)
        {
            graphics.drawGlyphVector(g, x, y);
        }

        public override bool drawImage(java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, ImageObserver observer)
        {
            return graphics.drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, observer);
        }

        public override bool drawImage(java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, ImageObserver observer)
        {
            return graphics.drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, bgcolor, observer);
        }

        public override FontRenderContext getFontRenderContext()
        {
            return graphics.getFontRenderContext();
        }

        public override bool drawImage(java.awt.Image img, int x, int y, Color bgcolor, ImageObserver observer)
        {
            return graphics.drawImage(img, x, y, bgcolor, observer);
        }

        public override void setRenderingHints(Map hints)
        {
            graphics.setRenderingHints(hints);
        }

        public override Color getBackground()
        {
            return graphics.getBackground();
        }

        public override bool hitClip(int x, int y, int width, int height)
        {
            return graphics.hitClip(x, y, width, height);
        }

        public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
        {
            graphics.drawPolyline(xPoints, yPoints, nPoints);
        }

        public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
        {
            graphics.drawPolygon(xPoints, yPoints, nPoints);
        }

        public override RenderingHints getRenderingHints()
        {
            return graphics.getRenderingHints();
        }

        public override object getRenderingHint(RenderingHints.Key hintKey)
        {
            return graphics.getRenderingHint(hintKey);
        }

        public override void fillRect(int x, int y, int width, int height)
        {
            graphics.fillRect(x, y, width, height);
        }

        public override void clearRect(int x, int y, int width, int height)
        {
            graphics.clearRect(x, y, width, height);
        }

        public override void setPaintMode()
        {
            graphics.setPaintMode();
        }

        public override void setBackground(Color color)
        {
            graphics.setBackground(color);
        }

        public override void draw3DRect(int x, int y, int width, int height, bool raised)
        {
            // Converting to an int and back passes the same value through; raised is not inverted
            // despite the name.
            int notRaised = raised ? 1 : 0;
            graphics.draw3DRect(x, y, width, height, notRaised != 0);
        }

        public override Stroke getStroke()
        {
            return graphics.getStroke();
        }

        public override Paint getPaint()
        {
            return graphics.getPaint();
        }

        public override void drawLine(int x1, int y1, int x2, int y2)
        {
            graphics.drawLine(x1, y1, x2, y2);
        }

        public override Composite getComposite()
        {
            return graphics.getComposite();
        }

        public override void clip(Shape s)
        {
            graphics.clip(s);
        }

        public override void setComposite(Composite comp)
        {
            graphics.setComposite(comp);
        }

        public override void setColor(Color c)
        {
            graphics.setColor(c);
        }

        public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
        {
            graphics.fillRoundRect(x, y, width, height, arcWidth, arcHeight);
        }

        public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
        {
            graphics.drawRoundRect(x, y, width, height, arcWidth, arcHeight);
        }

        public override Color getColor()
        {
            return graphics.getColor();
        }

        public override void setFont(java.awt.Font font)
        {
            graphics.setFont(font);
        }

        public override void setXORMode(Color c1)
        {
            graphics.setXORMode(c1);
        }

        public override GraphicsConfiguration getDeviceConfiguration()
        {
            return graphics.getDeviceConfiguration();
        }

        public override void fill3DRect(int x, int y, int width, int height, bool raised)
        {
            // Same round trip as draw3DRect, so raised passes through unchanged.
            int notRaised = raised ? 1 : 0;
            graphics.fill3DRect(x, y, width, height, notRaised != 0);
        }

        public override java.awt.Graphics create()
        {
            // The copy comes from the underlying graphics, not from this wrapper, so it does not
            // ignore transforms the way this class does.
            return graphics.create();
        }

        public override java.awt.Graphics create(int x, int y, int width, int height)
        {
            return graphics.create(x, y, width, height);
        }

        public override void clipRect(int x, int y, int width, int height)
        {
            graphics.clipRect(x, y, width, height);
        }

        public override bool hit(Rectangle rect, Shape s, bool onStroke)
        {
            // Round trip through int, so onStroke passes through unchanged.
            int bOnStroke = onStroke ? 1 : 0;
            return graphics.hit(rect, s, bOnStroke != 0);
        }

        public override void fillPolygon(java.awt.Polygon p)
        {
            graphics.fillPolygon(p);
        }

        public override void drawChars(char[] data, int offset, int length, int x, int y)
        {
            graphics.drawChars(data, offset, length, x, y);
        }

        public override void drawPolygon(java.awt.Polygon p)
        {
            graphics.drawPolygon(p);
        }
    }

}
