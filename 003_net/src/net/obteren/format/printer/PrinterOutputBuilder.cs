namespace net.obteren.format.printer
{
    /// <summary>
    /// The output builder for printer output.
    /// </summary>
    public class PrinterOutputBuilder : net.obteren.format.PageOutputBuilder
    {
        /// <summary>
        /// The pages are drawn by the printer page writer, which prints them when the document
        /// closes.
        /// </summary>
        public PrinterOutputBuilder(net.obteren.document.Document doc, net.obteren.xmlreport.ProcessPrinter process)
            : base(doc, process, new PrinterPageWriter(doc, process))
        {
        }
    }
}
