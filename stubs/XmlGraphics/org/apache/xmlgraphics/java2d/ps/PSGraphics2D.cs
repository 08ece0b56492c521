// Replacement for Apache XML Graphics Commons (org.apache.xmlgraphics.java2d.ps.PSGraphics2D): a Java 2D graphics
// that writes each drawing call as PostScript. Shapes become paths (stroked with the BasicStroke's width, caps,
// joins and dashes, or filled), text is shown in the standard PostScript font closest to the Java font (Helvetica,
// Times or Courier with its weight and slant, in ISO Latin-1), images become 8-bit RGB images (transparency blended
// over white). Paints other than colours draw in the current colour; composites and XOR mode are kept but not
// applied. User space is Java's: its origin at the page's top left, y going down.

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using java.awt;
using java.awt.geom;
using GdiImage = System.Drawing.Image;
using Color = java.awt.Color;
using Font = java.awt.Font;
using Graphics = java.awt.Graphics;
using Image = java.awt.Image;
using Rectangle = java.awt.Rectangle;

namespace org.apache.xmlgraphics.java2d.ps
{
	/// <summary>
	/// Each drawing call builds its PostScript in a string builder: begin first lets the root
	/// document graphics open a page, then wraps the drawing in gsave with the device-space clip
	/// paths, the user transform and the colour. end adds grestore and hands the text to the
	/// generator in one write. Copies share the root and the generator, but each owns its graphic
	/// context.
	/// </summary>
	public class PSGraphics2D : Graphics2D
	{
		protected internal PSGenerator gen;

		protected internal GraphicContext gc;

		// The document graphics this one draws for (itself, or the one it was copied from).
		private readonly PSGraphics2D root;

		/// <summary>
		/// The textAsShapes argument is ignored in this stub, so text is always shown with
		/// PostScript fonts; in Apache XML Graphics, true makes text be drawn as filled outlines.
		/// </summary>
		protected internal PSGraphics2D(bool textAsShapes)
		{
			root = this;
			gc = new GraphicContext();
		}

		/// <summary>A copy that draws on the same document with its own graphic context.</summary>
		public PSGraphics2D(PSGraphics2D g)
		{
			root = g.root;
			gen = g.gen;
			gc = g.gc == null ? new GraphicContext() : (GraphicContext)g.gc.clone();
		}

		public virtual void setGraphicContext(GraphicContext c)
		{
			gc = c;
		}

		public virtual PSGenerator getPSGenerator()
		{
			return root.gen;
		}

		/// <summary>Called before anything is painted: the document graphics start their page here.</summary>
		protected internal virtual void preparePainting()
		{
			if (root != this)
			{
				root.preparePainting();
			}
		}

		// ---- state ----

		public override Graphics create()
		{
			return new PSGraphics2D(this);
		}

		public override void dispose()
		{
		}

		public override Color getColor()
		{
			return gc.getColor();
		}

		public override void setColor(Color c)
		{
			gc.setColor(c);
		}

		public override Paint getPaint()
		{
			return gc.getPaint();
		}

		public override void setPaint(Paint paint)
		{
			gc.setPaint(paint);
		}

		public override void setPaintMode()
		{
		}

		public override void setXORMode(Color c1)
		{
		}

		public override Color getBackground()
		{
			return gc.getBackground();
		}

		public override void setBackground(Color color)
		{
			gc.setBackground(color);
		}

		public override Font getFont()
		{
			return gc.getFont();
		}

		public override void setFont(Font font)
		{
			gc.setFont(font);
		}

		public override FontMetrics getFontMetrics(Font f)
		{
			return new FontMetricsImpl(f);
		}

		public override Stroke getStroke()
		{
			return gc.getStroke();
		}

		public override void setStroke(Stroke s)
		{
			if (s == null)
			{
				throw new java.lang.IllegalArgumentException("null Stroke");
			}
			gc.setStroke(s);
		}

		public override Composite getComposite()
		{
			return gc.getComposite();
		}

		public override void setComposite(Composite comp)
		{
			if (comp == null)
			{
				throw new java.lang.IllegalArgumentException("null Composite");
			}
			gc.setComposite(comp);
		}

