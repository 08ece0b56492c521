using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;

using BufferedImage = java.awt.image.BufferedImage;
using FullImage = net.obteren.util.FullImage;
using HtmlImage = net.obteren.format.htm.HtmlImage;
using ImageInfo = net.obteren.util.ImageInfo;

namespace net.obteren.env.image
{
	/// <summary>
	/// Reads, converts and writes the pictures of a document. Formats are the bitmap types of
	/// HtmlImage: 1 png, 2 jpg, 3 tif, 4 bmp, 5 gif, 6 wmf, 7 wmz, 8 emf, 9 emz, 10 svg, 11 pdf, 12 eps
	/// (wmz and emz are gzipped metafiles). Sizes of pictures in a document are in twips.
	/// </summary>
	public class ImageHandler : java.lang.Object
	{
		private const int TWIPS_PER_INCH = 1440;

		/// <summary>
		/// True if a picture of this file extension can be put in a document.
		/// </summary>
		public static bool CanHandle(string extension)
		{
			return extension != null && HtmlImage.stringToTypeNoError(extension) != 0;
		}

		/// <summary>
		/// Unzips a wmz or emz picture.
		/// </summary>
		public static byte[] decompressWmf(byte[] data)
		{
			try
			{
				using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
				using (MemoryStream result = new MemoryStream())
				{
					zip.CopyTo(result);
					return result.ToArray();
				}
			}
			catch (InvalidDataException ex)
			{
				throw new java.io.IOException("Not a compressed metafile: " + ex.Message);
			}
		}

		/// <summary>
		/// Gives the name the extension of the format its data is in.
		/// </summary>
		public static string ensureCorrectExtension(string name, byte[] data)
		{
			int format = detectFormat(data);
			if (format == 0 || format == HtmlImage.stringToTypeNoError(name))
			{
				return name;
			}
			int dot = name.LastIndexOf('.');
			int slash = Math.Max(name.LastIndexOf('/'), name.LastIndexOf('\\'));
			string stem = dot > slash ? name.Substring(0, dot) : name;
			return stem + "." + HtmlImage.typeToStr(format);
		}

		public static ImageInfo readBitmapHeader(byte[] data, int format)
		{
			return readBitmapHeader(data, format, 0, 0);
		}

		/// <summary>
		/// Reads the size in pixels and the resolution of a picture. </summary>
		/// <param name="format"> its bitmap type, 0 to read it from the data </param>
		/// <param name="dpiX"> the resolution given when the picture holds none (0: unknown) </param>
		public static ImageInfo readBitmapHeader(byte[] data, int format, int dpiX, int dpiY)
		{
			if (data == null || data.Length == 0)
			{
				throw new java.io.IOException("No image data");
			}
			int detected = detectFormat(data);
			if (format == 0 || (detected != 0 && !(format == 7 && detected == 6) && !(format == 9 && detected == 8)))
			{
				format = detected;
			}
			switch (format)
			{
				case 1:
					return readPngHeader(data, dpiX, dpiY);
				case 2:
					return readJpegHeader(data, dpiX, dpiY);
				case 4:
					return readBmpHeader(data, dpiX, dpiY);
				case 5:
					return new ImageInfo(readLittle16(data, 6), readLittle16(data, 8), dpiX, dpiY, 5);
				case 3:
					using (Image image = decode(data))
					{
						return new ImageInfo(image.Width, image.Height, (int)Math.Round(image.HorizontalResolution), (int)Math.Round(image.VerticalResolution), 3);
					}
				case 6:
				case 8:
					return readMetafileHeader(data, format, dpiX, dpiY);
				case 7:
				case 9:
					ImageInfo info = readMetafileHeader(decompressWmf(data), format - 1, dpiX, dpiY);
					return new ImageInfo(info.getSizeX(), info.getSizeY(), info.getDpiX(), info.getDpiY(), format);
				case 10:
				case 11:
				case 12:
					// drawn by their own renderers; the size is the one the document gives them
					return new ImageInfo(0, 0, dpiX, dpiY, format);
				default:
					throw new java.io.IOException("Unknown image format");
			}
		}

