// Replacement for the Java runtime (JDK): the Graphics2D of a BufferedImage (in the JDK, sun.java2d.SunGraphics2D), drawing through System.Drawing.Graphics (libgdiplus under Mono).

using global::System.Drawing;
using GdiGraphics = global::System.Drawing.Graphics;
using global::System.Drawing.Drawing2D;
using global::System.Drawing.Imaging;
using global::System.Drawing.Text;

namespace java.awt
{
	internal sealed class DrawingGraphics2D : Graphics2D
	{
		private readonly image.BufferedImage target;
		private GdiGraphics g;

		private geom.AffineTransform userTransform = new geom.AffineTransform();
		private Paint paint = Color.white;
		private Color color = Color.white;
		private Color background = Color.black;
		private Font font = new Font("Dialog", Font.PLAIN, 12);
		private Stroke stroke = new BasicStroke();
		/// <summary>
		/// This field stays null until setComposite is called, unlike Java, which starts from
		/// AlphaComposite.SrcOver. No drawing here reads it, so a composite that is set is only
		/// handed back by getComposite and copied by create; drawing keeps System.Drawing's
		/// compositing mode.
		/// </summary>
		private Composite composite;
		private Color xorColor;
		private readonly RenderingHints hints = new RenderingHints();
		// The clip in device space, or null for none.
		private Region clipRegion;

		internal DrawingGraphics2D(image.BufferedImage target)
		{
			this.target = target;
			g = GdiGraphics.FromImage(target.bitmap);
			g.PageUnit = GraphicsUnit.Pixel;
			applyHints();
		}

		private DrawingGraphics2D(DrawingGraphics2D other)
			: this(other.target)
		{
			userTransform = new geom.AffineTransform(other.userTransform);
			paint = other.paint;
			color = other.color;
			background = other.background;
			font = other.font;
			stroke = other.stroke;
			composite = other.composite;
			xorColor = other.xorColor;
			foreach (global::System.Collections.Generic.KeyValuePair<object, object> hint in other.hints.hints)
			{
				hints.hints[hint.Key] = hint.Value;
			}
			applyHints();
			clipRegion = other.clipRegion == null ? null : other.clipRegion.Clone();
			applyClip();
			applyTransform();
		}

		private void applyTransform()
		{
			using (Matrix matrix = userTransform.toMatrix())
			{
				g.Transform = matrix;
			}
		}

		private void applyClip()
		{
			g.ResetTransform();
			if (clipRegion == null)
			{
				g.ResetClip();
			}
			else
			{
				g.Clip = clipRegion;
			}
			applyTransform();
		}

		private void applyHints()
		{
			g.SmoothingMode = hints.get(RenderingHints.KEY_ANTIALIASING) == RenderingHints.VALUE_ANTIALIAS_ON ? SmoothingMode.AntiAlias : SmoothingMode.None;
			g.TextRenderingHint = hints.get(RenderingHints.KEY_TEXT_ANTIALIASING) == RenderingHints.VALUE_TEXT_ANTIALIAS_ON
				|| (hints.get(RenderingHints.KEY_TEXT_ANTIALIASING) == null && g.SmoothingMode == SmoothingMode.AntiAlias)
				? TextRenderingHint.AntiAlias : TextRenderingHint.SingleBitPerPixelGridFit;
			object interpolation = hints.get(RenderingHints.KEY_INTERPOLATION);
			g.InterpolationMode = interpolation == RenderingHints.VALUE_INTERPOLATION_BICUBIC ? InterpolationMode.HighQualityBicubic
				: interpolation == RenderingHints.VALUE_INTERPOLATION_BILINEAR ? InterpolationMode.Bilinear : InterpolationMode.NearestNeighbor;
			g.CompositingQuality = hints.get(RenderingHints.KEY_RENDERING) == RenderingHints.VALUE_RENDER_QUALITY ? CompositingQuality.HighQuality : CompositingQuality.Default;
		}

		private Brush newBrush()
		{
			return new SolidBrush(color.toDrawing());
		}

		private Pen newPen(Brush brush)
		{
			// A stroke other than BasicStroke is kept for getStroke but drawn as a default
			// BasicStroke, while Java outlines with that stroke's own createStrokedShape.
			BasicStroke basic = stroke as BasicStroke;
			return basic != null ? basic.toPen(brush) : new BasicStroke().toPen(brush);
		}

		public override Graphics create()
		{
			return new DrawingGraphics2D(this);
		}

		public override void dispose()
		{
			if (g != null)
			{
				g.Dispose();
				g = null;
			}
		}

		public override Color getColor()
		{
			return color;
		}

