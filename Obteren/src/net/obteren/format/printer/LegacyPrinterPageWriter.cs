/*
 * Renders laid-out report content to a physical printer rather than to a file, by turning each
 * text run, picture, path and rectangle into a drawer object on the current PrinterPage of a
 * PrinterDocument. The constructor opens the first page, and writeExistingPageStartNewPage appends
 * each later page using the current page properties. If the process names a separate first-page
 * printer, the first page alone goes to that printer when the second page starts, and all later
 * pages go to the main printer when closeDocument prints. Incoming coordinates are in points
 * measured from the top of the page. Each drawing method flips them to measure from the bottom and
 * multiplies by 20 to get twips.
 */
using System;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.printer;
using net.obteren.util;
using net.obteren.xmlreport;
using Runnable = java.lang.Runnable;

namespace net.obteren.format.printer
{
    /// <remarks>Sep 24, 2007</remarks>
    public class LegacyPrinterPageWriter : java.lang.Object, IPageWriter
    {
        private static Logger log;

        private PrinterOutputBuilder parentBuilder;

        /// <summary>
        /// Document that new pages are appended to; it is replaced by a main-printer document once
        /// the first page has been sent to a separate first-page printer.
        /// </summary>
        private PrinterDocument printerDoc;

        /// <summary>
        /// Page that every drawer is appended to; set by writeExistingPageStartNewPage, so it is
        /// never null after construction.
        /// </summary>
        private PrinterPage printerPageOn;

        private Document wrDoc;

        /// <summary>
        /// Size and margins for the next page created; changing it does not alter a page that
        /// already exists.
        /// </summary>
        private PageProperties pagePropertiesOn;

        /// <summary>
        /// Stored in twips, because setLineWidth multiplies by 20.
        /// </summary>
        private float lineWidthOn;

        private bool isLineDashed;

        private ProcessPrinterAPI printerProcess;

        private float lineDashUnitsOn;

        private float lineDashUnitsOff;

        private Color lineColorOn;

        /// <summary>
        /// Collects moveTo and lineTo segments until stroke hands it to the page and starts a fresh
        /// one.
        /// </summary>
        private PathDrawer pathDrawerOn;

        private Color fillColorOn;

        /// <summary>
        /// Counts pages started, including the one the constructor opens, so the second page is the
        /// first one created by a later call.
        /// </summary>
        internal int pagesCreated;

        [LineNumberTable(34)]
        static LegacyPrinterPageWriter()
        {
            log = Logger.getLogger(ClassLiteral<PrinterPageWriter>.Value);
        }

        [LineNumberTable(new byte[]
        {
            48, 232, 28, 203, 231, 79, 203, 235, 70, 235,
            160, 245, 231, 159, 20, 103, 112, 103, 135, 120,
            111, 98, 117, 117, 113, 113, 112, 153, 104
        })]
        public LegacyPrinterPageWriter(Document wrDoc, ProcessPrinter process)
        {
            // Defaults for stroke and fill state; each path or rectangle copies the values that
            // are current when it is drawn.
            lineWidthOn = 0f;
            isLineDashed = false;
            lineColorOn = Color.black;
            pathDrawerOn = new PathDrawer();
            fillColorOn = Color.white;
            pagesCreated = 0;
            // The check comes before any printer object is created, so nothing is allocated on
            // Android.
            if (SystemWrapper.isAndroid())
            {
                throw new UnsupportedOperationException(
                    "Printer output is not supported on Android (no java.awt.* support)");
            }
            this.wrDoc = wrDoc;
            printerProcess = process;
            // The first page goes to the first-page printer when one is set; otherwise the whole
            // job uses the main printer from the start.
            printerDoc = new PrinterDocument(
                process.getFirstPagePrinter() == null ? process.getPrinter() : process.getFirstPagePrinter(),
                process.getPrinterConfiguration());
            // Height is passed before width, the same order setPageProperties uses for this
            // constructor; margins come from the document's first section.
            pagePropertiesOn = new PageProperties(wrDoc.getHeader().getSection().getPaperHeight().getValue(),
                wrDoc.getHeader().getSection().getPaperWidth().getValue(), wrDoc.getHeader().getSection().getMarginLeft(1),
                wrDoc.getHeader().getSection().getMarginRight(1), wrDoc.getHeader().getSection().getMarginTop(),
                wrDoc.getHeader().getSection().getMarginBottom());
            // Opens page 1 so that every write method has a current page right after construction.
            writeExistingPageStartNewPage();
        }

