using System.IO;
using System.Text;
using net.obteren.api.csharp;
using Xunit;

namespace Tests.Api
{
    /// <summary>The flow outputs (HTML, RTF, text), from a template stream to the report, run from just behind the licence check.</summary>
    public class FlowTests
    {
        private static readonly byte[] Letter = Templates.Docx("Dear " + Templates.NameTag + ",", "we write from London.");

        private static string Decode(byte[] output) => Encoding.UTF8.GetString(output);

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
    }
}
