using System;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using net.obteren.api.csharp;
using Xunit;

namespace Tests.Api
{
    /// <summary>The Office outputs of the API (XLSX, PPTX, DOCX), from a template stream to its output, run from just behind the licence check.</summary>
    public class OfficeTests
    {
        private static readonly XNamespace Sheet = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private static readonly XNamespace Word = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        /// <summary>A DOCX template's paragraphs outside a table are written each in its row's inline string cell.</summary>
        [Fact]
        public void Xlsx()
        {
            var template = Templates.Docx("Name", Templates.NameTag);
            var output = new MemoryStream();
            var report = new ReportXlsx(new MemoryStream(template), output) { IsRecalculateOnOpen = true };
            var xlsx = BehindLicence.Run(report, template, output);
            AssertValidPackage(xlsx);
            Assert.True(report.Properties.GetBoolean("openxml.recalculate"));
            Assert.Equal("1", XDocument.Parse(Templates.Part(xlsx, "xl/workbook.xml")).Descendants(Sheet + "calcPr").Single().Attribute("fullCalcOnLoad").Value);
            var cells = XDocument.Parse(Templates.Part(xlsx, "xl/worksheets/sheet1.xml")).Descendants(Sheet + "c")
                .ToDictionary(c => c.Attribute("r").Value, c => string.Concat(c.Descendants(Sheet + "t").Select(t => t.Value)));
            Assert.Equal("Name", cells["A1"]);
            Assert.Equal("Ada Lovelace", cells["A2"]);
        }

        /// <summary>A shared formula, given once at the top left of its range, moves its relative references to each cell.</summary>
        [Fact]
        public void XlsxSharedFormula()
        {
            var template = WithSheet(Templates.Xlsx(), "<row r='1'><c r='A1'><v>2</v></c><c r='B1'><f t='shared' ref='B1:C2' si='0'>A1*2+$A$1</f></c>"
                + "<c r='C1'><f t='shared' si='0'/></c></row><row r='2'><c r='A2'><v>3</v></c><c r='B2'><f t='shared' si='0'/></c><c r='C2'><f t='shared' si='0'/></c></row>");
            var output = new MemoryStream();
            var xlsx = BehindLicence.Run(new ReportXlsx(new MemoryStream(template), output), template, output);
            var formulas = XDocument.Parse(Templates.Part(xlsx, "xl/worksheets/sheet1.xml")).Descendants(Sheet + "c")
                .Where(c => c.Element(Sheet + "f") != null).ToDictionary(c => c.Attribute("r").Value, c => c.Element(Sheet + "f").Value);
            Assert.Equal(new[] { "A1*2+$A$1", "B1*2+$A$1", "A2*2+$A$1", "B2*2+$A$1" }, new[] { formulas["B1"], formulas["C1"], formulas["B2"], formulas["C2"] });
        }

        [Fact]
        public void Pptx()
        {
            var template = Templates.Pptx("Speaker: " + Templates.NameTag);
            var output = new MemoryStream();
            var pptx = BehindLicence.Run(new ReportPptx(new MemoryStream(template), output), template, output);
            AssertValidPackage(pptx);
            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            var run = XDocument.Parse(Templates.Part(pptx, "ppt/slides/slide1.xml")).Descendants(a + "r").Single();
            Assert.Equal("Speaker: Ada Lovelace", run.Element(a + "t").Value);
            // auto text on the white slide is black
            Assert.All(run.Descendants(a + "srgbClr"), c => Assert.Equal("000000", c.Attribute("val").Value));
        }