        /// <remarks>
        /// Closes off the current page and outputs it; starts a new page with the
        /// properties of the last one. Allows for changing page sizes.
        /// </remarks>
        [LineNumberTable(new byte[]
        {
            160, 227, 110, 188, 221, 226, 61, 97, 127, 26,
            146, 159, 2, 119, 113
        })]
        public virtual void writeExistingPageStartNewPage()
        {
            pagesCreated++;
            // Only the switch from page 1 to page 2 triggers early printing: the document then
            // holds just the first page, so it is printed alone and replaced by a document for the
            // main printer. Pages 2 to n go into that new document, and closeDocument prints them.
            if (printerProcess.getFirstPagePrinter() != null && pagesCreated == 2)
            {
                try
                {
                    printerDoc.print();
                }
                catch (PrinterException ex)
                {
                    log.error("Failed to print first page with printer \"" + printerProcess.getFirstPagePrinter() + "\"",
                        ex);
                    // The error is logged with the first-page printer's name before it is rethrown
                    // unchecked.
                    throw new ObterenRuntimeException(ex.getMessage(), ex);
                }
                printerDoc = new PrinterDocument(printerProcess.getPrinter(), printerProcess.getPrinterConfiguration());
            }
            printerPageOn = new PrinterPage(printerDoc, pagePropertiesOn);
            printerDoc.appendPage(printerPageOn);
        }

        [LineNumberTable(new byte[] { 161, 158, 120 })]
        private float flipY(float a)
        {
            // Gives the distance from the bottom edge in points, using page height in twips
            // divided by 20; for a 15840-twip page, y = 72 gives 792 - 72 = 720.
            var b = (float) (printerPageOn.getHeightTwips()/20f - (float) a);
            return b;
        }

        /// <summary>Returns the height of the page in twips.</summary>
        [LineNumberTable(124)]
        public virtual int getHeight()
        {
            return printerPageOn.getHeightTwips();
        }

        [LineNumberTable(new byte[] { 83, 108 })]
        public virtual void setParent(PageOutputBuilder parent)
        {
            parentBuilder = (PrinterOutputBuilder) parent;
        }

        /// <summary>
        /// Set the properties of the current page to the given properties. This can be used to define the
        /// page size/properties as we start parsing, or to change the page size midway.
        /// </summary>
        /// <param name="width">width in twips of the page.</param>
        /// <param name="height">height in twips of the page.</param>
        /// <param name="leftMargin">width in twips of the left margin.</param>
        /// <param name="rightMargin">width in twips of the right margin.</param>
        /// <param name="topMargin">height in twips of the top margin.</param>
        /// <param name="bottomMargin">height in twips of the bottom margin.</param>
        [LineNumberTable(new byte[] { 97, 116 })]
        public virtual void setPageProperties(int width, int height, int leftMargin, int rightMargin, int topMargin,
            int bottomMargin, RgbColor background)
        {
            // The background argument is ignored, and the new properties apply only from the next
            // page created.
            pagePropertiesOn = new PageProperties(height, width, leftMargin, rightMargin, topMargin, bottomMargin);
        }

        [LineNumberTable(new byte[]
        {
            118, 104, 129, 135, 126, 155, 104, 133, 135, 99,
            100, 105, 116, 99, 100, 137, 104, 136, 99, 105,
            101, 99, 104, 100, 105, 188, 127, 3, 109, 226,
            69, 133, 104
        })]
        public virtual void writeLineBuffer(java.util.ArrayList elements, ElementSection sect, ElementMark markOn,
            RectangleInt crop, ElementPara para, ElementLine line, ElementChar chrOn, int mode, float rotation,
            ElementCell cellOn, ElementRow rowOn, ElementTable tableOn, bool inHeader, bool inFooter)
        {
            // An empty buffer returns before PhraseBuilder is called.
            if (elements.isEmpty())
            {
                return;
            }
            // PhraseBuilder reorders the elements by text direction and returns a new list, so
            // clearing it at the end leaves the caller's list intact; text elements in
            // right-to-left runs may still have been merged in place.
            java.util.List list = PhraseBuilder.build(elements);
            Iterator itr = list.iterator();
            while (itr.hasNext())
            {
                var element = (Element) itr.next();
                switch (element.getType())
                {
                    // A char element only changes the formatting applied to the text elements
                    // after it; chrOn is a local copy, so the caller does not see the change.
                    case Element.TYPE_CHAR:
                        chrOn = (ElementChar) element;
                        break;
                    case Element.TYPE_TEXT:
                    {
                        var eText = (ElementText) element;
                        string fontNameAllow = null;
                        if (chrOn != null)
                        {
                            fontNameAllow = chrOn.getFontName();
                        }
                        // When no char element has been seen, a null font name is passed to the
                        // lookup, and a missing font leaves fontName null for the drawer.
                        FontAttributes fa = wrDoc.getHeader().getFont(fontNameAllow);
                        string fontName = null;
                        if (fa != null)
                        {
                            fontName = fa.getName();
                        }
                        int xPos = eText.getXPos();
                        int yPos = eText.getYPos();
                        ColorProperty background = null;
                        // A character background is resolved to a solid color through the theme of
                        // the section's document header; the theme stays null when no header is
                        // found.
                        if (chrOn != null && chrOn.getBackground() != null)
                        {
                            TRAP.trap();
                            Theme theme = null;
                            DocHeader dh = sect.findDocHeader();
                            if (dh != null)
                            {
                                theme = dh.getTheme();
                            }
                            background =
                                new ColorProperty(chrOn.getBackground().getAsSolidColor(theme, chrOn));
                        }
                        var td = new TextDrawer(fontName, line, chrOn, xPos, yPos, eText.getText(), eText.getWidth(), rotation,
                            background);
                        printerPageOn.appendDrawer(td);
                        break;
                    }
                }
            }
            // Element types other than char and text are skipped without output.
            list.clear();
        }

