/*
 * Configures image report output on top of ProcessGraphics2D, which writes pages into a list
 * instead of one output stream. The constructors split formats into two kinds: bitmap formats take
 * a dpi and eps takes none, and each constructor rejects the other kind. The chosen format and dpi
 * go into the shared ReportProperties. Because output is a list, duplicating onto a single stream
 * is refused, and the report always counts as page-based.
 */
namespace net.obteren.xmlreport {
    using System;
    using java.lang;
    using java.util;
    using ikvm.@internal;
    

    public class ProcessImage : net.obteren.xmlreport.ProcessGraphics2D {
        /// <summary>
        /// Accepts any format string except "eps" and stores it along with the dpi without checking
        /// it against a list of formats.
        /// </summary>
        public ProcessImage(java.io.InputStream template, string imageFormat, int dpi) : base(template)
        {
            pages = new java.util.ArrayList();
            if (global::java.lang.String.instancehelper_equals(imageFormat, "eps"))
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("Must set an image format of bmp, gif, jpg, png, or tif. Call constructor (InputStream template, int imageFormat) for eps & svg.");
                throw ex;
            }

            getProperties().set("image.format", imageFormat);
            getProperties().set("image.dpi", dpi);
        }

        /// <summary>
        /// The dpi-less form accepts exactly "eps" and stores no dpi.
        /// </summary>
        public ProcessImage(java.io.InputStream template, string imageFormat) : base(template)
        {
            pages = new java.util.ArrayList();
            if (global::java.lang.String.instancehelper_equals(imageFormat, "eps") == false)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("Must set an image format of eps. Call constructor (InputStream template, int imageFormat, int dpi) for bitmaps.");
                throw ex;
            }

            getProperties().set("image.format", imageFormat);
        }

        /// <summary>
        /// Validated against ImageOutputBuilder.formatNames, so a number with no entry there
        /// throws; the value is stored through setApiInt instead of set.
        /// </summary>
        [Obsolete]
        public ProcessImage(java.io.InputStream template, int imageFormat, int dpi) : base(template)
        {
            pages = new java.util.ArrayList();
            if (net.obteren.format.image.ImageOutputBuilder.formatNames.get(imageFormat) == null)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("Must set an image format of bmp, gif, jpg, png, or tif. Call constructor (InputStream template, int imageFormat) for eps & svg.");
                throw ex;
            }

            getProperties().setApiInt("image.format", imageFormat);
            getProperties().set("image.dpi", dpi);
        }

        [Obsolete]
        public ProcessImage(java.io.InputStream template, int imageFormat) : base(template)
        {
            pages = new java.util.ArrayList();
            if (imageFormat != 12)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("Must set an image format of eps. Call constructor (InputStream template, int imageFormat, int dpi) for bitmaps.");
                throw ex;
            }

            getProperties().setApiInt("image.format", imageFormat);
        }

        /// <summary>
        /// Always throws, since pages go to the page list instead of one stream.
        /// </summary>
        public override net.obteren.xmlreport.ProcessReportAPIBase duplicate(java.io.OutputStream @out)
        {
            global::java.lang.UnsupportedOperationException ex = new java.lang.UnsupportedOperationException("Unsupported for images as this writes an array of page objects, not a single output stream.");
            throw ex;
        }

        public virtual int getDpi()
        {
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            return reportProperties.getInt("image.dpi");
        }

        public virtual int getImageFormat()
        {
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            return reportProperties.getApiInt("image.format");
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so callers see and can change the pages.
        /// </summary>
        public virtual java.util.List getPages()
        {
            return pages;
        }

        public override int getReportType()
        {
            return 13;
        }

        public override string getReportTypeString()
        {
            return "image";
        }

        public override bool isPageBasedReport()
        {
            return true;
        }

        /// <summary>
        /// Rejects any mode with bit 16 set; all other modes return without storing anything.
        /// </summary>
        public virtual void setEmbededDataMode(int mode)
        {
            if ((mode & 16) != 0)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("the IMAGE format does not support embedded data");
                throw ex;
            }
        }

        /// <summary>
        /// Every constructor assigns a new list first, so it is never null after construction.
        /// </summary>
        internal java.util.List pages;
    }
}
