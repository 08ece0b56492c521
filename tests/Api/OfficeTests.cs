using System.IO;
using net.obteren.api.csharp;
using Xunit;

namespace Tests.Api
{
    /// <summary>The Office outputs of the API (XLSX, PPTX), from a template stream to its output, run from just behind the licence check.</summary>
    public class OfficeTests
    {
        [Fact]
        public void Xlsx()
        {
            var template = Templates.Xlsx("Name", Templates.NameTag);
            var output = new MemoryStream();
            var report = new ReportXlsx(new MemoryStream(template), output) { IsRecalculateOnOpen = true };
            var xlsx = BehindLicence.Run(report, template, output);
            Assert.True(report.Properties.GetBoolean("openxml.recalculate"));
            Assert.Contains("Ada Lovelace", Templates.Part(xlsx, "xl/worksheets/sheet1.xml") + Templates.Part(xlsx, "xl/sharedStrings.xml"));
        }

        [Fact]
        public void Pptx()
        {
            var template = Templates.Pptx("Speaker: " + Templates.NameTag);
            var output = new MemoryStream();
            var pptx = BehindLicence.Run(new ReportPptx(new MemoryStream(template), output), template, output);
            Assert.Contains("Speaker: Ada Lovelace", Templates.Part(pptx, "ppt/slides/slide1.xml"));
        }
    }
}
