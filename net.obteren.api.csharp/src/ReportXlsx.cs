/*
 * Wraps the xlsx engine process; the OpenXML switches come from ReportOpenXml. The constructors
 * build a ProcessXlsx over the template and outJava. Duplicate wraps an engine copy that writes to
 * a new output stream and re-wraps that copy's properties.
 */
using System.IO;
using net.obteren.xmlreport;

namespace net.obteren.api.csharp
{
    public class ReportXlsx : ReportOpenXml
    {
        private ProcessXlsx proc => (ProcessXlsx)engineProcess;

        private ReportXlsx(ProcessXlsx src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportXlsx(Stream template)
        {
            ctorOutput(null);
            engineProcess = new ProcessXlsx(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportXlsx(Stream template, Stream report)
        {
            ctorOutput(report);
            engineProcess = new ProcessXlsx(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public override Report Duplicate(Stream output)
        {
            return new ReportXlsx(proc, output);
        }
    }
}
