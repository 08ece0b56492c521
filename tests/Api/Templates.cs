using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;

namespace Tests.Api
{
    /// <summary>Small Word, Excel and PowerPoint templates made for the tests, and reading back the parts of one.</summary>
    internal static class Templates
    {
        private const string Rels = "application/vnd.openxmlformats-package.relationships+xml";
        private const string PkgRels = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private const string Office = PkgRels + "/officeDocument";

        /// <summary>The data the templates' tags select from.</summary>
        internal const string DataXml = "<data><name>Ada Lovelace</name><city>London</city></data>";

        /// <summary>A tag that writes the name from DataXml.</summary>
        internal const string NameTag = "<wr:out select='/data/name'/>";

        /// <summary>
        /// A DOCX with one paragraph a text (tags in the text); a null text is a page break, "[picture]" a small picture, a "&lt;w:tbl" text a
        /// table as is, "[chart]" a column chart (ChartPart, no embedded workbook); "[picture descr]" and "[chart descr]" give the drawing that
        /// description (its tag).
        /// </summary>
        internal static byte[] Docx(params string[] paragraphs)
        {
            bool picture = paragraphs.Any(text => text != null && text.StartsWith("[picture"));
            bool chart = paragraphs.Any(text => text != null && text.StartsWith("[chart"));
            var body = new StringBuilder();
            foreach (var text in paragraphs)
            {
                if (text == null)
                    body.Append("<w:p><w:r><w:br w:type=\"page\"/></w:r></w:p>");
                else if (text.StartsWith("<w:tbl"))
                    body.Append(text);
                else if (text.StartsWith("[chart"))
                    body.Append("<w:p><w:r><w:drawing><wp:inline><wp:extent cx=\"4572000\" cy=\"2743200\"/><wp:docPr id=\"2\" name=\"Chart 1\"").Append(Description(text)).Append("/>"
                        + "<a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:chart xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\""
                        + " r:id=\"rId7\"/></a:graphicData></a:graphic></wp:inline></w:drawing></w:r></w:p>");
                else if (text.StartsWith("[picture"))
                    body.Append("<w:p><w:r><w:drawing><wp:inline><wp:extent cx=\"381000\" cy=\"381000\"/><wp:docPr id=\"1\" name=\"Picture 1\"").Append(Description(text)).Append("/>"
                        + "<a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:pic><pic:nvPicPr>"
                        + "<pic:cNvPr id=\"1\" name=\"image1.png\"/><pic:cNvPicPr/></pic:nvPicPr><pic:blipFill><a:blip r:embed=\"rId1\"/>"
                        + "<a:stretch><a:fillRect/></a:stretch></pic:blipFill><pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"381000\" cy=\"381000\"/>"
                        + "</a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr></pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing></w:r></w:p>");
                else
                    body.Append("<w:p><w:r><w:t xml:space=\"preserve\">").Append(SecurityElement.Escape(text)).Append("</w:t></w:r></w:p>");
            }
            var parts = new[]
            {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"" + Rels + "\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/><Default Extension=\"png\" ContentType=\"image/png\"/>"
                    + (chart ? "<Override PartName=\"/word/charts/chart1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.drawingml.chart+xml\"/>" : "")
                    + "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>"),
                ("_rels/.rels", Relationships(("rId1", Office, "word/document.xml"))),
                ("word/document.xml", "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" xmlns:r=\"" + PkgRels + "\""
                    + " xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\""
                    + " xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><w:body>" + body
                    + "<w:sectPr><w:pgSz w:w=\"12240\" w:h=\"15840\"/><w:pgMar w:top=\"1440\" w:right=\"1440\" w:bottom=\"1440\" w:left=\"1440\" w:header=\"720\" w:footer=\"720\" w:gutter=\"0\"/></w:sectPr></w:body></w:document>"),
                ("word/_rels/document.xml.rels", chart
                    ? Relationships(("rId1", PkgRels + "/image", "media/image1.png"), ("rId7", PkgRels + "/chart", "charts/chart1.xml"))
                    : Relationships(("rId1", PkgRels + "/image", "media/image1.png"))),
            };
            if (chart)
                parts = parts.Append(("word/charts/chart1.xml", ChartPart)).ToArray();
            return picture ? Zip(parts, ("word/media/image1.png", Png())) : Zip(parts);
        }

