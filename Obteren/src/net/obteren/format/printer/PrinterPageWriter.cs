using System.Runtime.CompilerServices;
using net.obteren.document;
using net.obteren.env;
using net.obteren.env.printer;
using net.obteren.format;
using net.obteren.format.pdf;
using net.obteren.format.printer;
using net.obteren.xmlreport;
using System.Drawing.Printing;
using Color = java.awt.Color;

namespace net.obteren.format.printer
{
	public class PrinterPageWriter : iTextOutputBuilder, IPageWriter
	{

        /// <summary>
        /// Provides all logging for application.
        /// </summary>
        private static Logger log = Logger.getLogger(ikvm.@internal.ClassLiteral<PrinterPageWriter>.Value);


        private PrinterOutputBuilder parentBuilder;

        private PrinterDocument printerDoc;

        private PrinterPage printerPageOn;

        /// <summary>
        /// If not PDF. </summary>
        private Document wrDoc;

        /// <summary>
        /// This is the current output page information. </summary>
        private PageProperties pagePropertiesOn;

        /// <summary>
        /// If != 0 then current output state line width (if 0 we are in a new or undefined state). </summary>
        private float lineWidthOn = 0;
        /// <summary>
        /// Current output stauts: line is dashed (false if solide). </summary>
        private bool isLineDashed = false;

        private ProcessPrinterAPI printerProcess;

        /// <summary>
        /// If non-zero and IsLineDashed is true, the number of pixels to draw the line. </summary>
        private float lineDashUnitsOn = 0;

        /// <summary>
        /// If non-zero and IsLineDashed is true, the number of pixels to draw no line. </summary>
        private float lineDashUnitsOff = 0;

        /// <summary>
        /// If null unknown, else current output line color. </summary>
        private Color lineColorOn = Color.black;

        private PathDrawer pathDrawerOn = new PathDrawer();

        /// <summary>
        /// If null unknown, else current output fill color. </summary>
        private Color fillColorOn = Color.white;

            
        /// <summary>
        /// Initiakizes a new page. Call each time a new page is created. </summary>
        public PrinterPageWriter(Document wrDoc, ProcessPrinter process) : base(wrDoc, null, process)
        {

            if (SystemWrapper.isAndroid())
            {
                // The printer path relies on java.awt, which Android lacks, so construction fails
                // before any state is set.
                throw new java.lang.UnsupportedOperationException("Printer output is not supported on Android (no java.awt.* support)");
            }

            this.wrDoc = wrDoc;

            printerProcess = process;

            // A printer set for the first page takes precedence over the general printer for the
            // whole print job.
            printerDoc = new PrinterDocument(process.getFirstPagePrinter() == null ? process.getPrinter() : process.getFirstPagePrinter(), process.getPrinterConfiguration());
            // PageProperties takes height before width; the side margins are read with argument 1.
            pagePropertiesOn = new PageProperties(wrDoc.getHeader().getSection().getPaperHeight().getValue(), wrDoc.getHeader().getSection().getPaperWidth().getValue(), wrDoc.getHeader().getSection().getMarginLeft(1), wrDoc.getHeader().getSection().getMarginRight(1), wrDoc.getHeader().getSection().getMarginTop(), wrDoc.getHeader().getSection().getMarginBottom());
            // Runs last, so the page state it may read is already in place.
            writeExistingPageStartNewPage();

        }

            /// <summary>
            /// <inheritdoc/>
            /// </summary>
            public override void setPageProperties(int width, int height, int leftMargin, int rightMargin, int topMargin, int bottomMargin, net.obteren.document.RgbColor background)
            {
                // Height goes first here as well, while the base call below keeps width first.
                pagePropertiesOn = new PageProperties(height, width, leftMargin, rightMargin, topMargin, bottomMargin);
                base.setPageProperties(width, height, leftMargin, rightMargin, topMargin, bottomMargin, background);
            }

            /// <summary>
            /// Returns true if this output builder supports forms. </summary>
            public override bool hasForms()
            {
                // Printed pages carry no interactive fields, so form output is never requested.
                return false;
            }

            /// <summary>
            /// Is this a PDF/UA document. </summary>
            public override bool isPdfUA()
            {
                return false;
            }

            public override void closeDocument()
            {
                try
                {
                    base.closeDocument();
                    // The PDF layout is only complete once the base close has run, so the bytes
                    // are read after it; the cast holds only while the base writes into a
                    // ByteArrayOutputStream.
                    printerDoc.print(((java.io.ByteArrayOutputStream)outputStream).toByteArray());
                }
                catch (net.obteren.env.printer.PrinterException e)
                {
                    // Printer failures are rethrown unchecked, with the cause kept, so callers of
                    // closeDocument need not declare them.
                    throw new ObterenRuntimeException("An error occurred while printing the report.", e);
                }
            }
	}

}
