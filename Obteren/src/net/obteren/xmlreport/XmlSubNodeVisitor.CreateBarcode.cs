/*
 * Turns a barcode format name and a value into bitmap bytes. It picks a ZXing writer for the
 * format, converts the target size from twips to pixels at the given dpi, and encodes the value.
 * It then scales the image to that exact pixel size with nearest-neighbour drawing and hands it to
 * ImageHandler.imageToBitmap. A second static helper simply forwards an element to a visitor's
 * processElement.
 */
using System;
namespace net.obteren.xmlreport
{
	public partial class XmlSubNodeVisitor
	{
		/// <summary>
		/// barcodeFormat must equal one of the case labels exactly, including case and hyphens; any
		/// other name, null included, ends in an IllegalArgumentException before any encoding is
		/// done.
		/// </summary>
		public static byte[] createBarcode(int dpi, string barcodeFormat, string value, int widthTwips, int heightTwips)
		{
			global::com.google.zxing.Writer writer;
			global::com.google.zxing.BarcodeFormat zxingFormat;
			switch (barcodeFormat)
			{
			case "Aztec":
				writer = new global::com.google.zxing.aztec.AztecWriter();
				zxingFormat = global::com.google.zxing.BarcodeFormat.AZTEC;
				break;
			case "Codabar":
				writer = new global::com.google.zxing.oned.CodaBarWriter();
				zxingFormat = global::com.google.zxing.BarcodeFormat.CODABAR;
				break;
			case "Code-39":
				writer = new global::com.google.zxing.oned.Code39Writer();
				zxingFormat = global::com.google.zxing.BarcodeFormat.CODE_39;
				break;
			case "Code-39-Extended":
				writer = new global::com.google.zxing.oned.Code39Writer();
				zxingFormat = global::com.google.zxing.BarcodeFormat.CODE_39;
				// Code-39-Extended uses the plain Code 39 writer, but first replaces value with
				// the output of BarcodeUtil.encodeCode39Extended, so the writer only sees the
				// rewritten text.
				value = global::net.obteren.util.BarcodeUtil.encodeCode39Extended(value);
				break;
			case "Code-93":
				writer = new global::com.google.zxing.oned.Code93Writer();
				zxingFormat = global::com.google.zxing.BarcodeFormat.CODE_93;
				break;
			case "Code-128":
				writer = new global::com.google.zxing.oned.Code128Writer();
				zxingFormat = global::com.google.zxing.BarcodeFormat.CODE_128;
				break;
			case "Data-Matrix":
				writer = new global::com.google.zxing.datamatrix.DataMatrixWriter();
				zxingFormat = global::com.google.zxing.BarcodeFormat.DATA_MATRIX;
				break;
			case "EAN-8":
				writer = new global::com.google.zxing.oned.EAN8Writer();
				zxingFormat = global::com.google.zxing.BarcodeFormat.EAN_8;
				break;
			case "EAN-13":
				writer = new global::com.google.zxing.oned.EAN13Writer();
				zxingFormat = global::com.google.zxing.BarcodeFormat.EAN_13;
				break;
			case "ITF-14":
				writer = new global::com.google.zxing.oned.ITFWriter();
				zxingFormat = global::com.google.zxing.BarcodeFormat.ITF;
				break;
			case "PDF-417":
				writer = new global::com.google.zxing.pdf417.PDF417Writer();
				zxingFormat = global::com.google.zxing.BarcodeFormat.PDF_417;
				break;
			case "QR-Code":
				writer = new global::com.google.zxing.qrcode.QRCodeWriter();
				zxingFormat = global::com.google.zxing.BarcodeFormat.QR_CODE;
				break;
			case "UPC-A":
				writer = new global::com.google.zxing.oned.UPCAWriter();
				zxingFormat = global::com.google.zxing.BarcodeFormat.UPC_A;
				break;
			case "UPC-E":
				writer = new global::com.google.zxing.oned.UPCEWriter();
				zxingFormat = global::com.google.zxing.BarcodeFormat.UPC_E;
				break;
			default:
				throw new global::java.lang.IllegalArgumentException("Unknown barcode format " + barcodeFormat);
			}
			// There are 1440 twips per inch, so pixels = twips * dpi / 1440 with integer division,
			// clamped to at least 1. For example, 2880 twips at 300 dpi gives 600 px, while 3
			// twips at 96 dpi gives 288 / 1440 = 0, which becomes 1.
			int width = ((widthTwips * dpi / 1440 > 1) ? (widthTwips * dpi / 1440) : 1);
			int height = ((heightTwips * dpi / 1440 > 1) ? (heightTwips * dpi / 1440) : 1);
			global::com.google.zxing.common.BitMatrix bitMatrix;
			try
			{
				global::java.util.HashMap hashMap = new global::java.util.HashMap();
				if (zxingFormat == global::com.google.zxing.BarcodeFormat.QR_CODE)
				{
					// Error correction level L (level 0, the lowest) is passed only for QR codes;
					// other writers get an empty hint map.
					hashMap.put(global::com.google.zxing.EncodeHintType.ERROR_CORRECTION, global::com.google.zxing.qrcode.decoder.ErrorCorrectionLevel.L);
				}
				bitMatrix = writer.encode(value, zxingFormat, width, height, hashMap);
			}
			catch (global::java.lang.IllegalArgumentException ex)
			{
				string message = global::java.lang.Throwable.instancehelper_getMessage(ex);
				// Only Code 39 failures whose message mentions the 80-digit limit are rewrapped as
				// a DataSourceException with a hint and the offending value. Every other
				// IllegalArgumentException is rethrown unchanged by the bare throw, which keeps
				// its original stack trace.
				if (zxingFormat == global::com.google.zxing.BarcodeFormat.CODE_39 && message != null && message.Contains("less than 80 digits long"))
				{
					throw new global::net.obteren.env.DataSourceException(message + ". Try using the Fluent UPPER() macro on the tag to prevent automatic encoding of lower case characters in Code 39.", value, ex, 1);
				}
				throw;
			}
			global::java.awt.image.BufferedImage bufferedImage = global::com.google.zxing.client.j2se.MatrixToImageWriter.toBufferedImage(bitMatrix);
			// If the image built from the matrix is not exactly width by height pixels, it is
			// redrawn into a new image of that size. Nearest-neighbour interpolation keeps the bar
			// and module edges hard instead of blending them into grey pixels.
			if (bufferedImage.getWidth() != width || bufferedImage.getHeight() != height)
			{
				global::java.awt.image.BufferedImage scaledImage = new global::java.awt.image.BufferedImage(width, height, 1);
				global::java.awt.Graphics2D graphics2D = scaledImage.createGraphics();
				graphics2D.setRenderingHint(global::java.awt.RenderingHints.KEY_INTERPOLATION, global::java.awt.RenderingHints.VALUE_INTERPOLATION_NEAREST_NEIGHBOR);
				graphics2D.drawImage(bufferedImage, 0, 0, width, height, null);
				graphics2D.dispose();
				bufferedImage = scaledImage;
			}
			// The dpi is passed on with the pixel image, so the bitmap carries the same resolution
			// that was used to size it.
			return global::net.obteren.env.image.ImageHandler.imageToBitmap(bufferedImage, dpi, 1);
		}

		/// <summary>
		/// Static forwarder that calls the visitor's processElement with the same iterator, element
		/// and flag, and returns the iterator it produces.
		/// </summary>
		internal static global::net.obteren.document.DocIterator processElementOf(global::net.obteren.xmlreport.XmlSubNodeVisitor visitor, global::net.obteren.document.DocIterator iterator, global::net.obteren.document.element.Element element, bool flag)
		{
			return visitor.processElement(iterator, element, flag);
		}
	}
}
