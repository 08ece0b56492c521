using java.awt;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.awt.image.renderable;
using java.io;
using java.text;
using javax.imageio;
using java.util;

using net.obteren.env;

namespace net.obteren.rendering
{
    /**
    *  A rendering graphics that can display in a Graphics2D (i.e. on screen), or some
    *  other way that may not (PDF, SVG, DXF, etcetera...).
     *
    ***********************************************************************/

      public class RenderingGraphics2D : Graphics2D
      {
     /**
      *  EMUs per point.
      */
      public static int EMUS_PER_POINT = 12700;

      /// <summary>
      /// This is the number of EMUs in one inch. It is 72 points times EMUS_PER_POINT, that is 72 ×
      /// 12700. Dividing a DPI value by it gives pixels per EMU.
      /// </summary>
      public const int EMUS_PER_INCH = 914400;

      /**
      *  Output to a bitmap.
      */
      public const int OUTPUT_BITMAP = 1;

        /**
      *  Output to a passed in Graphics2D.
      */
      public const int OUTPUT_GRAPHICS2D = 2;

        /**
      *  Output to a passed in PDF Graphics2D.
      */
      public const int OUTPUT_PDF = 3;

      /**
      *  Output to SVG.
      */
      public const int OUTPUT_SVG = 4;

     /**
       *  Type of output.
       */
       private readonly int outputType;

     /**
     *  Where we get our images/pixels drawn.
     */
     private readonly Graphics2D graphics;

     /**
     *  The output image (null if graphics us set)
     */
      private BufferedImage image = null;

     /**
       *  Graphics transform before unscaled.
       */
       private AffineTransform unscaledTransform = null;

      /**
       *  Factor to convert from emus to pixels.
       */
      private float scaleEmusToPixels = 1;

     /**
     *  The user's expected height.
     */
      private readonly int height;

     /**
     *  The user's expected width.
     */
      private readonly int width;

     /**
       *  Whether to apply the scaling to the transform.
       */
       private bool applyScalingToTransform = false; // used when we override the transform.

      /**
        *  Resolution value in default.drawing.dpi.
        *  @return DPI value.
        */
     public static int getDPI()
     {
     // A new ReportProperties is read on every call, so the DPI value is never cached by this
     // class.
     net.obteren.xmlreport.ReportProperties rp = new net.obteren.xmlreport.ReportProperties();
     return rp.getInt("default.drawing.dpi");
     }