        /// <summary>
        /// A table with a cell that has no text body (the schema makes it optional) and flags of the table properties in the
        /// spelled-out boolean form: each cell is written as a cell of its own, none merged into its left neighbour.
        /// </summary>
        [Fact]
        public void PptxTableWithACellWithoutText()
        {
            const string cell = "<a:tc><a:txBody><a:bodyPr/><a:lstStyle/><a:p><a:r><a:rPr lang=\"en-US\"/><a:t>{0}</a:t></a:r></a:p></a:txBody><a:tcPr/></a:tc>";
            var template = PptxSlide("<p:graphicFrame><p:nvGraphicFramePr><p:cNvPr id=\"3\" name=\"Table 1\"/><p:cNvGraphicFramePr/><p:nvPr/></p:nvGraphicFramePr>"
                + "<p:xfrm><a:off x=\"457200\" y=\"2000000\"/><a:ext cx=\"6000000\" cy=\"370000\"/></p:xfrm><a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/table\">"
                + "<a:tbl><a:tblPr firstRow=\"true\" bandRow=\"true\"/><a:tblGrid><a:gridCol w=\"2000000\"/><a:gridCol w=\"2000000\"/><a:gridCol w=\"2000000\"/></a:tblGrid>"
                + "<a:tr h=\"370000\">" + string.Format(cell, "Name") + "<a:tc><a:tcPr/></a:tc>" + string.Format(cell, "City") + "</a:tr></a:tbl></a:graphicData></a:graphic></p:graphicFrame>");
            var output = new MemoryStream();
            var pptx = BehindLicence.Run(new ReportPptx(new MemoryStream(template), output), template, output);
            AssertValidPackage(pptx);
            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            var cells = XDocument.Parse(Templates.Part(pptx, "ppt/slides/slide1.xml")).Descendants(a + "tc").ToList();
            Assert.Equal(new[] { "Name", "", "City" }, cells.Select(c => string.Concat(c.Descendants(a + "t").Select(t => t.Value))));
            Assert.All(cells, c => Assert.Null(c.Attribute("hMerge")));
        }

        /// <summary>A presentation with no default text style of its own (the schema makes it optional) is written without one.</summary>
        [Fact]
        public void PptxOfAPresentationWithoutDefaultTextStyle()
        {
            var template = PptxSlide(null, ("ppt/presentation.xml", "<p:defaultTextStyle><a:lvl1pPr><a:defRPr sz=\"1800\"/></a:lvl1pPr></p:defaultTextStyle>", ""));
            var output = new MemoryStream();
            var pptx = BehindLicence.Run(new ReportPptx(new MemoryStream(template), output), template, output);
            AssertValidPackage(pptx);
            XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main";
            Assert.Empty(XDocument.Parse(Templates.Part(pptx, "ppt/presentation.xml")).Descendants(p + "defaultTextStyle"));
        }

        /// <summary>A picture with no position of its own and no placeholder to take one from keeps its place in the slide.</summary>
        [Fact]
        public void PptxPictureWithoutPosition()
        {
            var template = PptxSlide(Picture.Replace("<a:xfrm><a:off x=\"100000\" y=\"100000\"/><a:ext cx=\"381000\" cy=\"381000\"/></a:xfrm>", ""));
            var output = new MemoryStream();
            var pptx = BehindLicence.Run(new ReportPptx(new MemoryStream(template), output), template, output);
            AssertValidPackage(pptx);
            XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main";
            Assert.Single(XDocument.Parse(Templates.Part(pptx, "ppt/slides/slide1.xml")).Descendants(p + "pic"));
        }

        /// <summary>A picture (the 4x4 PNG of Templates.Png, relationship rId2 of its part) at the top left of the slide.</summary>
        internal const string Picture = "<p:pic><p:nvPicPr><p:cNvPr id=\"9\" name=\"Picture 9\"/><p:cNvPicPr/><p:nvPr/></p:nvPicPr><p:blipFill><a:blip r:embed=\"rId2\"/>"
            + "<a:stretch><a:fillRect/></a:stretch></p:blipFill><p:spPr><a:xfrm><a:off x=\"100000\" y=\"100000\"/><a:ext cx=\"381000\" cy=\"381000\"/></a:xfrm>"
            + "<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr></p:pic>";

        /// <summary>A text box of Templates.Pptx with its text, at a height (EMU).</summary>
        internal static string TextBox(int id, string text, int y)
        {
            return "<p:sp><p:nvSpPr><p:cNvPr id=\"" + id + "\" name=\"TextBox " + id + "\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr><p:spPr><a:xfrm><a:off x=\"457200\" y=\"" + y + "\"/>"
                + "<a:ext cx=\"6000000\" cy=\"900000\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr><p:txBody><a:bodyPr/><a:lstStyle/><a:p><a:r>"
                + "<a:rPr lang=\"en-US\" sz=\"2400\"/><a:t>" + text + "</a:t></a:r></a:p></p:txBody></p:sp>";
        }