		public override void setRenderingHint(RenderingHints.Key hintKey, object hintValue)
		{
			gc.setRenderingHint(hintKey, hintValue);
		}

		public override object getRenderingHint(RenderingHints.Key hintKey)
		{
			return gc.getRenderingHint(hintKey);
		}

		public override void setRenderingHints(java.util.Map hints)
		{
			gc.setRenderingHints(hints);
		}

		public override void addRenderingHints(java.util.Map hints)
		{
			gc.addRenderingHints(hints);
		}

		public override RenderingHints getRenderingHints()
		{
			return gc.getRenderingHints();
		}

		public override java.awt.font.FontRenderContext getFontRenderContext()
		{
			return new java.awt.font.FontRenderContext(gc.getRenderingHint(RenderingHints.KEY_FRACTIONALMETRICS) == RenderingHints.VALUE_FRACTIONALMETRICS_ON);
		}

		public override GraphicsConfiguration getDeviceConfiguration()
		{
			return GraphicsConfiguration.image;
		}

		public override void translate(int x, int y)
		{
			gc.translate(x, y);
		}

		public override void translate(double tx, double ty)
		{
			gc.translate(tx, ty);
		}

		public override void rotate(double theta)
		{
			gc.rotate(theta);
		}

		public override void rotate(double theta, double x, double y)
		{
			gc.rotate(theta, x, y);
		}

		public override void scale(double sx, double sy)
		{
			gc.scale(sx, sy);
		}

		public override void shear(double shx, double shy)
		{
			gc.shear(shx, shy);
		}

		public override void transform(AffineTransform Tx)
		{
			gc.transform(Tx);
		}

		public override void setTransform(AffineTransform Tx)
		{
			gc.setTransform(Tx);
		}

		public override AffineTransform getTransform()
		{
			return gc.getTransform();
		}

		public override Shape getClip()
		{
			return gc.getClip();
		}

		public override Rectangle getClipBounds()
		{
			Shape clip = gc.getClip();
			if (clip == null)
			{
				return null;
			}
			Rectangle2D bounds = clip.getBounds2D();
			return Rectangle.enclosing(bounds.getX(), bounds.getY(), bounds.getWidth(), bounds.getHeight());
		}

		public override void setClip(Shape clip)
		{
			gc.setClip(clip);
		}

		public override void setClip(int x, int y, int width, int height)
		{
			gc.setClip(new Rectangle(x, y, width, height));
		}

		public override void clip(Shape s)
		{
			gc.clip(s);
		}

		public override void clipRect(int x, int y, int width, int height)
		{
			gc.clip(new Rectangle(x, y, width, height));
		}

		public override bool hit(Rectangle rect, Shape s, bool onStroke)
		{
			using (GraphicsPath path = onStroke ? strokedPath(s) : gc.devicePath(s))
			using (Region region = new Region(path))
			{
				return region.IsVisible(new RectangleF(rect.x, rect.y, rect.width, rect.height));
			}
		}

		private GraphicsPath strokedPath(Shape s)
		{
			GraphicsPath path = ShapePaths.of(s);
			BasicStroke stroke = gc.getStroke() as BasicStroke ?? new BasicStroke();
			using (Brush brush = new SolidBrush(System.Drawing.Color.Black))
			using (Pen pen = stroke.toPen(brush))
			{
				path.Widen(pen);
			}
			using (Matrix matrix = gc.getTransform().toMatrix())
			{
				path.Transform(matrix);
			}
			return path;
		}

		// ---- writing ----

		private string num(double value)
		{
			return gen.formatDouble(value);
		}

		/// <summary>Opens a drawing: gsave, the clip, the user transform and the colour (false when nothing should
		/// be drawn, the colour being fully transparent).</summary>
		private bool begin(StringBuilder ps, Color color)
		{
			preparePainting();
			if (color != null && color.getAlpha() == 0)
			{
				return false;
			}
			ps.Append("gsave\n");
			List<GraphicsPath> clips = gc.getDeviceClips();
			if (clips != null)
			{
				foreach (GraphicsPath clipPath in clips)
				{
					appendPath(ps, clipPath);
					ps.Append("clip newpath\n");
				}
			}
			AffineTransform t = gc.getTransform();
			ps.Append('[').Append(num(t.m00)).Append(' ').Append(num(t.m10)).Append(' ').Append(num(t.m01)).Append(' ')
				.Append(num(t.m11)).Append(' ').Append(num(t.m02)).Append(' ').Append(num(t.m12)).Append("] concat\n");
			if (color != null)
			{
				appendColor(ps, color);
			}
			return true;
		}

