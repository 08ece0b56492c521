/*
 * Renders report pages into image bytes. For each page, createGraphics2DforPage builds a drawing
 * surface from the builder's page section: an EPS graphics writing into outStream when the
 * builder's format is 12, otherwise an ARGB BufferedImage sized from twips and dpi. The base class
 * draws the page into graphics. writeGraphics2DtoBitmap then encodes the finished surface and
 * appends the bytes to the builder's page list. writeExistingPageStartNewPage flushes the previous
 * page, when renderPages selects it, before starting the next. closeDocument flushes the last page
 * and copies every collected page into the ProcessImage.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using javax.imageio.metadata;
using org.apache.xmlgraphics.java2d;
using org.apache.xmlgraphics.java2d.ps;
using org.w3c.dom;
using net.obteren.document;
using net.obteren.format.graphics2D;
using net.obteren.xmlreport;

namespace net.obteren.format.image;


public class ImagePageWriter
    : Graphics2DPageWriter
{
    /// <summary>
    /// Kept typed as ProcessImage for the render extent and for the final page list that
    /// closeDocument fills.
    /// </summary>
    internal ProcessImage process;
    /// <summary>
    /// The current page's bitmap; it is not used on the EPS path.
    /// </summary>
    private BufferedImage image;
    /// <summary>
    /// Used only for EPS output; it receives the page while drawing and is emptied into the page
    /// list when the page is finished.
    /// </summary>
    private ByteArrayOutputStream outStream;
    [LineNumberTable(new byte[] { 12, 106, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.io.IOException"})]
    public ImagePageWriter(net.obteren.document.Document wrDoc, ProcessImage process)
        : base(wrDoc, process)
    {
        this.process = process;
    }

    /// <summary>
    /// Draws image onto rgbImage with color behind it, so transparent pixels take that colour; this
    /// is how the ARGB page is flattened to an opaque RGB copy.
    /// </summary>
    [LineNumberTable(new byte[] { 160, 83, 113 }), MethodImpl(MethodImplOptions.NoInlining)]
    public static void setImageBackground(BufferedImage rgbImage, BufferedImage image, Color color)
    {
        rgbImage.createGraphics().drawImage(image, 0, 0, color, null);
    }

    /// <summary>
    /// A null renderPages writes every page, and pages past the end of the array are also written.
    /// For example, with {true, false}, page index 1 is skipped and page index 5 is written.
    /// </summary>
    [LineNumberTable(new byte[] { 160, 107, 104, 98, 116, 98 })]
    private bool writeThisPage()
    {
        if (renderPages == null)
        {
            return true;
        }
        if (parentBuilder.pageNumOn >= renderPages.Length)
        {
            return true;
        }
        return renderPages[parentBuilder.pageNumOn];
    }

    [LineNumberTable(new byte[] { 85, 140, 145, 107, 127, 2, 107, 103, 197, 166, 118, 177, 158, 102, 102, 127, 3, 113, 118, 191, 11, 102, 114, 168 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.io.IOException"})]
    private void writeGraphics2DtoBitmap()
    {
        ImageOutputBuilder imageOutputBuilder = (ImageOutputBuilder)parentBuilder;
        // EPS output has already been written into outStream while drawing, so it only needs its
        // trailer and to be collected; outStream is nulled so a stale stream is never reused for the
        // next page.
        if (imageOutputBuilder.getFormat() == 12)
        {
            ((EPSDocumentGraphics2D)this.graphics).finish();
            this.outStream.flush();
            ((ImageOutputBuilder)parentBuilder).getPages().add(outStream.toByteArray());
            this.outStream.close();
            this.outStream = null;
            return;
        }
        // Bitmap path: the finished image is encoded into a fresh byte stream.
        ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
        int renderExtent = this.process.getRenderExtent();
        // Bit 4 of the process's render extent trims surrounding whitespace from the image before
        // it is encoded.
        if ((renderExtent & 4) != 0)
        {
            this.image = Graphics2DUtils.cropWhitespace(this.image);
        }
        // First tries the ARGB image as it is; when the encoder reports failure, the image is
        // retried as an opaque RGB copy on white.
        if (!net.obteren.env.image.ImageHandler.saveAsBitmap(this.image, imageOutputBuilder.getFormatName(), imageOutputBuilder.getDpi(), 2, byteArrayOutputStream))
        {
            byteArrayOutputStream.close();
            byteArrayOutputStream = new ByteArrayOutputStream();
            BufferedImage bufferedImage = new BufferedImage(this.image.getWidth(), this.image.getHeight(), 1);
            ImagePageWriter.setImageBackground(bufferedImage, this.image, Color.WHITE);
            if (!net.obteren.env.image.ImageHandler.saveAsBitmap(bufferedImage, imageOutputBuilder.getFormatName(), imageOutputBuilder.getDpi(), 1, byteArrayOutputStream))
            {
                // Both the ARGB and the RGB attempt failed, so the page cannot be produced in this
                // format.
                throw new IOException("Cannot write Graphics2D object to stream in the format " + imageOutputBuilder.getFormatName());
            }
        }
        byteArrayOutputStream.flush();
        // Pages are appended in rendering order; closeDocument later copies this list out.
        imageOutputBuilder.getPages().add(byteArrayOutputStream.toByteArray());
        byteArrayOutputStream.close();
    }

    [LineNumberTable(new byte[] { 18, 108, 108, 113, 113, 106, 122, 186, 177, 103, 171, 103, 109, 168, 107, 116, 103, 197, 136, 114, 114, 112, 177, 108, 109, 141, 176, 194, 170, 112, 207, 106, 159, 4, 117, 117, 117, 117, 119 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.io.IOException"})]
    private void createGraphics2DforPage()
    {
        ImageOutputBuilder imageOutputBuilder = (ImageOutputBuilder)parentBuilder;
        // Stored so the page size and margins used here stay tied to the section the surface was
        // created for.
        this.sectCreatedGraphics = imageOutputBuilder.getPageSection();
        int pageWidth = this.sectCreatedGraphics.getPaperWidth().getValue();
        int pageHeight = this.sectCreatedGraphics.getPaperHeight().getValue();
        // Bit 1 of renderExtent limits output to the area inside the margins. For example, a
        // 12240-twip width with 1440-twip margins on each side gives 9360.
        if ((this.renderExtent & 1) != 0)
        {
            pageWidth = pageWidth - (this.sectCreatedGraphics.getMarginLeft() + this.sectCreatedGraphics.getMarginRight());
            pageHeight = pageHeight - (this.sectCreatedGraphics.getMarginTop() + this.sectCreatedGraphics.getMarginBottom());
        }
        if (imageOutputBuilder.getFormat() == 12)
        {
            EPSDocumentGraphics2D ePSDocumentGraphics2D = new EPSDocumentGraphics2D(false);
            ePSDocumentGraphics2D.setGraphicContext(new GraphicContext());
            // EPS works in points, and 1 point is 20 twips, so scaling by 0.05 maps twip
            // coordinates to points, matching the pageWidth / 20 page size passed to setupDocument.
            float single = 0.05f;
            java.awt.geom.AffineTransform scaleInstance = java.awt.geom.AffineTransform.getScaleInstance((double)single, (double)single);
            ePSDocumentGraphics2D.transform(scaleInstance);
            this.outStream = new ByteArrayOutputStream();
            // Sets up the EPS document for the page size in points (twips divided by 20).
            ePSDocumentGraphics2D.setupDocument(this.outStream, pageWidth / 20, pageHeight / 20);
            this.graphics = ePSDocumentGraphics2D;
        }
        else
        {
            int dpi = imageOutputBuilder.getDpi();
            // Converts twips to pixels at 1440 twips per inch, with at least 1 pixel per side. For
            // example, 9360 twips at 96 dpi gives 624 pixels.
            int widthPixels = System.Math.Max(1, pageWidth * dpi / 1440);
            int heightPixels = System.Math.Max(1, pageHeight * dpi / 1440);
            this.image = new BufferedImage(widthPixels, heightPixels, 2);
            this.graphics = this.image.createGraphics();
            // Scales drawing so the base class can work in twips; at 96 dpi the factor is 96/1440,
            // about 0.0667.
            float single1 = (float)(dpi / 1440f);
            java.awt.geom.AffineTransform affineTransform = java.awt.geom.AffineTransform.getScaleInstance((double)single1, (double)single1);
            this.graphics.transform(affineTransform);
            this.graphics.setColor(Color.black);
        }
        // The bitmap is cleared to white in twip coordinates so unpainted areas are not
        // transparent; the EPS surface is left as it is.
        if (imageOutputBuilder.getFormat() != 12)
        {
            graphics.setBackground(Color.white);
            this.graphics.clearRect(0, 0, pageWidth, pageHeight);
        }
        // Moves the origin by the margins so content at the top-left margin lands at 0,0, matching
        // the page size reduced above.
        if ((this.renderExtent & 1) != 0)
        {
            ((Graphics)this.graphics).translate(-this.sectCreatedGraphics.getMarginLeft(), -this.sectCreatedGraphics.getMarginTop());
        }
        // Quality rendering hints apply to both surface types.
        this.graphics.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
        this.graphics.setRenderingHint(RenderingHints.KEY_FRACTIONALMETRICS, RenderingHints.VALUE_FRACTIONALMETRICS_ON);
        this.graphics.setRenderingHint(RenderingHints.KEY_INTERPOLATION, RenderingHints.VALUE_INTERPOLATION_BICUBIC);
        this.graphics.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
        this.graphics.setRenderingHint(RenderingHints.KEY_RENDERING, RenderingHints.VALUE_RENDER_QUALITY);
    }

    [LineNumberTable(new byte[] { 124, 142, 107, 145, 107, 145, 107, 104, 136, 108, 137, 111 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"javax.imageio.metadata.IIOInvalidTreeException"})]
    public static void setDpi(IIOMetadata metadata, int dpi)
    {
        // The standard image metadata format wants pixel size in millimetres, e.g. 96 dpi gives
        // 0.2646.
        double mmPerPixel = (double)(25.4 / dpi);
        // mergeTree combines these nodes with the metadata that is already present. Because the
        // division is in double, a dpi of 0 gives an infinite size rather than an exception.
        IIOMetadataNode horizontalPixelSize = new IIOMetadataNode("HorizontalPixelSize");
        horizontalPixelSize.setAttribute("value", java.lang.Double.toString(mmPerPixel));
        IIOMetadataNode verticalPixelSize = new IIOMetadataNode("VerticalPixelSize");
        verticalPixelSize.setAttribute("value", java.lang.Double.toString(mmPerPixel));
        IIOMetadataNode dimension = new IIOMetadataNode("Dimension");
        dimension.appendChild(horizontalPixelSize);
        dimension.appendChild(verticalPixelSize);
        IIOMetadataNode rootNode = new IIOMetadataNode("javax_imageio_1.0");
        rootNode.appendChild(dimension);
        metadata.mergeTree("javax_imageio_1.0", rootNode);
    }

    [LineNumberTable(new byte[] { 160, 79, 113 }), MethodImpl(MethodImplOptions.NoInlining)]
    public static void setImageBackground(BufferedImage image, Color color)
    {
        // Draws the image onto its own graphics with color behind it.
        image.createGraphics().drawImage(image, 0, 0, color, null);
    }

    [LineNumberTable(new byte[] { 160, 88, 104, 166, 127, 11, 116 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.io.IOException"})]
    public override void closeDocument()
    {
        // The last page is still pending on the surface, so it is encoded here unless renderPages
        // excludes it.
        if (this.writeThisPage())
        {
            this.writeGraphics2DtoBitmap();
        }
        // Copies every page collected by the builder into the process, including pages finished
        // earlier in the document.
        java.util.Iterator iterator = ((ImageOutputBuilder)parentBuilder).getPages().iterator();
        while (iterator.hasNext())
        {
            byte[] objArray = (byte[])iterator.next();
            this.process.getPages().add(objArray);
        }
    }

    public override bool isPdfUA()
    {
        return false;
    }

    [LineNumberTable(new byte[] { 160, 122, 107, 144 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.io.IOException"})]
    public override void writeDataAttatchment(ProcessReport proc)
    {
        // Only data mode bit 16, the attachment request, is rejected; other modes are accepted and
        // nothing is written.
        if ((proc.getDataMode() & 16) != 0)
        {
            throw new java.lang.UnsupportedOperationException("Image output does not support data attachments.");
        }
    }

    [LineNumberTable(new byte[] { 160, 98, 112, 102, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.io.IOException"})]
    public override void writeExistingPageStartNewPage()
    {
        // graphics is null before the first page, so the first call only creates a surface.
        if (this.graphics != null && this.writeThisPage())
        {
            this.writeGraphics2DtoBitmap();
        }
        // A new surface is created even when the previous page was skipped, so numbering and
        // drawing continue for the next page.
        this.createGraphics2DforPage();
    }
}
