// Replacement for the Java runtime (JDK): java.awt.Graphics2D, the 2D drawing surface; project classes subclass it, so its members are abstract or virtual as in Java.

namespace java.awt
{
	public abstract class Graphics2D : Graphics
	{
		protected Graphics2D()
		{
		}

		public override void draw3DRect(int x, int y, int width, int height, bool raised)
		{
			Paint p = getPaint();
			Color c = getColor();
			Color brighter = c.brighter();
			Color darker = c.darker();
			setColor(raised ? brighter : darker);
			fillRect(x, y, 1, height + 1);
			fillRect(x + 1, y, width - 1, 1);
			setColor(raised ? darker : brighter);
			fillRect(x + 1, y + height, width, 1);
			fillRect(x + width, y, 1, height);
			setPaint(p);
		}

		public override void fill3DRect(int x, int y, int width, int height, bool raised)
		{
			Paint p = getPaint();
			Color c = getColor();
			Color brighter = c.brighter();
			Color darker = c.darker();
			if (!raised)
			{
				setColor(darker);
			}
			else if (p != c)
			{
				setColor(c);
			}
			fillRect(x + 1, y + 1, width - 2, height - 2);
			setColor(raised ? brighter : darker);
			fillRect(x, y, 1, height);
			fillRect(x + 1, y, width - 2, 1);
			setColor(raised ? darker : brighter);
			fillRect(x + 1, y + height - 1, width - 1, 1);
			fillRect(x + width - 1, y, 1, height - 1);
			setPaint(p);
		}

		public abstract void draw(Shape s);

		public abstract bool drawImage(Image img, geom.AffineTransform xform, image.ImageObserver obs);

		public abstract void drawImage(image.BufferedImage img, image.BufferedImageOp op, int x, int y);

		public abstract void drawRenderedImage(image.RenderedImage img, geom.AffineTransform xform);

		public abstract void drawRenderableImage(image.renderable.RenderableImage img, geom.AffineTransform xform);

		public abstract void drawString(string str, float x, float y);

		public abstract void drawString(java.text.AttributedCharacterIterator iterator, float x, float y);

		public abstract void drawGlyphVector(font.GlyphVector g, float x, float y);

		public abstract void fill(Shape s);

		public abstract bool hit(Rectangle rect, Shape s, bool onStroke);

		public abstract GraphicsConfiguration getDeviceConfiguration();

		public abstract void setComposite(Composite comp);

		public abstract void setPaint(Paint paint);

		public abstract void setStroke(Stroke s);

		public abstract void setRenderingHint(RenderingHints.Key hintKey, object hintValue);

		public abstract object getRenderingHint(RenderingHints.Key hintKey);

		public abstract void setRenderingHints(java.util.Map hints);

		public abstract void addRenderingHints(java.util.Map hints);

		public abstract RenderingHints getRenderingHints();

		public abstract void translate(double tx, double ty);

		public abstract void rotate(double theta);

		public abstract void rotate(double theta, double x, double y);

		public abstract void scale(double sx, double sy);

		public abstract void shear(double shx, double shy);

		public abstract void transform(geom.AffineTransform Tx);

		public abstract void setTransform(geom.AffineTransform Tx);

		public abstract geom.AffineTransform getTransform();

		public abstract Paint getPaint();

		public abstract Composite getComposite();

		public abstract void setBackground(Color color);

		public abstract Color getBackground();

		public abstract Stroke getStroke();

		public abstract void clip(Shape s);

		public abstract font.FontRenderContext getFontRenderContext();
	}
}
