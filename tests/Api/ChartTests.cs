using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;
using iTextSharp.text.pdf;
using net.obteren.api.csharp;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.format;
using net.obteren.format.pptx;
using net.obteren.format.wordml;
using net.obteren.morph;
using net.obteren.xmlreport;
using net.obteren.xmlreport.layout;
using Xunit;

namespace Tests.Api
{
    /// <summary>A chart and a picture that the tag in their description fills from the data, in a DOCX or PPTX report run from just behind the licence check.</summary>
    public class ChartTests
    {
        /// <summary>A chart tag of a column for each order, its customer and total, in the series named by the shop's name.</summary>
        private const string Tag = "<wr:chart select='/shop' graph0-type='column:clustered' graph0-series-select='./name' graph0-rows-select='./order'"
            + " graph0-data0-select='./customer' graph0-data1-select='./total' graph0-data1-type='number'/>";

        /// <summary>Three orders of a shop named Sales.</summary>
        private const string Data = "<shop><name>Sales</name><order><customer>Amundsen</customer><total>4.5</total></order>"
            + "<order><customer>Nansen</customer><total>2</total></order><order><customer>Castberg</customer><total>7</total></order></shop>";

        /// <summary>A tagged chart with no workbook of its own: its chart part holds the data's customers and totals, and the PDF draws its bars.</summary>
        [Fact]
        public void TaggedChart()
        {
            var template = Templates.Docx("[chart " + Tag + "]");
            XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            var series = XDocument.Parse(Templates.Part(Docx(template, Data), "word/charts/chart1.xml")).Descendants(c + "ser").Single();
            Assert.Equal(new[] { "Amundsen", "Nansen", "Castberg" }, series.Element(c + "cat").Descendants(c + "v").Select(v => v.Value));
            Assert.Equal(new[] { "4.5", "2", "7" }, series.Element(c + "val").Descendants(c + "v").Select(v => v.Value));
            var output = new MemoryStream();
            var forms = new PdfReader(PdfTests.Pdf(new ReportPdf(new MemoryStream(template), output), template, output, Data)).GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            var bars = PdfTests.ChartBars((PrStream)PdfReader.GetPdfObject(forms.Get(forms.Keys.Cast<PdfName>().Single())));
            Assert.Equal(new[] { 0.6, 0.3, 1 }, bars.Select(bar => Math.Round((double)bar / bars[2], 1)));
        }

        /// <summary>
        /// The value label under a negative column, past the plot's foot, widens the chart's bottom margin while it is drawn
        /// (DataLabelApplicator's margin maps); once the PDF is made, no drawn chart stays in those maps.
        /// </summary>
        [Fact]
        public void DrawnChartsLeaveNoDataLabelMargins()
        {
            var template = new MemoryStream();
            new MemoryStream(Templates.Docx("[chart " + Tag + "]")).CopyTo(template);
            using (var zip = new ZipArchive(template, ZipArchiveMode.Update, true))
            {
                zip.GetEntry("word/charts/chart1.xml").Delete();
                using (var writer = new StreamWriter(zip.CreateEntry("word/charts/chart1.xml").Open()))
                    writer.Write(Templates.ChartPart.Replace("</c:ser>", "</c:ser><c:dLbls><c:showVal val=\"1\"/></c:dLbls>"));
            }
            var output = new MemoryStream();
            PdfTests.Pdf(new ReportPdf(new MemoryStream(template.ToArray()), output), template.ToArray(), output, Data.Replace(">7<", ">-7<"));
            foreach (string map in new[] { "leftMargin", "rightMargin", "topMargin", "bottomMargin" })
                Assert.Equal(0, ((java.util.HashMap)typeof(net.obteren.chart.chartdirector.DataLabelApplicator)
                    .GetField(map, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)).size());
        }

        /// <summary>
        /// A tagged chart drawn at 96 DPI: its legend is measured at that DPI (its box's size converted as a text's is), not at 300.
        /// </summary>
        [Fact]
        public void LegendIsMeasuredAtTheChartsDpi()
        {
            var template = Templates.Docx("[chart " + Tag + "]");
            var proc = new ProcessDocx(new JavaInputStream(new MemoryStream(template)), new JavaOutputStream(new MemoryStream()));
            var doc = BehindLicence.ApplyData(proc, BehindLicence.Load(proc, template), Data);
            var chart = ((ElementPara)doc.getBody().getFirst()).getElementBody().toArray().OfType<ElementChart>().Single();
            var driver = new net.obteren.chart.chartdirector.ChartDirectorChartProvider(proc.getProperties()).buildChart(chart, chart.getChartData(),
                java.util.Locale.US, new net.obteren.chart.ChartProvider.RenderOptions(7200, 4320, 96), 1, doc.getHeader()).getDriver();
            var legend = driver.getChart().getLegendArea();
            var size = new net.obteren.chart.chartdirector.CDElementMeasurer(driver.getChartDriver(), driver.getChartML()).measureLegend(null);
            Assert.Equal(new[] { (int)(legend.width * 96 / 1440), (int)(legend.height * 96 / 1440) }, new[] { size.width, size.height });
        }

