namespace net.obteren.format.printer
{
    /// <summary>
    /// The output builder for printer output.
    /// </summary>
    public class PrinterOutputBuilder : net.obteren.format.PageOutputBuilder
    {
        /// <summary>
        /// The pages are drawn by the printer page writer, which prints them when the document
        /// closes; in the legacy printer mode (property printer.mode "legacy") the legacy writer
        /// draws them on the printer's pages.
        /// </summary>
        public PrinterOutputBuilder(net.obteren.document.Document doc, net.obteren.xmlreport.ProcessPrinter process)
            : base(doc, process, process.isUseLegacyPrinterMode() ? new LegacyPrinterPageWriter(doc, process) : new PrinterPageWriter(doc, process))
        {
        }
    }
}
