using net.obteren.document;
using net.obteren.document.element;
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
        /// Six integer page measures plus a color; the order of the ints is fixed by implementers
        /// and is not checked here.
        /// </summary>
        void setPageProperties(int pw1, int pw2, int pw3, int pw4, int pw5, int pw6, RgbColor rco3);

        /// <exception cref="IOException"> </exception>
        void writeExistingPageStartNewPage();

        /// <summary>
        /// Flushes paragraph content still pending on the current page.
        /// </summary>
        void addRemainingPagePara();

        /*
        *   PDFContentByte methods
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

        void rectangle(float x, float y, float x2, float y2);

        void fillBackground(float x, float y, float x2, float y2, int r, int g, int b);

        /// <summary>
        /// Pushes the buffered drawing operations to the output stream.
        /// </summary>
        void writeContentToStream();

        bool isPdfUA();

        void startPath();

        void endPath();
    }

}
