/*
 * Produces PDF/A output by building the PDF report through ReportPdf and then switching the
 * engine's PDF/A flag on. Every constructor sets the flag after the engine exists. That includes
 * the private ones that wrap a duplicated engine, so a copy made by Duplicate is also PDF/A.
 */
using System.IO;

namespace net.obteren.api.csharp
{
    public class ReportPdfA : ReportPdf
    {
        private net.obteren.xmlreport.ProcessPdf proc => (net.obteren.xmlreport.ProcessPdf)engineProcess;
        public ReportPdfA(Stream template) : base(template)
        {
            proc.setPdfA(true);
        }

        public ReportPdfA(Stream template, Stream report) : base(template, report)
        {
            proc.setPdfA(true);
        }

        private ReportPdfA(net.obteren.xmlreport.ProcessPDFA src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
            proc.setPdfA(true);
        }

        private ReportPdfA(net.obteren.xmlreport.ProcessPdf src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
            proc.setPdfA(true);
        }

        public override Report Duplicate(Stream output)
        {
            // proc is typed ProcessPdf, so the compiler picks the ProcessPdf overload of the
            // private constructor here.
            return new ReportPdfA(proc, output);
        }
    }
}