		public override void setColor(Color c)
		{
			if (c != null)
			{
				color = c;
				paint = c;
			}
		}

		public override Paint getPaint()
		{
			return paint;
		}

		// Only colours are painted; another paint is kept for getPaint and fills with the last colour.
		public override void setPaint(Paint paint)
		{
			if (paint is Color c)
			{
				setColor(c);
			}
			else if (paint != null)
			{
				this.paint = paint;
			}
		}

		public override void setPaintMode()
		{
			xorColor = null;
		}

		// System.Drawing has no XOR drawing: the colour is kept and drawing goes on in paint mode.
		public override void setXORMode(Color c1)
		{
			xorColor = c1;
		}

		public override Color getBackground()
		{
			return background;
		}

		public override void setBackground(Color color)
		{
			background = color;
		}

		public override Font getFont()
		{
			return font;
		}

		public override void setFont(Font font)
		{
			if (font != null)
			{
				this.font = font;
			}
		}

		public override FontMetrics getFontMetrics(Font f)
		{
			return new FontMetricsImpl(f);
		}

		public override Stroke getStroke()
		{
			return stroke;
		}

		public override void setStroke(Stroke s)
		{
			if (s == null)
			{
				throw new java.lang.IllegalArgumentException("null Stroke");
			}
			stroke = s;
		}

		public override Composite getComposite()
		{
			return composite;
		}

		public override void setComposite(Composite comp)
		{
			if (comp == null)
			{
				throw new java.lang.IllegalArgumentException("null Composite");
			}
			composite = comp;
		}

		public override void setRenderingHint(RenderingHints.Key hintKey, object hintValue)
		{
			hints.put(hintKey, hintValue);
			applyHints();
		}

		public override object getRenderingHint(RenderingHints.Key hintKey)
		{
			return hints.get(hintKey);
		}

		// The hints of a map whose keys are rendering hint keys; other entries are left out.
		public override void addRenderingHints(java.util.Map hints)
		{
			for (java.util.Iterator keys = hints.keySet().iterator(); keys.hasNext(); )
			{
				RenderingHints.Key key = keys.next() as RenderingHints.Key;
				if (key != null)
				{
					this.hints.put(key, hints.get(key));
				}
			}
			applyHints();
		}

		public override void setRenderingHints(java.util.Map hints)
		{
			this.hints.hints.Clear();
			addRenderingHints(hints);
		}

		public override RenderingHints getRenderingHints()
		{
			RenderingHints copy = new RenderingHints();
			foreach (global::System.Collections.Generic.KeyValuePair<object, object> hint in hints.hints)
			{
				copy.hints[hint.Key] = hint.Value;
			}
			return copy;
		}

		public override font.FontRenderContext getFontRenderContext()
		{
			// Only the fractional-metrics hint reaches the context here, while Java's context also
			// carries the current transform and the text antialiasing hint.
			return new java.awt.font.FontRenderContext(hints.get(RenderingHints.KEY_FRACTIONALMETRICS) == RenderingHints.VALUE_FRACTIONALMETRICS_ON);
		}

		public override GraphicsConfiguration getDeviceConfiguration()
		{
			return GraphicsConfiguration.image;
		}

		// Transforms: each is kept in doubles and handed to System.Drawing as its world transform.
		public override void translate(int x, int y)
		{
			userTransform.translate(x, y);
			applyTransform();
		}

		public override void translate(double tx, double ty)
		{
			userTransform.translate(tx, ty);
			applyTransform();
		}

		public override void rotate(double theta)
		{
			userTransform.rotate(theta);
			applyTransform();
		}

		public override void rotate(double theta, double x, double y)
		{
			userTransform.rotate(theta, x, y);
			applyTransform();
		}

		public override void scale(double sx, double sy)
		{
			userTransform.scale(sx, sy);
			applyTransform();
		}

		public override void shear(double shx, double shy)
		{
			userTransform.shear(shx, shy);
			applyTransform();
		}

		public override void transform(geom.AffineTransform Tx)
		{
			userTransform.concatenate(Tx);
			applyTransform();
		}

		public override void setTransform(geom.AffineTransform Tx)
		{
			userTransform = new geom.AffineTransform(Tx);
			applyTransform();
		}

		public override geom.AffineTransform getTransform()
		{
			return new geom.AffineTransform(userTransform);
		}

