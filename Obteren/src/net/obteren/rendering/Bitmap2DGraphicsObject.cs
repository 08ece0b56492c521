/*
 * Renders a scalable 2D object into an in-memory ARGB image. Construction computes a DPI, converts
 * the width and height to pixel sizes at that DPI, creates the image and its Graphics2D, and sets
 * up scaling. The graphics and an optional background colour are then passed to the base setup.
 * The finished image can be read directly or encoded as PNG bytes, and dispose releases the
 * graphics and drops the image.
 */
using net.obteren.env.graphics;
namespace net.obteren.rendering
{
	public class Bitmap2DGraphicsObject:Scalable2DObject
	{
		private java.awt.image.BufferedImage image;
		
		public Bitmap2DGraphicsObject(int width, int height):base(width, height)
		{
			initializeClass(width, height);
			// initializeClass must run first because it assigns graphics, which is passed here.
			initializeBaseClass(width, height, graphics, null);
		}
		
		private void  initializeClass(int width, int height)
		{
			int dpi = computeDPI(DEFAULT_DPI);
			graphics = createGraphicsObject(width, height, dpi);
			initializeScaling(graphics, dpi);
		}
		
		private java.awt.Graphics2D createGraphicsObject(int width, int height, int dpi)
		{
			// Sizes are turned into pixels at the chosen DPI, with EMUS_PER_INCH as the units per
			// inch.
			int pix_x = calculatePixelSize(width, dpi, EMUS_PER_INCH);
			int pix_y = calculatePixelSize(height, dpi, EMUS_PER_INCH);
			// Create an image to use for the graphics object.
			image = new java.awt.image.BufferedImage(pix_x, pix_y, java.awt.image.BufferedImage.TYPE_INT_ARGB);
			
			
			// Grab the graphics object and 'draw' the layout to it.
			return image.createGraphics();
		}
		public virtual java.awt.image.BufferedImage getImage()
		{
			return image;
		}
		
		public Bitmap2DGraphicsObject(int width, int height, java.awt.Color backgroundColor):base(width, height)
		{
			initializeClass(width, height);
			initializeBaseClass(width, height, graphics, backgroundColor);
		}
		
		/// <summary>
		/// After dispose, image is null and ImageIO.write rejects it, so PNG export only works
		/// before disposal.
		/// </summary>
		public virtual byte[] getImageAsPng()
		{
			java.io.ByteArrayOutputStream baos = new java.io.ByteArrayOutputStream();
			javax.imageio.ImageIO.write(image, "png", baos);
			baos.flush();
			return baos.toByteArray();
		}
		
		public override void  dispose()
		{
			graphics.dispose();
			image = null;
		}
	}
}
