// Replacement for the Java runtime (JDK): javax.imageio.ImageIO, images written as PNG, JPEG, BMP, GIF or TIFF by System.Drawing's encoders.

using global::System.Drawing.Imaging;

namespace javax.imageio
{
	public sealed class ImageIO : java.lang.Object
	{
		private ImageIO()
		{
		}

		private static ImageFormat formatOf(string formatName)
		{
			switch (formatName.ToLowerInvariant())
			{
				case "png":
					return ImageFormat.Png;
				case "jpg":
				case "jpeg":
					return ImageFormat.Jpeg;
				case "bmp":
					return ImageFormat.Bmp;
				case "gif":
					return ImageFormat.Gif;
				case "tif":
				case "tiff":
					return ImageFormat.Tiff;
				default:
					return null;
			}
		}

		// False when no writer takes the format, or (as Java's JPEG and BMP writers) the image has alpha.
		public static bool write(java.awt.image.RenderedImage im, string formatName, java.io.OutputStream output)
		{
			if (im == null)
			{
				throw new java.lang.IllegalArgumentException("im == null!");
			}
			if (formatName == null)
			{
				throw new java.lang.IllegalArgumentException("formatName == null!");
			}
			if (output == null)
			{
				throw new java.lang.IllegalArgumentException("output == null!");
			}
			java.awt.image.BufferedImage image = im as java.awt.image.BufferedImage;
			ImageFormat format = formatOf(formatName);
			if (image == null || format == null)
			{
				return false;
			}
			if ((format.Equals(ImageFormat.Jpeg) || format.Equals(ImageFormat.Bmp)) && java.awt.image.BufferedImage.hasAlpha(image.getType()))
			{
				return false;
			}
			byte[] bytes;
			try
			{
				using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream())
				{
					lock (image.bitmap)
					{
						if (format.Equals(ImageFormat.Jpeg))
						{
							saveJpeg(image.bitmap, stream);
						}
						else
						{
							image.bitmap.Save(stream, format);
						}
					}
					bytes = stream.ToArray();
				}
			}
			catch (global::System.Runtime.InteropServices.ExternalException e)
			{
				throw new java.io.IOException("Cannot write the image as " + formatName, e);
			}
			output.write(bytes, 0, bytes.Length);
			return true;
		}

		// Java's JPEG writer uses a quality of 0.75 by default.
		private static void saveJpeg(global::System.Drawing.Bitmap bitmap, global::System.IO.Stream stream)
		{
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
			{
				if (codec.FormatID == ImageFormat.Jpeg.Guid)
				{
					using (EncoderParameters parameters = new EncoderParameters(1))
					{
						parameters.Param[0] = new EncoderParameter(Encoder.Quality, 75L);
						bitmap.Save(stream, codec, parameters);
						return;
					}
				}
			}
			bitmap.Save(stream, ImageFormat.Jpeg);
		}
	}
}
