using System.Collections.Generic;
using System.IO;
using System.Linq;
using net.obteren.api.csharp;
using net.obteren.xmlreport;
using net.obteren.morph;

namespace BrateTor.net.obteren.api.csharp
{
    /// <summary>
    /// Join reports into a single report.
    /// </summary>
    public static class JoinReports
    {
        /// <summary>
        /// Joins the specified reports (must be PDF) into a single PDF report.
        /// </summary>
        /// <param name="reports">Reports to join.</param>
        /// <param name="pdfReport">PDF stream to export result to.</param>
        /// <returns>The number of pages produced. If returns -1, some reports were not a PDF.</returns>
        public static int JoinPdf(IEnumerable<Report> reports, Stream pdfReport)
        {
            // Each report is unwrapped to its engine process and the stream is wrapped for the
            // Java side; the caller keeps ownership of pdfReport.
            return global::net.obteren.xmlreport.JoinReports.joinPdf(reports.Select(rptOn => rptOn.EngineProcess).ToArray(), new JavaOutputStream(pdfReport));
        }
    }
}
