using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using iTextSharp.text.pdf;
using net.obteren.api.csharp;
using net.obteren.document.element;
using net.obteren.format.pdf;
using net.obteren.morph;
using net.obteren.util;
using net.obteren.xmlreport;
using ObterenInterfaces.net.obteren.datasource;
using Xunit;
using TemplateVariable = net.obteren.api.csharp.TemplateVariable;
using PropertyValue = net.obteren.api.csharp.PropertyValue;

namespace Tests.Api
{
    /// <summary>The API's jobs around the reports: joining PDF reports.</summary>
    public class MetricsTests
    {
        private static readonly byte[] Letter = Templates.Docx("Dear " + Templates.NameTag + ",");

        [Fact]
        public void JoinReportsOfTwoPdfs()
        {
            // Two PDF reports made behind the licence, joined as JoinReports.joinPdf does after the licence check of its own report.
            var pdfs = new[] { Letter, Templates.Docx("second report") }.Select(template =>
            {
                var output = new MemoryStream();
                return BehindLicence.Run(new ReportPdf(new MemoryStream(template), output), template, output);
            }).ToList();
            var first = new ReportPdf(new MemoryStream(Letter));
            var proc = (ProcessPdf)first.EngineProcess;
            var joined = new MemoryStream();
            var joinedJava = new JavaOutputStream(joined);
            var builder = new PdfOutputBuilder(BehindLicence.Load(proc, Letter), joinedJava, proc);
            foreach (var pdf in pdfs)
            {
                var element = new ElementPdf(null, new java.io.ByteArrayInputStream(pdf));
                builder.preProcess(element);
                builder.buildPdf(element);
                builder.postProcess(element);
            }
            builder.close();
            joinedJava.flush();
            Assert.Equal(2, new PdfReader(joined.ToArray()).NumberOfPages);
            Assert.Throws<AlreadyProcessedException>(() => BrateTor.net.obteren.api.csharp.JoinReports.JoinPdf(new[] { first }, new MemoryStream()));
        }
    }
}
