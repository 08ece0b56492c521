// Replacement for the Java runtime (JDK): java.awt.Graphics, the drawing surface; project classes subclass it through Graphics2D, so its members are abstract or virtual as in Java.

using global::System.Drawing;

namespace java.awt
{
	public abstract class Graphics : java.lang.Object
	{
		protected Graphics()
		{
		}

		public abstract Graphics create();

		public virtual Graphics create(int x, int y, int width, int height)
		{
			Graphics g = create();
			if (g == null)
			{
				return null;
			}
			g.translate(x, y);
			g.clipRect(0, 0, width, height);
			return g;
		}

		public abstract void translate(int x, int y);

		public abstract Color getColor();

		public abstract void setColor(Color c);

		public abstract void setPaintMode();

		public abstract void setXORMode(Color c1);

		public abstract Font getFont();

		public abstract void setFont(Font font);

		public virtual FontMetrics getFontMetrics()
		{
			return getFontMetrics(getFont());
		}

		public abstract FontMetrics getFontMetrics(Font f);

		public abstract Rectangle getClipBounds();

		public abstract void clipRect(int x, int y, int width, int height);

		public abstract void setClip(int x, int y, int width, int height);

		public abstract Shape getClip();

		public abstract void setClip(Shape clip);

		public abstract void copyArea(int x, int y, int width, int height, int dx, int dy);

		public abstract void drawLine(int x1, int y1, int x2, int y2);

		public abstract void fillRect(int x, int y, int width, int height);

		public virtual void drawRect(int x, int y, int width, int height)
		{
			if (width < 0 || height < 0)
			{
				return;
			}
			if (height == 0 || width == 0)
			{
				drawLine(x, y, x + width, y + height);
			}
			else
			{
				drawLine(x, y, x + width - 1, y);
				drawLine(x + width, y, x + width, y + height - 1);
				drawLine(x + width, y + height, x + 1, y + height);
				drawLine(x, y + height, x, y + 1);
			}
		}

		public abstract void clearRect(int x, int y, int width, int height);

		public abstract void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);

		public abstract void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);

		public virtual void draw3DRect(int x, int y, int width, int height, bool raised)
		{
			Color c = getColor();
			Color brighter = c.brighter();
			Color darker = c.darker();
			setColor(raised ? brighter : darker);
			drawLine(x, y, x, y + height);
			drawLine(x + 1, y, x + width - 1, y);
			setColor(raised ? darker : brighter);
			drawLine(x + 1, y + height, x + width, y + height);
			drawLine(x + width, y, x + width, y + height - 1);
			setColor(c);
		}

		public virtual void fill3DRect(int x, int y, int width, int height, bool raised)
		{
			Color c = getColor();
			Color brighter = c.brighter();
			Color darker = c.darker();
			if (!raised)
			{
				setColor(darker);
			}
			fillRect(x + 1, y + 1, width - 2, height - 2);
			setColor(raised ? brighter : darker);
			drawLine(x, y, x, y + height - 1);
			drawLine(x + 1, y, x + width - 2, y);
			setColor(raised ? darker : brighter);
			drawLine(x + 1, y + height - 1, x + width - 1, y + height - 1);
			drawLine(x + width - 1, y, x + width - 1, y + height - 2);
			setColor(c);
		}

		public abstract void drawOval(int x, int y, int width, int height);

		public abstract void fillOval(int x, int y, int width, int height);

		public abstract void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle);

		public abstract void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle);

		public abstract void drawPolyline(int[] xPoints, int[] yPoints, int nPoints);

		public abstract void drawPolygon(int[] xPoints, int[] yPoints, int nPoints);

		public virtual void drawPolygon(Polygon p)
		{
			drawPolygon(p.xpoints, p.ypoints, p.npoints);
		}

		public abstract void fillPolygon(int[] xPoints, int[] yPoints, int nPoints);

		public virtual void fillPolygon(Polygon p)
		{
			fillPolygon(p.xpoints, p.ypoints, p.npoints);
		}

		public abstract void drawString(string str, int x, int y);

		public abstract void drawString(java.text.AttributedCharacterIterator iterator, int x, int y);

		public virtual void drawChars(char[] data, int offset, int length, int x, int y)
		{
			drawString(new string(data, offset, length), x, y);
		}

		// Each byte is one ISO-8859-1 character, as Java's String(byte[], int hibyte, ...) makes it.
		public virtual void drawBytes(byte[] data, int offset, int length, int x, int y)
		{
			char[] chars = new char[length];
			for (int i = 0; i < length; i++)
			{
				chars[i] = (char)(data[offset + i] & 0xFF);
			}
			drawString(new string(chars), x, y);
		}

		public abstract bool drawImage(Image img, int x, int y, image.ImageObserver observer);

		public abstract bool drawImage(Image img, int x, int y, int width, int height, image.ImageObserver observer);

		public abstract bool drawImage(Image img, int x, int y, Color bgcolor, image.ImageObserver observer);

		public abstract bool drawImage(Image img, int x, int y, int width, int height, Color bgcolor, image.ImageObserver observer);

		public abstract bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, image.ImageObserver observer);

		public abstract bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, image.ImageObserver observer);

		/// <summary>
		/// Java's Graphics overrides finalize to call dispose; this stub has no such override.
		/// </summary>
		public abstract void dispose();

		// Deprecated in Java, as IKVM marks it.
		[global::System.Obsolete]
		public virtual Rectangle getClipRect()
		{
			return getClipBounds();
		}

		public virtual bool hitClip(int x, int y, int width, int height)
		{
			Rectangle clip = getClipBounds();
			if (clip == null)
			{
				return true;
			}
			// Java widens these values to double before adding them, but here they are int sums,
			// so values near int.MaxValue can wrap and change the answer.
			return width > 0 && height > 0 && clip.width > 0 && clip.height > 0
				&& x < clip.x + clip.width && x + width > clip.x && y < clip.y + clip.height && y + height > clip.y;
		}

		/// <summary>
		/// When there is no clip and r is null, this stub returns null, unlike Java, which throws
		/// NullPointerException; with a clip, a null r fails at the first assignment.
		/// </summary>
		public virtual Rectangle getClipBounds(Rectangle r)
		{
			Rectangle clip = getClipBounds();
			if (clip != null)
			{
				r.x = clip.x;
				r.y = clip.y;
				r.width = clip.width;
				r.height = clip.height;
			}
			return r;
		}

		// The first n points of two coordinate arrays as System.Drawing points.
		internal static PointF[] points(int[] xPoints, int[] yPoints, int nPoints)
		{
			PointF[] points = new PointF[nPoints];
			for (int i = 0; i < nPoints; i++)
			{
				points[i] = new PointF(xPoints[i], yPoints[i]);
			}
			return points;
		}
	}
}