        /// <summary>
        /// Templates.Pptx with the shapes of its slide replaced (null: kept), the picture of Templates.Png as rId2 of the slide and of
        /// the layout, and then each text of a part replaced.
        /// </summary>
        internal static byte[] PptxSlide(string shapes, params (string part, string from, string to)[] edits)
        {
            byte[] pptx = Templates.Pptx("Speaker: " + Templates.NameTag);
            const string image = "<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/image\" Target=\"../media/image1.png\"/></Relationships>";
            string slide = Templates.Part(pptx, "ppt/slides/slide1.xml");
            if (shapes != null)
                slide = slide.Substring(0, slide.IndexOf("<p:sp>")) + shapes + slide.Substring(slide.LastIndexOf("</p:sp>") + 7);
            var texts = new[] { ("ppt/slides/slide1.xml", slide), ("ppt/slides/_rels/slide1.xml.rels", Templates.Part(pptx, "ppt/slides/_rels/slide1.xml.rels").Replace("</Relationships>", image)),
                ("ppt/slideLayouts/_rels/slideLayout1.xml.rels", Templates.Part(pptx, "ppt/slideLayouts/_rels/slideLayout1.xml.rels").Replace("</Relationships>", image)),
                ("[Content_Types].xml", Templates.Part(pptx, "[Content_Types].xml").Replace("<Default Extension=\"xml\"", "<Default Extension=\"png\" ContentType=\"image/png\"/><Default Extension=\"xml\"")) }
                .ToDictionary(t => t.Item1, t => t.Item2);
            foreach (var (part, from, to) in edits)
                texts[part] = (texts.ContainsKey(part) ? texts[part] : Templates.Part(pptx, part)).Replace(from, to);
            var stream = new MemoryStream();
            stream.Write(pptx, 0, pptx.Length);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
            {
                foreach (var text in texts)
                {
                    zip.GetEntry(text.Key).Delete();
                    using (var writer = new StreamWriter(zip.CreateEntry(text.Key).Open()))
                        writer.Write(text.Value);
                }
                byte[] png = Templates.Png();
                using (var entry = zip.CreateEntry("ppt/media/image1.png").Open())
                    entry.Write(png, 0, png.Length);
            }
            return stream.ToArray();
        }

        /// <summary>The document part of the DOCX report of a DOCX template (ProcessDocx behind the licence).</summary>
        private static XDocument DocxReport(byte[] template)
        {
            var output = new MemoryStream();
            var proc = new net.obteren.xmlreport.ProcessDocx(new net.obteren.morph.JavaInputStream(new MemoryStream(template)), new net.obteren.morph.JavaOutputStream(output));
            BehindLicence.Write(proc, BehindLicence.ApplyData(proc, BehindLicence.Load(proc, template)), new net.obteren.morph.JavaOutputStream(output));
            var docx = output.ToArray();
            AssertValidPackage(docx);
            return XDocument.Parse(Templates.Part(docx, "word/document.xml"));
        }

        /// <summary>A table's simple HTML: the text of its paragraphs escaped ("&amp;", "&lt;"), with the space where one run ends and the next begins.</summary>
        [Fact]
        public void DocxTableAsSimpleHtml()
        {
            var template = Templates.Docx(Cell("<w:p><w:r><w:t xml:space=\"preserve\">Fish </w:t></w:r><w:r><w:rPr><w:b/></w:rPr><w:t>&amp; Chips &lt;hot&gt;</w:t></w:r></w:p>"));
            var proc = new net.obteren.xmlreport.ProcessDocx(new net.obteren.morph.JavaInputStream(new MemoryStream(template)), new net.obteren.morph.JavaOutputStream(new MemoryStream()));
            var table = (net.obteren.document.element.table.ElementTable)BehindLicence.Load(proc, template).getBody().toArray().First(e => e is net.obteren.document.element.table.ElementTable);
            Assert.Equal("<table border='1'><tr><td ><p>Fish &amp; Chips &lt;hot&gt;</p></td></tr></table>", table.simpleHTML());
        }

        /// <summary>The off values of the on/off properties ("0", "off", "false") turn them off; w:rtl, bare or on, makes its run right-to-left.</summary>
        [Fact]
        public void DocxOnOffProperties()
        {
            var doc = DocxReport(Templates.Docx(Cell("<w:p><w:pPr><w:keepNext w:val=\"false\"/></w:pPr><w:r><w:rPr><w:caps w:val=\"false\"/><w:rtl/></w:rPr><w:t>one</w:t></w:r>"
                + "<w:r><w:rPr><w:rtl w:val=\"1\"/></w:rPr><w:t>two</w:t></w:r></w:p>")));
            var para = doc.Descendants(Word + "p").Single(p => p.Value == "onetwo");
            Assert.Equal("0", para.Element(Word + "pPr").Element(Word + "keepNext").Attribute(Word + "val").Value);
            var runs = para.Elements(Word + "r").ToList();
            Assert.Equal("0", runs[0].Element(Word + "rPr").Element(Word + "caps").Attribute(Word + "val").Value);
            Assert.All(runs, r => Assert.NotNull(r.Element(Word + "rPr").Element(Word + "rtl")));
        }

