using System.IO;
using iTextSharp.text.pdf;
using net.obteren.api.csharp;
using net.obteren.morph;
using net.obteren.util;
using net.obteren.xmlreport;
using Tests.Api;
using Xunit;

namespace Tests.OfficeOutputBuilder
{
    /// <summary>The Office output builders as the engine reaches them: named by the report property "output.builder".</summary>
    public class OfficeOutputBuilderTests
    {
        private const string BuilderName = "OfficeOutputBuilder.WindwardOutputBuilder, OfficeOutputBuilder";

        /// <summary>A PDF report whose template is loaded as processSetup loads it after its licence check.</summary>
        private class LoadedPdf : ProcessPdf
        {
            internal LoadedPdf(byte[] template, java.io.OutputStream report) : base(new JavaInputStream(new MemoryStream(template)), report)
            {
                docToken = BehindLicence.Load(this, template);
            }
        }

        [Fact]
        public void ThePdfOfAnXlsxTemplateIsMadeThroughExcel()
        {
            var template = Templates.Xlsx("Name", Templates.NameTag);

            // processSetup loads the builder the property names, then refuses for want of a licence key.
            var report = new ReportPdf(new MemoryStream(template), new MemoryStream());
            report.Properties.Set("output.builder", BuilderName);
            Assert.Throws<LicenseException>(() => report.ProcessSetup());
            Assert.IsType<global::OfficeOutputBuilder.WindwardOutputBuilder>(report.EngineProcess.getOutputBuilder());

            // Behind the check: the builder takes the report; processComplete hands it the XLSX the engine writes.
            var pdfOut = new MemoryStream();
            var proc = new LoadedPdf(template, new JavaOutputStream(pdfOut));
            proc.setOutputBuilder(report.EngineProcess.getOutputBuilder());
            Assert.True(proc.buildUsingExternalOutputBuilder());
            var xlsxOut = new MemoryStream();
            var xlsx = BehindLicence.Run(new ReportXlsx(new MemoryStream(template), xlsxOut), template, xlsxOut);
            var builder = proc.getOutputBuilder();
            builder.buildReport(proc, null, new java.io.ByteArrayInputStream(xlsx), new JavaOutputStream(pdfOut));

            var pdf = new PdfReader(pdfOut.ToArray());
            Assert.Equal(pdf.NumberOfPages, builder.getPageCount());
            Assert.StartsWith("ObriTro ", pdf.Info["Author"]);
            proc.setUserPassword("secret");
            Assert.False(builder.canBuild(proc));
        }
    }
}
