/*
 * Wraps the PostScript engine process. Both public constructors build a ProcessPostScript from the
 * template and outJava; the one-argument form passes null to ctorOutput. Duplicate builds a new
 * wrapper around the engine's duplicate, which writes to the given output, and wraps that copy's
 * own properties again.
 */
using System.IO;
using net.obteren.xmlreport;

namespace net.obteren.api.csharp
{
    public class ReportPostScript : Report
    {
        private ProcessPostScript proc => (ProcessPostScript)engineProcess;

        public ReportPostScript(Stream template)
        {
            ctorOutput(null);
            engineProcess = new ProcessPostScript(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportPostScript(Stream template, Stream report)
        {
            ctorOutput(report);
            engineProcess = new ProcessPostScript(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        private ReportPostScript(ProcessPostScript src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public override Report Duplicate(Stream output)
        {
            return new ReportPostScript(proc, output);
        }
    }
}
