namespace net.obteren.format.printer
{
    /// <summary>
    /// The output builder for printer output. The pages go to the printer through a PDF of them,
    /// or, in the legacy printer mode, are drawn on the printer's pages directly.
    /// </summary>
    public class PrinterOutputBuilder : net.obteren.format.PageOutputBuilder
    {
        public PrinterOutputBuilder(net.obteren.document.Document doc, net.obteren.xmlreport.ProcessPrinter process)
            : base(doc, process, process.isUseLegacyPrinterMode() ? (net.obteren.format.IPageWriter)new LegacyPrinterPageWriter(doc, process) : new PrinterPageWriter(doc, process))
        {
        }
    }
}