 /**
  *  Constructor that supports Graphics2D, bitmap, or PDF targets. The elements
  *  are set to appear as anti-aliased.
  * @param outputType How we're creating the output (OUTPUT_BITMAP, OUTPUT_GRAPHICS2D or OUTPUT_PDF).
  * @param graphics For OUTPUT_GRAPHICS2D and OUTPUT_PDF, the Graphics2D to render into.
  * @param width The width of the output in EMUs.
  * @param height The height of the output in EMUs.
   * @param background The background color.
  */
  public RenderingGraphics2D(int outputType, Graphics2D graphics, int width, int height, Color background)
  {
  this.outputType = outputType;
  this.width = width;
  this.height = height;

   switch (outputType)
   {
     case OUTPUT_BITMAP:
       {       
        // Drawing DPI is how drawing pixels (emu) should be converted to output pixels, this is typically hi res only */
        int drawingDPI = getDPI();       
        /* total drawing size should never be less than 1 output pixel so force it if it would be less */
        int outputWidth = java.lang.Math.max(1, (int) ((long) width * drawingDPI / EMUS_PER_INCH));
        // The multiplication is done in long so that large EMU sizes at high DPI cannot overflow
        // int. For example, 9144000 EMUs at 300 DPI gives 2,743,200,000, which is above int's
        // maximum. With the long product, 914400 EMUs at 96 DPI gives 96 pixels. A size that
        // rounds down to 0 is raised to 1 because a BufferedImage needs at least one pixel.
        int outputHeight = java.lang.Math.max(1, (int) ((long) height * drawingDPI / EMUS_PER_INCH));

        // Create drawing buffer using pixel dimensions
        image = new BufferedImage(outputWidth, outputHeight, BufferedImage.TYPE_INT_ARGB);
        this.graphics = image.createGraphics();

        // Calculate transform required, emu (drawing pixels) will be scaled to output size
        this.unscaledTransform = this.graphics.getTransform();
        // This is the factor from EMUs to output pixels. At 96 DPI it is 96 / 914400, about
        // 0.000105, so one inch of EMUs becomes 96 pixels. The division is done in float because
        // integer division would give 0.
        this.scaleEmusToPixels = (float) drawingDPI / EMUS_PER_INCH;
        AffineTransform scale = AffineTransform.getScaleInstance(this.scaleEmusToPixels, this.scaleEmusToPixels);
        this.graphics.transform(scale);
        // From here on, every transform change through this class is rebuilt as scale times the
        // caller's transform. Callers therefore keep working in EMUs.
        this.applyScalingToTransform = true;
        break;
  }

  case OUTPUT_GRAPHICS2D:
  case OUTPUT_PDF:
  {
    // This call sits in front of every Graphics2D and PDF construction.
    TRAP.trap();
    if (graphics == null)
     {
    throw new java.lang.IllegalArgumentException("mode " + outputType + " must pass in a Graphics2D object");
    }

  this.graphics = graphics;
  this.unscaledTransform = graphics.getTransform();
  // Scaling mode is also enabled for a caller-supplied graphics. In that case scaleEmusToPixels
  // stays at 1.
  this.applyScalingToTransform = true;
  break;
  }

  default:
    throw new java.lang.IllegalArgumentException("Unknown output type " + outputType);
  }

  // clear background and set our prefered rendering hints
  if (background == null)
   {
    // Color(int, true) takes alpha from the top byte, which is 0 here. The default background is
    // therefore fully transparent white, not opaque white.
    this.graphics.setBackground(new Color(0xFFFFFF, true));
    }
  else
    {
  this.graphics.setBackground(background);
  }
     // Width and height are passed in EMUs. In bitmap mode the scale is already on the graphics,
     // so this clears the whole pixel buffer.
     this.graphics.clearRect(0, 0, width, height);
    // These hints are set after the clear so that they apply to all later drawing. Callers can
    // override them through setRenderingHint(s).
    this.graphics.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
    this.graphics.setRenderingHint(RenderingHints.KEY_FRACTIONALMETRICS, RenderingHints.VALUE_FRACTIONALMETRICS_ON);
    this.graphics.setRenderingHint(RenderingHints.KEY_INTERPOLATION, RenderingHints.VALUE_INTERPOLATION_BICUBIC);
    this.graphics.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
    this.graphics.setRenderingHint(RenderingHints.KEY_RENDERING, RenderingHints.VALUE_RENDER_QUALITY);
    }

     /**
     *  Returns the graphics's height.
     * @return height.
     */
      public virtual int getHeight()
      {
      // This is the height in EMUs as passed to the constructor, not the pixel height of the
      // image.
      return height;
      }

   /**
    *  Returns the graphics's width.
    * @return width.
    */
      public virtual int getWidth()
      {
      // This is the width in EMUs as passed to the constructor, not the pixel width of the image.
      return width;
      }

      /**
     * Returns the graphics.
    * @return Graphics.
    */
      public virtual Graphics2D getGraphics()
      {
      return graphics;
      }


       /**
      * Returns the image - this is the actual image underlying object. Do not close it.
      * @return Image.
      */
      public virtual BufferedImage getImage()
      {
      // The returned buffer is the live drawing target, so later drawing through this object keeps
      // changing it.
      return image;
      }

/**
 *   Returns the image as a byte array in PNG format. Only available for an instance
 *   created with OUTPUT_BITMAP.
 * @return PNG
 * @throws IOException
 */
 public virtual byte[] getImageAsPng()
 {
 var bytes = new ByteArrayOutputStream();
 // Only an OUTPUT_BITMAP instance has an image, and dispose clears it. Calling this in any other
 // state passes null to ImageIO.write.
 ImageIO.write(image, "png", bytes);
 return bytes.toByteArray();
 }

    /**
    * @see  Graphics2D#getTransform
    */
  public override AffineTransform getTransform()
  {
  // In scaling mode the EMU-space transform is returned, with the EMU-to-pixel scale left out.
  // Passing it back to setTransform therefore round-trips.
  if (applyScalingToTransform)
  {
  // This returns a copy of the stored object, so changes the caller makes to it do not alter the
  // kept state.
  return new AffineTransform(unscaledTransform);
  }
  else
  {
  return graphics.getTransform();
  }
  }

