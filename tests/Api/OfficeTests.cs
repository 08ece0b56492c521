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

        [Fact]
        public void Xlsx()
        {
            var template = Templates.Xlsx("Name", Templates.NameTag);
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

        /// <summary>The package opens as OPC (each part has its content type), each XML part parses, each internal relationship names a part.</summary>
        private static void AssertValidPackage(byte[] data)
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