        /// <summary>The chart part of "[chart]": one series "Sales" of two columns, North 4.3 and South 2.5, in Sheet1's cached values.</summary>
        internal const string ChartPart = "<c:chartSpace xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\""
            + " xmlns:r=\"" + PkgRels + "\"><c:chart><c:autoTitleDeleted val=\"1\"/><c:plotArea><c:layout/><c:barChart><c:barDir val=\"col\"/><c:grouping val=\"clustered\"/>"
            + "<c:varyColors val=\"0\"/><c:ser><c:idx val=\"0\"/><c:order val=\"0\"/><c:tx><c:strRef><c:f>Sheet1!$B$1</c:f><c:strCache><c:ptCount val=\"1\"/>"
            + "<c:pt idx=\"0\"><c:v>Sales</c:v></c:pt></c:strCache></c:strRef></c:tx><c:cat><c:strRef><c:f>Sheet1!$A$2:$A$3</c:f><c:strCache><c:ptCount val=\"2\"/>"
            + "<c:pt idx=\"0\"><c:v>North</c:v></c:pt><c:pt idx=\"1\"><c:v>South</c:v></c:pt></c:strCache></c:strRef></c:cat><c:val><c:numRef><c:f>Sheet1!$B$2:$B$3</c:f>"
            + "<c:numCache><c:formatCode>General</c:formatCode><c:ptCount val=\"2\"/><c:pt idx=\"0\"><c:v>4.3</c:v></c:pt><c:pt idx=\"1\"><c:v>2.5</c:v></c:pt></c:numCache>"
            + "</c:numRef></c:val></c:ser><c:axId val=\"1\"/><c:axId val=\"2\"/></c:barChart><c:catAx><c:axId val=\"1\"/><c:scaling><c:orientation val=\"minMax\"/></c:scaling>"
            + "<c:delete val=\"0\"/><c:axPos val=\"b\"/><c:crossAx val=\"2\"/></c:catAx><c:valAx><c:axId val=\"2\"/><c:scaling><c:orientation val=\"minMax\"/></c:scaling>"
            + "<c:delete val=\"0\"/><c:axPos val=\"l\"/><c:crossAx val=\"1\"/></c:valAx></c:plotArea><c:legend><c:legendPos val=\"r\"/></c:legend>"
            + "<c:plotVisOnly val=\"1\"/></c:chart></c:chartSpace>";

        private static string Description(string drawing)
        {
            int space = drawing.IndexOf(' ');
            return space < 0 ? "" : " descr=\"" + SecurityElement.Escape(drawing.Substring(space + 1, drawing.Length - space - 2)) + "\"";
        }

        /// <summary>An XLSX with one sheet (rows 15 points high by default, as Excel writes) whose column A holds the texts, one a row.</summary>
        internal static byte[] Xlsx(params string[] cells)
        {
            var rows = new StringBuilder();
            for (int i = 0; i < cells.Length; i++)
                rows.Append("<row r=\"").Append(i + 1).Append("\"><c r=\"A").Append(i + 1).Append("\" t=\"inlineStr\"><is><t>")
                    .Append(SecurityElement.Escape(cells[i])).Append("</t></is></c></row>");
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            return Zip(new[]
            {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"" + Rels + "\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>"
                    + "<Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/></Types>"),
                ("_rels/.rels", Relationships(("rId1", Office, "xl/workbook.xml"))),
                ("xl/workbook.xml", "<workbook xmlns=\"" + main + "\" xmlns:r=\"" + PkgRels + "\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
                ("xl/_rels/workbook.xml.rels", Relationships(("rId1", PkgRels + "/worksheet", "worksheets/sheet1.xml"), ("rId2", PkgRels + "/styles", "styles.xml"))),
                ("xl/styles.xml", "<styleSheet xmlns=\"" + main + "\"><fonts count=\"1\"><font><sz val=\"11\"/><name val=\"Calibri\"/></font></fonts>"
                    + "<fills count=\"1\"><fill><patternFill patternType=\"none\"/></fill></fills><borders count=\"1\"><border/></borders>"
                    + "<cellStyleXfs count=\"1\"><xf/></cellStyleXfs><cellXfs count=\"1\"><xf xfId=\"0\"/></cellXfs></styleSheet>"),
                ("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + main + "\"><sheetFormatPr defaultRowHeight=\"15\"/><sheetData>" + rows + "</sheetData></worksheet>"),
            });
        }

