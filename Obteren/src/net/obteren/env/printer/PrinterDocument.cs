using System;
using System.Security.Principal;
using net.obteren.env;
using pdftron.Common;
using pdftron.PDF;
using Image = pdftron.PDF.Image;
namespace net.obteren.env.printer {

/// <summary>
/// Sends a document in printed (paged) format to a printer.
/// </summary>

public sealed partial class PrinterDocument : Object {

    /// <summary>
    /// Matched case-insensitively against the installed printers at print time, and the installed
    /// spelling is the one that gets used.
    /// </summary>
    private string printer;

    /// <summary>
    /// A LinkedList of PrinterPage objects </summary>
    private java.util.LinkedList pages;

    private System.Drawing.Printing.PrintDocument printDocument;

    private int pageOn = 0;
	 
    public const int LANDSCAPE = 0;

    public const int PORTRAIT = 1;

    public PrinterConfiguration configuration;

    /// <summary>
    /// Constructor. </summary>
    /// <param name="str"> The name of the printer. </param>
    /// <param name="pc"> The configuration of the printer engine. </param>
    public PrinterDocument(string str, PrinterConfiguration pc) {
        this.printer = str;
        // Pages are kept in append order, and pageOn is the zero-based position of the page being
        // printed.
        pages = new java.util.LinkedList();
        configuration = pc;
        printDocument = new System.Drawing.Printing.PrintDocument();
        // The configuration's settings object itself is used, so later changes to that object
        // still apply here. A later setSettings call does not.
        if (pc != null && pc.getSettings() != null)
            printDocument.PrinterSettings = pc.getSettings();

        // Runs before print(byte[]) creates any PDFDoc.
        PDFTronInitializer.init();
    }

    /// <summary>
    /// Appends a page to the document.
    /// </summary>
    /// <param name="pp"> The page to append. </param>
    public void appendPage(PrinterPage pp) {
        pages.addLast(pp);
        // The page index is one-based: the first appended page gets 1.
        pp.setPageIndex(pages.size());
    }

    /// <summary>
    /// Prints the pages on the requested printer. </summary>
    /// <exception cref="PrinterException"> if something goes wrong. </exception>
    public void print() {
        System.Drawing.Printing.PrinterSettings printerSettings = printDocument.PrinterSettings;
        System.Drawing.Printing.PrinterSettings.StringCollection installedPrinters = System.Drawing.Printing.PrinterSettings.InstalledPrinters;

        // Checked before the name lookup. The message names the Windows account of the current
        // process and the requested printer.
        if (installedPrinters == null || installedPrinters.Count < 1) {
            var str = "There are no printers installed.\n";
            var w = WindowsIdentity.GetCurrent();
            str += "User Name: " + w.Name + "\n";

            str += "Requested printer: " + printer + "\n";
            throw new PrinterException(str);
        }

        bool pfound = false;
        for (int i = 0; i < installedPrinters.Count; i++) {
            // The comparison is ordinal and ignores case, so "hp" matches an installed "HP".
            if (string.Equals(installedPrinters[i], this.printer, StringComparison.OrdinalIgnoreCase)) {
                printerSettings.PrinterName = installedPrinters[i];
                pfound = true;
                break;
            }
        }

        // The message lists every installed printer, numbered from 1, so the caller can see which
        // names would have matched.
        if (!pfound) {
            string pmsg = "Obteren did not find the requested printer.\n";
            pmsg += "Requested printer: " + this.printer + "\n";
            pmsg += "Installed printers:\n";
            for (int i = 0; i < installedPrinters.Count; i++) {
                pmsg += "  " + global::System.Convert.ToString(global::System.Convert.ToInt32(i + 1)) + ". " + installedPrinters[i] + "\n";
            }

            throw new PrinterException(pmsg);
        }

        printDocument.DocumentName = configuration.getJobName();
        // StandardPrintController sends pages without the progress dialog that the default
        // controller shows.
        printDocument.PrintController = new System.Drawing.Printing.StandardPrintController();

        // QueryPageSettings fires before each PrintPage for the same page, so both handlers read
        // the same pageOn. Only the PrintPage handler advances it; each print starts at the first
        // page, and its handlers leave the shared PrintDocument when it ends.
        pageOn = 0;
        QueryPageSettingsMethod qhandler = new QueryPageSettingsMethod(this);
        printDocument.QueryPageSettings += qhandler.Invoke;

        PrintPageMethod handler = new PrintPageMethod(this);
        printDocument.PrintPage += handler.Invoke;

        try {
            printDocument.Print();
        }
        finally {
            printDocument.QueryPageSettings -= qhandler.Invoke;
            printDocument.PrintPage -= handler.Invoke;
        }
    }

