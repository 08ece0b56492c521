/*
 * Wraps the plain-text engine process. The constructors build a ProcessTxt from the template and
 * outJava, and Duplicate wraps an engine copy aimed at another stream. The properties forward
 * line-ending, header, page-break and font settings. Every setter writes straight to the engine,
 * so a duplicate starts with whatever settings the engine's duplicate carries over.
 */
using System.IO;
using net.obteren.xmlreport;

namespace net.obteren.api.csharp
{
    public class ReportText : Report
    {
        private ProcessTxt proc => (ProcessTxt)engineProcess;

        private ReportText(ProcessTxt src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportText(Stream template)
        {
            ctorOutput(null);
            engineProcess = new ProcessTxt(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportText(Stream template, Stream report)
        {
            ctorOutput(report);
            engineProcess = new ProcessTxt(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public override Report Duplicate(Stream output)
        {
            return new ReportText(proc, output);
        }

        #region Public Properties

        public bool UseSoftEoln
        {
            get { return proc.isUseSoftEoln(); }
            set { proc.setUseSoftEoln(value); }
        }

        public bool ShowHeaders
        {
            get { return proc.isShowHeaders(); }
            set { proc.setShowHeaders(value); }
        }

        public bool BreakPage
        {
            get { return proc.isBreakPage(); }
            set { proc.setBreakPage(value); }
        }

        /// <summary>
        /// Maps to the engine's getFont and setFont pair.
        /// </summary>
        public string FontName
        {
            get { return proc.getFont(); }
            set { proc.setFont(value); }
        }

        /// <summary>
        /// Passed to the engine as a plain int; no range check happens on this side.
        /// </summary>
        public int FontSize
        {
            get { return proc.getFontSize(); }
            set { proc.setFontSize(value); }
        }
        #endregion
    }
}
