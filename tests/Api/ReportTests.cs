using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using iTextSharp.text.pdf;
using net.obteren.api.csharp;
using net.obteren.util;
using Xunit;

namespace Tests.Api
{
    /// <summary>Each report class of the API, from a template stream to its output, run from just behind the licence check.</summary>
    public class ReportTests
    {
        private static readonly byte[] Letter = Templates.Docx("Dear " + Templates.NameTag + ",", "we write from London.");

        private static string Decode(byte[] output) => Encoding.UTF8.GetString(output);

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
        public void HtmlWithPagesAndImages()
        {
            var template = Templates.Docx("Dear " + Templates.NameTag, "[picture]", null, "page two");
            var output = new MemoryStream();
            var report = new ReportHtml(new MemoryStream(template), output) { SplitPages = true, EmbedImages = false };
            BehindLicence.Run(report, template, output);
            Assert.Equal(2, report.Pages.Count);
            Assert.Contains("Ada Lovelace", Decode(report.Pages[0]));
            Assert.Contains("page two", Decode(report.Pages[1]));
            var picture = Assert.Single(report.Bitmaps);
            Assert.Equal("png", picture.Extension);
            Assert.Contains(picture.Filename, Decode(report.Pages[0]));
        }

        [Fact]
        public void Rtf()
        {
            var output = new MemoryStream();
            var rtf = Decode(BehindLicence.Run(new ReportRtf(new MemoryStream(Letter), output) { CopyAllTags = true }, Letter, output));
            Assert.StartsWith("{\\rtf", rtf);
            Assert.Contains("Dear Ada Lovelace,", rtf);
        }

        [Fact]
        public void Text()
        {
            var output = new MemoryStream();
            var text = Decode(BehindLicence.Run(new ReportText(new MemoryStream(Letter), output) { UseSoftEoln = false }, Letter, output));
            Assert.Contains("Dear Ada Lovelace,", text);
            Assert.Contains("we write from London.", text);
        }

        [Fact]
        public void Image()
        {
            var report = new ReportImage(new MemoryStream(Letter), ReportImage.FORMAT.PNG, 72);
            BehindLicence.Run(report, Letter, new MemoryStream());
            var page = Assert.Single(report.Pages);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, page.Take(4).ToArray());
        }

        [Fact]
        public void PostScript()
        {
            var output = new MemoryStream();
            var ps = Decode(BehindLicence.Run(new ReportPostScript(new MemoryStream(Letter), output), Letter, output));
            Assert.StartsWith("%!PS", ps);
        }

        /// <summary>
        /// Prints on the printer stand-in ObterenPDF (stubs/Printer/start-printer.sh: a CUPS queue whose cups-pdf backend
        /// writes each job as a PDF in $HOME/PDF).
        /// </summary>
        [Fact]
        public void Printer()
        {
            var printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            int before = Directory.Exists(printed) ? Directory.GetFiles(printed, "*.pdf").Length : 0;
            var report = new ReportPrinter(new MemoryStream(Letter), "ObterenPDF") { JobName = "letter", Copies = 1, UseLegacyPrinterMode = true };
            Assert.Equal("legacy", report.Properties.GetString("printer.mode"));
            BehindLicence.Run(report, Letter, new MemoryStream());
            for (int i = 0; i < 50 && (!Directory.Exists(printed) || Directory.GetFiles(printed, "*.pdf").Length == before); i++)
                Thread.Sleep(200);
            Assert.Equal(before + 1, Directory.GetFiles(printed, "*.pdf").Length);
        }
    }
}
