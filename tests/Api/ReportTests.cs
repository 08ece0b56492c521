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
