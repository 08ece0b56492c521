/*
 * Writes pictures into a tagged PDF through iText and refuses any picture whose description is
 * null or empty. writePict either stamps the first page of an embedded PDF or asks buildImage for
 * an iText image. buildImage caches images by picture index in pdfImages and places them on the
 * page. getiTextImageFromDocHeader and getPdfImage turn the header's picture data into an image,
 * rasterising metafiles and retrying unreadable data as a converted bitmap. Positions are divided
 * by 20, and Y is flipped against the page height because PDF coordinates start at the bottom
 * left. createAndSetPdfWriter turns tagging on once the base writer exists.
 */
using com.itextpdf.text;
using com.itextpdf.text.pdf;

using System;
using System.Runtime;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using java.io;
using java.lang;
using java.util;

using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.env.image;
using net.obteren.format.htm;
using net.obteren.util;

namespace net.obteren.format.pdf
{
    public class iTextPdfUADocumentWrapper : iTextDocumentWrapper
    {
		protected internal static global::net.obteren.env.Logger log;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}
		
		// Key   = java/lang/Integer
		// Value = com/itextpdf/text/Image
		private global::java.util.Map pdfImages;
		
        /// <summary>
        /// Throws IOException before drawing anything when the description is missing, because that
        /// description becomes the accessible attribute of the imported page or the image. Returns
        /// as soon as an embedded PDF is placed, so link, crop and PDF/A handling only apply to
        /// bitmap pictures.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]{ "java.io.IOException" })]
		public override void writePict(global::net.obteren.document.element.ElementPict elem, global::net.obteren.document.RectangleInt crop, int defaultDPI, global::net.obteren.document.element.ElementLink linkOn, int level) 
		{
			if (elem != null && ( elem.getDescription() == null
				|| java.lang.String.instancehelper_equals(elem.getDescription(), "")))
			{
				string msg = "All Images/Charts require Alternative Text to create PDF/UA output. The following is missing Alternative Text: " + elem.getName()+"";
				java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new java.io.IOException(msg);
			}
			if (elem.getPdf() != null)
			{
				com.itextpdf.text.pdf.PdfReader.usv();
				com.itextpdf.text.pdf.PdfReader importedPdf = new com.itextpdf.text.pdf.PdfReader((java.io.InputStream) new java.io.ByteArrayInputStream(elem.getPdf()));
				com.itextpdf.text.pdf.PdfImportedPage page = pdfWriter.getImportedPage(importedPdf, 1);
				page.setAccessibleAttribute(com.itextpdf.text.pdf.PdfName.uym, new com.itextpdf.text.pdf.PdfString(elem.getDescription()));
				float ph = pdfDoc.getPageSize().getHeight();
				// Sets the template's bottom-left corner: with page height 792, Y 1440 and height
				// 2880, the bottom is 792 - (1440 + 2880) / 20 = 576.
				pdfContByte.addTemplate((com.itextpdf.text.pdf.PdfTemplate) page, (float) (elem.getXPos() / 20F), (float) (ph - ((float) ((elem.getYPos() + ((net.obteren.document.element.ElementBlock) elem).getHeight()) / 20F))));
				return;
			}
			com.itextpdf.text.Image im = buildImage(elem, elem.getImageIndex(), defaultDPI);
			im.setAccessibleAttribute(com.itextpdf.text.pdf.PdfName.uym, new com.itextpdf.text.pdf.PdfString(elem.getDescription()));
			if (linkOn != null)
			{
				// Link type 1 jumps to a destination in this document named by the link's URL
				// string. Any other type opens the URL.
				com.itextpdf.text.pdf.PdfAction action;
				// is URL
				if (linkOn.getLinkType() != 1)
				{
					com.itextpdf.text.pdf.PdfAction.wto();
					action = new com.itextpdf.text.pdf.PdfAction(linkOn.getUrl());
				}
				// is bookmark
				else
				{
					action = com.itextpdf.text.pdf.PdfAction.gotoLocalPage(linkOn.getUrl(), false);
				}
				// The clickable area is the image's scaled rectangle, which buildImage has already
				// positioned, so the link covers the drawn picture.
				pdfContByte.setAction(action, (float) im.getAbsoluteX(), (float) im.getAbsoluteY(), im.getAbsoluteX() + im.getScaledWidth(), im.getAbsoluteY() + im.getScaledHeight());
			}
			try
			{
				com.itextpdf.text.pdf.PdfContentByte cont = pdfContByte;
				if (crop != null)
				{
					// Calling saveState before clipping and restoreState after drawing keeps the
					// crop from clipping later content. The clip rectangle's Y is the crop's
					// bottom edge flipped against the page height.
					cont.saveState();
					cont.rectangle((float) (crop.x / 20F), (float) (pdfDoc.getPageSize().getHeight() - ((float) (crop.getBottom() / 20F))), (float) (crop.width / 20F), (float) (crop.height / 20F));
					cont.clip();
					cont.newPath();
				}
				// For PDF/A output, the soft mask setting is turned off on the image before it is
				// drawn.
				if (pdfA)
					im.setSmask(false);
				cont.addImage(im);
				if (crop != null)
				{
					cont.restoreState();
				}
			}
			catch (DocumentException ex)
			{
				// DocumentException is rethrown as an IOException that carries only the message,
				// matching the method's declared throws.
				string msg = java.lang.Throwable.instancehelper_getMessage((global::System.Exception) ex);
				java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new java.io.IOException(msg);
			}
		}

