// Replacement for the Java runtime (JDK): java.awt.image.BufferedImage, an image of pixels held in a System.Drawing Bitmap.

using global::System.Drawing;
using GdiGraphics = global::System.Drawing.Graphics;
using global::System.Drawing.Imaging;

namespace java.awt.image
{
	public class BufferedImage : java.awt.Image, RenderedImage
	{
		public const int TYPE_INT_RGB = 1;
		public const int TYPE_INT_ARGB = 2;

		private readonly int imageType;
		internal readonly Bitmap bitmap;

		// Types with alpha (ARGB, ARGB_PRE, 4BYTE_ABGR and its PRE form) keep it; the other Java types are opaque.
		public BufferedImage(int width, int height, int imageType)
		{
			if (imageType < 1 || imageType > 13)
			{
				throw new java.lang.IllegalArgumentException("Unknown image type " + imageType);
			}
			if (width <= 0 || height <= 0)
			{
				throw new java.lang.IllegalArgumentException("Width (" + width + ") and height (" + height + ") cannot be <= 0");
			}
			this.imageType = imageType;
			bitmap = new Bitmap(width, height, hasAlpha(imageType) ? PixelFormat.Format32bppArgb : PixelFormat.Format32bppRgb);
			bitmap.SetResolution(96f, 96f);
			if (!hasAlpha(imageType))
			{
				// Opaque images start black, as in Java.
				using (GdiGraphics g = GdiGraphics.FromImage(bitmap))
				{
					g.Clear(global::System.Drawing.Color.Black);
				}
			}
		}

		// An image over a decoded picture (ImageIO.read).
		internal BufferedImage(Bitmap bitmap, int imageType)
		{
			this.bitmap = bitmap;
			this.imageType = imageType;
		}

		internal static bool hasAlpha(int imageType)
		{
			return imageType == TYPE_INT_ARGB || imageType == 3 || imageType == 6 || imageType == 7;
		}

		internal int getType()
		{
			return imageType;
		}

		public virtual int getWidth()
		{
			return bitmap.Width;
		}

		public virtual int getHeight()
		{
			return bitmap.Height;
		}

		public override int getWidth(ImageObserver observer)
		{
			return bitmap.Width;
		}

		public override int getHeight(ImageObserver observer)
		{
			return bitmap.Height;
		}

		// The pixel as 0xAARRGGBB in the default sRGB model.
		public virtual int getRGB(int x, int y)
		{
			checkCoordinate(x, y);
			lock (bitmap)
			{
				int argb = bitmap.GetPixel(x, y).ToArgb();
				return hasAlpha(imageType) ? argb : argb | unchecked((int)0xFF000000);
			}
		}

		public virtual void setRGB(int x, int y, int rgb)
		{
			checkCoordinate(x, y);
			lock (bitmap)
			{
				bitmap.SetPixel(x, y, global::System.Drawing.Color.FromArgb(hasAlpha(imageType) ? rgb : rgb | unchecked((int)0xFF000000)));
			}
		}

		private void checkCoordinate(int x, int y)
		{
			if (x < 0 || y < 0 || x >= bitmap.Width || y >= bitmap.Height)
			{
				throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
			}
		}

		public virtual java.awt.Graphics2D createGraphics()
		{
			return new java.awt.DrawingGraphics2D(this);
		}

		public virtual java.awt.Graphics getGraphics()
		{
			return createGraphics();
		}

		internal override global::System.Drawing.Image toDrawing()
		{
			return bitmap;
		}
	}
}