		/// <summary>
		/// Gives the picture in one of the formats asked for, a metafile drawn at the size of its box. </summary>
		/// <param name="formats"> the formats the caller takes, in the order preferred </param>
		/// <param name="width"> the box the picture is shown in (twips), 0 for the picture's own size </param>
		public static FullImage bitmapToBitmap(byte[] data, int format, int[] formats, int dpiX, int dpiY, int width, int height)
		{
			if (format == 0)
			{
				format = detectFormat(data);
			}
			if (Array.IndexOf(formats, format) >= 0)
			{
				return new FullImage(readBitmapHeader(data, format, dpiX, dpiY), data);
			}
			if ((format == 7 || format == 9) && Array.IndexOf(formats, format - 1) >= 0)
			{
				byte[] unzipped = decompressWmf(data);
				return new FullImage(readBitmapHeader(unzipped, format - 1, dpiX, dpiY), unzipped);
			}
			int target = 1;
			foreach (int f in formats)
			{
				if (imageFormat(f) != null)
				{
					target = f;
					break;
				}
			}
			using (Bitmap bitmap = toBitmap(data, format, dpiX, dpiY, width, height))
			{
				byte[] result = encode(bitmap, target);
				return new FullImage(readBitmapHeader(result, target, dpiX, dpiY), result);
			}
		}

		/// <summary>
		/// Scales, crops, flips and turns a picture. The crop is in pixels of the picture, the rotation
		/// in degrees clockwise. A bitmap keeps its format, other pictures become png.
		/// </summary>
		public static FullImage transformBitmap(byte[] data, int format, float scaleX, float scaleY, int cropLeft, int cropTop, int cropRight, int cropBottom, bool flipHorz, bool flipVert, int rotation)
		{
			if (format == 0)
			{
				format = detectFormat(data);
			}
			int target = imageFormat(format) != null ? format : 1;
			using (Bitmap source = toBitmap(data, format, 0, 0, 0, 0))
			{
				int srcWidth = Math.Max(1, source.Width - cropLeft - cropRight);
				int srcHeight = Math.Max(1, source.Height - cropTop - cropBottom);
				int width = Math.Max(1, (int)Math.Round(srcWidth * scaleX));
				int height = Math.Max(1, (int)Math.Round(srcHeight * scaleY));
				double radians = rotation * Math.PI / 180;
				double cos = Math.Abs(Math.Cos(radians));
				double sin = Math.Abs(Math.Sin(radians));
				int outWidth = Math.Max(1, (int)Math.Round(width * cos + height * sin));
				int outHeight = Math.Max(1, (int)Math.Round(width * sin + height * cos));
				using (Bitmap result = new Bitmap(outWidth, outHeight, PixelFormat.Format32bppArgb))
				{
					result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
					using (Graphics g = Graphics.FromImage(result))
					{
						g.Clear(Color.Transparent);
						g.InterpolationMode = InterpolationMode.HighQualityBicubic;
						g.TranslateTransform(outWidth / 2f, outHeight / 2f);
						g.RotateTransform(rotation);
						g.ScaleTransform(flipHorz ? -1 : 1, flipVert ? -1 : 1);
						g.DrawImage(source, new Rectangle(-width / 2, -height / 2, width, height), cropLeft, cropTop, srcWidth, srcHeight, GraphicsUnit.Pixel);
					}
					byte[] bytes = encode(result, target);
					return new FullImage(readBitmapHeader(bytes, target, (int)Math.Round(result.HorizontalResolution), (int)Math.Round(result.VerticalResolution)), bytes);
				}
			}
		}

		/// <summary>
		/// A placeable WMF (22-byte placeable header first) that draws the picture over width x height twips.
		/// </summary>
		public static byte[] bitmapToWmf(FullImage image, int width, int height)
		{
			if (image.getFormat() == 6 && readLittle32(image.getData(), 0) == unchecked((int)0x9AC6CDD7))
			{
				return image.getData();
			}
			byte[] dib;
			int pixWidth, pixHeight;
			using (Bitmap bitmap = toBitmap(image.getData(), image.getFormat(), image.getDpiX(), image.getDpiY(), width, height))
			using (Bitmap opaque = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(opaque))
				{
					g.Clear(Color.White);
					g.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
				}
				byte[] bmp = encode(opaque, 4);
				// the DIB is the BMP file without its 14-byte file header
				dib = new byte[bmp.Length - 14 + (bmp.Length & 1)];
				Array.Copy(bmp, 14, dib, 0, bmp.Length - 14);
				pixWidth = opaque.Width;
				pixHeight = opaque.Height;
			}
			MemoryStream wmf = new MemoryStream();
			BinaryWriter w = new BinaryWriter(wmf);
			// placeable header: key, handle, bounding box, units per inch, reserved, checksum
			short[] placeable = { unchecked((short)0xCDD7), unchecked((short)0x9AC6), 0, 0, 0, (short)width, (short)height, TWIPS_PER_INCH, 0, 0 };
			short checksum = 0;
			foreach (short word in placeable)
			{
				w.Write(word);
				checksum ^= word;
			}
			w.Write(checksum);
			int stretchWords = 3 + 2 + 9 + dib.Length / 2;
			int totalWords = 9 + 5 + 5 + stretchWords + 3;
			// header: in memory, 9 words, version 3.0, size, no objects, largest record, no parameters
			w.Write((short)1);
			w.Write((short)9);
			w.Write((short)0x0300);
			w.Write(totalWords);
			w.Write((short)0);
			w.Write(stretchWords);
			w.Write((short)0);
			writeRecord(w, 0x020B, 0, 0);
			writeRecord(w, 0x020C, (short)height, (short)width);
			// StretchDIB: SRCCOPY, RGB colours, source and destination rectangles (height before width)
			w.Write(stretchWords);
			w.Write((short)0x0F43);
			w.Write(0x00CC0020);
			w.Write((short)0);
			w.Write((short)pixHeight);
			w.Write((short)pixWidth);
			w.Write((short)0);
			w.Write((short)0);
			w.Write((short)height);
			w.Write((short)width);
			w.Write((short)0);
			w.Write((short)0);
			w.Write(dib);
			w.Write(3);
			w.Write((short)0);
			w.Flush();
			return wmf.ToArray();
		}