        /// <summary>A template parses whole with a permission range ending at the start of a paragraph, and styles with no w:type (paragraph styles).</summary>
        [Fact]
        public void DocxTemplateParts()
        {
            var template = TemplateJobsTests.AddPart(Templates.Docx("Before",
                    Cell("<w:p><w:pPr><w:pStyle w:val=\"Plain\"/></w:pPr><w:permEnd w:id=\"1\"/><w:r><w:t>perm</w:t></w:r></w:p>")),
                "word/styles.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml", "styles",
                "<w:styles xmlns:w=\"" + Word.NamespaceName + "\"><w:style w:styleId=\"Plain\"><w:name w:val=\"Plain\"/></w:style>"
                + "<w:style w:styleId=\"Other\"><w:name w:val=\"Other\"/></w:style></w:styles>");
            var body = DocxReport(template).Descendants(Word + "body").Single();
            Assert.Equal(new[] { "Before", "perm" }, body.Elements().Where(e => e.Name != Word + "sectPr").Select(e => e.Value));
            Assert.Equal("Plain", body.Descendants(Word + "pStyle").Last().Attribute(Word + "val").Value);
        }

        /// <summary>A chart keeps its relationship: the document's c:chart r:id is the Id of the relationship to the chart part.</summary>
        [Fact]
        public void DocxChartKeepsItsRelationshipId()
        {
            var template = Templates.Docx("Chart:", "[chart]");
            var output = new MemoryStream();
            var proc = new net.obteren.xmlreport.ProcessDocx(new net.obteren.morph.JavaInputStream(new MemoryStream(template)), new net.obteren.morph.JavaOutputStream(output));
            BehindLicence.Write(proc, BehindLicence.ApplyData(proc, BehindLicence.Load(proc, template)), new net.obteren.morph.JavaOutputStream(output));
            var docx = output.ToArray();
            XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart", r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            string id = XDocument.Parse(Templates.Part(docx, "word/document.xml")).Descendants(c + "chart").Single().Attribute(r + "id").Value;
            var rel = XDocument.Parse(Templates.Part(docx, "word/_rels/document.xml.rels")).Root.Elements().Single(e => e.Attribute("Target").Value == "charts/chart1.xml");
            Assert.Equal(id, rel.Attribute("Id").Value);
            AssertValidPackage(docx);
        }

        /// <summary>A one-cell table holding the paragraphs given.</summary>
        private static string Cell(string paragraphs) => "<w:tbl><w:tblPr/><w:tblGrid><w:gridCol w:w=\"2000\"/></w:tblGrid><w:tr><w:tc>" + paragraphs + "</w:tc></w:tr></w:tbl>";

        private const string ChartNs = "xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"";

        /// <summary>A chart's element as the engine reads it.</summary>
        private static T ChartPart<T>(string xml)
        {
            return (T)(object)net.obteren.document.xml.BaseXmlProperty.createFromXml(xml, typeof(T));
        }

        /// <summary>Each bar series that inverts its negative bars takes the invert fill of its own extension.</summary>
        [Fact]
        public void ChartBarSeriesInvertWithTheirOwnFill()
        {
            string Series(int idx, string rgb) => "<c:ser><c:idx val=\"" + idx + "\"/><c:invertIfNegative val=\"1\"/><c:extLst><c:ext uri=\"{6F2FDCE9-48DA-4B69-8628-5D25D57E0C9C}\">"
                + "<c14:invertSolidFillFmt xmlns:c14=\"http://schemas.microsoft.com/office/drawing/2007/8/2/chart\"><c14:spPr><a:solidFill><a:srgbClr val=\"" + rgb + "\"/></a:solidFill>"
                + "</c14:spPr></c14:invertSolidFillFmt></c:ext></c:extLst></c:ser>";
            var bar = net.obteren.env.xml.TinyDocument.loadFromUtf8String("<c:barChart " + ChartNs + "><c:barDir val=\"col\"/><c:grouping val=\"clustered\"/>"
                + Series(0, "FF0000") + Series(1, "00FF00") + "</c:barChart>").getRootElement();
            var read = new net.obteren.chart.chartml.graph.BarGraphProps(bar);
            Assert.Equal(new[] { 0xFF0000, 0x00FF00 }, new[] { read.getInvertFill(0), read.getInvertFill(1) });
        }