		// Clipping: the clip is kept in device space, so later transforms do not move it.
		public override Shape getClip()
		{
			if (clipRegion == null)
			{
				return null;
			}
			RectangleF[] scans;
			using (Matrix identity = new Matrix())
			{
				scans = clipRegion.GetRegionScans(identity);
			}
			using (Matrix inverse = userTransform.toMatrix())
			{
				if (!inverse.IsInvertible)
				{
					return null;
				}
				inverse.Invert();
				if (scans.Length == 1 && userTransform.m01 == 0.0 && userTransform.m10 == 0.0)
				{
					PointF[] corners = { scans[0].Location, new PointF(scans[0].Right, scans[0].Bottom) };
					inverse.TransformPoints(corners);
					float x = global::System.Math.Min(corners[0].X, corners[1].X);
					float y = global::System.Math.Min(corners[0].Y, corners[1].Y);
					return new geom.Rectangle2D.Double(x, y, global::System.Math.Abs(corners[1].X - corners[0].X), global::System.Math.Abs(corners[1].Y - corners[0].Y));
				}
				geom.Path2D.Double path = new geom.Path2D.Double();
				foreach (RectangleF scan in scans)
				{
					PointF[] corners = { scan.Location, new PointF(scan.Right, scan.Top), new PointF(scan.Right, scan.Bottom), new PointF(scan.Left, scan.Bottom) };
					inverse.TransformPoints(corners);
					path.moveTo(corners[0].X, corners[0].Y);
					for (int i = 1; i < corners.Length; i++)
					{
						path.lineTo(corners[i].X, corners[i].Y);
					}
					path.closePath();
				}
				return path;
			}
		}

		public override Rectangle getClipBounds()
		{
			Shape clip = getClip();
			if (clip == null)
			{
				return null;
			}
			geom.Rectangle2D bounds = clip.getBounds2D();
			return Rectangle.enclosing(bounds.getX(), bounds.getY(), bounds.getWidth(), bounds.getHeight());
		}

		// The shape's outline mapped to device space by the current transform.
		private GraphicsPath devicePath(Shape s)
		{
			GraphicsPath path = ShapePaths.of(s);
			using (Matrix matrix = userTransform.toMatrix())
			{
				path.Transform(matrix);
			}
			return path;
		}

		public override void setClip(Shape clip)
		{
			if (clipRegion != null)
			{
				clipRegion.Dispose();
			}
			if (clip == null)
			{
				clipRegion = null;
			}
			else
			{
				using (GraphicsPath path = devicePath(clip))
				{
					clipRegion = new Region(path);
				}
			}
			applyClip();
		}

		public override void setClip(int x, int y, int width, int height)
		{
			setClip(new Rectangle(x, y, width, height));
		}

		public override void clip(Shape s)
		{
			if (s == null)
			{
				setClip(null);
				return;
			}
			using (GraphicsPath path = devicePath(s))
			{
				if (clipRegion == null)
				{
					clipRegion = new Region(path);
				}
				else
				{
					clipRegion.Intersect(path);
				}
			}
			applyClip();
		}

		public override void clipRect(int x, int y, int width, int height)
		{
			clip(new Rectangle(x, y, width, height));
		}

		public override bool hit(Rectangle rect, Shape s, bool onStroke)
		{
			// The clip plays no part in this test, though Java's hit takes the clip into account
			// along with the transform and the stroke.
			using (GraphicsPath path = ShapePaths.of(s))
			{
				if (onStroke)
				{
					using (Brush brush = newBrush())
					using (Pen pen = newPen(brush))
					{
						path.Widen(pen);
					}
				}
				using (Matrix matrix = userTransform.toMatrix())
				{
					path.Transform(matrix);
				}
				using (Region region = new Region(path))
				{
					return region.IsVisible(new RectangleF(rect.x, rect.y, rect.width, rect.height));
				}
			}
		}

		// Shapes.
		public override void draw(Shape s)
		{
			using (GraphicsPath path = ShapePaths.of(s))
			using (Brush brush = newBrush())
			using (Pen pen = newPen(brush))
			{
				g.DrawPath(pen, path);
			}
		}

		public override void fill(Shape s)
		{
			using (GraphicsPath path = ShapePaths.of(s))
			using (Brush brush = newBrush())
			{
				g.FillPath(brush, path);
			}
		}

		public override void drawLine(int x1, int y1, int x2, int y2)
		{
			using (Brush brush = newBrush())
			using (Pen pen = newPen(brush))
			{
				g.DrawLine(pen, x1, y1, x2, y2);
			}
		}

		public override void drawRect(int x, int y, int width, int height)
		{
			if (width < 0 || height < 0)
			{
				return;
			}
			using (Brush brush = newBrush())
			using (Pen pen = newPen(brush))
			{
				g.DrawRectangle(pen, x, y, width, height);
			}
		}