		private static void writeRecord(BinaryWriter w, int function, short param1, short param2)
		{
			w.Write(5);
			w.Write((short)function);
			w.Write(param1);
			w.Write(param2);
		}

		//------------------------------------------------------------------
		// java.awt images

		/// <summary>
		/// Reads a picture into an image, a metafile drawn at its own size.
		/// </summary>
		public static BufferedImage bitmapToImage(byte[] data, int format)
		{
			if (format == 0)
			{
				format = detectFormat(data);
			}
			if (imageFormat(format) == null || format == 3)
			{
				using (Bitmap bitmap = toBitmap(data, format, 0, 0, 0, 0))
				{
					data = encode(bitmap, 1);
				}
			}
			return javax.imageio.ImageIO.read(new java.io.ByteArrayInputStream(data));
		}

		/// <summary>
		/// Writes an image as a picture of the given format (png if it is not a bitmap format) at dpi.
		/// </summary>
		public static byte[] imageToBitmap(BufferedImage image, int dpi, int format)
		{
			java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
			if (!saveAsBitmap(image, HtmlImage.typeToStr(imageFormat(format) != null ? format : 1), dpi, 1, output))
			{
				throw new java.io.IOException("Cannot write the image as " + HtmlImage.typeToStr(format));
			}
			return output.toByteArray();
		}

		/// <summary>
		/// Writes an image in the named format at dpi. </summary>
		/// <param name="imageType"> the BufferedImage type the image is drawn in; jpg and bmp take no alpha </param>
		/// <returns> false if the format does not take such an image </returns>
		public static bool saveAsBitmap(BufferedImage image, string formatName, int dpi, int imageType, java.io.OutputStream output)
		{
			int format = HtmlImage.stringToTypeNoError(formatName);
			if (imageFormat(format) == null || ((format == 2 || format == 4) && (imageType == BufferedImage.TYPE_INT_ARGB || imageType == 3)))
			{
				return false;
			}
			java.io.ByteArrayOutputStream png = new java.io.ByteArrayOutputStream();
			if (!javax.imageio.ImageIO.write(image, "png", png))
			{
				return false;
			}
			using (Bitmap bitmap = decode(png.toByteArray()))
			{
				if (dpi > 0)
				{
					bitmap.SetResolution(dpi, dpi);
				}
				byte[] bytes = encode(bitmap, format);
				output.write(bytes, 0, bytes.Length);
			}
			return true;
		}

		//------------------------------------------------------------------
		// System.Drawing

		private static ImageFormat imageFormat(int format)
		{
			switch (format)
			{
				case 1:
					return ImageFormat.Png;
				case 2:
					return ImageFormat.Jpeg;
				case 3:
					return ImageFormat.Tiff;
				case 4:
					return ImageFormat.Bmp;
				case 5:
					return ImageFormat.Gif;
				default:
					return null;
			}
		}

		private static Bitmap decode(byte[] data)
		{
			try
			{
				using (Image image = Image.FromStream(new MemoryStream(data)))
				{
					Bitmap bitmap = new Bitmap(image);
					bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
					return bitmap;
				}
			}
			catch (ArgumentException ex)
			{
				throw new java.io.IOException("Cannot read the image: " + ex.Message);
			}
		}