        /// <summary>A legend without a position stands on the right, as the schema says.</summary>
        [Fact]
        public void ChartLegendWithoutAPositionIsOnTheRight()
        {
            Assert.Equal("r", ChartPart<net.obteren.chart.chartml.Legend>("<c:legend " + ChartNs + "><c:overlay val=\"0\"/></c:legend>").getLegendPos());
        }

        /// <summary>Data labels placed left, right, above or below their points are read with that position.</summary>
        [Theory]
        [InlineData("l", "L")]
        [InlineData("t", "T")]
        public void ChartDataLabelPositions(string position, string expected)
        {
            string labels = "<c:dLbls " + ChartNs + "><c:dLblPos val=\"" + position + "\"/><c:showVal val=\"1\"/></c:dLbls>";
            Assert.Equal(expected, ChartPart<net.obteren.chart.chartml.LabelLayoutProperties>(labels).getLabelPosition().name());
        }

        /// <summary>A chart title's run in all caps reads in upper case, and a run that does not say bold is not bold.</summary>
        [Fact]
        public void ChartTextRunsInCapsAndNotBold()
        {
            var rich = ChartPart<net.obteren.format.drawingml.text.RichTextBody>("<c:rich " + ChartNs + "><a:bodyPr/><a:p><a:r><a:rPr lang=\"en-US\" cap=\"all\"/><a:t>Sales</a:t></a:r>"
                + "<a:r><a:rPr lang=\"en-US\"><a:latin typeface=\"Arial\"/></a:rPr><a:t> by region</a:t></a:r></a:p></c:rich>");
            var paragraph = (net.obteren.format.drawingml.text.RichTextBody.RichParagraph)rich.getParagraphs().get(0);
            Assert.Equal("SALES by region", paragraph.getText());
            var plain = (net.obteren.format.drawingml.text.RichTextBody.RichRun)paragraph.getRuns().get(1);
            Assert.False(plain.charProperties.isBold().getValue());
        }

