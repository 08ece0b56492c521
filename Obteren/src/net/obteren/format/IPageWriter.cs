using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.xmlreport;
using java.io;

namespace net.obteren.format
{
    /// <summary>
    /// Writes pages for one output format. The drawing calls below follow the PDF path model: begin
    /// a path, add segments, then stroke or fill it.
    /// </summary>
    public interface IPageWriter
    {
        /// <summary>
        /// Must be set before writing, because the writer works through its parent builder.
        /// </summary>
        void setParent(PageOutputBuilder pob);

        /// <returns> the height of the page in points. </returns>
        int getHeight();

        /// <summary>
        /// Check and return if there are form elements 
        /// (only used be old FixPDFUA method, remove when that is).
        /// </summary>
        bool hasForms();

        /// <exception cref="IOException"> </exception>
        /// <exception cref="OutputLimitationException"> </exception>
        void writeCheckBox(RectangleInt ri, IElementFormCheckBox iefcb);

        /// <summary>
        /// We will soon have old and new ways to fix PDF/UA, which will include 
        /// running through each page's annotations here (on the other side).
        /// </summary>
        /// <exception cref="IOException"> </exception>
        void fixPdfUaPageAnnotations();

        /// <exception cref="IOException"> </exception>
        void writeDataAttatchment(ProcessReport pr);

        /// <exception cref="IOException"> </exception>
        void closeDocument();

        /// <exception cref="IOException"> </exception>
        /// <exception cref="OutputLimitationException"> </exception>
        void writeEmptyPage();

        /// <summary>
        /// The paper size and margins (twips) and background colour (or null) of the pages started
        /// from now on.
        /// </summary>
        void setPageProperties(int width, int height, int leftMargin, int rightMargin, int topMargin, int bottomMargin, RgbColor background);

        /// <summary>
        /// Ends the page being written and starts the next one, with the page properties set last.
        /// A writer has its first page open once it is made, so this is called for each page after
        /// the first.
        /// </summary>
        /// <exception cref="IOException"> </exception>
        void writeExistingPageStartNewPage();

        /// <summary>
        /// Flushes paragraph content still pending on the current page.
        /// </summary>
        void addRemainingPagePara();

        /*
        *   PDFContentByte methods: positions and sizes in points from the bottom left of the page.
        */

        void lineTo(float x, float y);

        /// <summary>
        /// Paints the current path; moveTo and lineTo calls before it only build the path.
        /// </summary>
        void stroke();

        void moveTo(float x, float y);

        void closePath();

        void fillStroke();

        void setLineWidth(float f);

        void setRGBColorStroke(int r, int g, int b);

        /// <summary>
        /// The dash pattern stays in force until setLineDashOff is called.
        /// </summary>
        void setLineDash(float lw, float gapLw, float phase);

        void setLineDashOff();

        void setRGBColorFill(int r, int g, int b);

        void rectangle(float x, float y, float w, float h);

        void fillBackground(float x, float y, float w, float h, int r, int g, int b);

        /// <summary>
        /// Pushes the buffered drawing operations to the output stream.
        /// </summary>
        void writeContentToStream();

        bool isPdfUA();

        void startPath();

        void endPath();

        /// <summary>
        /// Draws one laid-out line: its chars (which switch the formatting of the text after
        /// them), texts, tabs, links and link ends, at the positions layout gave them (twips from
        /// the top left of the page). mode is one of PageOutputBuilder's LINE_ modes: how the
        /// paragraph's alignment applies to the line.
        /// </summary>
        void writeLineBuffer(java.util.ArrayList elements, ElementSection sect, ElementMark markOn, RectangleInt crop, ElementPara para, ElementLine line, ElementChar chrOn, int mode, float rotation, ElementCell cellOn, ElementRow rowOn, ElementTable tableOn, bool inHeader, bool inFooter);

        void writeBookmark(ElementMark elem, int xMark, int yMark, int tocOn, string[] tocText);

        void writePict(int height, RectangleInt crop, ElementPict elem, int defaultDPI, ElementLink linkOn, int level, bool inHeader, bool inFooter);

        void writeShape(ElementShape shape, Theme theme, bool inHeader, bool inFooter);

        void writePdf(ElementPdf elem, ElementSection sectOn, bool insertNewPage, java.lang.Runnable handleHeaderAndFooter);

        void writeTextBox(RectangleInt extent, ElementParaProps paraProps, ElementChar charProps, string name, string text, bool multiLine, bool enabled);

        void writeList(RectangleInt extent, string name, int indexSelected, string[] choices, string defaultText, bool enabled, ElementChar formatting);

        void writeCheckBoxText(RectangleInt extent, ElementText text);

        void setBackgroundImage(int defaultDPI, ElementSection sectOn);

        /// <returns> the width of the text in the char's font, in twips. </returns>
        int getTextWidth(ElementChar bulletChar, string text);

        /// <summary>
        /// The bodies of the members a writer may leave as they are (Java default methods): they
        /// do nothing.
        /// </summary>
        public static class __DefaultMethods
        {
            public static void addRemainingPagePara(IPageWriter writer)
            {
            }

            public static void startPath(IPageWriter writer)
            {
            }

            public static void endPath(IPageWriter writer)
            {
            }

            public static void fixPdfUaPageAnnotations(IPageWriter writer)
            {
            }
        }
    }

}
