/*
 * Wraps the RTF engine process. The private constructor backs Duplicate by wrapping the engine's
 * duplicate bound to a new output. The public constructors build a ProcessRtf from the template.
 * The two properties forward the engine's copy-all-tags and extra-pict switches.
 */
using System.IO;
using net.obteren.xmlreport;

namespace net.obteren.api.csharp
{
    public class ReportRtf : Report
    {
        private ProcessRtf proc => (ProcessRtf)engineProcess;

        private ReportRtf(ProcessRtf src, Stream report)
        {
            // ctorOutput runs before outJava is passed to the engine duplicate, the same order
            // each constructor here keeps.
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportRtf(Stream template)
        {
            ctorOutput(null);
            engineProcess = new ProcessRtf(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportRtf(Stream template, Stream report)
        {
            ctorOutput(report);
            engineProcess = new ProcessRtf(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public override Report Duplicate(Stream output)
        {
            return new ReportRtf(proc, output);
        }

        #region Public Properties

        public bool CopyAllTags
        {
            get { return proc.isCopyAllTags(); }
            set { proc.setCopyAllTags(value); }
        }

        public bool ExtraPict
        {
            get { return proc.isExtraPict(); }
            set { proc.setExtraPict(value); }
        }
        #endregion
    }
}