		private void end(StringBuilder ps)
		{
			ps.Append("grestore\n");
			gen.write(ps.ToString());
		}

		private void appendColor(StringBuilder ps, Color color)
		{
			ps.Append(num(color.getRed() / 255.0)).Append(' ').Append(num(color.getGreen() / 255.0)).Append(' ')
				.Append(num(color.getBlue() / 255.0)).Append(" setrgbcolor\n");
		}

		private void appendStroke(StringBuilder ps)
		{
			BasicStroke stroke = gc.getStroke() as BasicStroke ?? new BasicStroke();
			ps.Append(num(stroke.getLineWidth())).Append(" setlinewidth ").Append(stroke.getEndCap()).Append(" setlinecap ")
				.Append(stroke.getLineJoin()).Append(" setlinejoin ").Append(num(global::System.Math.Max(1f, stroke.getMiterLimit())))
				.Append(" setmiterlimit\n");
			float[] dash = stroke.getDashArray();
			if (dash != null && dash.Length > 0)
			{
				ps.Append('[');
				for (int i = 0; i < dash.Length; i++)
				{
					ps.Append(i == 0 ? "" : " ").Append(num(dash[i]));
				}
				ps.Append("] ").Append(num(stroke.getDashPhase())).Append(" setdash\n");
			}
		}

		/// <summary>A System.Drawing path as PostScript path operators.</summary>
		private void appendPath(StringBuilder ps, GraphicsPath path)
		{
			if (path.PointCount == 0)
			{
				return;
			}
			PointF[] points = path.PathPoints;
			byte[] types = path.PathTypes;
			for (int i = 0; i < points.Length; i++)
			{
				int type = types[i] & (int)PathPointType.PathTypeMask;
				if (type == (int)PathPointType.Start)
				{
					ps.Append(num(points[i].X)).Append(' ').Append(num(points[i].Y)).Append(" moveto\n");
				}
				else if (type == (int)PathPointType.Bezier && i + 2 < points.Length)
				{
					for (int k = 0; k < 3; k++)
					{
						ps.Append(num(points[i + k].X)).Append(' ').Append(num(points[i + k].Y)).Append(' ');
					}
					ps.Append("curveto\n");
					i += 2;
				}
				else
				{
					ps.Append(num(points[i].X)).Append(' ').Append(num(points[i].Y)).Append(" lineto\n");
				}
				if ((types[i] & (int)PathPointType.CloseSubpath) != 0)
				{
					ps.Append("closepath\n");
				}
			}
		}

		private void paintPath(GraphicsPath path, bool fill, bool evenOdd)
		{
			StringBuilder ps = new StringBuilder();
			if (!begin(ps, gc.getColor()))
			{
				return;
			}
			if (!fill)
			{
				appendStroke(ps);
			}
			appendPath(ps, path);
			ps.Append(fill ? (evenOdd ? "eofill\n" : "fill\n") : "stroke\n");
			end(ps);
		}

		// ---- shapes ----

		public override void draw(Shape s)
		{
			using (GraphicsPath path = ShapePaths.of(s))
			{
				paintPath(path, false, false);
			}
		}

		public override void fill(Shape s)
		{
			using (GraphicsPath path = ShapePaths.of(s))
			{
				paintPath(path, true, false);
			}
		}