        /// <summary>
        /// A tagged chart of two shops' orders whose dates come out of order: in the report's workbook each date (its serial number) stands
        /// beside its own order's total.
        /// </summary>
        [Fact]
        public void DatesOutOfOrderKeepTheirTotals()
        {
            var template = Templates.Docx("[chart " + Tag.Replace("select='/shop'", "select='/shops/shop'").Replace("graph0-data0-select='./customer'", "graph0-data0-select='./date' graph0-data0-type='date'") + "]");
            var report = Docx(template, "<shops><shop><name>North</name><order><date>2024-03-05</date><total>7</total></order></shop>"
                + "<shop><name>South</name><order><date>2024-01-10</date><total>4.5</total></order><order><date>2024-02-20</date><total>2</total></order></shop></shops>");
            var book = new MemoryStream();
            using (var zip = new ZipArchive(new MemoryStream(report), ZipArchiveMode.Read))
                zip.Entries.Single(e => e.FullName.StartsWith("word/embeddings/")).Open().CopyTo(book);
            XNamespace x = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            var rows = XDocument.Parse(Templates.Part(book.ToArray(), "xl/worksheets/sheet1.xml")).Descendants(x + "row").Skip(1)
                .Select(row => string.Join(" ", row.Elements(x + "c").Select(c => (string)c.Element(x + "v")).Where(v => v != null)));
            Assert.Equal(new[] { "45301 4.5", "45342 2", "45356 7" }, rows.OrderBy(row => row)); // 2024-01-10, 2024-02-20, 2024-03-05
        }

        /// <summary>A tagged bubble chart: its Y values and its bubble sizes point at the workbook's two columns that hold them (B and C).</summary>
        [Fact]
        public void BubbleSizesComeFromTheirOwnColumn()
        {
            string numRef = "<c:numRef><c:f>Sheet1!$A$2:$A$3</c:f><c:numCache><c:ptCount val=\"2\"/></c:numCache></c:numRef>";
            string bubbles = "<c:bubbleChart><c:varyColors val=\"0\"/><c:ser><c:idx val=\"0\"/><c:order val=\"0\"/>"
                + "<c:xVal>" + numRef + "</c:xVal><c:yVal>" + numRef + "</c:yVal><c:bubbleSize>" + numRef + "</c:bubbleSize><c:bubble3D val=\"0\"/></c:ser>"
                + "<c:axId val=\"1\"/><c:axId val=\"2\"/></c:bubbleChart>";
            string chart = Templates.ChartPart.Substring(0, Templates.ChartPart.IndexOf("<c:barChart>")) + bubbles
                + Templates.ChartPart.Substring(Templates.ChartPart.IndexOf("</c:barChart>") + "</c:barChart>".Length).Replace("c:catAx>", "c:valAx>");
            var template = new MemoryStream();
            new MemoryStream(Templates.Docx("[chart <wr:chart select='/shop' graph0-type='bubble' graph0-rows-select='./order' graph0-data0-select='./x' graph0-data0-type='number'"
                + " graph0-data1-select='./y' graph0-data1-type='number' graph0-data2-select='./size' graph0-data2-type='number'/>]")).CopyTo(template);
            using (var zip = new ZipArchive(template, ZipArchiveMode.Update, true))
            {
                zip.GetEntry("word/charts/chart1.xml").Delete();
                using (var writer = new StreamWriter(zip.CreateEntry("word/charts/chart1.xml").Open()))
                    writer.Write(chart);
            }
            var report = Docx(template.ToArray(), "<shop><order><x>1</x><y>4</y><size>10</size></order><order><x>2</x><y>5</y><size>20</size></order></shop>");
            XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            var series = XDocument.Parse(Templates.Part(report, "word/charts/chart1.xml")).Descendants(c + "ser").Single();
            Assert.EndsWith("!$B$2:$B$3", series.Element(c + "yVal").Descendants(c + "f").Single().Value);
            Assert.EndsWith("!$C$2:$C$3", series.Element(c + "bubbleSize").Descendants(c + "f").Single().Value);
        }

