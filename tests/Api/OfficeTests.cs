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
    /// <summary>The Office outputs of the API (XLSX, PPTX), from a template stream to its output, run from just behind the licence check.</summary>
    public class OfficeTests
    {
        private static readonly XNamespace Sheet = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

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
