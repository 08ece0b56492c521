/*
 * Trims the border of pure white from an image. cropWhitespace scans rows from the top and the
 * bottom, then columns from the left and the right, until each scan meets a pixel whose ARGB value
 * is not opaque white. It then copies the remaining rectangle into a new ARGB image. When no bound
 * moves, it returns the source image itself rather than a copy.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.lang;
using net.obteren.env;
using java.awt;
using java.awt.image;

namespace net.obteren.format.graphics2D
{
	public class Graphics2DUtils : java.lang.Object
	{
		
		[LineNumberTable(19)]
		public Graphics2DUtils()
		{
		}
		
		[LineNumberTable(new byte[]
		{
			159,
			166,
			98,
			98,
			107,
			107,
			116,
			98,
			226,
			61,
			230,
			69,
			99,
			98,
			226,
			56,
			230,
			75,
			105,
			98,
			111,
			109,
			117,
			98,
			226,
			61,
			232,
			69,
			99,
			98,
			226,
			56,
			230,
			75,
			98,
			98,
			109,
			109,
			118,
			98,
			226,
			61,
			232,
			69,
			99,
			98,
			227,
			56,
			232,
			75,
			106,
			98,
			113,
			109,
			118,
			98,
			226,
			61,
			232,
			69,
			99,
			98,
			228,
			56,
			232,
			76,
			125,
			101,
			162,
			111,
			159,
			2
		})]
		public static BufferedImage cropWhitespace(BufferedImage src)
		{
			// top ends at the index of the last all-white row before the first row holding another
			// color; with rows 0 and 1 white and row 2 not, top is 1.
			int top = 0;
			bool found = false;
			for (int row = 0; row < src.getHeight(); row++)
			{
				for (int col = 0; col < src.getWidth(); col++)
				{
					if (src.getRGB(col, row) != Color.white.getRGB())
					{
						found = true;
						break;
					}
				}
				if (found)
				{
					break;
				}
				top = row;
			}
			
			int bottom = src.getHeight();
			found = false;
			// bottom is an exclusive end: with height 10 and rows 8 and 9 white, it becomes 8. The
			// scan stops above top + 1, so it never crosses the top bound.
			for (int row = src.getHeight() - 1; row > top + 1; row--)
			{
				for (int col = 0; col < src.getWidth(); col++)
				{
					if (src.getRGB(col, row) != Color.white.getRGB())
					{
						found = true;
						break;
					}
				}
				if (found)
				{
					break;
				}
				bottom = row;
			}
			
			int left = 0;
			found = false;
			for (int col = 0; col < src.getWidth(); col++)
			{
				for (int row = 0; row < src.getHeight(); row++)
				{
					if (src.getRGB(col, row) != Color.white.getRGB())
					{
						found = true;
						break;
					}
				}
				if (found)
				{
					break;
				}
				left = col;
			}
			
			int right = src.getWidth();
			found = false;
			for (int col = src.getWidth() - 1; col > left + 1; col--)
			{
				for (int row = 0; row < src.getHeight(); row++)
				{
					if (src.getRGB(col, row) != Color.white.getRGB())
					{
						found = true;
						break;
					}
				}
				if (found)
				{
					break;
				}
				right = col;
			}
			
			// No bound moved, so the caller gets the same src object back, not a copy.
			if (top == 0 && left == 0 && bottom == src.getHeight() && right == src.getWidth())
			{
				TRAP.trap();
				return src;
			}
			// Type 2 is TYPE_INT_ARGB; drawImage maps the source rectangle from left to right and
			// top to bottom one to one onto the new image's origin.
			BufferedImage bufferedImage = new BufferedImage(right - left, bottom - top, 2);
			bufferedImage.getGraphics().drawImage(src, 0, 0, right - left, bottom - top, left, top, right, bottom, null);
			return bufferedImage;
		}
	}
}