   /**
    * @see   Graphics2D.scale
    */
  public override void scale(double sx, double sy)
  {
  if (!applyScalingToTransform)
  {
  graphics.scale(sx, sy);
  return;
  }
  else
  {
  // The scale is added to the EMU-space transform first. The device transform is then rebuilt as
  // pixel scale times EMU transform, so the EMU-to-pixel scale is always applied last.
  unscaledTransform.scale(sx, sy);
  AffineTransform scale = AffineTransform.getScaleInstance(scaleEmusToPixels, scaleEmusToPixels);
  // concatenate applies unscaledTransform to points before the pixel scale. Reversing the order
  // would scale translations by the user transform instead of by DPI.
  scale.concatenate(unscaledTransform);
  graphics.setTransform(scale);
  }
  }

   /**
    * @see Graphics2D#setTransform
    */
   public override void setTransform(AffineTransform Tx)
   {
   if (!applyScalingToTransform)
   {
   graphics.setTransform(Tx);
   return;
   }

   // The caller's object is copied, so later scale and transform calls do not modify it.
   unscaledTransform = new AffineTransform(Tx);
   AffineTransform scale = AffineTransform.getScaleInstance(scaleEmusToPixels, scaleEmusToPixels);
   scale.concatenate(unscaledTransform);
   graphics.setTransform(scale);
   }

   /**
    * @see Graphics2D#transform
    */
   public override void transform(AffineTransform Tx)
   {
   if (!applyScalingToTransform)
   {
   graphics.transform(Tx);
   return;
   }

   // The transform is concatenated onto the EMU-space transform, and the device transform is
   // rebuilt from it. Calling graphics.transform directly would be undone by the next rebuild.
   unscaledTransform.concatenate(Tx);
   AffineTransform scale = AffineTransform.getScaleInstance(scaleEmusToPixels, scaleEmusToPixels);
   scale.concatenate(unscaledTransform);
   graphics.setTransform(scale);
   }

   /**
    * @see Graphics2D#addRenderingHints
    */
    public override void addRenderingHints(Map hints)
    {
    graphics.addRenderingHints(hints);
    }

   /**
    * @see Graphics2D#rotate(double)
    */
   public override void rotate(double theta)
   {
   // In scaling mode the rotation is also recorded in unscaledTransform, so later rebuilds keep it
   // and getTransform reports it.
   if (applyScalingToTransform)
   {
   unscaledTransform.rotate(theta);
   }
   graphics.rotate(theta);
   }

   /**    * @see Graphics2D#rotate(double,double,double)
    */
   public override void rotate(double theta, double x, double y)
   {
   if (applyScalingToTransform)
   {
   unscaledTransform.rotate(theta, x, y);
   }
   graphics.rotate(theta, x, y);
   }

   /**
    * @see Graphics2D#drawImage(java.awt.Image, int, int, int, int, java.awt.image.ImageObserver)
       */
   public override bool drawImage(Image img, int x, int y, int width, int height, ImageObserver observer)
   {
   return graphics.drawImage(img, x, y, width, height, observer);
   }

   /**
    * @see Graphics2D#drawImage(java.awt.Image, java.awt.geom.AffineTransform, java.awt.image.ImageObserver)
    */
   public override bool drawImage(Image img, AffineTransform xform, ImageObserver obs)
   {
   return graphics.drawImage(img, xform, obs);
   }

   /**
    *
    * @see Graphics2D#drawRenderedImage
    */
   public override void drawRenderedImage(RenderedImage img, AffineTransform xform)
   {
   graphics.drawRenderedImage(img, xform);
   }

   /**
    * @see Graphics2D#drawRenderableImage
    */
   public override void drawRenderableImage(RenderableImage img, AffineTransform xform)
   {
   graphics.drawRenderableImage(img, xform);
   }

   /**
    * @see Graphics2D#translate(int, int)
    */
   public override void translate(int x, int y)
   {
   // Translation goes to the underlying graphics and, in scaling mode, is also recorded in
   // unscaledTransform. In bitmap mode it is measured in EMUs because the scale is already applied.
   if (applyScalingToTransform)
   {
   unscaledTransform.translate(x, y);
   }
   graphics.translate(x, y);
   }

   /**
    * @see Graphics2D#fillArc(int, int, int, int, int, int)
    */
   public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
   {
   graphics.fillArc(x, y, width, height, startAngle, arcAngle);
   }

   /**
    *  @see Graphics2D#getFont
    */
   public override Font getFont()
   {
   return graphics.getFont();
   }

   /**
    * @see Graphics2D#copyArea(int, int, int, int, int, int)
    */
   public override void copyArea(int x, int y, int width, int height, int dx, int dy)
   {
   graphics.copyArea(x, y, width, height, dx, dy);
   }