        /// <summary>A PPTX with one slide holding one text box, and the default text style, presentation, view and table style properties PowerPoint writes.</summary>
        internal static byte[] Pptx(string text)
        {
            const string p = "http://schemas.openxmlformats.org/presentationml/2006/main";
            const string a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            string ns = " xmlns:p=\"" + p + "\" xmlns:a=\"" + a + "\" xmlns:r=\"" + PkgRels + "\"";
            const string tree = "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>";
            string box = "<p:sp><p:nvSpPr><p:cNvPr id=\"2\" name=\"TextBox 1\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr><p:spPr><a:xfrm><a:off x=\"457200\" y=\"457200\"/>"
                + "<a:ext cx=\"6000000\" cy=\"900000\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr><p:txBody><a:bodyPr/><a:lstStyle/><a:p><a:r>"
                + "<a:rPr lang=\"en-US\" sz=\"2400\"/><a:t>" + SecurityElement.Escape(text) + "</a:t></a:r></a:p></p:txBody></p:sp>";
            string ct = "application/vnd.openxmlformats-officedocument.presentationml.";
            return Zip(new[]
            {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"" + Rels + "\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/ppt/presentation.xml\" ContentType=\"" + ct + "presentation.main+xml\"/>"
                    + "<Override PartName=\"/ppt/slides/slide1.xml\" ContentType=\"" + ct + "slide+xml\"/>"
                    + "<Override PartName=\"/ppt/slideLayouts/slideLayout1.xml\" ContentType=\"" + ct + "slideLayout+xml\"/>"
                    + "<Override PartName=\"/ppt/slideMasters/slideMaster1.xml\" ContentType=\"" + ct + "slideMaster+xml\"/>"
                    + "<Override PartName=\"/ppt/presProps.xml\" ContentType=\"" + ct + "presProps+xml\"/><Override PartName=\"/ppt/viewProps.xml\" ContentType=\"" + ct + "viewProps+xml\"/>"
                    + "<Override PartName=\"/ppt/tableStyles.xml\" ContentType=\"" + ct + "tableStyles+xml\"/>"
                    + "<Override PartName=\"/ppt/theme/theme1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.theme+xml\"/></Types>"),
                ("_rels/.rels", Relationships(("rId1", Office, "ppt/presentation.xml"))),
                ("ppt/presentation.xml", "<p:presentation" + ns + "><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rId1\"/></p:sldMasterIdLst>"
                    + "<p:sldIdLst><p:sldId id=\"256\" r:id=\"rId2\"/></p:sldIdLst><p:sldSz cx=\"9144000\" cy=\"6858000\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/>"
                    + "<p:defaultTextStyle><a:lvl1pPr><a:defRPr sz=\"1800\"/></a:lvl1pPr></p:defaultTextStyle></p:presentation>"),
                ("ppt/_rels/presentation.xml.rels", Relationships(("rId1", PkgRels + "/slideMaster", "slideMasters/slideMaster1.xml"),
                    ("rId2", PkgRels + "/slide", "slides/slide1.xml"), ("rId3", PkgRels + "/theme", "theme/theme1.xml"), ("rId4", PkgRels + "/presProps", "presProps.xml"),
                    ("rId5", PkgRels + "/viewProps", "viewProps.xml"), ("rId6", PkgRels + "/tableStyles", "tableStyles.xml"))),
                ("ppt/presProps.xml", "<p:presentationPr" + ns + "/>"),
                ("ppt/viewProps.xml", "<p:viewPr" + ns + "/>"),
                ("ppt/tableStyles.xml", "<a:tblStyleLst xmlns:a=\"" + a + "\" def=\"{5C22544A-7EE6-4342-B048-85BDC9FD1C3A}\"/>"),
                ("ppt/slides/slide1.xml", "<p:sld" + ns + "><p:cSld><p:spTree>" + tree + box + "</p:spTree></p:cSld></p:sld>"),
                ("ppt/slides/_rels/slide1.xml.rels", Relationships(("rId1", PkgRels + "/slideLayout", "../slideLayouts/slideLayout1.xml"))),
                ("ppt/slideLayouts/slideLayout1.xml", "<p:sldLayout" + ns + "><p:cSld><p:spTree>" + tree + "</p:spTree></p:cSld></p:sldLayout>"),
                ("ppt/slideLayouts/_rels/slideLayout1.xml.rels", Relationships(("rId1", PkgRels + "/slideMaster", "../slideMasters/slideMaster1.xml"))),
                ("ppt/slideMasters/slideMaster1.xml", "<p:sldMaster" + ns + "><p:cSld><p:spTree>" + tree + "</p:spTree></p:cSld>"
                    + "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\""
                    + " accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>"
                    + "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/></p:sldLayoutIdLst></p:sldMaster>"),
                ("ppt/slideMasters/_rels/slideMaster1.xml.rels", Relationships(("rId1", PkgRels + "/slideLayout", "../slideLayouts/slideLayout1.xml"),
                    ("rId2", PkgRels + "/theme", "../theme/theme1.xml"))),
                ("ppt/theme/theme1.xml", Theme()),
            });
        }

        /// <summary>The text of a part of an OpenXML package.</summary>
        internal static string Part(byte[] package, string name)
        {
            using (var zip = new ZipArchive(new MemoryStream(package), ZipArchiveMode.Read))
            using (var reader = new StreamReader(zip.GetEntry(name).Open()))
                return reader.ReadToEnd();
        }

        /// <summary>A 4x4 PNG picture.</summary>
        internal static byte[] Png()
        {
            using (var bitmap = new Bitmap(4, 4))
            using (var stream = new MemoryStream())
            {
                bitmap.SetPixel(1, 1, Color.Red);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private static string Relationships(params (string id, string type, string target)[] rels)
        {
            return "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                + string.Concat(rels.Select(r => "<Relationship Id=\"" + r.id + "\" Type=\"" + r.type + "\" Target=\"" + r.target + "\"/>")) + "</Relationships>";
        }

        internal static string Theme()
        {
            string colors = string.Concat(new[] { "dk1", "lt1", "dk2", "lt2", "accent1", "accent2", "accent3", "accent4", "accent5", "accent6", "hlink", "folHlink" }
                .Select((c, i) => "<a:" + c + "><a:srgbClr val=\"" + (i % 2 == 0 ? "000000" : "FFFFFF") + "\"/></a:" + c + ">"));
            const string fill = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
            const string line = "<a:ln w=\"9525\">" + fill + "</a:ln>";
            return "<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Office\"><a:themeElements><a:clrScheme name=\"Office\">" + colors
                + "</a:clrScheme><a:fontScheme name=\"Office\"><a:majorFont><a:latin typeface=\"Arial\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/></a:majorFont>"
                + "<a:minorFont><a:latin typeface=\"Arial\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/></a:minorFont></a:fontScheme><a:fmtScheme name=\"Office\">"
                + "<a:fillStyleLst>" + fill + fill + fill + "</a:fillStyleLst><a:lnStyleLst>" + line + line + line + "</a:lnStyleLst>"
                + "<a:effectStyleLst><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle></a:effectStyleLst>"
                + "<a:bgFillStyleLst>" + fill + fill + fill + "</a:bgFillStyleLst></a:fmtScheme></a:themeElements></a:theme>";
        }

        private static byte[] Zip((string name, string text)[] parts, params (string name, byte[] data)[] binaries)
        {
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (var part in parts)
                        using (var writer = new StreamWriter(zip.CreateEntry(part.name).Open(), new UTF8Encoding(false)))
                            writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + part.text);
                    foreach (var binary in binaries)
                        using (var entry = zip.CreateEntry(binary.name).Open())
                            entry.Write(binary.data, 0, binary.data.Length);
                }
                return stream.ToArray();
            }
        }
    }
}