        /// <summary>An imageBitmap tag on a picture puts the data's picture in place of the template's; data that is no picture is an error.</summary>
        [Fact]
        public void TaggedPicture()
        {
            byte[] picture = TemplateJobsTests.Png(3, Color.Red);
            var template = Templates.Docx("[picture <wr:imageBitmap select='/shop/picture'/>]");
            using (var zip = new ZipArchive(new MemoryStream(Docx(template, "<shop><picture>" + Convert.ToBase64String(picture) + "</picture></shop>"))))
            using (var media = new MemoryStream())
            {
                zip.Entries.Single(e => e.FullName.StartsWith("word/media/")).Open().CopyTo(media);
                Assert.Equal(picture, media.ToArray());
            }
            Assert.Throws<java.io.IOException>(() => Docx(template, "<shop><picture>bm8gcGljdHVyZQ==</picture></shop>"));
        }

        /// <summary>
        /// A chart frame on a slide, tagged or not, before a picture: the chart keeps the offset (to the twip) and size of its p:xfrm in the
        /// PPTX and in the PDF drawn from it (not laid out in the text flow), and the picture keeps its own.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ChartOnASlideKeepsItsPlace(bool tagged)
        {
            string frame = "<p:graphicFrame><p:nvGraphicFramePr><p:cNvPr id=\"4\" name=\"Chart 3\"" + (tagged ? " descr=\"" + SecurityElement.Escape(Tag) + "\"" : "")
                + "/><p:cNvGraphicFramePr/><p:nvPr/></p:nvGraphicFramePr><p:xfrm><a:off x=\"1000000\" y=\"3500000\"/><a:ext cx=\"5000000\" cy=\"3000000\"/></p:xfrm><a:graphic>"
                + "<a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:chart xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\" r:id=\"rId3\"/>"
                + "</a:graphicData></a:graphic></p:graphicFrame>";
            var template = new MemoryStream();
            new MemoryStream(OfficeTests.PptxSlide(OfficeTests.TextBox(2, "Orders", 457200) + frame + OfficeTests.Picture.Replace("x=\"100000\" y=\"100000\"", "x=\"6000000\" y=\"4000000\""),
                ("ppt/slides/_rels/slide1.xml.rels", "</Relationships>", "<Relationship Id=\"rId3\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart\" Target=\"../charts/chart1.xml\"/></Relationships>"),
                ("[Content_Types].xml", "</Types>", "<Override PartName=\"/ppt/charts/chart1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.drawingml.chart+xml\"/></Types>"))).CopyTo(template);
            using (var zip = new ZipArchive(template, ZipArchiveMode.Update, true))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("ppt/charts/chart1.xml").Open()))
                    writer.Write(Templates.ChartPart);
                using (var writer = new StreamWriter(zip.CreateEntry("ppt/charts/_rels/chart1.xml.rels").Open()))
                    writer.Write("<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\""
                        + " Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/package\" Target=\"../embeddings/Book1.xlsx\"/></Relationships>");
                var book = Templates.Xlsx("North", "South");
                using (var entry = zip.CreateEntry("ppt/embeddings/Book1.xlsx").Open())
                    entry.Write(book, 0, book.Length);
            }
            var output = new MemoryStream();
            var proc = new ProcessPptx(new JavaInputStream(new MemoryStream(template.ToArray())), new JavaOutputStream(output));
            var doc = BehindLicence.ApplyData(proc, BehindLicence.Load(proc, template.ToArray()), Data);
            BehindLicence.Write(proc, doc, new JavaOutputStream(output), new BehindLicencePptx(doc, new JavaOutputStream(output), proc));
            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            var offsets = XDocument.Parse(Templates.Part(output.ToArray(), "ppt/slides/slide1.xml")).Descendants(a + "off").Select(off => (int)off.Attribute("x") / 635 + "," + (int)off.Attribute("y") / 635);
            Assert.Equal(new[] { "1575,5512", "720,720", "9448,6299" }, offsets); // chart, text box, picture (twips)
            output = new MemoryStream();
            var page = Encoding.ASCII.GetString(new PdfReader(PdfTests.Pdf(new ReportPdf(new MemoryStream(template.ToArray()), output), template.ToArray(), output, Data)).GetPageContent(1));
            Assert.Contains("1 0 0 1 78.75 28.2 cm /Xf1 Do", page); // 1575 twips from the left, its foot 5512 + 4724 twips from the top of the 540-point page
            Assert.Contains("30 0 0 30 472.45 195.05 cm /img1 Do", page);
        }

        /// <summary>
        /// The time unit of a date axis (CDUtils.getBestUnit, from the first and last of the points and their number) is the spacing of
        /// the points: days for points a day or two days apart, months for points a month apart.
        /// </summary>
        [Fact]
        public void DateAxisUnitIsThePointSpacing()
        {
            Assert.Equal("days", net.obteren.chart.chartdirector.CDUtils.getBestUnit(new net.obteren.util.datetime.IxriZa(2024, 3, 1), new net.obteren.util.datetime.IxriZa(2024, 3, 9), 5));
            Assert.Equal("days", net.obteren.chart.chartdirector.CDUtils.getBestUnit(new net.obteren.util.datetime.IxriZa(2024, 3, 1), new net.obteren.util.datetime.IxriZa(2024, 3, 10), 10));
            Assert.Equal("months", net.obteren.chart.chartdirector.CDUtils.getBestUnit(new net.obteren.util.datetime.IxriZa(2024, 1, 1), new net.obteren.util.datetime.IxriZa(2024, 12, 1), 12));
        }

        /// <summary>
        /// Data labels, gap width and overlap set on a chart's XML (TinyChartML) go to the chart group of the type and axis side asked
        /// for; a type or side that no group has leaves the chart as it was.
        /// </summary>
        [Fact]
        public void ChartGroupSettingsForNoMatchingGroupLeaveTheChart()
        {
            var chartml = new net.obteren.chart.chartml.TinyChartML(Templates.ChartPart);
            var labels = new net.obteren.chart.chartml.TinyChartML.DataLabelSettings();
            labels.setLabelPos("outEnd");
            labels.setSeparator(", ");
            string before = chartml.buildString();
            chartml.setDataLabels("line", "standard", "l", labels);
            chartml.setDataLabels("column", "clustered", "r", labels);
            chartml.setBarGapWidth("bar", "l", "50");
            chartml.setBarOverlap("column", "r", "10");
            Assert.Equal(before, chartml.buildString());
            chartml.setDataLabels("column", "clustered", "l", labels);
            XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            Assert.Equal("outEnd", (string)XDocument.Parse(chartml.buildString()).Descendants(c + "barChart").Single().Element(c + "dLbls").Element(c + "dLblPos").Attribute("val"));
        }

        /// <summary>The DOCX report of the template and the data, from just behind the licence check (BehindLicence.Write with the builder below).</summary>
        private static byte[] Docx(byte[] template, string data)
        {
            var output = new MemoryStream();
            var proc = new ProcessDocx(new JavaInputStream(new MemoryStream(template)), new JavaOutputStream(output));
            var doc = BehindLicence.ApplyData(proc, BehindLicence.Load(proc, template), data);
            BehindLicence.Write(proc, doc, new JavaOutputStream(output), new BehindLicenceDocx(doc, new JavaOutputStream(output), proc));
            return output.ToArray();
        }

        /// <summary>The DOCX output builder, whose filled charts get their workbook as Workbooks makes it.</summary>
        private class BehindLicenceDocx : WordMLOutputBuilder
        {
            internal BehindLicenceDocx(Document doc, java.io.OutputStream output, ProcessDocx proc) : base(doc, output, proc)
            {
            }

            protected override void createChartExcelDataFile()
            {
                Workbooks(arrCharts);
            }
        }

        /// <summary>The PPTX output builder, whose filled charts get their workbook as Workbooks makes it.</summary>
        private class BehindLicencePptx : PptxOutputBuilder
        {
            internal BehindLicencePptx(Document doc, java.io.OutputStream output, ProcessPptx proc) : base(doc, output, proc)
            {
            }

            protected override void createChartExcelDataFile()
            {
                Workbooks(arrCharts);
            }
        }

        /// <summary>
        /// Each filled chart's workbook as ChartOutputBuilder.createExcelDataFile makes it (its nested report of EmptyOneWorksheet.xlsx,
        /// the worksheet named for the chart and holding its data table), with the nested report run from just behind its own licence
        /// check; the workbook keeps the name the chart's relationship gives it.
        /// </summary>
        private static void Workbooks(java.util.ArrayList charts)
        {
            foreach (ElementChartBase chart in charts.toArray())
            {
                if (!chart.isPopulated())
                    continue;
                var empty = new MemoryStream();
                typeof(ProcessReport).Assembly.GetManifestResourceStream("EmptyOneWorksheet.xlsx").CopyTo(empty);
                var book = new ProcessXlsx(new JavaInputStream(new MemoryStream(empty.ToArray())));
                var doc = BehindLicence.Load(book, empty.ToArray());
                ((ElementWorksheet)doc.getBody().getFirst()).setName(chart.getExcelDataSheetName());
                doc.getBody().set(1, chart.getDataTable());
                var output = new java.io.ByteArrayOutputStream();
                BehindLicence.Write(book, doc, output);
                chart.setExcelDataFile(chart.getExcelDataFileName(), output.toByteArray(), true);
            }
        }
    }
}