        public virtual void writeBookmark(ElementMark elem, int xMark, int yMark, int tocOn, string[] tocText)
        {
        }

        [LineNumberTable(new byte[]
        {
            160, 125, 114, 99, 129, 103, 109, 127, 0, 103,
            112
        })]
        public virtual void writePict(int height, RectangleInt crop, ElementPict elem, int defaultDPI, ElementLink linkOn,
            int level, bool inHeader, bool inFooter)
        {
            // When no transformed image is available, nothing is drawn.
            FullImage img = elem.getTransformedImage(wrDoc.getHeader());
            if (img == null)
            {
                return;
            }
            RectangleInt pos = elem.getBlockPosition();
            // The block position supplies the location, with height passed before width, and
            // defaultDPI is passed along with the image data.
            var image = new net.obteren.env.printer.Image(img.getData(), img.getFormat(), pos.getX(), pos.getY(),
                pos.getHeight(), pos.getWidth(), defaultDPI);
            var drawer = new ImageDrawer(image);
            // Level is passed on so the page can order this image relative to other drawers.
            printerPageOn.appendDrawer(drawer, level);
        }

        public virtual void writeShape(ElementShape shape, Theme theme, bool inHeader, bool inFooter)
        {
        }

        public virtual void writePdf(ElementPdf elem, ElementSection sectOn, bool insertNewPage,
            Runnable handleHeaderAndFooter)
        {
        }

        public virtual bool hasForms()
        {
            return false;
        }

        /// <exception cref="IOException"><code>IOException</code>.</exception>
        [LineNumberTable(286)]
        public virtual void writeTextBox(RectangleInt extent, ElementParaProps paraProps, ElementChar charProps,
            string name, string text, bool multiLine, bool enabled)
        {
            // Form fields cannot be printed, so each form writer throws rather than dropping the
            // field silently.
            throw new ObterenRuntimeException("Form fields not supported in printer output");
        }

        /// <exception cref="IOException"><code>IOException</code>.</exception>
        [LineNumberTable(300)]
        public virtual void writeList(RectangleInt extent, string name, int indexSelected, string[] choices,
            string defaultText, bool enabled, ElementChar formatting)
        {
            throw new ObterenRuntimeException("Form fields not supported in printer output");
        }

        /// <exception cref="IOException"><code>IOException</code>.</exception>
        [LineNumberTable(309)]
        public virtual void writeCheckBox(RectangleInt extent, IElementFormCheckBox form)
        {
            throw new ObterenRuntimeException("Form fields not supported in printer output");
        }

        /// <exception cref="IOException"><code>IOException</code>.</exception>
        [LineNumberTable(314)]
        public virtual void writeCheckBoxText(RectangleInt extent, ElementText text)
        {
            throw new ObterenRuntimeException("Form fields not supported in printer output");
        }

        [LineNumberTable(new byte[]
        {
            160, 208, 221, 2, 97, 145
        })]
        public virtual void closeDocument()
        {
            try
            {
                // Prints the pages that remain in the current document: the whole job, or pages 2
                // onward when a first-page printer was used.
                printerDoc.print();
            }
            catch (PrinterException ex)
            {
                throw new ObterenRuntimeException("An error occured while printing the report.", ex);
            }
        }

        /// <exception cref="IOException"><code>IOException</code>.</exception>
        public virtual void writeEmptyPage()
        {
        }

        /// <exception cref="IOException"><code>IOException</code>.</exception>
        [LineNumberTable(new byte[]
        {
            160, 249, 117
        })]
        public virtual void setBackgroundImage(int dpi, ElementSection sectOn)
        {
            // The page resolves the section's background image itself, using the document and the
            // given DPI.
            printerPageOn.setBackgroundImage(wrDoc, sectOn, dpi);
        }

        public virtual int getTextWidth(ElementChar bulletChar, string text)
        {
            // Always reports zero width for any text.
            return 0;
        }