		public override void drawLine(int x1, int y1, int x2, int y2)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddLine(x1, y1, x2, y2);
				paintPath(path, false, false);
			}
		}

		public override void drawRect(int x, int y, int width, int height)
		{
			if (width < 0 || height < 0)
			{
				return;
			}
			draw(new Rectangle(x, y, width, height));
		}

		public override void fillRect(int x, int y, int width, int height)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			fill(new Rectangle(x, y, width, height));
		}

		/// <summary>Paints the rectangle in the background colour.</summary>
		public override void clearRect(int x, int y, int width, int height)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			Color saved = gc.getColor();
			Paint savedPaint = gc.getPaint();
			gc.setColor(gc.getBackground() ?? Color.white);
			fillRect(x, y, width, height);
			gc.setColor(saved);
			gc.setPaint(savedPaint);
		}

		public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			draw(new RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight));
		}

		public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			fill(new RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight));
		}

		public override void drawOval(int x, int y, int width, int height)
		{
			draw(new Ellipse2D.Float(x, y, width, height));
		}

		public override void fillOval(int x, int y, int width, int height)
		{
			fill(new Ellipse2D.Float(x, y, width, height));
		}

		// Java's angles turn counter-clockwise from three o'clock, System.Drawing's clockwise.
		public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddArc(x, y, width, height, -startAngle, -arcAngle);
				paintPath(path, false, false);
			}
		}

		public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPie(x, y, width, height, -startAngle, -arcAngle);
				paintPath(path, true, false);
			}
		}

		public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints < 2)
			{
				return;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddLines(points(xPoints, yPoints, nPoints));
				paintPath(path, false, false);
			}
		}

		public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints < 2)
			{
				return;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPolygon(points(xPoints, yPoints, nPoints));
				paintPath(path, false, false);
			}
		}

		public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints < 3)
			{
				return;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPolygon(points(xPoints, yPoints, nPoints));
				paintPath(path, true, true);
			}
		}

		// ---- text ----

		/// <summary>The standard PostScript font (re-encoded in ISO Latin-1 by the prolog) closest to a Java
		/// font: Courier for monospaced families, Times for serif ones, Helvetica for the rest.</summary>
		internal static string psFontName(Font font)
		{
			string name = (font.getName() + " " + font.getFontName()).ToLowerInvariant();
			int style = font.getStyle();
			bool bold = (style & Font.BOLD) != 0 || name.Contains("bold");
			bool italic = (style & Font.ITALIC) != 0 || name.Contains("italic") || name.Contains("oblique");
			string family;
			if (name.Contains("courier") || name.Contains("mono") || name.Contains("consol") || name.Contains("dialoginput"))
			{
				family = "Courier";
			}
			else if ((name.Contains("serif") && !name.Contains("sans")) || name.Contains("times") || name.Contains("roman")
				|| name.Contains("georgia") || name.Contains("garamond") || name.Contains("cambria") || name.Contains("book antiqua"))
			{
				family = "Times";
			}
			else
			{
				family = "Helvetica";
			}
			string face;
			if (family == "Times")
			{
				face = bold ? (italic ? "-BoldItalic" : "-Bold") : (italic ? "-Italic" : "-Roman");
			}
			else
			{
				face = bold ? (italic ? "-BoldOblique" : "-Bold") : (italic ? "-Oblique" : "");
			}
			return family + face;
		}

		public override void drawString(string str, int x, int y)
		{
			drawString(str, (float)x, (float)y);
		}

		/// <summary>Shows the text with its baseline at (x, y), with the font's underline and strike-through.</summary>
		public override void drawString(string str, float x, float y)
		{
			if (str == null)
			{
				throw new java.lang.NullPointerException("String is null");
			}
			if (str.Length == 0)
			{
				return;
			}
			StringBuilder ps = new StringBuilder();
			if (!begin(ps, gc.getColor()))
			{
				return;
			}
			Font font = gc.getFont();
			float size = font.getSize2D();
			string text = gen.escapeString(str);
			ps.Append(num(x)).Append(' ').Append(num(y)).Append(" translate 1 -1 scale\n");
			ps.Append('/').Append(psFontName(font)).Append("-ISO findfont ").Append(num(size)).Append(" scalefont setfont\n");
			ps.Append("0 0 moveto ").Append(text).Append(" show\n");
			if (font.underline || font.strikethrough)
			{
				ps.Append(num(size / 18f)).Append(" setlinewidth 0 setdash\n");
				foreach (float offset in new[] { font.underline ? -size * 0.12f : float.NaN, font.strikethrough ? size * 0.3f : float.NaN })
				{
					if (!float.IsNaN(offset))
					{
						ps.Append("0 ").Append(num(offset)).Append(" moveto ").Append(text).Append(" stringwidth pop ")
							.Append(num(offset)).Append(" lineto stroke\n");
					}
				}
			}
			end(ps);
		}

		public override void drawString(java.text.AttributedCharacterIterator iterator, int x, int y)
		{
			drawString(iterator, (float)x, (float)y);
		}

		public override void drawString(java.text.AttributedCharacterIterator iterator, float x, float y)
		{
			if (iterator == null)
			{
				throw new java.lang.NullPointerException("AttributedCharacterIterator is null");
			}
			if (iterator.getBeginIndex() == iterator.getEndIndex())
			{
				return;
			}
			new java.awt.font.TextLayout(java.awt.font.TextLayout.readRuns(iterator), getFontRenderContext()).draw(this, x, y);
		}

		// Nothing here lays out glyph vectors, so none can reach this graphics.
		public override void drawGlyphVector(java.awt.font.GlyphVector g, float x, float y)
		{
			// Apache XML Graphics fills the glyph vector's outline at (x, y) here; this stub
			// throws instead.
			throw new java.lang.UnsupportedOperationException("drawGlyphVector");
		}

		// ---- images ----

		/// <summary>Draws the source rectangle of an image into the destination rectangle.</summary>
		private bool drawImage(Image img, float dx1, float dy1, float dx2, float dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor)
		{
			if (img == null)
			{
				return true;
			}
			if (sx2 < sx1)
			{
				int t = sx1; sx1 = sx2; sx2 = t;
				float f = dx1; dx1 = dx2; dx2 = f;
			}
			if (sy2 < sy1)
			{
				int t = sy1; sy1 = sy2; sy2 = t;
				float f = dy1; dy1 = dy2; dy2 = f;
			}
			GdiImage source = img.toDrawing();
			sx1 = global::System.Math.Max(0, sx1);
			sy1 = global::System.Math.Max(0, sy1);
			sx2 = global::System.Math.Min(source.Width, sx2);
			sy2 = global::System.Math.Min(source.Height, sy2);
			int w = sx2 - sx1, h = sy2 - sy1;
			if (w <= 0 || h <= 0 || dx1 == dx2 || dy1 == dy2)
			{
				return true;
			}
			if (bgcolor != null)
			{
				Color saved = gc.getColor();
				Paint savedPaint = gc.getPaint();
				gc.setColor(bgcolor);
				fill(new Rectangle2D.Float(global::System.Math.Min(dx1, dx2), global::System.Math.Min(dy1, dy2), global::System.Math.Abs(dx2 - dx1), global::System.Math.Abs(dy2 - dy1)));
				gc.setColor(saved);
				gc.setPaint(savedPaint);
			}
			StringBuilder ps = new StringBuilder();
			if (!begin(ps, null))
			{
				return true;
			}
			// The image's unit square goes to the destination rectangle; its first row is at the top, as
			// Java's user space (y down) has it.
			ps.Append(num(dx1)).Append(' ').Append(num(dy1)).Append(" translate ").Append(num(dx2 - dx1)).Append(' ')
				.Append(num(dy2 - dy1)).Append(" scale\n");
			ps.Append("/DeviceRGB setcolorspace\n");
			ps.Append("<< /ImageType 1 /Width ").Append(w).Append(" /Height ").Append(h)
				.Append(" /BitsPerComponent 8 /Decode [0 1 0 1 0 1] /ImageMatrix [").Append(w).Append(" 0 0 ").Append(h)
				.Append(" 0 0] /DataSource currentfile /ASCIIHexDecode filter >> image\n");
			appendPixels(ps, source, sx1, sy1, w, h);
			ps.Append(">\n");
			end(ps);
			return true;
		}

		/// <summary>The pixels of a part of an image as hexadecimal RGB, transparency blended over white.</summary>
		private static void appendPixels(StringBuilder ps, GdiImage source, int x, int y, int w, int h)
		{
			const string hex = "0123456789abcdef";
			using (Bitmap bitmap = new Bitmap(w, h, PixelFormat.Format32bppArgb))
			{
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
				{
					lock (source)
					{
						g.DrawImage(source, new System.Drawing.Rectangle(0, 0, w, h), x, y, w, h, GraphicsUnit.Pixel);
					}
				}
				BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				try
				{
					int[] row = new int[w];
					int column = 0;
					for (int r = 0; r < h; r++)
					{
						System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + r * data.Stride, row, 0, w);
						foreach (int argb in row)
						{
							int a = (argb >> 24) & 0xff;
							for (int shift = 16; shift >= 0; shift -= 8)
							{
								int c = (argb >> shift) & 0xff;
								c = (c * a + 255 * (255 - a) + 127) / 255;
								ps.Append(hex[c >> 4]).Append(hex[c & 0xf]);
							}
							if (++column == 24)
							{
								ps.Append('\n');
								column = 0;
							}
						}
					}
				}
				finally
				{
					bitmap.UnlockBits(data);
				}
			}
		}

		public override bool drawImage(Image img, int x, int y, java.awt.image.ImageObserver observer)
		{
			return drawImage(img, x, y, null, observer);
		}

		public override bool drawImage(Image img, int x, int y, Color bgcolor, java.awt.image.ImageObserver observer)
		{
			if (img == null)
			{
				return true;
			}
			int w = img.getWidth(observer);
			int h = img.getHeight(observer);
			return drawImage(img, x, y, x + w, y + h, 0, 0, w, h, bgcolor);
		}

		public override bool drawImage(Image img, int x, int y, int width, int height, java.awt.image.ImageObserver observer)
		{
			return drawImage(img, x, y, width, height, null, observer);
		}

		public override bool drawImage(Image img, int x, int y, int width, int height, Color bgcolor, java.awt.image.ImageObserver observer)
		{
			if (img == null)
			{
				return true;
			}
			return drawImage(img, x, y, x + width, y + height, 0, 0, img.getWidth(observer), img.getHeight(observer), bgcolor);
		}

		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, java.awt.image.ImageObserver observer)
		{
			return drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, null);
		}

		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, java.awt.image.ImageObserver observer)
		{
			return drawImage(img, (float)dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, bgcolor);
		}

		public override bool drawImage(Image img, AffineTransform xform, java.awt.image.ImageObserver obs)
		{
			if (img == null)
			{
				return true;
			}
			AffineTransform saved = gc.getTransform();
			if (xform != null)
			{
				gc.transform(xform);
			}
			try
			{
				return drawImage(img, 0, 0, null, obs);
			}
			finally
			{
				gc.setTransform(saved);
			}
		}

		public override void drawImage(java.awt.image.BufferedImage img, java.awt.image.BufferedImageOp op, int x, int y)
		{
			if (img == null)
			{
				return;
			}
			if (op != null)
			{
				img = op.filter(img, null);
			}
			drawImage(img, x, y, null, null);
		}

		public override void drawRenderedImage(java.awt.image.RenderedImage img, AffineTransform xform)
		{
			if (img == null)
			{
				return;
			}
			Image image = img as Image;
			if (image == null)
			{
				throw new java.lang.UnsupportedOperationException("drawRenderedImage of " + img.GetType().FullName);
			}
			drawImage(image, xform, null);
		}

		// Nothing here makes renderable images, so none can reach this graphics.
		public override void drawRenderableImage(java.awt.image.renderable.RenderableImage img, AffineTransform xform)
		{
			if (img != null)
			{
				throw new java.lang.UnsupportedOperationException("drawRenderableImage");
			}
		}

		// What is written cannot be read back, so nothing can be copied.
		public override void copyArea(int x, int y, int width, int height, int dx, int dy)
		{
			throw new java.lang.UnsupportedOperationException("copyArea on a PostScript graphics");
		}

		private static PointF[] points(int[] xPoints, int[] yPoints, int nPoints)
		{
			PointF[] result = new PointF[nPoints];
			for (int i = 0; i < nPoints; i++)
			{
				result[i] = new PointF(xPoints[i], yPoints[i]);
			}
			return result;
		}
	}
}
