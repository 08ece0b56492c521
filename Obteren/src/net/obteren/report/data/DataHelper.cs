/*
 * Static helpers for report data handling: get the tag behind a document element, render a barcode
 * to a bitmap through ZXing, look up an access provider, test a file extension against a fixed
 * list, decode Base64 or hex encoded templates, and shorten values for logging. The only shared
 * state is the extDocs list, which the static constructor fills before any method can read it.
 */
using com.google.zxing;
using com.google.zxing.client.j2se;
using com.google.zxing.common;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using net.obteren.env;
using net.obteren.env.image;
using net.obteren.format;
using net.obteren.tags;
using net.obteren.util;
using org.apache.commons.io;

namespace net.obteren.report.data
{
	internal class DataHelper
	{
		internal DataHelper()
		{
		}

		internal static BaseTag extractTag(net.obteren.document.element.Element element)
		{
			// An element that implements IElementWithTag has its own tag, which replaces the cast
			// result. An element that is neither kind gives null.
			BaseTag baseTag = (element is BaseTag) ? ((BaseTag)element) : null;
			if (element is net.obteren.document.IElementWithTag)
			{
				baseTag = ((net.obteren.document.IElementWithTag)element).getTag();
			}
			return baseTag;
		}

		/// <summary>
		/// Maps the type name to a ZXing writer and format, encodes the code at a size scaled for
		/// dpi, and returns bitmap bytes from ImageHandler.
		/// </summary>
		internal static byte[] createBarcode(int dpi, string type, string code, int w, int h)
		{
			com.google.zxing.Writer writer;
			BarcodeFormat barcodeFormat;
			switch (type)
			{
			case "Aztec":
				writer = new com.google.zxing.aztec.AztecWriter();
				barcodeFormat = BarcodeFormat.AZTEC;
				break;
			case "Codabar":
				writer = new com.google.zxing.oned.CodaBarWriter();
				barcodeFormat = BarcodeFormat.CODABAR;
				break;
			case "Code-39":
				writer = new com.google.zxing.oned.Code39Writer();
				barcodeFormat = BarcodeFormat.CODE_39;
				break;
			// Extended Code 39 uses the plain Code 39 writer, but BarcodeUtil first rewrites the
			// text.
			case "Code-39-Extended":
				writer = new com.google.zxing.oned.Code39Writer();
				barcodeFormat = BarcodeFormat.CODE_39;
				code = BarcodeUtil.encodeCode39Extended(code);
				break;
			case "Code-93":
				writer = new com.google.zxing.oned.Code93Writer();
				barcodeFormat = BarcodeFormat.CODE_93;
				break;
			case "Code-128":
				writer = new com.google.zxing.oned.Code128Writer();
				barcodeFormat = BarcodeFormat.CODE_128;
				break;
			case "Data-Matrix":
				writer = new com.google.zxing.datamatrix.DataMatrixWriter();
				barcodeFormat = BarcodeFormat.DATA_MATRIX;
				break;
			case "EAN-8":
				writer = new com.google.zxing.oned.EAN8Writer();
				barcodeFormat = BarcodeFormat.EAN_8;
				break;
			case "EAN-13":
				writer = new com.google.zxing.oned.EAN13Writer();
				barcodeFormat = BarcodeFormat.EAN_13;
				break;
			case "ITF-14":
				writer = new com.google.zxing.oned.ITFWriter();
				barcodeFormat = BarcodeFormat.ITF;
				break;
			case "PDF-417":
				writer = new com.google.zxing.pdf417.PDF417Writer();
				barcodeFormat = BarcodeFormat.PDF_417;
				break;
			case "QR-Code":
				writer = new com.google.zxing.qrcode.QRCodeWriter();
				barcodeFormat = BarcodeFormat.QR_CODE;
				break;
			case "UPC-A":
				writer = new com.google.zxing.oned.UPCAWriter();
				barcodeFormat = BarcodeFormat.UPC_A;
				break;
			case "UPC-E":
				writer = new com.google.zxing.oned.UPCEWriter();
				barcodeFormat = BarcodeFormat.UPC_E;
				break;
			// Type names must match exactly, including case and hyphens, or an
			// IllegalArgumentException is thrown.
			default:
				string message = new StringBuilder().append("Unknown barcode format ").append(type).toString();
				throw new IllegalArgumentException(message);
			}

			// The size is scaled by dpi/1440 with integer division and clamped to at least 1
			// pixel. For example, w=2880 at dpi 300 gives 600 pixels.
			w = Math.max(1, w * dpi / 1440);
			h = Math.max(1, h * dpi / 1440);

			BitMatrix bitMatrix;
			try
			{
				HashMap hashMap = new HashMap();
				// Only QR codes get a zero quiet-zone hint. Every other format keeps the writer's
				// default margin.
				if (barcodeFormat == BarcodeFormat.QR_CODE)
				{
					hashMap.put(EncodeHintType.MARGIN, Integer.valueOf(0));
				}
				bitMatrix = writer.encode(code, barcodeFormat, w, h, hashMap);
			}
			catch (IllegalArgumentException ex)
			{
				// Only a Code 39 error whose message contains that text is rethrown as a
				// DataSourceException with a hint added. Every other failure is rethrown
				// unchanged.
				if (barcodeFormat == BarcodeFormat.CODE_39)
				{
					string message2 = ex.getMessage();
					if (message2.Contains("less than 80 digits long"))
					{
						string text = new StringBuilder().append(ex.getMessage()).append(". Try using the Fluent UPPER() macro on the tag to prevent automatic encoding of lower case characters in Code 39.").toString();
						throw new DataSourceException(text, code, ex, 1);
					}
				}
				throw;
			}

			java.awt.image.BufferedImage img = MatrixToImageWriter.toBufferedImage(bitMatrix);
			// The rendered matrix can differ from the requested size, so it is redrawn at exactly
			// w by h. Nearest-neighbour interpolation keeps the bar edges sharp.
			if (img.getWidth() != w || img.getHeight() != h)
			{
				java.awt.image.BufferedImage scaled = new java.awt.image.BufferedImage(w, h, java.awt.image.BufferedImage.TYPE_INT_RGB);
				java.awt.Graphics2D graphics2D = scaled.createGraphics();
				graphics2D.setRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION, java.awt.RenderingHints.VALUE_INTERPOLATION_NEAREST_NEIGHBOR);
				graphics2D.drawImage(img, 0, 0, w, h, null);
				graphics2D.dispose();
				img = scaled;
			}
			return ImageHandler.imageToBitmap(img, dpi, 1);
		}

