// Replacement for Apache Commons Imaging: org.apache.commons.imaging.formats.png.PngImageParser, the members the engine
// calls. PNG pixels are decoded by System.Drawing and encoded by the Java runtime replacement's ImageIO; the
// resolution of the parameters is written as the PNG pHYs chunk (pixels per metre).

namespace org.apache.commons.imaging.formats.png
{
	public class PngImageParser : java.lang.Object
	{
		private static readonly byte[] SIGNATURE = { 137, 80, 78, 71, 13, 10, 26, 10 };

		public PngImageParser()
		{
		}

		// The image's pixels; an image with an alpha channel gives an ARGB image, any other an RGB one.
		public virtual java.awt.image.BufferedImage getBufferedImage(org.apache.commons.imaging.common.bytesource.ByteSourceArray byteSource, PngImagingParameters parameters)
		{
			byte[] bytes = byteSource.getAll();
			if (bytes == null || bytes.Length < SIGNATURE.Length || !startsWithSignature(bytes))
			{
				throw new ImageReadException("Png: Not a Valid PNG File");
			}
			global::System.Drawing.Bitmap decoded;
			try
			{
				decoded = new global::System.Drawing.Bitmap(new global::System.IO.MemoryStream(bytes));
			}
			catch (global::System.ArgumentException e)
			{
				throw new ImageReadException("Png: cannot decode the image: " + e.Message, e);
			}
			using (decoded)
			{
				int width = decoded.Width;
				int height = decoded.Height;
				bool alpha = global::System.Drawing.Image.IsAlphaPixelFormat(decoded.PixelFormat);
				java.awt.image.BufferedImage image = new java.awt.image.BufferedImage(width, height, alpha ? java.awt.image.BufferedImage.TYPE_INT_ARGB : java.awt.image.BufferedImage.TYPE_INT_RGB);
				int[] pixels = new int[width * height];
				global::System.Drawing.Imaging.BitmapData data = decoded.LockBits(new global::System.Drawing.Rectangle(0, 0, width, height), global::System.Drawing.Imaging.ImageLockMode.ReadOnly, global::System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				try
				{
					for (int y = 0; y < height; y++)
					{
						global::System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * width, width);
					}
				}
				finally
				{
					decoded.UnlockBits(data);
				}
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						image.setRGB(x, y, pixels[y * width + x]);
					}
				}
				return image;
			}
		}

		// Writes the image as PNG, with a pHYs chunk for the parameters' pixel density when one is set.
		public virtual void writeImage(java.awt.image.BufferedImage image, java.io.OutputStream os, PngImagingParameters parameters)
		{
			java.io.ByteArrayOutputStream encoded = new java.io.ByteArrayOutputStream();
			try
			{
				if (!javax.imageio.ImageIO.write(image, "png", encoded))
				{
					throw new ImageWriteException("Png: the image cannot be encoded");
				}
			}
			catch (java.io.IOException e)
			{
				throw new ImageWriteException("Png: " + e.getMessage(), e);
			}
			PixelDensity density = parameters == null ? null : parameters.getPixelDensity();
			byte[] png = encoded.toByteArray();
			if (density == null)
			{
				os.write(png);
				return;
			}
			byte[] physData = new byte[9];
			putInt(physData, 0, (int)global::System.Math.Round(density.horizontalDensityMetres(), global::System.MidpointRounding.AwayFromZero));
			putInt(physData, 4, (int)global::System.Math.Round(density.verticalDensityMetres(), global::System.MidpointRounding.AwayFromZero));
			physData[8] = 1;
			// The chunks are copied in order without any pHYs of the encoder; the new pHYs follows IHDR, before IDAT.
			os.write(png, 0, SIGNATURE.Length);
			int pos = SIGNATURE.Length;
			while (pos + 12 <= png.Length)
			{
				int length = getInt(png, pos);
				string type = global::System.Text.Encoding.ASCII.GetString(png, pos + 4, 4);
				int chunkSize = length + 12;
				if (type != "pHYs")
				{
					os.write(png, pos, chunkSize);
				}
				if (type == "IHDR")
				{
					writeChunk(os, "pHYs", physData);
				}
				pos += chunkSize;
			}
		}

		private static bool startsWithSignature(byte[] bytes)
		{
			for (int i = 0; i < SIGNATURE.Length; i++)
			{
				if (bytes[i] != SIGNATURE[i])
				{
					return false;
				}
			}
			return true;
		}

		private static void writeChunk(java.io.OutputStream os, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			putInt(chunk, 0, data.Length);
			global::System.Text.Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
			global::System.Array.Copy(data, 0, chunk, 8, data.Length);
			// The CRC covers the chunk type and data.
			java.util.zip.CRC32 crc = new java.util.zip.CRC32();
			byte[] typeAndData = new byte[data.Length + 4];
			global::System.Array.Copy(chunk, 4, typeAndData, 0, typeAndData.Length);
			crc.update(typeAndData);
			putInt(chunk, data.Length + 8, (int)crc.getValue());
			os.write(chunk);
		}

		private static void putInt(byte[] bytes, int offset, int value)
		{
			bytes[offset] = (byte)(value >> 24);
			bytes[offset + 1] = (byte)(value >> 16);
			bytes[offset + 2] = (byte)(value >> 8);
			bytes[offset + 3] = (byte)value;
		}

		private static int getInt(byte[] bytes, int offset)
		{
			return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
		}
	}
}
