using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using iTextSharp.text.pdf;
using net.obteren.api.csharp;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.format;
using net.obteren.format.wordml;
using net.obteren.morph;
using net.obteren.xmlreport;
using net.obteren.xmlreport.layout;
using Xunit;

namespace Tests.Api
{
    /// <summary>A chart and a picture that the tag in their description fills from the data, in a DOCX report run from just behind the licence check.</summary>
    public class ChartTests
    {
        /// <summary>A tagged chart with no workbook of its own: its chart part holds the data's customers and totals, and the PDF draws its bars.</summary>
        [Fact]
        public void TaggedChart()
        {
            var template = Templates.Docx("[chart <wr:chart select='/shop' graph0-type='column:clustered' graph0-series-select='./name' graph0-rows-select='./order'"
                + " graph0-data0-select='./customer' graph0-data1-select='./total' graph0-data1-type='number'/>]");
            const string data = "<shop><name>Sales</name><order><customer>Amundsen</customer><total>4.5</total></order>"
                + "<order><customer>Nansen</customer><total>2</total></order><order><customer>Castberg</customer><total>7</total></order></shop>";
            XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart";
            var series = XDocument.Parse(Templates.Part(Docx(template, data), "word/charts/chart1.xml")).Descendants(c + "ser").Single();
            Assert.Equal(new[] { "Amundsen", "Nansen", "Castberg" }, series.Element(c + "cat").Descendants(c + "v").Select(v => v.Value));
            Assert.Equal(new[] { "4.5", "2", "7" }, series.Element(c + "val").Descendants(c + "v").Select(v => v.Value));
            var output = new MemoryStream();
            var forms = new PdfReader(PdfTests.Pdf(new ReportPdf(new MemoryStream(template), output), template, output, data)).GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            var bars = PdfTests.ChartBars((PrStream)PdfReader.GetPdfObject(forms.Get(forms.Keys.Cast<PdfName>().Single())));
            Assert.Equal(new[] { 0.6, 0.3, 1 }, bars.Select(bar => Math.Round((double)bar / bars[2], 1)));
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

        /// <summary>The DOCX report of the template and the data, from just behind the licence check (BehindLicence.Write with the builder below).</summary>
        private static byte[] Docx(byte[] template, string data)
        {
            var output = new MemoryStream();
            var proc = new ProcessDocx(new JavaInputStream(new MemoryStream(template)), new JavaOutputStream(output));
            var doc = BehindLicence.ApplyData(proc, BehindLicence.Load(proc, template), data);
            FinalFormatSetup.finalizeDocument(proc, doc);
            new OutputDirector(doc, new BehindLicenceDocx(doc, new JavaOutputStream(output), proc)).build(false);
            return output.ToArray();
        }

        /// <summary>
        /// The DOCX output builder, whose filled charts get their workbook as ChartOutputBuilder.createExcelDataFile makes it
        /// (its nested report of EmptyOneWorksheet.xlsx, the worksheet named for the chart and holding its data table), with the
        /// nested report run from just behind its own licence check; the workbook keeps the name the chart's relationship gives it.
        /// </summary>
        private class BehindLicenceDocx : WordMLOutputBuilder
        {
            internal BehindLicenceDocx(Document doc, java.io.OutputStream output, ProcessDocx proc) : base(doc, output, proc)
            {
            }

            protected override void createChartExcelDataFile()
            {
                foreach (ElementChartBase chart in arrCharts.toArray())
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
}
