/*
 * Adapts a PDFTron document and renderer to the java.awt.print.Printable callback, rendering one
 * PDF page for each request into the full page-format area.
 */
using System;
using java.io;
using java.util;
using net.obteren.env.image;
using PDFDoc = com.pdftron.pdf.PDFDoc;
using PDFDraw = com.pdftron.pdf.PDFDraw;
using PDFNetException = com.pdftron.common.PDFNetException;


namespace net.obteren.env.printer {
    public class PdfTronPrintable : java.lang.Object, java.awt.print.Printable {
        private object doc = null;
        private object draw = null;

        /// <summary>
        /// The arguments are cast on entry, so a wrong type fails here with InvalidCastException.
        /// </summary>
        internal PdfTronPrintable(object a, object b) {
            doc = (PDFDoc)a;
            draw = (PDFDraw)b;
        }

        public virtual int print(java.awt.Graphics g, java.awt.print.PageFormat format, int page_num) {
            int numn = 0;
            try {
                numn = ((PDFDoc)doc).getPageCount();
                // page_num is zero-based; any value outside 0 to count-1 returns NO_SUCH_PAGE.
                if ((!((-1 < page_num) && (page_num < ((PDFDoc)doc).getPageCount())))) {
                    return java.awt.print.Printable.__Fields.NO_SUCH_PAGE;
                }
                // PDFTron numbers pages from 1, so print page 0 maps to PDF page 1.
                com.pdftron.pdf.Page page = ((PDFDoc)doc).getPage((page_num + 1));
                int x = 0;
                int y = 0;
                // The page is drawn from the origin over the whole format size; the cast to int
                // drops any fraction.
                int width = ((int)format.getWidth());
                int height = ((int)format.getHeight());
                ((PDFDraw)draw).drawInRect(g, page, x, y, width, height);
                return java.awt.print.Printable.__Fields.PAGE_EXISTS;
            } catch (PDFNetException e) {
                // numn stays 0 if getPageCount itself threw.
                throw new PrinterException("Error printing page " + page_num + " of " + numn + " pages.", e);
            }
        }
    }
}