   /**
    * @see   Graphics2D#setClip(int, int, int, int)
    */
   public override void setClip(int x, int y, int width, int height)
   {
   graphics.setClip(x, y, width, height);
   }

   /**
    * @see   Graphics2D#drawArc(int, int, int, int, int, int)
    */
   public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
   {
   graphics.drawArc(x, y, width, height, startAngle, arcAngle);
   }

   /**
    * @see   Graphics2D#setXORMode
    */
   public override void setXORMode(Color c1)
   {
   graphics.setXORMode(c1);
   }

   /**
    * @see   Graphics2D#drawBytes
    */
   public override void drawBytes(byte[] data, int offset, int length, int x, int y)
   {
   graphics.drawBytes(data, offset, length, x, y);
   }

   /**
    * @see   Graphics2D#drawString(java.text.AttributedCharacterIterator, int, int)
    */
   public override void drawString(AttributedCharacterIterator iterator, int x, int y)
   {
   graphics.drawString(iterator, x, y);
   }

   /**
    *  @see Graphics2D#getStroke
    */
   public override Stroke getStroke()
   {
   return graphics.getStroke();
   }

   /**
    *  @see Graphics2D#getColor
    */
   public override Color getColor()
   {
   return graphics.getColor();
   }

   /**
    *  @see Graphics2D#drawImage(java.awt.Image, int, int, int, int, int, int, int, int, java.awt.image.ImageObserver)
    */
   public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, ImageObserver observer)
   {
   return graphics.drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, observer);
   }

   /**
    *  @see Graphics2D#setComposite
    */
   public override void setComposite(Composite comp)
   {
   graphics.setComposite(comp);
   }

   /**
    *   @see Graphics2D#getComposite
    */
   public override Composite getComposite()
   {
   return graphics.getComposite();
   }

   /**
    *  @see   Graphics2D#drawPolygon(int[], int[], int)
    */
   public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
   {
   graphics.drawPolygon(xPoints, yPoints, nPoints);
   }

   /**
    *  @see   Graphics2D#drawString
    */
   public override void drawString(string str, int x, int y)
   {
   graphics.drawString(str, x, y);
   }

   /**
    *  @see Graphics2D#drawRect(int, int, int, int)
    */
   public override void drawRect(int x, int y, int width, int height)
   {
   graphics.drawRect(x, y, width, height);
   }

   /**
    *  @see Graphics2D#translate(double, double)
    */
   public override void translate(double tx, double ty)
   {
   // This is the same as translate(int, int). In scaling mode the offset is also recorded in
   // unscaledTransform.
   if (applyScalingToTransform)
   {
   unscaledTransform.translate(tx, ty);
   }
   graphics.translate(tx, ty);
   }

   /**
        *  @see Graphics2D#setStroke
    */
   public override void setStroke(Stroke s)
   {
   graphics.setStroke(s);
   }

   /**
    *  @see Graphics2D#drawString(java.text.AttributedCharacterIterator, float, float)
    */
   public override void drawString(AttributedCharacterIterator iterator, float x, float y)
   {
   graphics.drawString(iterator, x, y);
   }

   /**
    *  @see Graphics2D#drawPolyline(int[], int[], int)
    */
   public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
   {
   graphics.drawPolyline(xPoints, yPoints, nPoints);
   }

   /**
    *  @see Graphics2D#drawRoundRect(int, int, int, int, int, int)
    */
   public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
   {
   graphics.drawRoundRect(x, y, width, height, arcWidth, arcHeight);
   }

   /**
   *  @see Graphics2D#getClipRect
   */
   [System.Obsolete]
   public override Rectangle getClipRect()
   {
   return graphics.getClipRect();
   }

   /**
    *  @see Graphics2D#drawString(java.lang.String, float, float)
    */
   public override void drawString(string str, float x, float y)
   {
   graphics.drawString(str, x, y);
   }

   /**
    *  @see Graphics2D#setPaint
    */
   public override void setPaint(Paint paint)
   {
   graphics.setPaint(paint);
   }

   /**
    *  @see Graphics2D#drawImage(java.awt.Image, int, int, java.awt.image.ImageObserver)
    */
   public override bool drawImage(Image img, int x, int y, ImageObserver observer)
   {
   return graphics.drawImage(img, x, y, observer);
   }

   /**
    *  @see Graphics2D#drawImage(java.awt.image.BufferedImage, java.awt.image.BufferedImageOp, int, int)
    */
   public override void drawImage(BufferedImage img, BufferedImageOp op, int x, int y)
   {
   graphics.drawImage(img, op, x, y);
   }

   /**
    *  @see Graphics2D#getFontMetrics
    */
   public override FontMetrics getFontMetrics(Font f)
   {
   return graphics.getFontMetrics(f);
   }

   /**
    *  @see Graphics2D#fillOval(int, int, int, int)
    */
   public override void fillOval(int x, int y, int width, int height)
   {
   graphics.fillOval(x, y, width, height);
   }

   /**
    *  @see Graphics2D#fillPolygon(int[], int[], int)
       */
   public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
   {
   graphics.fillPolygon(xPoints, yPoints, nPoints);
   }

   /**
    *  @see Graphics2D#getClipBounds(java.awt.Rectangle)
    */
   public override Rectangle getClipBounds(Rectangle r)
   {
   return graphics.getClipBounds(r);
   }

   /**
    *  @see Graphics2D#drawImage(java.awt.Image, int, int, int, int, java.awt.Color, java.awt.image.ImageObserver)
    */
   public override bool drawImage(Image img, int x, int y, int width, int height, Color bgcolor, ImageObserver observer)
   {
   return graphics.drawImage(img, x, y, width, height, bgcolor, observer);
   }

   /**
    *  @see Graphics2D#setRenderingHint
    */
   public override void setRenderingHint(RenderingHints.Key hintKey, object hintValue)
   {
   graphics.setRenderingHint(hintKey, hintValue);
   }

   /**
    *  @see Graphics2D#getFontMetrics
    */
   public override FontMetrics getFontMetrics()
   {
   return graphics.getFontMetrics();
   }

   /**
    *  @see Graphics2D#create(int, int, int, int)
    */
   public override Graphics create(int x, int y, int width, int height)
   {
   // The returned graphics is the underlying one, not a RenderingGraphics2D. Transform changes on
   // it do not go through the EMU scaling logic.
   return graphics.create(x, y, width, height);
   }

   /**
    *  @see Graphics2D#getClip
    */
   public override Shape getClip()
   {
   return graphics.getClip();
   }

   /**
    *  @see Graphics2D#drawLine(int, int, int, int)
    */
   public override void drawLine(int x1, int y1, int x2, int y2)
   {
   graphics.drawLine(x1, y1, x2, y2);
   }

   /**
    *  @see Graphics2D#clip
    */
   public override void clip(Shape s)
   {
   graphics.clip(s);
   }

   /**
    *  @see Graphics2D#setColor
    */
   public override void setColor(Color c)
   {
   graphics.setColor(c);
   }

   /**
    *  @see Graphics2D#getRenderingHint
    */
   public override object getRenderingHint(RenderingHints.Key hintKey)
   {
   return graphics.getRenderingHint(hintKey);
   }

   /**
    *  @see Graphics2D#fillRect(int, int, int, int)
    */
   public override void fillRect(int x, int y, int width, int height)
   {
   graphics.fillRect(x, y, width, height);
   }

   /**
    *  @see Graphics2D#clearRect(int, int, int, int)
       */
   public override void clearRect(int x, int y, int width, int height)
   {
   graphics.clearRect(x, y, width, height);
   }

   /**
    *  @see Graphics2D#setPaintMode
    */
   public override void setPaintMode()
   {
   graphics.setPaintMode();
   }

   /**
    *  @see Graphics2D#setClip(java.awt.Shape)
    */
   public override void setClip(Shape clip)
   {
   graphics.setClip(clip);
   }

   /**
       *  @see Graphics2D#getRenderingHints
       */
   public override RenderingHints getRenderingHints()
   {
   return graphics.getRenderingHints();
   }

   /**
    * @see Graphics2D#draw3DRect(int, int, int, int, boolean)
    */
   public override void draw3DRect(int x, int y, int width, int height, bool raised)
   {
   graphics.draw3DRect(x, y, width, height, raised);
   }

   /**
    *  @see Graphics2D#getPaint
    */
   public override Paint getPaint()
   {
   return graphics.getPaint();
   }

   /**
    *   @see Graphics2D#drawImage(java.awt.Image, int, int, java.awt.Color, java.awt.image.ImageObserver)
    */
   public override bool drawImage(Image img, int x, int y, Color bgcolor, ImageObserver observer)
   {
   return graphics.drawImage(img, x, y, bgcolor, observer);
   }

   /**
    *  @see Graphics2D#drawOval(int, int, int, int)
    */
   public override void drawOval(int x, int y, int width, int height)
   {
   graphics.drawOval(x, y, width, height);
   }

   /**
    *  @see Graphics2D#drawChars
    */
   public override void drawChars(char[] data, int offset, int length, int x, int y)
   {
   graphics.drawChars(data, offset, length, x, y);
   }

   /**
    *  @see Graphics2D#dispose
    */
   public override void dispose()
   {
   // A passed-in Graphics2D is disposed here as well, so the caller must not use it afterwards.
   graphics.dispose();
   // After dispose, getImage returns null and getImageAsPng has no image to write.
   image = null;
   }

   /**
    *  @see Graphics2D#hit
    */
   public override bool hit(Rectangle rect, Shape s, bool onStroke)
   {
   return graphics.hit(rect, s, onStroke);
   }

   /**
       *  @see Graphics2D#create()
    */
   public override Graphics create()
   {
   // This returns a copy of the underlying graphics, not of this wrapper. Its transform calls are
   // not rescaled.
   return graphics.create();
   }

   /**
    *  @see Graphics2D#getClipBounds()
    */
   public override Rectangle getClipBounds()
   {
   return graphics.getClipBounds();
   }

   /**
    *  @see Graphics2D#fillPolygon(java.awt.Polygon)
    */
   public override void fillPolygon(Polygon p)
   {
   graphics.fillPolygon(p);
   }

   /**
    *  @see Graphics2D#fill(java.awt.Shape)
    */
   public override void fill(Shape s)
   {
   graphics.fill(s);
   }

   /**
    *  @see Graphics2D#drawPolygon(java.awt.Polygon)
    */
   public override void drawPolygon(Polygon p)
   {
   graphics.drawPolygon(p);
   }

   /**
    *  @see Graphics2D#setBackground
    */
   public override void setBackground(Color color)
   {
   graphics.setBackground(color);
   }

   /**
    *  @see Graphics2D#draw(java.awt.Shape)
    */
   public override void draw(Shape s)
   {
   graphics.draw(s);
   }

   /**
       *  @see Graphics2D#getDeviceConfiguration
    */
   public override GraphicsConfiguration getDeviceConfiguration()
   {
   return graphics.getDeviceConfiguration();
   }

   /**
    *  @see Graphics2D#shear(double, double)
    */
   public override void shear(double shx, double shy)
   {
   // Shear is applied directly to the graphics and is not recorded in unscaledTransform, so a
   // rebuild of the transform drops it.
   graphics.shear(shx, shy);
   }

   /**
    *  @see Graphics2D#drawGlyphVector(java.awt.font.GlyphVector, float, float)
    */
   public override void drawGlyphVector(GlyphVector g, float x, float y)
   {
   graphics.drawGlyphVector(g, x, y);
   }

   /**
    *  @see Graphics2D#drawImage(java.awt.Image, int, int, int, int, int, int, int, int, java.awt.Color, java.awt.image.ImageObserver)
    */
   public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, ImageObserver observer)
   {
   return graphics.drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, bgcolor, observer);
   }

   /**
    *  @see Graphics2D#fillRoundRect(int, int, int, int, int, int)
    */
   public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
   {
   graphics.fillRoundRect(x, y, width, height, arcWidth, arcHeight);
   }

   /**
    *  @see Graphics2D#getFontRenderContext
    */
   public override FontRenderContext getFontRenderContext()
   {
   return graphics.getFontRenderContext();
   }

   /**
    *  @see Graphics2D#getBackground
    */
   public override Color getBackground()
   {
   return graphics.getBackground();
   }

   /**
    *  @see Graphics2D#hitClip
    */
   public override bool hitClip(int x, int y, int width, int height)
   {
   return graphics.hitClip(x, y, width, height);
   }

   /**
    *  @see Graphics2D#fill3DRect
    */
   public override void fill3DRect(int x, int y, int width, int height, bool raised)
   {
   graphics.fill3DRect(x, y, width, height, raised);
   }

   /**
    *  @see Graphics2D#setFont
    */
   public override void setFont(Font font)
   {
   graphics.setFont(font);
   }

   /**
    *  @see Graphics2D#setRenderingHints
    */
   public override void setRenderingHints(Map hints)
   {
   graphics.setRenderingHints(hints);
   }

   /**
    *  @see Graphics2D#clipRect
    */
   public override void clipRect(int x, int y, int width, int height)
   {
   graphics.clipRect(x, y, width, height);
   }
  }
}
