using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using net.obteren.api.csharp;
using net.obteren.document.element;
using net.obteren.format.pdf;
using net.obteren.morph;
using net.obteren.util;
using net.obteren.xmlreport;
using Xunit;

namespace Tests.Api
{
    /// <summary>The PDF reports of the API (PDF, PDF/A, PDF/UA) and JoinReports of PDFs, run from just behind the licence checks.</summary>
    public class PdfTests
    {
        private static readonly byte[] Letter = Templates.Docx("Dear " + Templates.NameTag + ",", "we write from London.");

        [Fact]
        public void ReportSetupRefusesWithoutALicenceKey()
        {
            var report = new ReportPdf(new MemoryStream(Letter), new MemoryStream());
            var refusal = Assert.Throws<LicenseException>(() => report.ProcessSetup());
            Assert.Equal(1, refusal.getType());
        }

        [Fact]
        public void PdfWithPasswordsAndCompression()
        {
            var output = new MemoryStream();
            var report = new ReportPdf(new MemoryStream(Letter), output)
            {
                UserPassword = "reader", OwnerPassword = "owner", CompressionLevel = ReportPdf.COMP.MAX, Security = ReportPdf.ALLOW.PRINTING
            };
            var pdf = BehindLicence.Run(report, Letter, output);
            Assert.Throws<iTextSharp.text.exceptions.BadPasswordException>(() => new PdfReader(pdf));
            var reader = new PdfReader(pdf, Encoding.ASCII.GetBytes("reader"));
            Assert.True(reader.IsEncrypted());
            Assert.Equal(1, reader.NumberOfPages);
            Assert.Contains("/FlateDecode", Encoding.ASCII.GetString(pdf));
        }

        [Fact]
        public void PdfA()
        {
            var output = new MemoryStream();
            var pdf = BehindLicence.Run(new ReportPdfA(new MemoryStream(Letter), output), Letter, output);
            var reader = new PdfReader(pdf);
            Assert.Contains("pdfaid:part", Encoding.UTF8.GetString(reader.Metadata));
        }

        [Fact]
        public void PdfUA()
        {
            var output = new MemoryStream();
            var pdf = BehindLicence.Run(new ReportPdfUA(new MemoryStream(Letter), output), Letter, output);
            var reader = new PdfReader(pdf);
            Assert.NotNull(reader.Catalog.Get(PdfName.Structtreeroot));
            Assert.Contains("pdfuaid:part", Encoding.UTF8.GetString(reader.Metadata));
        }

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
