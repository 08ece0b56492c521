// Replacement for the Java runtime (JDK): javax.imageio.ImageIO, images read by System.Drawing's decoders and written as PNG, JPEG, BMP, GIF or TIFF by its encoders.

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

		// The picture in the stream as an image (PNG, JPEG, BMP, GIF, TIFF as System.Drawing decodes them); null when
		// no decoder takes it, as Java returns when no reader does. The stream is read to its end and not closed.
		public static java.awt.image.BufferedImage read(java.io.InputStream input)
		{
			if (input == null)
			{
				throw new java.lang.IllegalArgumentException("input == null!");
			}
			global::System.IO.MemoryStream data = new global::System.IO.MemoryStream(java.io.Streams.readAll(input));
			global::System.Drawing.Bitmap bitmap;
			try
			{
				using (global::System.Drawing.Image decoded = global::System.Drawing.Image.FromStream(data))
				{
					// A copy of its own, so the image does not hang on the stream it came from.
					bitmap = new global::System.Drawing.Bitmap(decoded);
				}
			}
			catch (global::System.ArgumentException)
			{
				return null;
			}
			catch (global::System.Runtime.InteropServices.ExternalException)
			{
				return null;
			}
			bool alpha = global::System.Drawing.Image.IsAlphaPixelFormat(bitmap.PixelFormat);
			return new java.awt.image.BufferedImage(bitmap, alpha ? java.awt.image.BufferedImage.TYPE_INT_ARGB : java.awt.image.BufferedImage.TYPE_INT_RGB);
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