		internal static net.obteren.util.AccessProviders.BaseAccessProvider getAccessProvider(string str, string deserGUID)
		{
			List txAccessProviders = AccessProviderFactory.providers();
			return AccessProviderFactory.getAccessProvider(txAccessProviders, str, deserGUID);
		}

		/// <summary>
		/// Null or empty input gives false. Otherwise the input is lower-cased and compared
		/// exactly, so "DOCX" matches but ".docx" does not.
		/// </summary>
		internal static bool isKnownTemplate(string str)
		{
			if (StringUtils.isNullOrEmpty(str))
			{
				return false;
			}
			str = str.ToLower();
			string[] array = extDocs;
			int extCount = array.Length;
			for (int i = 0; i < extCount; i++)
			{
				string text = array[i];
				if (text.Equals(str))
				{
					return true;
				}
			}
			return false;
		}

		internal static InputStream decodeTemplate(InputStream templateStream, BaseTag tag)
		{
			if (templateStream == null)
			{
				return null;
			}
			// The tag's "type" attribute chooses the decoder. Any other value, or none, passes the
			// bytes through unchanged.
			string encodingType = tag.getAttribute("type");
			try
			{
				// The whole stream is read into memory before decoding.
				byte[] templateBytes = IOUtils.toByteArray(templateStream);
				byte[] array = null;
				switch (encodingType)
				{
				case "BASE64_TEMPLATE":
					array = Base64Encoder.decode(templateBytes);
					break;
				case "HEX_TEMPLATE":
					array = HexEncoder.decode(templateBytes);
					break;
				}
				if (array != null)
				{
					return new ByteArrayInputStream(array);
				}
				templateStream.close();
				return new ByteArrayInputStream(templateBytes);
			}
			catch (System.Exception ex)
			{
				// A failure that maps to a Java exception is wrapped in a TemplateParseException
				// naming the tag and the encoding type. One that does not map is rethrown as it
				// is.
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				string message = String.format("%s: error decoding template: %s", new object[]
				{
					tag.safeToText(),
					encodingType
				});
				throw new TemplateParseException(message, mapped, TemplateParseException.TYPE_DECODE_ERROR);
			}
		}

		/// <summary>
		/// Values whose text is longer than 128 characters become the first 128 plus "...", so 200
		/// characters give a 131-character string. Shorter values are returned as the original
		/// object, not its string.
		/// </summary>
		internal static object logValue(object val)
		{
			if (val == null)
			{
				return null;
			}
			string csq = val.ToString();
			if (csq.Length > 128)
			{
				return new StringBuilder().append(csq.Substring(0, 128)).append("...").toString();
			}
			return val;
		}

		static DataHelper()
		{
			extDocs = new string[]
			{
				"docx",
				"docm",
				"htm",
				"html",
				"rtf",
				"xlsx",
				"xlsm",
				"xml",
				"template",
				"ppt",
				"pptx"
			};
		}

		private static readonly string[] extDocs;
	}
}
