/*
 * Sends a report to a named printer through a ProcessPrinter engine. The static constructor loads
 * the PDFNet runtime once, before any instance is made. The public constructor passes null to
 * ctorOutput, builds the engine from the template and printer name, and copies the engine's
 * properties. Printer, tray and legacy-mode properties forward straight to the engine. JobName,
 * Duplex and Copies go through the engine's PrinterConfiguration object. Duplicate always throws.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using net.obteren.env.printer;
using net.obteren.morph;
using net.obteren.xmlreport;

namespace net.obteren.api.csharp
{
    public class ReportPrinter : Report
    {
        /// <summary>
        /// Set only in the static constructor.
        /// </summary>
        static readonly pdftron.PDFNetLoader loader;

        private ProcessPrinter proc => (ProcessPrinter)engineProcess;

        private bool useLegacyPrinterMode = false;

        /// <summary>
        /// Runs once before first use; if PDFNet cannot load, the type initializer fails and no
        /// ReportPrinter can be made.
        /// </summary>
        static ReportPrinter()
        {
            try
            {
                //loads the PDF-related runtime dynamic libraries used by ProcessPrinter
                loader = pdftron.PDFNetLoader.Instance();
            }
            catch (Exception ex)
            {
                // The original load exception is kept as the inner exception.
                throw new PrinterException("Unable to load PDFNet. Make sure your project references the PDFNet package.", ex);
            }
        }

        public ReportPrinter(Stream template, string printer)
        {
            ctorOutput(null);
            // The printer name given here can be replaced later through Printer.
            engineProcess = new ProcessPrinter(new morph.JavaInputStream(template), printer);
            Properties = new ReportProperties(engineProcess.getProperties());
        }


        public override Report Duplicate( Stream output)
        {
            // Always throws; printer reports cannot be duplicated.
            throw new NotSupportedException();
        }

        #region Public Properties

        public string Printer
        {
            get { return proc.getPrinter(); }
            set { proc.setPrinter(value); }
        }

        public string FirstPagePrinter
        {
            get { return proc.getFirstPagePrinter(); }
            set { proc.setFirstPagePrinter(value); }
        }

        public int Tray
        {
            get { return proc.getTray(); }
            set { proc.setTray(value); }
        }

        public int FirstPageTray
        {
            get { return proc.getFirstPageTray(); }
            set { proc.setFirstPageTray(value); }
        }

        /// <summary>
        /// The same configuration object the engine uses, so JobName, Duplex and Copies change the
        /// engine directly.
        /// </summary>
        public PrinterConfiguration Configuration
        {
            get { return proc.getPrinterConfiguration(); }
        }

        public string JobName
        {
            // Each access fetches the configuration from the engine again, then reads or writes on
            // that object.
            get { return Configuration.getJobName(); }
            set { Configuration.setJobName(value); }
        }

        public PrinterConfiguration.Duplex Duplex
        {
            get { return Configuration.getDuplex(); }
            set { Configuration.setDuplex(value); }
        }

        public int Copies
        {
            get { return Configuration.getCopies(); }
            set { Configuration.setCopies(value); }
        }

        public bool UseLegacyPrinterMode
        {
            get => proc.isUseLegacyPrinterMode();
            // Only the engine's setting is read and written here.
            set => proc.setUseLegacyPrinterMode(value);
        }
        #endregion

    }
}