        [LineNumberTable(new byte[]
        {
            161, 17, 105, 127, 29
        })]
        public virtual void lineTo(float x, float y)
        {
            // The segment is flipped and scaled to twips, and it takes the line width, color and
            // dash settings that are current at this call.
            float yp = flipY(y);
            pathDrawerOn.lineTo(x*20f, yp*20f, lineWidthOn, lineColorOn, isLineDashed, lineDashUnitsOn, lineDashUnitsOff);
        }

        [LineNumberTable(new byte[]
        {
            161, 25, 113, 107
        })]
        public virtual void stroke()
        {
            // The finished path is handed to the page and a new empty drawer replaces it, so later
            // segments start a separate path.
            printerPageOn.appendDrawer(pathDrawerOn);
            pathDrawerOn = new PathDrawer();
        }

        [LineNumberTable(new byte[]
        {
            161, 36, 105, 126
        })]
        public virtual void moveTo(float x, float y)
        {
            float yp = flipY((float) y);
            // Sets the start point in twips, measured from the bottom.
            pathDrawerOn.moveTo((float) (x*20f), (float) (yp*20f));
        }

        [LineNumberTable(new byte[]
        {
            161, 45, 127, 34
        })]
        public virtual void closePath()
        {
            // The start coordinates are passed back without flipping or scaling, unlike the
            // arguments to lineTo.
            pathDrawerOn.lineTo(pathDrawerOn.getStartX(), pathDrawerOn.getStartY(), lineWidthOn, lineColorOn, isLineDashed,
                lineDashUnitsOn, lineDashUnitsOff);
        }

        public virtual void fillStroke()
        {
        }

        public virtual void setLineWidth(float width)
        {
            // Points to twips: a width of 0.5 is stored as 10.
            lineWidthOn = (float) (width*20f);
        }

        [LineNumberTable(new byte[]
        {
            161, 78, 110
        })]
        public virtual void setRGBColorStroke(int red, int green, int blue)
        {
            // Affects only segments and rectangles drawn after this call.
            lineColorOn = new Color(red, green, blue);
        }

        public virtual void setLineDash(float unitsOn, float unitsOff, float phase)
        {
        }

        public virtual void setLineDashOff()
        {
            isLineDashed = false;
        }

        [LineNumberTable(new byte[]
        {
            161, 114, 110
        })]
        public virtual void setRGBColorFill(int red, int green, int blue)
        {
            fillColorOn = new Color(red, green, blue);
        }

        [LineNumberTable(new byte[]
        {
            161, 126, 127, 41, 110
        })]
        public virtual void rectangle(float x, float y, float w, float h)
        {
            // flipY(y + h) turns the top-down bottom edge into the distance from the page bottom:
            // on a 792-point page, y = 100 and h = 50 give 642, then 12840 twips. The drawer uses
            // the current fill color, stroke color and line width.
            var drawer = new RectangleDrawer(x*20f, flipY(y + h)*20f, w*20f,
                h*20f, fillColorOn, lineColorOn, lineWidthOn);
            printerPageOn.appendDrawer(drawer);
        }

        [LineNumberTable(new byte[]
        {
            161, 142, 105, 108, 117, 110
        })]
        public virtual void fillBackground(float x, float y, float w, float h, int red, int green, int blue)
        {
            float yp = flipY((float) (y + h));
            var c = new Color(red, green, blue);
            // As in rectangle, these values are scaled to twips.
            var drawer = new RectangleDrawer(x*20f, yp*20f, w*20f, h*20f, c, c, 0f);
            printerPageOn.appendDrawer(drawer);
        }

        public virtual void writeContentToStream()
        {
        }

        public virtual bool isPdfUA()
        {
            return false;
        }

        public virtual void addRemainingPagePara()
        {
            // The interface's default behaviour is used for these members.
            IPageWriter.__DefaultMethods.addRemainingPagePara(this);
        }

        public virtual void startPath()
        {
            IPageWriter.__DefaultMethods.startPath(this);
        }

        public virtual void endPath()
        {
            IPageWriter.__DefaultMethods.endPath(this);
        }

        public virtual void fixPdfUaPageAnnotations()
        {
            IPageWriter.__DefaultMethods.fixPdfUaPageAnnotations(this);
        }

        /// <exception cref="IOException"><code>IOException</code>.</exception>
        [LineNumberTable(new byte[]
        {
            161, 169, 107, 144
        })]
        public virtual void writeDataAttatchment(ProcessReport proc)
        {
            // Bit 16 of the data mode requests a data attachment, which printer output rejects;
            // any other mode does nothing here.
            if ((proc.getDataMode() & 16) != 0)
            {
                throw new UnsupportedOperationException("Printer output does not support data attachments.");
            }
        }
    }
}