		/// <summary>
		/// Converts a picture only on the first request for its index. Later requests reuse the
		/// same Image object, whose pixels come from the first size and DPI. Scale and absolute
		/// position are reset on every call, so a returned image is only correctly placed until the
		/// next call for that index.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{ "java.io.IOException" })]
		private com.itextpdf.text.Image buildImage(net.obteren.document.element.ElementPict elem, int pictIndex, int dpi)
		{
			net.obteren.document.RectangleInt pos = elem.getBlockPosition();
			global::java.lang.Integer key = global::java.lang.Integer.valueOf(pictIndex);
			com.itextpdf.text.Image img;
			if (pdfImages.containsKey((object) key))
			{
				img = (com.itextpdf.text.Image) pdfImages.@get((object) key);
			}
			else
			{
				img = getiTextImageFromDocHeader(wrDoc.getHeader(), elem, pos.getWidth(), pos.getHeight(), dpi);
				pdfImages.put((object) key, (object) img);
			}
			img.scaleAbsolute((float) (pos.getWidth() / 20F), (float) (pos.getHeight() / 20F));
			float ph = pdfDoc.getPageSize().getHeight();
			// The image's top sits at Y, so its bottom is the page height minus Y/20 minus the
			// scaled height: with page height 792, Y 720 and scaled height 100, the bottom is 792
			// - 36 - 100 = 656.
			img.setAbsolutePosition((float) (pos.getX() / 20F), (float) (((float) (ph - ((float) (pos.getY() / 20F)))) - img.getScaledHeight()));
			return img;
		}

		/// <summary>
		/// Metafile pictures are rasterised at the requested width, height and DPI before wrapping.
		/// Other pictures use their transformed data, with the element's own block size for any
		/// fallback conversion.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{ "java.io.IOException" })]
		private static com.itextpdf.text.Image getiTextImageFromDocHeader(net.obteren.document.DocHeader wrDHeader, net.obteren.document.element.ElementPict elem, int width, int height, int dpi)
		{
			net.obteren.document.DocHeader.PictData picData = wrDHeader.getPicture(elem.getImageIndex());
			// convert Metafile's (WMF files) to raw bitmaps
			if (net.obteren.format.htm.HtmlImage.isMetafile(picData.getBitmapType()))
			{
				net.obteren.util.FullImage metafile = elem.getTransformedImage(wrDHeader);
				net.obteren.util.FullImage bitmap = net.obteren.env.image.ImageHandler.bitmapToBitmap(metafile.getData(), metafile.getFormat(), new int[] { 1 }, dpi, dpi, width, height);
				return getPdfImage(width, height, dpi, bitmap);
			}
			net.obteren.util.FullImage full = elem.getTransformedImage(wrDHeader);
			net.obteren.document.RectangleInt pos = elem.getBlockPosition();
			return getPdfImage(pos.getWidth(), pos.getHeight(), dpi, full);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{ "java.io.IOException" })]
		private static com.itextpdf.text.Image getPdfImage(int width, int height, int dpi, net.obteren.util.FullImage full)
		{
			try
			{
				try
				{
					// Hands the data straight to iText first. On a Java runtime exception, the
					// code below converts the data with bitmapToBitmap and reads it again.
					return com.itextpdf.text.Image.getInstance(full.getData());
				}
				catch (global::System.Exception x)
				{
					// Only Java runtime exceptions are swallowed here. Anything else, such as
					// BadElementException, is rethrown to the outer handler and turned into an
					// IOException.
					if (ByteCodeHelper.MapException<global::java.lang.RuntimeException>(x, ByteCodeHelper.MapFlags.Unused) == null)
						throw;
				}
			}
			catch (BadElementException ex)
			{
				string msg = java.lang.Throwable.instancehelper_getMessage((global::System.Exception) ex);
				java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new java.io.IOException(msg);
			}
			try
			{
				full = net.obteren.env.image.ImageHandler.bitmapToBitmap(full.getData(), full.getFormat(), new int[] { 1 }, dpi, dpi, width, height);
				return com.itextpdf.text.Image.getInstance(full.getData());
			}
			catch (BadElementException ex)
			{
				string msg = java.lang.Throwable.instancehelper_getMessage((global::System.Exception) ex);
				java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new java.io.IOException(msg);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{ "com.itextpdf.text.DocumentException" })]
		protected internal override void createAndSetPdfWriter(global::java.io.OutputStream file)
		{
			base.createAndSetPdfWriter(file);
			// Tagging is switched on right after the base class creates pdfWriter, so the writer
			// this wrapper draws through is tagged.
			pdfWriter.setTagged(0);
		}
		
		
		/// <summary>
		/// Runs the base class's static initialisation before creating this class's logger.
		/// </summary>
		static iTextPdfUADocumentWrapper()
		{
			iTextDocumentWrapper.__clinit();
			log = global::net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<global::net.obteren.format.pdf.iTextPdfUADocumentWrapper>.Value);
		}
	}
}