    /// <summary>
    /// Prints a PDF held in memory. Print() raises every page event before it returns, so the
    /// document and stream can be disposed afterwards. They are disposed on both the success path
    /// and the failure path.
    /// </summary>
    public void print(byte[] barr) {
        pdftron.PDF.PDFDoc docoutput = null;
        System.IO.MemoryStream tmpMemStream = null;

        try
        {
            tmpMemStream = new System.IO.MemoryStream(barr);
            docoutput = new pdftron.PDF.PDFDoc(tmpMemStream);

            pdftron.PDF.PageIterator pgitr = docoutput.GetPageIterator();
            pdftron.PDF.PDFDraw pdfdraw = new pdftron.PDF.PDFDraw();

            // Renders for printer output instead of on-screen display, using the built-in
            // rasterizer.
            pdfdraw.SetPrintMode(true);
            pdfdraw.SetRasterizerType(pdftron.PDF.PDFRasterizer.Type.e_BuiltIn);

            System.Drawing.Printing.PrinterSettings printerSettings = printDocument.PrinterSettings;
            System.Drawing.Printing.PrinterSettings.StringCollection installedPrinters = System.Drawing.Printing.PrinterSettings.InstalledPrinters;

            // The same printer lookup and messages as the paged print() method.
            if (installedPrinters == null || installedPrinters.Count < 1) {
                var str = "There are no printers installed.\n";
                var w = WindowsIdentity.GetCurrent();
                str += "User Name: " + w.Name + "\n";

                str += "Requested printer: " + printer + "\n";
                throw new PrinterException(str);
            }

            bool pfound = false;
            for (int i = 0; i < installedPrinters.Count; i++) {
                if (string.Equals(installedPrinters[i], this.printer, StringComparison.OrdinalIgnoreCase)) {
                    printerSettings.PrinterName = installedPrinters[i];
                    pfound = true;
                    break;
                }
            }

            if (!pfound) {
                string pmsg = "Obteren did not find the requested printer.\n";
                pmsg += "Requested printer: " + this.printer + "\n";
                pmsg += "Installed printers:\n";
                for (int i = 0; i < installedPrinters.Count; i++) {
                    pmsg += "  " + global::System.Convert.ToString(global::System.Convert.ToInt32(i + 1)) + ". " + installedPrinters[i] + "\n";
                }

                throw new PrinterException(pmsg);
            }

            printDocument.DocumentName = configuration.getJobName();
            printDocument.PrintController = new System.Drawing.Printing.StandardPrintController();
            
            // This handler walks the PDF through pgitr, not through the appended pages list, so
            // pageOn is not used here.
            PrintPagePdfTronMethod printPagePdfTronMethod = new PrintPagePdfTronMethod(docoutput, pdfdraw, pgitr);
            printDocument.PrintPage += printPagePdfTronMethod.Invoke;

            try {
                printDocument.Print();
            }
            finally {
                printDocument.PrintPage -= printPagePdfTronMethod.Invoke;
            }
        }
        catch (Exception) {
            if (docoutput != null) {
                docoutput.Dispose();
            }

            if (tmpMemStream != null)
            {
                tmpMemStream.Dispose();
            }

            // Rethrows with the original stack trace after the cleanup.
            throw;
        }

        if (docoutput != null) {
            docoutput.Dispose();
        }

        if (tmpMemStream != null)
        {
            tmpMemStream.Dispose();
        }
    }

    /// <summary>
    /// Gets the number of pages contained in the document. </summary>
    /// <returns> the number of pages contained in the document. </returns>
    protected internal int getNumPages()
    {
        return pages.size();
    }

    private class PrintPageMethod
    {
        private PrinterDocument document;

        public PrintPageMethod(PrinterDocument doc)
        {
            this.document = doc;
        }

        public virtual void Invoke(Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            ((PrinterPage)document.pages.get(document.pageOn)).PrintPage(sender, e);
            document.pageOn++;
        }
    }

    private partial class PrintPagePdfTronMethod
    {
        internal pdftron.PDF.PDFDoc pdfdoc = null;
        internal pdftron.PDF.PDFDraw pdfdraw = null;
        internal pdftron.PDF.PageIterator pageitr = null;

        public PrintPagePdfTronMethod(pdftron.PDF.PDFDoc docToPrint, pdftron.PDF.PDFDraw ddraw, pdftron.PDF.PageIterator pagedata)
        {
            pdfdoc = docToPrint;
            pdfdraw = ddraw;
            pageitr = pagedata;
        }

        public virtual void Invoke(Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            PrintPage(sender, e);
        }

        /// <summary>
        /// Draws the current page of the PDF over the whole sheet (the graphics origin sits at the
        /// printer's hard margins, so the sheet starts that far up and left) and moves to the next
        /// page; more pages follow while the PDF has one.
        /// </summary>
        private void PrintPage(Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            System.Drawing.Rectangle sheet = e.PageBounds;
            double left = -e.PageSettings.HardMarginX;
            double top = -e.PageSettings.HardMarginY;
            pdfdraw.DrawInRect(pageitr.Current(), e.Graphics, new pdftron.PDF.Rect(left, top, left + sheet.Width, top + sheet.Height));
            pageitr.Next();
            e.HasMorePages = pageitr.HasNext();
        }
    }

    private class QueryPageSettingsMethod
    {
        private PrinterDocument document;

        public QueryPageSettingsMethod(PrinterDocument doc)
        {
            this.document = doc;
        }

        public virtual void Invoke(Object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
        {
            // Reads the page that the following PrintPage event will print, so that page can set
            // its own paper and orientation.
            var p = (PrinterPage)document.pages.get(document.pageOn);
            p.QueryPageSettings(sender, e);
        }
    }
}

}
