/*
 * Wraps the pptx engine process; the OpenXML switches come from ReportOpenXml. The constructors
 * build a ProcessPptx over the template and outJava. Duplicate wraps an engine copy that writes to
 * a new output stream and re-wraps that copy's properties.
 */
using System.IO;
using net.obteren.xmlreport;

namespace net.obteren.api.csharp
{
    public class ReportPptx : ReportOpenXml
    {
        private ProcessPptx proc => (ProcessPptx)engineProcess;

        private ReportPptx(ProcessPptx src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportPptx(Stream template)
        {
            ctorOutput(null);
            engineProcess = new ProcessPptx(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportPptx(Stream template, Stream report)
        {
            ctorOutput(report);
            engineProcess = new ProcessPptx(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public override Report Duplicate(Stream output)
        {
            return new ReportPptx(proc, output);
        }
    }
}