        /// <summary>A preset colour is the colour its name says, long or short (dk, lt, med) and spelt gray or grey.</summary>
        [Theory]
        [InlineData("red", 0xFF0000)]
        [InlineData("cornflowerBlue", 0x6495ED)]
        [InlineData("dkGreen", 0x006400)]
        [InlineData("ltSlateGrey", 0x778899)]
        [InlineData("medSeaGreen", 0x3CB371)]
        [InlineData("mediumSeaGreen", 0x3CB371)]
        public void PresetColorsByName(string name, int rgb)
        {
            var preset = new net.obteren.format.drawingml.color.BaseColor.PresetColor();
            typeof(net.obteren.format.drawingml.color.BaseColor.PresetColor).GetField("presetColorName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(preset, name);
            Assert.Equal(rgb, preset.getColor().getRgbColor(null, null).getColor());
        }

        /// <summary>A fill whose colour is a preset colour takes that colour.</summary>
        [Fact]
        public void FillOfAPresetColor()
        {
            var fill = ChartPart<net.obteren.format.drawingml.color.SolidFill>("<a:solidFill " + ChartNs + "><a:prstClr val=\"red\"/></a:solidFill>");
            Assert.Equal(0xFF0000, fill.getColor().getRgbColor(null, null).getColor());
        }

        /// <summary>A picture fill refers to its image by the relationship id of its embed attribute.</summary>
        [Fact]
        public void PictureFillKeepsItsRelationshipId()
        {
            var props = ChartPart<net.obteren.format.drawingml.shape.ShapeProps>("<c:spPr " + ChartNs + " xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">"
                + "<a:blipFill><a:blip r:embed=\"rId3\"/><a:stretch><a:fillRect/></a:stretch></a:blipFill></c:spPr>");
            Assert.Equal("rId3", ((net.obteren.format.drawingml.color.BlipFill)props.getFill()).getBlip().getEmbedId());
        }

        /// <summary>A right triangle's corners are its box's left bottom, left top and right bottom, as rtTriangle's path says.</summary>
        [Fact]
        public void RightTriangleFillsItsBox()
        {
            var shape = new net.obteren.document.element.drawing.ElementShape(java.lang.Boolean.FALSE);
            var props = new net.obteren.document.element.drawing.ShapeProperties();
            props.setXml("<wps:spPr xmlns:wps=\"http://schemas.microsoft.com/office/word/2010/wordprocessingShape\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\">"
                + "<a:prstGeom prst=\"rtTriangle\"/><a:solidFill><a:srgbClr val=\"000000\"/></a:solidFill></wps:spPr>");
            shape.setProperties(props);
            shape.setExtent(new net.obteren.document.element.drawing.ExtentProperty(java.lang.Integer.valueOf(1200), java.lang.Integer.valueOf(2400)));
            shape.setEffectExtent(new net.obteren.document.element.drawing.EdgeProperty());
            var g = new FillRecorder();
            net.obteren.format.drawingml.shape.ShapeDrawer.select(shape, null).draw(g);
            var box = g.Filled.getBounds2D();
            double w = net.obteren.util.Convert.twipsToEmu(1200), h = net.obteren.util.Convert.twipsToEmu(2400);
            Assert.Equal(new[] { 0, 0, w, h }, new[] { box.getX(), box.getY(), box.getWidth(), box.getHeight() });
        }

        /// <summary>A drawing surface that keeps the last shape filled on it.</summary>
        private class FillRecorder : net.obteren.rendering.Bitmap2DGraphicsObject
        {
            internal java.awt.Shape Filled;
            public FillRecorder() : base(9144, 9144) { }
            public override void fill(java.awt.Shape s) { Filled = s; }
        }

        /// <summary>A slide whose part number is above the count of slide parts (slide2 the only one) is read and written.</summary>
        [Fact]
        public void PptxSlidePartNumberedAboveTheCount()
        {
            var template = Renamed(Templates.Pptx("Speaker: " + Templates.NameTag), "slides/slide1.xml", "slides/slide2.xml");
            var output = new MemoryStream();
            var pptx = BehindLicence.Run(new ReportPptx(new MemoryStream(template), output), template, output);
            AssertValidPackage(pptx);
            using (var zip = new ZipArchive(new MemoryStream(pptx), ZipArchiveMode.Read))
                Assert.Contains(zip.Entries.Where(e => e.FullName.StartsWith("ppt/slides/slide")), e => Templates.Part(pptx, e.FullName).Contains("Speaker: Ada Lovelace"));
        }

        /// <summary>The package with a part renamed: the entries named so (and their relationships) and each text naming it.</summary>
        private static byte[] Renamed(byte[] package, string from, string to)
        {
            var stream = new MemoryStream();
            using (var source = new ZipArchive(new MemoryStream(package), ZipArchiveMode.Read))
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                foreach (var entry in source.Entries)
                    using (var writer = new StreamWriter(zip.CreateEntry(entry.FullName.Replace(from, to).Replace(Path.GetFileName(from) + ".rels", Path.GetFileName(to) + ".rels")).Open()))
                        writer.Write(Templates.Part(package, entry.FullName).Replace(from, to));
            return stream.ToArray();
        }

        /// <summary>The XLSX with the rows of its sheet replaced.</summary>
        private static byte[] WithSheet(byte[] xlsx, string rows)
        {
            var stream = new MemoryStream();
            stream.Write(xlsx, 0, xlsx.Length);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
            {
                var part = zip.GetEntry("xl/worksheets/sheet1.xml");
                string xml = Templates.Part(xlsx, part.FullName);
                part.Delete();
                using (var writer = new StreamWriter(zip.CreateEntry(part.FullName).Open()))
                    writer.Write(xml.Replace("<sheetData></sheetData>", "<sheetData>" + rows + "</sheetData>"));
            }
            return stream.ToArray();
        }

        /// <summary>The package opens as OPC (each part has its content type), each XML part parses, each internal relationship names a part.</summary>
        internal static void AssertValidPackage(byte[] data)
        {
            using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
            using (var package = Package.Open(new MemoryStream(data), FileMode.Open, FileAccess.Read))
            {
                Assert.Equal(zip.Entries.Count - 1, package.GetParts().Count()); // each entry but [Content_Types].xml is a typed part
                var rels = package.GetRelationships().Select(r => (Source: new Uri("/", UriKind.Relative), Rel: r)).ToList();
                foreach (var part in package.GetParts().Where(p => !PackUriHelper.IsRelationshipPartUri(p.Uri)))
                {
                    if (part.ContentType.EndsWith("xml"))
                        using (var stream = part.GetStream())
                            XDocument.Load(stream);
                    rels.AddRange(part.GetRelationships().Select(r => (Source: part.Uri, Rel: r)));
                }
                foreach (var (source, rel) in rels.Where(r => r.Rel.TargetMode == TargetMode.Internal))
                    Assert.True(package.PartExists(PackUriHelper.ResolvePartUri(source, rel.TargetUri)), source + " -> " + rel.TargetUri);
            }
        }
    }
}
