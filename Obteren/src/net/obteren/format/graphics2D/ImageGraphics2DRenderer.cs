/*
 * Draws an ImageForGraphics2D onto a Graphics2D at its stored position and display size, by one of
 * two routes. For a PostScript target from Apache XML Graphics, it scales the image itself into an
 * ARGB buffer of the display size with bilinear interpolation, then draws that buffer unscaled.
 * For any other target, it copies the image at its natural size into an ARGB buffer and lets the
 * target do the scaling.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.image;
using org.apache.xmlgraphics.java2d.ps;

namespace net.obteren.format.graphics2D
{
	public class ImageGraphics2DRenderer : java.lang.Object, IElementGraphics2DRenderer
	{
		private ImageForGraphics2D image;
		
		[LineNumberTable(new byte[]
		{
			159,
			179,
			104,
			103
		})]
		public ImageGraphics2DRenderer(ImageForGraphics2D image)
		{
			this.image = image;
		}
		
		[LineNumberTable(new byte[]
		{
			159,
			191,
			139,
			127,
			13,
			103,
			112,
			116,
			127,
			3,
			29,
			230,
			70,
			127,
			0,
			102,
			194,
			124,
			114,
			103,
			117,
			127,
			15,
			43,
			166,
			106,
			102
		})]
		public virtual int draw(Graphics2D g)
		{
			if (g is AbstractPSDocumentGraphics2D)
			{
				// f2i truncates the display width and height to int, so 120.7 becomes 120.
				BufferedImage bufferedImage = new BufferedImage(ByteCodeHelper.f2i(image.getWidth()), ByteCodeHelper.f2i(image.getHeight()), 2);
				Graphics2D graphics2D = bufferedImage.createGraphics();
				graphics2D.setRenderingHint(RenderingHints.KEY_INTERPOLATION, RenderingHints.VALUE_INTERPOLATION_BILINEAR);
				graphics2D.drawImage(image.getImage(), 0, 0, ByteCodeHelper.f2i(image.getWidth()), ByteCodeHelper.f2i(image.getHeight()), 0, 0, image.getImage().getWidth(null), image.getImage().getHeight(null), null);
				g.drawImage(bufferedImage, image.getXPos(), image.getYPos(), null);
				graphics2D.dispose();
				return 0;
			}
			BufferedImage bufferedImage2 = new BufferedImage(image.getImage().getWidth(null), image.getImage().getHeight(null), 2);
			java.awt.Graphics bufferedGraph = bufferedImage2.getGraphics();
			bufferedGraph.drawImage(image.getImage(), 0, 0, null);
			g.drawImage(bufferedImage2, image.getXPos(), image.getYPos(), ByteCodeHelper.f2i(image.getWidth()), ByteCodeHelper.f2i(image.getHeight()), null);
			g.drawRect(0, 0, 0, 0);
			bufferedGraph.dispose();
			return 0;
		}
	}
}
