/*
 * Holds one picture ready for Java 2D drawing. The constructor passes the raw image bytes and the
 * formatsNoWmf list through ImageHandler.bitmapToBitmap, decodes the result into a java.awt.Image,
 * and keeps the display position and size. Renderers such as ImageGraphics2DRenderer read these
 * through the getters.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env.image;
using net.obteren.util;
using java.awt.image;

namespace net.obteren.format.graphics2D
{
	public class ImageForGraphics2D : java.lang.Object
	{
		private java.awt.Image jImage; //This is the image used in java2D.
		
		private int xPos;
		
		private int yPos;
		
		private int dispHeight;
		
		private int dispWidth;
		
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int[] formatsNoWmf;
		
		[LineNumberTable(57)]
		static ImageForGraphics2D()
		{
			formatsNoWmf = new int[] { 1, 4, 5, 2, 3 };
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}
		
		/// <summary>
		/// Takes h before w, and stores both as the display size; defaultDPI is used for both axes.
		/// The constructor is declared to throw java.io.IOException.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			23,
			104,
			117,
			119,
			103,
			104,
			104,
			104
		})]
		[ThrowsAttribute(new string[]
		{
			"java.io.IOException"
		})]
		public ImageForGraphics2D(byte[] data, int format, int x, int y, int h, int w, int defaultDPI)
		{
			FullImage fullImage = ImageHandler.bitmapToBitmap(data, format, formatsNoWmf, defaultDPI, defaultDPI, w, h);
			jImage = ImageHandler.bitmapToImage(fullImage.getData(), fullImage.getFormat());
			xPos = x;
			yPos = y;
			dispWidth = w;
			dispHeight = h;
		}
		
		public virtual java.awt.Image getImage()
		{
			return jImage;
		}
		
		public virtual int getXPos()
		{
			return xPos;
		}
		
		public virtual int getYPos()
		{
			return yPos;
		}
		
		/// <summary>
		/// The display size is kept as an int and only widened to float here.
		/// </summary>
		public virtual float getHeight()
		{
			return dispHeight;
		}
		
		public virtual float getWidth()
		{
			return dispWidth;
		}
	}
}
