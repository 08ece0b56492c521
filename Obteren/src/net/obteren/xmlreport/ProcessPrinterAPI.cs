using net.obteren.env.printer;

namespace net.obteren.xmlreport
{
    /// <summary>
    /// <para>This is the API to print an output. See <link>net.obteren.xmlreport.ProcessReport</link> for examples of
    /// use. This is an extension of the ProcessReportAPI API.
    /// </para>
    /// </summary>
    [System.Obsolete]
    public interface ProcessPrinterAPI : ProcessReportAPI
    {
        /// <returns> the printer to use on the first page (or null to use the default printer). </returns>
        string getFirstPagePrinter();

        /// <returns> the printer to use (or null to use the default printer). </returns>
        string getPrinter();

        /// <summary>
        /// The full printer settings behind the separate getters and setters.
        /// </summary>
        PrinterConfiguration getPrinterConfiguration();

        /// <param name="str"> the printer to use (or null to use the default printer). </param>
        void setPrinter(string str);

        /// <summary>
        /// Number of copies printed.
        /// </summary>
        void setCopies(int i);

        int getCopies();

        /// <summary>
        /// Paper tray for pages after the first; the first page uses setFirstPageTray.
        /// </summary>
        void setTray(int tray);

        int getTray();

        /// <param name="str"> the printer to use on the 1st page (or null to use the default printer). </param>
        void setFirstPagePrinter(string str);

        /// <summary>
        /// Tray used for the first page only.
        /// </summary>
        void setFirstPageTray(int i);

        int getFirstPageTray();

        /// <summary>
        /// Name of the print job.
        /// </summary>
        void setJobName(string str);

        string getJobName();

        /// <exception cref="net.obteren.env.OutputLimitationException"> </exception>
        void setDuplex(net.obteren.env.printer.PrinterConfiguration.Duplex pcd);

        /// <summary>
        /// Duplex mode used when printing.
        /// </summary>
        PrinterConfiguration.Duplex getDuplex();
    }
}
