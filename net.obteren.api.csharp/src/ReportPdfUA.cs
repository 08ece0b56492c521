/*
 * Produces PDF/UA output by building the PDF report through ReportPdf and then switching the
 * engine's PDF/UA flag on. Every constructor sets the flag once the engine exists. That includes
 * the private ones that wrap a duplicated engine, so Duplicate also yields PDF/UA.
 */
using System.IO;

namespace net.obteren.api.csharp
{
    public class ReportPdfUA : ReportPdf
    {
        private net.obteren.xmlreport.ProcessPdf proc => (net.obteren.xmlreport.ProcessPdf)engineProcess;
        public ReportPdfUA(Stream template) : base(template)
        {
            proc.setPdfUA(true);
        }

        public ReportPdfUA(Stream template, Stream report) : base(template, report)
        {
            proc.setPdfUA(true);
        }

        private ReportPdfUA(net.obteren.xmlreport.ProcessPDFA src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
            proc.setPdfUA(true);
        }

        private ReportPdfUA(net.obteren.xmlreport.ProcessPdf src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
            proc.setPdfUA(true);
        }

        public override Report Duplicate(Stream output)
        {
            // proc is typed ProcessPdf, so the compiler picks the ProcessPdf overload of the
            // private constructor here.
            return new ReportPdfUA(proc, output);
        }
    }
}