		private static byte[] encode(Bitmap bitmap, int format)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				bitmap.Save(stream, imageFormat(format));
				return stream.ToArray();
			}
		}

		/// <summary>
		/// The pixels of a picture; a metafile is drawn over width x height twips at dpi, or at its own size.
		/// </summary>
		private static Bitmap toBitmap(byte[] data, int format, int dpiX, int dpiY, int width, int height)
		{
			if (format == 7 || format == 9)
			{
				data = decompressWmf(data);
				format--;
			}
			if (format != 6 && format != 8)
			{
				return decode(data);
			}
			dpiX = dpiX > 0 ? dpiX : 96;
			dpiY = dpiY > 0 ? dpiY : 96;
			ImageInfo info = readMetafileHeader(data, format, dpiX, dpiY);
			int pixWidth = width > 0 ? width * dpiX / TWIPS_PER_INCH : info.getSizeX();
			int pixHeight = height > 0 ? height * dpiY / TWIPS_PER_INCH : info.getSizeY();
			Bitmap bitmap = new Bitmap(Math.Max(1, pixWidth), Math.Max(1, pixHeight), PixelFormat.Format32bppArgb);
			bitmap.SetResolution(dpiX, dpiY);
			try
			{
				using (Image metafile = Image.FromStream(new MemoryStream(data)))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.Transparent);
					g.DrawImage(metafile, 0, 0, bitmap.Width, bitmap.Height);
				}
			}
			catch (ArgumentException ex)
			{
				bitmap.Dispose();
				throw new java.io.IOException("Cannot draw the metafile: " + ex.Message);
			}
			return bitmap;
		}

		//------------------------------------------------------------------
		// headers

		/// <summary>
		/// The bitmap type of the data from its first bytes, 0 if not known.
		/// </summary>
		private static int detectFormat(byte[] data)
		{
			if (data == null || data.Length < 4)
			{
				return 0;
			}
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				return 1;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				return 2;
			}
			if ((data[0] == 'I' && data[1] == 'I' && data[2] == 42 && data[3] == 0) || (data[0] == 'M' && data[1] == 'M' && data[2] == 0 && data[3] == 42))
			{
				return 3;
			}
			if (data[0] == 'B' && data[1] == 'M')
			{
				return 4;
			}
			if (data[0] == 'G' && data[1] == 'I' && data[2] == 'F' && data[3] == '8')
			{
				return 5;
			}
			int first = readLittle32(data, 0);
			if (first == unchecked((int)0x9AC6CDD7) || first == 0x00090001 || first == 0x00090002)
			{
				return 6;
			}
			if (first == 1 && data.Length >= 44 && readLittle32(data, 40) == 0x464D4520)
			{
				return 8;
			}
			if (data[0] == 0x1F && data[1] == 0x8B)
			{
				try
				{
					int inner = detectFormat(decompressWmf(data));
					return inner == 6 || inner == 8 ? inner + 1 : 0;
				}
				catch (java.io.IOException)
				{
					return 0;
				}
			}
			if (data[0] == '%' && data[1] == 'P' && data[2] == 'D' && data[3] == 'F')
			{
				return 11;
			}
			if (data[0] == '%' && data[1] == '!')
			{
				return 12;
			}
			string start = System.Text.Encoding.UTF8.GetString(data, 0, Math.Min(data.Length, 256));
			return start.Contains("<svg") || (start.TrimStart().StartsWith("<?xml") && start.Contains("svg")) ? 10 : 0;
		}

		private static ImageInfo readPngHeader(byte[] data, int dpiX, int dpiY)
		{
			int width = readBig32(data, 16);
			int height = readBig32(data, 20);
			// chunks: length, type, data, crc; pHYs gives pixels per metre when its unit is 1
			for (int pos = 8; pos + 8 <= data.Length;)
			{
				int length = readBig32(data, pos);
				string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
				if (type == "pHYs" && pos + 17 <= data.Length && data[pos + 16] == 1)
				{
					dpiX = perMetreToDpi(readBig32(data, pos + 8));
					dpiY = perMetreToDpi(readBig32(data, pos + 12));
					break;
				}
				if (type == "IDAT" || type == "IEND" || length < 0)
				{
					break;
				}
				pos += 12 + length;
			}
			return new ImageInfo(width, height, dpiX, dpiY, 1);
		}

		private static ImageInfo readJpegHeader(byte[] data, int dpiX, int dpiY)
		{
			int width = 0, height = 0;
			for (int pos = 2; pos + 4 <= data.Length;)
			{
				if (data[pos] != 0xFF)
				{
					pos++;
					continue;
				}
				int marker = data[pos + 1];
				if (marker == 0xFF || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD8))
				{
					pos += marker == 0xFF ? 1 : 2;
					continue;
				}
				int length = readBig16(data, pos + 2);
				// JFIF: units (1 per inch, 2 per cm), x and y density
				if (marker == 0xE0 && pos + 16 <= data.Length && data[pos + 4] == 'J' && data[pos + 5] == 'F' && data[pos + 6] == 'I' && data[pos + 7] == 'F')
				{
					int units = data[pos + 11];
					int x = readBig16(data, pos + 12), y = readBig16(data, pos + 14);
					if (units == 1 && x > 0 && y > 0)
					{
						dpiX = x;
						dpiY = y;
					}
					else if (units == 2 && x > 0 && y > 0)
					{
						dpiX = (int)Math.Round(x * 2.54);
						dpiY = (int)Math.Round(y * 2.54);
					}
				}
				// start of frame (not DHT, JPG or DAC): precision, height, width
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC && pos + 9 <= data.Length)
				{
					height = readBig16(data, pos + 5);
					width = readBig16(data, pos + 7);
					break;
				}
				if (marker == 0xDA)
				{
					break;
				}
				pos += 2 + length;
			}
			return new ImageInfo(width, height, dpiX, dpiY, 2);
		}

		private static ImageInfo readBmpHeader(byte[] data, int dpiX, int dpiY)
		{
			if (readLittle32(data, 14) == 12)
			{
				return new ImageInfo(readLittle16(data, 18), readLittle16(data, 20), dpiX, dpiY, 4);
			}
			int xPerMetre = readLittle32(data, 38);
			int yPerMetre = readLittle32(data, 42);
			if (xPerMetre > 0 && yPerMetre > 0)
			{
				dpiX = perMetreToDpi(xPerMetre);
				dpiY = perMetreToDpi(yPerMetre);
			}
			return new ImageInfo(readLittle32(data, 18), Math.Abs(readLittle32(data, 22)), dpiX, dpiY, 4);
		}

		/// <summary>
		/// The size of a metafile in pixels at dpi (96 if not given): from the bounding box of a placeable
		/// WMF, the frame of an EMF (0.01 mm); other WMFs as System.Drawing measures them.
		/// </summary>
		private static ImageInfo readMetafileHeader(byte[] data, int format, int dpiX, int dpiY)
		{
			int dpiOrDefaultX = dpiX > 0 ? dpiX : 96;
			int dpiOrDefaultY = dpiY > 0 ? dpiY : 96;
			if (format == 6 && readLittle32(data, 0) == unchecked((int)0x9AC6CDD7))
			{
				int inch = readLittle16(data, 14);
				inch = inch > 0 ? inch : TWIPS_PER_INCH;
				int width = (short)readLittle16(data, 10) - (short)readLittle16(data, 6);
				int height = (short)readLittle16(data, 12) - (short)readLittle16(data, 8);
				return new ImageInfo(Math.Abs(width) * dpiOrDefaultX / inch, Math.Abs(height) * dpiOrDefaultY / inch, dpiX, dpiY, 6);
			}
			if (format == 8 && data.Length >= 88)
			{
				int width = readLittle32(data, 32) - readLittle32(data, 24);
				int height = readLittle32(data, 36) - readLittle32(data, 28);
				return new ImageInfo((int)Math.Round(Math.Abs(width) * dpiOrDefaultX / 2540.0), (int)Math.Round(Math.Abs(height) * dpiOrDefaultY / 2540.0), dpiX, dpiY, 8);
			}
			try
			{
				using (Image metafile = Image.FromStream(new MemoryStream(data)))
				{
					return new ImageInfo(metafile.Width * dpiOrDefaultX / Math.Max(1, (int)metafile.HorizontalResolution), metafile.Height * dpiOrDefaultY / Math.Max(1, (int)metafile.VerticalResolution), dpiX, dpiY, format);
				}
			}
			catch (ArgumentException)
			{
				throw new java.io.IOException("Not a windows metafile");
			}
		}

		private static int perMetreToDpi(int perMetre)
		{
			return (int)Math.Round(perMetre * 0.0254);
		}

		private static int readBig16(byte[] data, int pos)
		{
			return pos + 2 <= data.Length ? (data[pos] << 8) | data[pos + 1] : 0;
		}

		private static int readBig32(byte[] data, int pos)
		{
			return pos + 4 <= data.Length ? (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3] : 0;
		}

		private static int readLittle16(byte[] data, int pos)
		{
			return pos + 2 <= data.Length ? data[pos] | (data[pos + 1] << 8) : 0;
		}

		private static int readLittle32(byte[] data, int pos)
		{
			return pos + 4 <= data.Length ? data[pos] | (data[pos + 1] << 8) | (data[pos + 2] << 16) | (data[pos + 3] << 24) : 0;
		}
	}
}
