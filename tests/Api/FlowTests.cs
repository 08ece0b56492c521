using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using net.obteren.api.csharp;
using net.obteren.env;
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
            // split pages is a setting of the program (its configuration), read when the report is made
            ObterenWrapper.addProperty("html.split_pages", "true");
            ReportHtml report;
            try
            {
                report = new ReportHtml(new MemoryStream(template), output) { SplitPages = true, EmbedImages = false };
            }
            finally
            {
                ObterenWrapper.removeProperty("html.split_pages");
            }
            BehindLicence.Run(report, template, output);
            Assert.Equal(2, report.Pages.Count);
            Assert.Contains("<p>Dear Ada Lovelace</p>", Decode(report.Pages[0]));
            // text of the automatic colour is dark on the white page
            Assert.Contains("color:#000000;", Decode(report.Pages[0]));
            Assert.DoesNotContain("wr:out", Decode(report.Pages[0]));
            Assert.Contains("page two", Decode(report.Pages[1]));
            var picture = Assert.Single(report.Bitmaps);
            Assert.Equal("png", picture.Extension);
            Assert.Contains("<img src=\"" + picture.Filename + "\"", Decode(report.Pages[0]));
            Assert.Equal(Templates.Png(), picture.Filedata);
        }

        [Fact]
        public void Rtf()
        {
            var output = new MemoryStream();
            var rtf = Decode(BehindLicence.Run(new ReportRtf(new MemoryStream(Letter), output) { CopyAllTags = true }, Letter, output));
            Assert.StartsWith("{\\rtf", rtf);
            Assert.Contains("Dear Ada Lovelace,}", rtf);
            Assert.Contains("we write from London.}", rtf);
            Assert.DoesNotContain("wr:out", rtf);
            // each font of the font table has its own number
            var fonts = Regex.Matches(rtf, @"\{\\f(\d+)\\f").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(fonts.Count, fonts.Distinct().Count());
        }

        [Fact]
        public void RunFontNotInTheFontTable()
        {
            // The runs name DejaVu Sans and the template has no font table: the font is added to the document's fonts as the
            // runs are read, so the text, HTML and RTF builders find it (each threw a NullReferenceException on its lookup).
            var template = PdfTests.WithFont(Letter, "DejaVu Sans");
            var output = new MemoryStream();
            Assert.Matches(@"Dear Ada Lovelace,\s+we write from London\.", Decode(BehindLicence.Run(new ReportText(new MemoryStream(template), output) { UseSoftEoln = false }, template, output)));
            output = new MemoryStream();
            Assert.Contains("font-family:DejaVu Sans;", Decode(BehindLicence.Run(new ReportHtml(new MemoryStream(template), output), template, output)));
            output = new MemoryStream();
            Assert.Matches(@"\{\\fonttbl\{\\f\d+\\f\w+\\fcharset\d+\\fprq\d DejaVu Sans;\}", Decode(BehindLicence.Run(new ReportRtf(new MemoryStream(template), output), template, output)));
        }

        [Fact]
        public void TwoColumnsWithoutSpacing()
        {
            // A section of two columns that names no spacing between them (Word then takes 720 twips): the columns are
            // worked out on reading the template (that threw a NullReferenceException on the missing spacing).
            var template = OfficeMergeTests.Edit(Letter, "word/document.xml", xml => xml.Replace("</w:sectPr>", "<w:cols w:num=\"2\"/></w:sectPr>"));
            var output = new MemoryStream();
            var rtf = Decode(BehindLicence.Run(new ReportRtf(new MemoryStream(template), output), template, output));
            Assert.Contains("\\cols2\\colsx720", rtf);
            Assert.Contains("Dear Ada Lovelace,}", rtf);
        }

        [Fact]
        public void Text()
        {
            var output = new MemoryStream();
            var text = Decode(BehindLicence.Run(new ReportText(new MemoryStream(Letter), output) { UseSoftEoln = false }, Letter, output));
            Assert.Matches(@"Dear Ada Lovelace,\s+we write from London\.", text);
            Assert.DoesNotContain("wr:out", text);
        }

        [Fact]
        public void HtmlLinkToBookmark()
        {
            // A link to a bookmark goes to the bookmark's anchor in the page (#name, as RTF's HYPERLINK \l).
            var template = Templates.Docx("<wr:forEach select='/shop/order'>", "<wr:bookmark select='./customer'/><wr:link url='./customer' type='bookmark'>See <wr:out select='./customer'/></wr:link>", "</wr:forEach>");
            var output = new MemoryStream();
            var html = Decode(BehindLicence.Run(new ReportHtml(new MemoryStream(template), output), template, output, "<shop><order><customer>Amundsen</customer></order><order><customer>Birkeland</customer></order></shop>"));
            Assert.Contains("<a name=\"Amundsen\"></a><a href=\"#Amundsen\">See Amundsen</a>", html);
            Assert.Contains("<a name=\"Birkeland\"></a><a href=\"#Birkeland\">See Birkeland</a>", html);
        }

        [Fact]
        public void CsvCellHoldingATable()
        {
            // A cell holding a nested table, then another cell of the same row: the nested table's row leaves the cell
            // count alone, so the next outer cell is written after a separator (the default ',', the default quote '"').
            var cell = "<w:tc><w:tcPr><w:tcW w:w=\"3000\" w:type=\"dxa\"/></w:tcPr>{0}<w:p><w:r><w:t>{1}</w:t></w:r></w:p></w:tc>";
            var grid = "<w:tblPr><w:tblW w:w=\"0\" w:type=\"auto\"/></w:tblPr><w:tblGrid><w:gridCol w:w=\"3000\"/><w:gridCol w:w=\"3000\"/></w:tblGrid>";
            var nested = "<w:tbl>" + grid + "<w:tr>" + string.Format(cell, "", "x") + string.Format(cell, "", "y") + "</w:tr></w:tbl>";
            var template = Templates.Docx("Dear " + Templates.NameTag, "<w:tbl>" + grid + "<w:tr>" + string.Format(cell, nested, "a") + string.Format(cell, "", "b") + "</w:tr></w:tbl>");
            var output = new MemoryStream();
            var proc = new net.obteren.xmlreport.ProcessCsv(new net.obteren.morph.JavaInputStream(new MemoryStream(template)), new net.obteren.morph.JavaOutputStream(output));
            BehindLicence.Write(proc, BehindLicence.ApplyData(proc, BehindLicence.Load(proc, template)), new net.obteren.morph.JavaOutputStream(output));
            var csv = Decode(output.ToArray());
            Assert.StartsWith("Dear Ada Lovelace\r\n", csv);
            Assert.EndsWith("a\",b\r\n", csv);
        }
    }
}
