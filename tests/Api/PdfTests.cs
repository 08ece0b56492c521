using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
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

        /// <summary>
        /// The letter with its text in DejaVu Sans (fonts-dejavu-core), a font installed here: PDF/A and PDF/UA embed their
        /// fonts and refuse a font that is not installed (the template's default, Calibri).
        /// </summary>
        private static readonly byte[] DejaVuLetter = WithFont(Letter, "DejaVu Sans");

        /// <summary>
        /// A PDF report run from just behind both checks: the report's licence (BehindLicence) and the iText key of
        /// iTextOutputBuilder.loadITextLicense.
        /// </summary>
        internal static byte[] Pdf(Report report, byte[] template, MemoryStream output, string data = Templates.DataXml)
        {
            return BehindITextKey(() => BehindLicence.Run(report, template, output, data));
        }

        /// <summary>A PDF step run as after the iText key loaded (the flag loadITextLicense sets), the flag put back after.</summary>
        private static T BehindITextKey<T>(Func<T> step)
        {
            var loaded = (java.util.concurrent.atomic.AtomicBoolean)typeof(iTextOutputBuilder)
                .GetField("isLicenseLoaded", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            loaded.set(true);
            try
            {
                return step();
            }
            finally
            {
                loaded.set(false);
            }
        }

        [Fact]
        public void ReportSetupRefusesWithoutALicenceKey()
        {
            var report = new ReportPdf(new MemoryStream(Letter), new MemoryStream());
            var refusal = Assert.Throws<LicenseException>(() => report.ProcessSetup());
            Assert.Equal(1, refusal.getType());
        }

        [Fact]
        public void PdfOutputRefusesWithoutTheITextKey()
        {
            var output = new MemoryStream();
            var refusal = Assert.Throws<net.obteren.env.ObterenRuntimeException>(() => BehindLicence.Run(new ReportPdf(new MemoryStream(Letter), output), Letter, output));
            Assert.Contains("itext key", refusal.Message);
        }

        [Fact]
        public void PdfWithPasswordsAndCompression()
        {
            var output = new MemoryStream();
            var report = new ReportPdf(new MemoryStream(Letter), output)
            {
                UserPassword = "reader", OwnerPassword = "owner", CompressionLevel = ReportPdf.COMP.MAX,
                Security = ReportPdf.ALLOW.PRINTING | ReportPdf.ALLOW.MOD_ANNOTATIONS
            };
            var pdf = Pdf(report, Letter, output);
            Assert.Throws<BadPasswordException>(() => new PdfReader(pdf));
            var reader = new PdfReader(pdf, Encoding.ASCII.GetBytes("reader"));
            Assert.True(reader.IsEncrypted());
            Assert.False(reader.IsOpenedWithFullPermissions);
            Assert.Equal(PdfWriter.AllowPrinting | PdfWriter.AllowModifyAnnotations,
                reader.Permissions & (PdfWriter.AllowPrinting | PdfWriter.AllowModifyAnnotations | PdfWriter.AllowModifyContents | PdfWriter.AllowCopy));
            Assert.Equal(1, reader.NumberOfPages);
            Assert.Equal(new[] { "Dear Ada Lovelace,", "we write from London." }, Texts(reader, 1));
            var contents = (PrStream)PdfReader.GetPdfObject(reader.GetPageN(1).Get(PdfName.Contents));
            Assert.Equal(PdfName.Flatedecode, contents.Get(PdfName.Filter));
            Assert.Contains("/Type/ObjStm", Encoding.ASCII.GetString(pdf)); // MAX: full compression, objects in object streams
            Assert.True(new PdfReader(pdf, Encoding.ASCII.GetBytes("owner")).IsOpenedWithFullPermissions);
        }

        [Fact]
        public void PdfA()
        {
            var output = new MemoryStream();
            var reader = new PdfReader(Pdf(new ReportPdfA(new MemoryStream(DejaVuLetter), output), DejaVuLetter, output));
            Assert.Equal(1, reader.NumberOfPages);
            var xmp = Encoding.UTF8.GetString(reader.Metadata);
            Assert.Contains("<pdfaid:part>3</pdfaid:part>", xmp);
            Assert.Contains("<pdfaid:conformance>A</pdfaid:conformance>", xmp);
            var intent = reader.Catalog.GetAsArray(PdfName.Outputintents).GetAsDict(0);
            Assert.Equal(PdfName.GtsPdfa1, intent.GetAsName(PdfName.S));
            Assert.Equal(3, intent.GetAsStream(PdfName.Destoutputprofile).GetAsNumber(PdfName.N).IntValue);
            AssertFontsEmbedded(reader, 1);
        }

        [Fact]
        public void BorderedTableInPdfReports()
        {
            // Table borders "auto" (top, left, insideH) and with no colour (bottom, right, insideV): each drawn as an artifact,
            // its marked content balanced, in a PDF, a PDF/A and a PDF/UA report.
            string cell = "<w:tc><w:tcPr><w:tcW w:w=\"3000\" w:type=\"dxa\"/></w:tcPr><w:p><w:r><w:t>{0}</w:t></w:r></w:p></w:tc>";
            string table = "<w:tbl><w:tblPr><w:tblW w:w=\"6000\" w:type=\"dxa\"/><w:tblBorders>"
                + string.Concat(new[] { "top", "left", "insideH" }.Select(side => "<w:" + side + " w:val=\"single\" w:sz=\"4\" w:color=\"auto\"/>"))
                + string.Concat(new[] { "bottom", "right", "insideV" }.Select(side => "<w:" + side + " w:val=\"single\" w:sz=\"4\"/>"))
                + "</w:tblBorders></w:tblPr><w:tblGrid><w:gridCol w:w=\"3000\"/><w:gridCol w:w=\"3000\"/></w:tblGrid>"
                + "<w:tr>" + string.Format(cell, "Name") + string.Format(cell, System.Security.SecurityElement.Escape(Templates.NameTag)) + "</w:tr>"
                + "<w:tr>" + string.Format(cell, "City") + string.Format(cell, "London") + "</w:tr></w:tbl>";
            var plain = Templates.Docx("Bordered:", table);
            var dejaVu = WithFont(plain, "DejaVu Sans");
            foreach (var (make, template) in new (Func<Stream, MemoryStream, Report>, byte[])[] { ((t, o) => new ReportPdf(t, o), plain), ((t, o) => new ReportPdfA(t, o), dejaVu), ((t, o) => new ReportPdfUA(t, o), dejaVu) })
            {
                var output = new MemoryStream();
                var reader = new PdfReader(Pdf(make(new MemoryStream(template), output), template, output));
                var content = Encoding.ASCII.GetString(reader.GetPageContent(1));
                // The four sides of each of the four cells, a black line of half a point each, each an artifact of its own.
                Assert.Equal(16, Regex.Matches(content, @"/Artifact <<>> BDC\s+0\.5 w\s+0 0 0 RG\s+[\d. ]+ m\s+[\d. ]+ l\s+S\s+EMC").Count);
                Assert.Equal(Regex.Matches(content, @"\b(BMC|BDC)\b").Count, Regex.Matches(content, @"\bEMC\b").Count);
                if (template == plain)
                    Assert.Equal(new[] { "Bordered:", "Name", "Ada Lovelace", "City", "London" }, Texts(reader, 1));
            }
        }

        [Fact]
        public void PdfUA()
        {
            var output = new MemoryStream();
            var reader = new PdfReader(Pdf(new ReportPdfUA(new MemoryStream(DejaVuLetter), output), DejaVuLetter, output));
            Assert.Contains("<pdfuaid:part>1</pdfuaid:part>", Encoding.UTF8.GetString(reader.Metadata));
            Assert.Equal(PdfBoolean.Pdftrue, reader.Catalog.GetAsDict(PdfName.Markinfo).GetAsBoolean(PdfName.Marked));
            Assert.Equal("en", reader.Catalog.GetAsString(PdfName.Lang).ToString());
            Assert.Equal(PdfBoolean.Pdftrue, reader.Catalog.GetAsDict(PdfName.Viewerpreferences).GetAsBoolean(PdfName.Displaydoctitle));
            // Document > P > Span, one paragraph a line, each span the marked content of its line on the page.
            var document = reader.Catalog.GetAsDict(PdfName.Structtreeroot).GetAsArray(PdfName.K).GetAsDict(0);
            Assert.Equal(new PdfName("Document"), document.GetAsName(PdfName.S));
            var paras = document.GetAsArray(PdfName.K);
            Assert.Equal(2, paras.Size);
            for (int i = 0; i < paras.Size; i++)
            {
                Assert.Equal(new PdfName("P"), paras.GetAsDict(i).GetAsName(PdfName.S));
                var span = paras.GetAsDict(i).GetAsArray(PdfName.K).GetAsDict(0);
                Assert.Equal(new PdfName("Span"), span.GetAsName(PdfName.S));
                Assert.Equal(i, span.GetAsNumber(PdfName.K).IntValue);
            }
            var content = Encoding.ASCII.GetString(reader.GetPageContent(1));
            Assert.Contains("/Span <</MCID 1>> BDC", content);
            AssertFontsEmbedded(reader, 1);
        }

        [Fact]
        public void JoinReportsOfTwoPdfs()
        {
            // Two PDF reports (1 and 2 pages) made behind the licence into buffers, joined as JoinReports.joinPdf does after the
            // licence check of its own report: that report of the empty template writes its blank page (to the buffer its
            // noOutput puts in place of the report stream), then the PDF builder on the first report writes each report's pages.
            var reports = new[] { Letter, Templates.Docx("second report", null, "its second page") }.Select(template =>
            {
                var proc = new ReportPdf(new MemoryStream(template)).EngineProcess;
                var doc = BehindLicence.ApplyData(proc, BehindLicence.Load(proc, template));
                var buffer = new java.io.ByteArrayOutputStream();
                BehindITextKey(() => { BehindLicence.Write(proc, doc, buffer); return 0; });
                return (doc, pdf: buffer.toByteArray());
            }).ToArray();
            var joined = new MemoryStream();
            var joinedJava = new JavaOutputStream(joined);
            var empty = new ProcessPdf(new java.io.ByteArrayInputStream(new byte[0]), joinedJava);
            BehindITextKey(() =>
            {
                BehindLicence.Write(empty, BehindLicence.Load(empty, new byte[0]), new java.io.ByteArrayOutputStream());
                var builder = new PdfOutputBuilder(reports[0].doc, joinedJava, empty);
                foreach (var report in reports)
                {
                    var pdf = new ElementPdf(null, new java.io.ByteArrayInputStream(report.pdf));
                    builder.preProcess(pdf);
                    builder.buildPdf(pdf);
                    builder.postProcess(pdf);
                }
                builder.close();
                joinedJava.flush();
                return joined;
            });
            var reader = new PdfReader(joined.ToArray());
            Assert.Equal(3, reader.NumberOfPages);
            Assert.Equal(new[] { "Dear Ada Lovelace,", "we write from London." }, Texts(reader, 1));
            Assert.Equal(new[] { "second report" }, Texts(reader, 2));
            Assert.Equal(new[] { "its second page" }, Texts(reader, 3));
            // Through the API: a report not yet complete is refused, and the joined report's own setup refuses with no key.
            Assert.Throws<AlreadyProcessedException>(() => BrateTor.net.obteren.api.csharp.JoinReports.JoinPdf(new[] { new ReportPdf(new MemoryStream(Letter)) }, new MemoryStream()));
            Assert.Equal(1, Assert.Throws<LicenseException>(() => BrateTor.net.obteren.api.csharp.JoinReports.JoinPdf(new Report[0], new MemoryStream())).getType());
        }

        /// <summary>
        /// A PPTX slide with a picture of its own and one of its layout before two text boxes, whose text is in the theme's minor
        /// font: each picture is drawn once, and the text is in the minor font.
        /// </summary>
        [Fact]
        public void PptxSlideInPdf()
        {
            string box = OfficeTests.TextBox(2, "one", 1000000) + OfficeTests.TextBox(3, "two", 3000000);
            var template = OfficeTests.PptxSlide(OfficeTests.Picture + box.Replace("<a:rPr lang=\"en-US\" sz=\"2400\"/>", "<a:rPr lang=\"en-US\" sz=\"2400\"><a:latin typeface=\"+mn-lt\"/></a:rPr>"),
                ("ppt/slideLayouts/slideLayout1.xml", "<p:grpSpPr/>", "<p:grpSpPr/>" + OfficeTests.Picture.Replace("y=\"100000\"", "y=\"5000000\"")),
                ("ppt/theme/theme1.xml", "<a:minorFont><a:latin typeface=\"Arial\"/>", "<a:minorFont><a:latin typeface=\"DejaVu Sans\"/>"));
            var output = new MemoryStream();
            var reader = new PdfReader(Pdf(new ReportPdf(new MemoryStream(template), output), template, output));
            Assert.Equal(2, Regex.Matches(Encoding.ASCII.GetString(reader.GetPageContent(1)), @" Do\b").Count);
            var fonts = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
            Assert.All(fonts.Keys.Cast<PdfName>(), name => Assert.EndsWith("DejaVuSans", fonts.GetAsDict(name).GetAsName(PdfName.Basefont).ToString()));
        }

        /// <summary>
        /// An untagged chart (Templates.Docx's "[chart]": North 4.3 and South 2.5 in its cached values) drawn where it stood: a
        /// picture of its size (360 by 216 points) at the left margin below "Chart:", whose two bars (the stand-in's picture)
        /// stand as 4.3 to 2.5.
        /// </summary>
        [Fact]
        public void UntaggedChartInPdf()
        {
            var template = Templates.Docx("Chart:", "[chart]");
            var output = new MemoryStream();
            var reader = new PdfReader(Pdf(new ReportPdf(new MemoryStream(template), output), template, output));
            var forms = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            var name = Assert.Single(forms.Keys.Cast<PdfName>());
            var form = (PrStream)PdfReader.GetPdfObject(forms.Get(name));
            Assert.Equal(new[] { 0f, 0f, 360.72f, 216.72f }, form.GetAsArray(PdfName.Bbox).ArrayList.Select(n => ((PdfNumber)n).FloatValue));
            var at = Regex.Match(Encoding.ASCII.GetString(reader.GetPageContent(1)), @"1 0 0 1 72 ([\d.]+) cm " + name + " Do");
            Assert.InRange(double.Parse(at.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) + 216.72, 700, 712); // below "Chart:" (baseline 712.15)
            var bars = ChartBars(form);
            Assert.Equal(2, bars.Length);
            Assert.InRange((double)bars[0] / bars[1], 4.3 / 2.5 - 0.03, 4.3 / 2.5 + 0.03);
        }

        /// <summary>
        /// Templates.Docx's "[chart]" made a pie whose series shows its values (c:ser/c:dLbls) and that has no data labels of
        /// its own (c:pieChart/c:dLbls): drawn as one picture, not an error.
        /// </summary>
        [Fact]
        public void PieChartWithSeriesLabelsInPdf()
        {
            string pie = Templates.ChartPart.Replace("<c:barChart><c:barDir val=\"col\"/><c:grouping val=\"clustered\"/>", "<c:pieChart>")
                .Replace("</c:tx><c:cat>", "</c:tx><c:dLbls><c:showLegendKey val=\"0\"/><c:showVal val=\"1\"/><c:showCatName val=\"0\"/><c:showSerName val=\"0\"/><c:showPercent val=\"0\"/></c:dLbls><c:cat>");
            pie = pie.Substring(0, pie.IndexOf("<c:axId")) + "</c:pieChart></c:plotArea>" + pie.Substring(pie.IndexOf("<c:legend>"));
            var template = new MemoryStream();
            byte[] docx = Templates.Docx("Chart:", "[chart]");
            template.Write(docx, 0, docx.Length);
            using (var zip = new ZipArchive(template, ZipArchiveMode.Update, true))
            {
                zip.GetEntry("word/charts/chart1.xml").Delete();
                using (var writer = new StreamWriter(zip.CreateEntry("word/charts/chart1.xml").Open()))
                    writer.Write(pie);
            }
            var output = new MemoryStream();
            var reader = new PdfReader(Pdf(new ReportPdf(new MemoryStream(template.ToArray()), output), template.ToArray(), output));
            Assert.Single(reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject).Keys);
        }

        /// <summary>The heights of the bars of a chart's picture (the stand-in's), left to right: the runs of columns with more of its blue than the legend's key.</summary>
        internal static int[] ChartBars(PrStream form)
        {
            var images = form.GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            var jpeg = PdfReader.GetStreamBytesRaw((PrStream)PdfReader.GetPdfObject(images.Get(images.Keys.Cast<PdfName>().Single())));
            using (var picture = new System.Drawing.Bitmap(new MemoryStream(jpeg)))
            {
                var blue = Enumerable.Range(0, picture.Width).Select(x => Enumerable.Range(0, picture.Height).Count(y => picture.GetPixel(x, y).B > picture.GetPixel(x, y).R + 60)).ToArray();
                return Enumerable.Range(0, blue.Length).Where(x => blue[x] > 100 && (x == 0 || blue[x - 1] <= 100)).Select(x => blue.Skip(x).TakeWhile(b => b > 100).Max()).ToArray();
            }
        }

        /// <summary>The texts a page shows (the strings of its Tj operators, its own and those of the forms it draws).</summary>
        private static string[] Texts(PdfReader reader, int page)
        {
            var content = new StringBuilder(Encoding.GetEncoding(1252).GetString(reader.GetPageContent(page)));
            var forms = reader.GetPageN(page).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            if (forms != null)
                foreach (PdfName name in forms.Keys)
                    content.Append(Encoding.GetEncoding(1252).GetString(PdfReader.GetStreamBytes((PrStream)PdfReader.GetPdfObject(forms.Get(name)))));
            return Regex.Matches(content.ToString(), @"\(((?:[^()\\]|\\.)*)\)\s*Tj").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>Each font of the page embeds its program (PDF/A and PDF/UA).</summary>
        private static void AssertFontsEmbedded(PdfReader reader, int page)
        {
            var fonts = reader.GetPageN(page).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
            Assert.NotEmpty(fonts.Keys);
            foreach (PdfName name in fonts.Keys)
            {
                var font = fonts.GetAsDict(name);
                var descendants = font.GetAsArray(PdfName.Descendantfonts);
                var descriptor = (descendants == null ? font : descendants.GetAsDict(0)).GetAsDict(PdfName.Fontdescriptor);
                Assert.True(descriptor.Contains(PdfName.Fontfile2) || descriptor.Contains(PdfName.Fontfile) || descriptor.Contains(PdfName.Fontfile3), name + " is not embedded");
            }
        }

        internal static byte[] WithFont(byte[] docx, string font)
        {
            var stream = new MemoryStream();
            stream.Write(docx, 0, docx.Length);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
            {
                var entry = zip.GetEntry("word/document.xml");
                string xml;
                using (var reader = new StreamReader(entry.Open()))
                    xml = reader.ReadToEnd();
                entry.Delete();
                using (var writer = new StreamWriter(zip.CreateEntry("word/document.xml").Open()))
                    writer.Write(xml.Replace("<w:r><w:t", "<w:r><w:rPr><w:rFonts w:ascii=\"" + font + "\" w:hAnsi=\"" + font + "\"/></w:rPr><w:t"));
            }
            return stream.ToArray();
        }
    }
}