		public override void fillRect(int x, int y, int width, int height)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			using (Brush brush = newBrush())
			{
				g.FillRectangle(brush, x, y, width, height);
			}
		}

		// Clearing replaces the pixels with the background colour, its alpha included.
		public override void clearRect(int x, int y, int width, int height)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			CompositingMode mode = g.CompositingMode;
			SmoothingMode smoothing = g.SmoothingMode;
			g.CompositingMode = CompositingMode.SourceCopy;
			g.SmoothingMode = SmoothingMode.None;
			using (Brush brush = new SolidBrush(background.toDrawing()))
			{
				g.FillRectangle(brush, x, y, width, height);
			}
			g.CompositingMode = mode;
			g.SmoothingMode = smoothing;
		}

		public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			draw(new geom.RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight));
		}

		public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			fill(new geom.RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight));
		}

		public override void drawOval(int x, int y, int width, int height)
		{
			using (Brush brush = newBrush())
			using (Pen pen = newPen(brush))
			{
				g.DrawEllipse(pen, x, y, width, height);
			}
		}

		public override void fillOval(int x, int y, int width, int height)
		{
			using (Brush brush = newBrush())
			{
				g.FillEllipse(brush, x, y, width, height);
			}
		}

		// Java's angles turn counter-clockwise from three o'clock, System.Drawing's clockwise.
		public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			using (Brush brush = newBrush())
			using (Pen pen = newPen(brush))
			{
				g.DrawArc(pen, x, y, width, height, -startAngle, -arcAngle);
			}
		}

		public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			using (Brush brush = newBrush())
			{
				g.FillPie(brush, x, y, width, height, -startAngle, -arcAngle);
			}
		}

		public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints < 2)
			{
				return;
			}
			using (Brush brush = newBrush())
			using (Pen pen = newPen(brush))
			{
				g.DrawLines(pen, points(xPoints, yPoints, nPoints));
			}
		}

		public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints < 2)
			{
				return;
			}
			using (Brush brush = newBrush())
			using (Pen pen = newPen(brush))
			{
				g.DrawPolygon(pen, points(xPoints, yPoints, nPoints));
			}
		}

		public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints < 3)
			{
				return;
			}
			using (Brush brush = newBrush())
			{
				g.FillPolygon(brush, points(xPoints, yPoints, nPoints), FillMode.Alternate);
			}
		}

		// Text, with its baseline at y.
		public override void drawString(string str, int x, int y)
		{
			drawString(str, (float)x, (float)y);
		}

		public override void drawString(string str, float x, float y)
		{
			if (str == null)
			{
				throw new java.lang.NullPointerException("String is null");
			}
			using (Brush brush = newBrush())
			{
				TextSupport.draw(g, str, font, brush, x, y);
			}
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
		public override void drawGlyphVector(font.GlyphVector gv, float x, float y)
		{
			throw new java.lang.UnsupportedOperationException("drawGlyphVector");
		}

		// Images.
		private bool drawImage(Image img, float dx1, float dy1, float dx2, float dy2, float sx1, float sy1, float sx2, float sy2, Color bgcolor)
		{
			if (img == null)
			{
				return true;
			}
			if (sx2 < sx1)
			{
				float t = sx1;
				sx1 = sx2;
				sx2 = t;
				t = dx1;
				dx1 = dx2;
				dx2 = t;
			}
			if (sy2 < sy1)
			{
				float t = sy1;
				sy1 = sy2;
				sy2 = t;
				t = dy1;
				dy1 = dy2;
				dy2 = t;
			}
			if (sx1 == sx2 || sy1 == sy2 || dx1 == dx2 || dy1 == dy2)
			{
				return true;
			}
			if (bgcolor != null)
			{
				using (Brush brush = new SolidBrush(bgcolor.toDrawing()))
				{
					g.FillRectangle(brush, global::System.Math.Min(dx1, dx2), global::System.Math.Min(dy1, dy2), global::System.Math.Abs(dx2 - dx1), global::System.Math.Abs(dy2 - dy1));
				}
			}
			global::System.Drawing.Image source = img.toDrawing();
			PointF[] destination = { new PointF(dx1, dy1), new PointF(dx2, dy1), new PointF(dx1, dy2) };
			// libgdiplus draws to destination points without the world transform, so the points are
			// mapped to device space here and drawn with no transform.
			using (Matrix matrix = userTransform.toMatrix())
			{
				matrix.TransformPoints(destination);
			}
			using (ImageAttributes attributes = new ImageAttributes())
			{
				// Edge pixels are not blended with what lies outside the source rectangle.
				attributes.SetWrapMode(WrapMode.TileFlipXY);
				lock (source)
				{
					g.ResetTransform();
					g.DrawImage(source, destination, new RectangleF(sx1, sy1, sx2 - sx1, sy2 - sy1), GraphicsUnit.Pixel, attributes);
					applyTransform();
				}
			}
			return true;
		}

		public override bool drawImage(Image img, int x, int y, image.ImageObserver observer)
		{
			return drawImage(img, x, y, null, observer);
		}

		public override bool drawImage(Image img, int x, int y, Color bgcolor, image.ImageObserver observer)
		{
			if (img == null)
			{
				return true;
			}
			int w = img.getWidth(observer);
			int h = img.getHeight(observer);
			return drawImage(img, x, y, x + w, y + h, 0, 0, w, h, bgcolor);
		}

		public override bool drawImage(Image img, int x, int y, int width, int height, image.ImageObserver observer)
		{
			return drawImage(img, x, y, width, height, null, observer);
		}

		public override bool drawImage(Image img, int x, int y, int width, int height, Color bgcolor, image.ImageObserver observer)
		{
			if (img == null)
			{
				return true;
			}
			return drawImage(img, x, y, x + width, y + height, 0, 0, img.getWidth(observer), img.getHeight(observer), bgcolor);
		}

		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, image.ImageObserver observer)
		{
			return drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, null);
		}

		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, image.ImageObserver observer)
		{
			return drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, bgcolor);
		}

		public override bool drawImage(Image img, geom.AffineTransform xform, image.ImageObserver obs)
		{
			if (img == null)
			{
				return true;
			}
			geom.AffineTransform saved = userTransform;
			userTransform = new geom.AffineTransform(saved);
			if (xform != null)
			{
				userTransform.concatenate(xform);
			}
			applyTransform();
			try
			{
				return drawImage(img, 0, 0, null, obs);
			}
			finally
			{
				userTransform = saved;
				applyTransform();
			}
		}

		public override void drawImage(image.BufferedImage img, image.BufferedImageOp op, int x, int y)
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

		public override void drawRenderedImage(image.RenderedImage img, geom.AffineTransform xform)
		{
			if (img == null)
			{
				return;
			}
			// Only a RenderedImage that is also a java.awt.Image is drawn, and any other throws,
			// whereas Java draws any RenderedImage.
			Image image = img as Image;
			if (image == null)
			{
				throw new java.lang.UnsupportedOperationException("drawRenderedImage of " + img.GetType().FullName);
			}
			drawImage(image, xform, null);
		}

		// Nothing here makes renderable images, so none can reach this graphics.
		public override void drawRenderableImage(image.renderable.RenderableImage img, geom.AffineTransform xform)
		{
			if (img != null)
			{
				throw new java.lang.UnsupportedOperationException("drawRenderableImage");
			}
		}

		// Copies device pixels under the current translation, as Java does.
		public override void copyArea(int x, int y, int width, int height, int dx, int dy)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			PointF[] corners = { new PointF(x, y), new PointF(x + width, y + height), new PointF(x + dx, y + dy) };
			using (Matrix matrix = userTransform.toMatrix())
			{
				matrix.TransformPoints(corners);
			}
			int sx = (int)global::System.Math.Round(global::System.Math.Min(corners[0].X, corners[1].X));
			int sy = (int)global::System.Math.Round(global::System.Math.Min(corners[0].Y, corners[1].Y));
			int w = (int)global::System.Math.Round(global::System.Math.Abs(corners[1].X - corners[0].X));
			int h = (int)global::System.Math.Round(global::System.Math.Abs(corners[1].Y - corners[0].Y));
			global::System.Drawing.Rectangle source = global::System.Drawing.Rectangle.Intersect(new global::System.Drawing.Rectangle(sx, sy, w, h), new global::System.Drawing.Rectangle(0, 0, target.getWidth(), target.getHeight()));
			if (source.Width <= 0 || source.Height <= 0)
			{
				return;
			}
			int ox = (int)global::System.Math.Round(corners[2].X) - sx;
			int oy = (int)global::System.Math.Round(corners[2].Y) - sy;
			g.Flush();
			using (Bitmap copy = target.bitmap.Clone(source, target.bitmap.PixelFormat))
			{
				CompositingMode mode = g.CompositingMode;
				g.ResetTransform();
				g.CompositingMode = CompositingMode.SourceCopy;
				g.DrawImage(copy, new global::System.Drawing.Rectangle(source.X + ox, source.Y + oy, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);
				g.CompositingMode = mode;
				applyTransform();
			}
		}
	}
}
