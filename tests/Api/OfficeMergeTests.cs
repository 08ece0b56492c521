/*
 * Builds small Office packages in memory, merges them with one fixed XML data set through the
 * report engines, and parses the written package with LINQ to XML to check the result. Xlsx starts
 * from Templates.Xlsx, splices rows into sheetData, moves the cell texts into a shared strings
 * part and swaps in the fixed styles; Edit and Add make each change by copying the package and
 * replacing one zip entry. Run sends a workbook through ReportXlsx with Data; Cells, FillOf and
 * NumberFormatOf read the result back, turning style indices into fills and formats through
 * cellXfs. The PowerPoint tests cut the first slide's shapes and splice in their own before
 * running ReportPptx.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using net.obteren.api.csharp;
using Xunit;

namespace Tests.Api
{
    /// <summary>
    /// Data merged into Excel and PowerPoint templates (XlsxParser, the data merge, XlsxOutputBuilder; PptxParser,
    /// PptxOutputBuilder), run from just behind the licence check, and read back from the written package.
    /// </summary>
    public class OfficeMergeTests
    {
        /// <summary>
        /// Every element read back from a workbook, its styles or its shared strings is looked up
        /// in this namespace; a bare local name would match nothing.
        /// </summary>
        private static readonly XNamespace S = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private static readonly XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        private static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";

        /// <summary>
        /// Three items whose quantities 3, 5 and 7 sum to 15 and, times their prices 1.5, 2.25 and
        /// 0.75, give 4.5, 11.25 and 5.25, the values the XLSX tests expect.
        /// </summary>
        private const string Data = "<data><title>Fruit</title><vip>yes</vip><amount>1234.5</amount><share>0.25</share><items>"
            + "<item><name>Apple</name><qty>3</qty><price>1.5</price><date>2024-01-15</date></item>"
            + "<item><name>Pear</name><qty>5</qty><price>2.25</price><date>2024-02-01</date></item>"
            + "<item><name>Plum</name><qty>7</qty><price>0.75</price><date>2024-03-10</date></item></items></data>";

        // cellXfs: 0 plain, 1 filled, 2 filled with 0.00, 3 filled with a date format
        private const string Styles = "<numFmts count=\"1\"><numFmt numFmtId=\"164\" formatCode=\"yyyy\\-mm\\-dd\"/></numFmts>"
            + "<fonts count=\"1\"><font><sz val=\"11\"/><name val=\"Calibri\"/></font></fonts>"
            + "<fills count=\"3\"><fill><patternFill patternType=\"none\"/></fill><fill><patternFill patternType=\"gray125\"/></fill>"
            + "<fill><patternFill patternType=\"solid\"><fgColor rgb=\"FFFFFF00\"/><bgColor indexed=\"64\"/></patternFill></fill></fills>"
            + "<borders count=\"1\"><border/></borders><cellStyleXfs count=\"1\"><xf/></cellStyleXfs><cellXfs count=\"4\"><xf xfId=\"0\"/>"
            + "<xf fillId=\"2\" applyFill=\"1\" xfId=\"0\"/><xf numFmtId=\"2\" fillId=\"2\" applyFill=\"1\" applyNumberFormat=\"1\" xfId=\"0\"/>"
            + "<xf numFmtId=\"164\" fillId=\"2\" applyFill=\"1\" applyNumberFormat=\"1\" xfId=\"0\"/></cellXfs>";

        /// <summary>A forEach over the cells of one row repeats the row for each item: values typed as the data is, the row's styles
        /// and formulas kept, the merged cells and the SUM below it moved to the grown range.</summary>
        [Fact]
        public void XlsxForEachExpandsRows()
        {
            // Row 2 is the template row: the forEach opens in A2 and closes in F2, so the formula
            // in E2 lies inside it and is repeated. Styles 1 to 3 index the cellXfs of Styles.
            // Rows 3 and 4 lie below the loop and should move down two rows once three items fill
            // rows 2 to 4.
            var sheet = Xlsx(Row(1, Str("A1", "Item"), Str("B1", "Qty"), Str("C1", "Price"), Str("D1", "Date"))
                + Row(2, Str("A2", "<wr:forEach select='/data/items/item' var='item' order='row'><wr:out select='${item.name}'/>", 1), Str("B2", "<wr:out select='${item.qty}'/>", 1),
                    Str("C2", "<wr:out select='${item.price}'/>", 2), Str("D2", "<wr:out select='${item.date}' type='DATE'/>", 3), "<c r=\"E2\"><f>B2*C2</f></c>", Str("F2", "</wr:forEach>"))
                + Row(3, Str("A3", "Merged"), "<c r=\"B3\"/>")
                + Row(4, Str("A4", "Total"), "<c r=\"B4\"><f>SUM(B2:B2)</f></c>"), "<mergeCells count=\"1\"><mergeCell ref=\"A3:B3\"/></mergeCells>");
            var xlsx = Run(sheet);
            OfficeTests.AssertValidPackage(xlsx);
            var cells = Cells(xlsx);
            // Rows 5 and 6 are template rows 3 and 4, pushed down by the two records added after
            // the first.
            Assert.Equal(new[] { "Apple", "Pear", "Plum", "Merged", "Total" }, new[] { 2, 3, 4, 5, 6 }.Select(r => cells["A" + r].Text));
            // Cells reads Number only from cells with no t or t="n", so this also checks that
            // quantities were written as numbers, not as text.
            Assert.Equal(new[] { "3", "5", "7" }, new[] { 2, 3, 4 }.Select(r => cells["B" + r].Number));
            Assert.Equal(new[] { "1.5", "2.25", "0.75" }, new[] { 2, 3, 4 }.Select(r => cells["C" + r].Number));
            // dates are serial numbers of a date format: 2024-01-15 is day 45306
            Assert.Equal(new[] { "45306", "45323", "45361" }, new[] { 2, 3, 4 }.Select(r => cells["D" + r].Number));
            foreach (var r in new[] { 2, 3, 4 })
            {
                // Styles 1, 2 and 3 all use fillId 2, the solid yellow fill, so each repeated row
                // must have kept its template cell's s attribute.
                Assert.Equal("FFFFFF00", FillOf(xlsx, cells["A" + r].Style));
                Assert.Equal("0.00", NumberFormatOf(xlsx, cells["C" + r].Style));
                // The date cells keep the custom format 164 declared in Styles.
                Assert.Equal("yyyy\\-mm\\-dd", NumberFormatOf(xlsx, cells["D" + r].Style));
            }
            // Each copy of the formula has its row references shifted to its own row.
            Assert.Equal(new[] { "B2*C2", "B3*C3", "B4*C4" }, new[] { 2, 3, 4 }.Select(r => cells["E" + r].Formula));
            // The cached results: 3 × 1.5 = 4.5, 5 × 2.25 = 11.25, 7 × 0.75 = 5.25.
            Assert.Equal(new[] { "4.5", "11.25", "5.25" }, new[] { 2, 3, 4 }.Select(r => cells["E" + r].Number));
            // the last cell of the sheet too
            Assert.Equal("SUM(B2:B4)", cells["B6"].Formula);
            // 3 + 5 + 7 = 15 over the grown range B2:B4.
            Assert.Equal("15", cells["B6"].Number);
            var sheetXml = XDocument.Parse(Templates.Part(xlsx, "xl/worksheets/sheet1.xml"));
            // The merge of A3:B3 has moved down with its row to row 5.
            Assert.Equal("A5:B5", sheetXml.Descendants(S + "mergeCell").Single().Attribute("ref").Value);
        }

        /// <summary>A spreadsheet template written as text: the values of its cells and of its formulas are the text of the cells.</summary>
        [Fact]
        public void XlsxTemplateToText()
        {
            // B1 is a number cell with no t attribute; SUM(B1:B2) must cover the grown rows to
            // give 2 + 3 + 5 + 7 = 17 in the text.
            var template = Xlsx(Row(1, Str("A1", "Qty"), "<c r=\"B1\"><v>2</v></c>")
                + Row(2, Str("A2", "<wr:forEach select='/data/items/item' var='item' order='row'><wr:out select='${item.name}'/>"), Str("B2", "<wr:out select='${item.qty}'/></wr:forEach>"))
                + Row(3, Str("A3", "Total"), "<c r=\"B3\"><f>SUM(B1:B2)</f></c>"));
            var output = new MemoryStream();
            var text = System.Text.Encoding.UTF8.GetString(BehindLicence.Run(new ReportText(new MemoryStream(template), output), template, output, Data));
            // Runs of spaces become one and empty lines are dropped, so only the order of words,
            // not the text layout's column spacing, is compared.
            var lines = text.Split('\n').Select(l => Regex.Replace(l.Trim(), " +", " ")).Where(l => l.Length > 0);
            Assert.Equal(new[] { "Qty 2", "Apple 3", "Pear 5", "Plum 7", "Total 17" }, lines);
        }

        /// <summary>An if in a cell writes its text or its else; an out's format (built in or not) becomes the cell's number format.</summary>
        [Fact]
        public void XlsxIfAndNumberFormat()
        {
            // vip is "yes", so A1 takes the if branch and A2 the else.
            var sheet = Xlsx(Row(1, Str("A1", "<wr:if select=\"/data/vip = 'yes'\">VIP<wr:else/>Regular</wr:if>"))
                + Row(2, Str("A2", "<wr:if select=\"/data/vip = 'no'\">VIP<wr:else/>Regular</wr:if>"))
                + Row(3, Str("A3", "<wr:out select='/data/amount' type='NUMBER' format='#,##0.00'/>"))
                + Row(4, Str("A4", "<wr:out select='/data/share' format='0.0%'/>")));
            var xlsx = Run(sheet);
            var cells = Cells(xlsx);
            Assert.Equal("VIP", cells["A1"].Text);
            Assert.Equal("Regular", cells["A2"].Text);
            // The value stays unrounded; the format reaches only the cell's style.
            Assert.Equal("1234.5", cells["A3"].Number);
            // "#,##0.00" is built-in id 4 as well as a possible custom code; NumberFormatOf
            // resolves either way, so both pass.
            Assert.Equal("#,##0.00", NumberFormatOf(xlsx, cells["A3"].Style));
            Assert.Equal("0.25", cells["A4"].Number);
            // A4's out has no type attribute, yet its value is still written as the number 0.25.
            Assert.Equal("0.0%", NumberFormatOf(xlsx, cells["A4"].Style));
        }

        /// <summary>A forEach with a sheet break writes a sheet a record, named by its name attribute; a name that gives no value names it as no name does.</summary>
        [Fact]
        public void XlsxSheetBreakNames()
        {
            // Two cases: names taken from each item, and a name from a missing field, where the
            // first sheet keeps "Sheet1" and the added ones are named "Sheet 2" and "Sheet 3".
            foreach (var (name, names) in new[] { ("${item.name}", "Apple Pear Plum"), ("${item.nothing}", "Sheet1 Sheet 2 Sheet 3") })
            {
                var xlsx = Run(Xlsx(Row(1, Str("A1", "<wr:forEach select='/data/items/item' var='item' break='sheet' name='" + name + "'>"))
                    + Row(2, Str("A2", "<wr:out select='${item.qty}'/>")) + Row(3, Str("A3", "</wr:forEach>"))));
                // Sheet names are taken in workbook order, so the join also checks the order of
                // the sheets.
                var sheets = XDocument.Parse(Templates.Part(xlsx, "xl/workbook.xml")).Descendants(S + "sheet").Select(e => e.Attribute("name").Value);
                Assert.Equal(names, string.Join(" ", sheets));
            }
        }

        /// <summary>A cell's hyperlink to an address, through the sheet's relationship, is written as a link to that address.</summary>
        [Fact]
        public void XlsxHyperlinkToAnAddress()
        {
            // The hyperlink carries only a relationship id; its target lives in the sheet's
            // relationships part added below.
            var sheet = Xlsx(Row(1, Str("A1", "Site")), "<hyperlinks><hyperlink ref=\"A1\" r:id=\"rId1\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"/></hyperlinks>");
            sheet = Add(sheet, "xl/worksheets/_rels/sheet1.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" "
                + "Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Target=\"http://example.com/\" TargetMode=\"External\"/></Relationships>");
            var xlsx = Run(sheet);
            // The written relationship id need not still be rId1, so the test reads the id from
            // the hyperlink and then finds that relationship.
            string id = XDocument.Parse(Templates.Part(xlsx, "xl/worksheets/sheet1.xml")).Descendants(S + "hyperlink").Single(h => h.Attribute("ref").Value == "A1")
                .Attribute(XName.Get("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships")).Value;
            var rel = XDocument.Parse(Templates.Part(xlsx, "xl/worksheets/_rels/sheet1.xml.rels")).Root.Elements().Single(e => e.Attribute("Id").Value == id);
            Assert.Equal("http://example.com/", rel.Attribute("Target").Value);
        }

        /// <summary>A workbook styled as the parent is imported: none of its fonts, fills, borders or formats is added to the parent's.</summary>
        [Fact]
        public void XlsxImportOfAWorkbookStyledAsTheParent()
        {
            // The import url is a file path, so the child workbook is written to a uniquely named
            // temporary file and removed in finally whatever the outcome.
            var child = Path.Combine(Path.GetTempPath(), "h-import-" + Guid.NewGuid() + ".xlsx");
            // Child and parent carry the same Styles and theme, so nothing in the child should
            // need a new style entry.
            File.WriteAllBytes(child, WithTheme(Xlsx(Row(1, Str("A1", "child", 1)))));
            try
            {
                // The path is wrapped in single quotes inside the url attribute, so it is passed
                // as a quoted string.
                var xlsx = Run(WithTheme(Xlsx(Row(1, Str("A1", "parent", 1)) + Row(2, Str("A2", "<wr:import url=\"'" + child + "'\" type='xlsx'/>")))));
                var styles = XDocument.Parse(Templates.Part(xlsx, "xl/styles.xml")).Root;
                // These counts are exactly those declared in Styles (1 font, 3 fills, 1 border, 1
                // cellStyleXf); anything copied from the child would raise one.
                Assert.Equal(new[] { 1, 3, 1, 1 }, new[] { "fonts", "fills", "borders", "cellStyleXfs" }.Select(n => styles.Element(S + n).Elements().Count()));
            }
            finally
            {
                File.Delete(child);
            }
        }

        /// <summary>A forEach over the paragraphs of a text box repeats them for each item; an out in a table cell writes its value.</summary>
        [Fact]
        public void PptxForEachAndTableCell()
        {
            // A text box whose three paragraphs hold the forEach start, the repeated line and the
            // end tag.
            string box = "<p:sp><p:nvSpPr><p:cNvPr id=\"2\" name=\"TextBox 1\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr><p:spPr><a:xfrm><a:off x=\"457200\" y=\"457200\"/>"
                + "<a:ext cx=\"6000000\" cy=\"1800000\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr><p:txBody><a:bodyPr/><a:lstStyle/>"
                + Para("<wr:forEach select='/data/items/item' var='item'>") + Para("Fruit: <wr:out select='${item.name}'/>") + Para("</wr:forEach>")
                + "</p:txBody></p:sp>";
            // A one-row table: a fixed label cell and a cell whose out reads the title.
            string table = "<p:graphicFrame><p:nvGraphicFramePr><p:cNvPr id=\"3\" name=\"Table 1\"/><p:cNvGraphicFramePr><a:graphicFrameLocks noGrp=\"1\"/></p:cNvGraphicFramePr><p:nvPr/>"
                + "</p:nvGraphicFramePr><p:xfrm><a:off x=\"457200\" y=\"3000000\"/><a:ext cx=\"6000000\" cy=\"740000\"/></p:xfrm><a:graphic>"
                + "<a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/table\"><a:tbl><a:tblPr firstRow=\"1\" bandRow=\"1\"/>"
                + "<a:tblGrid><a:gridCol w=\"3000000\"/><a:gridCol w=\"3000000\"/></a:tblGrid>"
                + "<a:tr h=\"370000\"><a:tc><a:txBody><a:bodyPr/><a:lstStyle/>" + Para("Title") + "</a:txBody><a:tcPr/></a:tc>"
                + "<a:tc><a:txBody><a:bodyPr/><a:lstStyle/>" + Para("<wr:out select='/data/title'/>") + "</a:txBody><a:tcPr/></a:tc></a:tr>"
                + "</a:tbl></a:graphicData></a:graphic></p:graphicFrame>";
            // The slide is cut at its first shape and closed again after the new shapes, so the
            // template's own shapes are replaced, not kept.
            var template = Edit(Templates.Pptx("x"), "ppt/slides/slide1.xml", xml => xml.Substring(0, xml.IndexOf("<p:sp>")) + box + table + "</p:spTree></p:cSld></p:sld>");
            var output = new MemoryStream();
            var pptx = BehindLicence.Run(new ReportPptx(new MemoryStream(template), output), template, output, Data);
            OfficeTests.AssertValidPackage(pptx);
            var slide = XDocument.Parse(Templates.Part(pptx, "ppt/slides/slide1.xml"));
            // Only the text box has a p:txBody (table cells use a:txBody), so Single finds it; the
            // paragraphs that held only forEach tags are gone, leaving the three repeated ones.
            var paras = slide.Descendants(P + "txBody").Single().Elements(A + "p").Select(p => string.Concat(p.Descendants(A + "t").Select(t => t.Value))).ToList();
            Assert.Equal(new[] { "Fruit: Apple", "Fruit: Pear", "Fruit: Plum" }, paras);
            // The data's title, Fruit, fills the second cell.
            var cellTexts = slide.Descendants(A + "tc").Select(tc => string.Concat(tc.Descendants(A + "t").Select(t => t.Value)));
            Assert.Equal(new[] { "Title", "Fruit" }, cellTexts);
        }

        /// <summary>A row forEach in a table with a break of n rows splits the table over slides of n records under the header row;
        /// a break of 0 or less splits nothing.</summary>
        [Theory]
        [InlineData("2", "Name Qty Apple 3 Pear 5|Name Qty Plum 7")]
        [InlineData("0", "Name Qty Apple 3 Pear 5 Plum 7")]
        [InlineData("-1", "Name Qty Apple 3 Pear 5 Plum 7")]
        public void PptxTableSlideBreak(string rows, string slides)
        {
            // One table cell whose single paragraph holds the given text.
            Func<string, string> cell = text => "<a:tc><a:txBody><a:bodyPr/><a:lstStyle/>" + Para(text) + "</a:txBody><a:tcPr/></a:tc>";
            string table = "<p:graphicFrame><p:nvGraphicFramePr><p:cNvPr id=\"3\" name=\"Table 1\"/><p:cNvGraphicFramePr/><p:nvPr/></p:nvGraphicFramePr>"
                + "<p:xfrm><a:off x=\"457200\" y=\"457200\"/><a:ext cx=\"6000000\" cy=\"740000\"/></p:xfrm><a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/table\">"
                + "<a:tbl><a:tblPr/><a:tblGrid><a:gridCol w=\"3000000\"/><a:gridCol w=\"3000000\"/></a:tblGrid><a:tr h=\"370000\">" + cell("Name") + cell("Qty") + "</a:tr><a:tr h=\"370000\">"
                + cell("<wr:forEach select='/data/items/item' var='item' order='row' break='" + rows + "'><wr:out select='${item.name}'/>") + cell("<wr:out select='${item.qty}'/></wr:forEach>")
                + "</a:tr></a:tbl></a:graphicData></a:graphic></p:graphicFrame>";
            // The same cut as above, with the table as the slide's only shape.
            var template = Edit(Templates.Pptx("x"), "ppt/slides/slide1.xml", xml => xml.Substring(0, xml.IndexOf("<p:sp>")) + table + "</p:spTree></p:cSld></p:sld>");
            var output = new MemoryStream();
            var pptx = BehindLicence.Run(new ReportPptx(new MemoryStream(template), output), template, output, Data);
            // Slides 1 to 9 are probed and the missing ones skipped; with break 2 the three
            // records give two slides, header plus Apple and Pear, then header plus Plum.
            var texts = Enumerable.Range(1, 9).Where(n => Has(pptx, "ppt/slides/slide" + n + ".xml"))
                .Select(n => string.Join(" ", XDocument.Parse(Templates.Part(pptx, "ppt/slides/slide" + n + ".xml")).Descendants(A + "t").Select(t => t.Value)));
            Assert.Equal(slides, string.Join("|", texts));
        }

        /// <summary>
        /// The text is escaped, so wr tags are stored as text in a:t for the engine to parse, not
        /// as XML elements.
        /// </summary>
        private static string Para(string text)
        {
            return "<a:p><a:r><a:rPr lang=\"en-US\" sz=\"1800\"/><a:t>" + SecurityElement.Escape(text) + "</a:t></a:r></a:p>";
        }

        private static string Row(int r, params string[] cells)
        {
            return "<row r=\"" + r + "\">" + string.Concat(cells) + "</row>";
        }

        /// <summary>A cell holding a text, written as Excel does: the text in the shared strings (here its place holder).</summary>
        private static string Str(string r, string text, int style = 0)
        {
            // The text goes into v inside braces as a marker that Xlsx swaps for a shared string
            // index; s is left out for style 0, which is cellXfs entry 0 anyway.
            return "<c r=\"" + r + "\"" + (style == 0 ? "" : " s=\"" + style + "\"") + " t=\"s\"><v>{" + SecurityElement.Escape(text) + "}</v></c>";
        }

        /// <summary>An XLSX template with these rows (and what follows sheetData), their texts in the shared strings, and the styles above.</summary>
        private static byte[] Xlsx(string rows, string afterRows = "")
        {
            // A text's position in this list becomes its shared string index.
            var strings = new List<string>();
            // The match must end in "}</v>", so braces inside the text, such as those of
            // ${item.name}, stay within the captured text.
            rows = Regex.Replace(rows, "<v>\\{(.*?)\\}</v>", m =>
            {
                // Texts are not deduplicated: each marker gets the next index, so the first Str
                // cell gets 0, the next 1, and so on.
                strings.Add(m.Groups[1].Value);
                return "<v>" + (strings.Count - 1) + "</v>";
            });
            // Needs the template sheet to hold an empty "<sheetData></sheetData>"; afterRows, such
            // as mergeCells or hyperlinks, lands right after sheetData, where those elements
            // belong.
            var xlsx = Edit(Templates.Xlsx(), "xl/worksheets/sheet1.xml", xml => xml.Replace("<sheetData></sheetData>", "<sheetData>" + rows + "</sheetData>" + afterRows));
            // Everything in styles.xml from the fonts element on is replaced by Styles; numFmts
            // comes first in Styles, as it must precede fonts.
            xlsx = Edit(xlsx, "xl/styles.xml", xml => xml.Substring(0, xml.IndexOf("<fonts")) + Styles + "</styleSheet>");
            // Without the content type override and the workbook relationship the shared strings
            // part would not be found.
            xlsx = Edit(xlsx, "[Content_Types].xml", xml => xml.Replace("</Types>", "<Override PartName=\"/xl/sharedStrings.xml\" "
                + "ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml\"/></Types>"));
            xlsx = Edit(xlsx, "xl/_rels/workbook.xml.rels", xml => xml.Replace("</Relationships>", "<Relationship Id=\"rId3\" "
                + "Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings\" Target=\"sharedStrings.xml\"/></Relationships>"));
            // count and uniqueCount are both the number of markers, since none were merged.
            return Add(xlsx, "xl/sharedStrings.xml", "<sst xmlns=\"" + S.NamespaceName + "\" count=\"" + strings.Count + "\" uniqueCount=\"" + strings.Count + "\">"
                + string.Concat(strings.Select(t => "<si><t xml:space=\"preserve\">" + t + "</t></si>")) + "</sst>");
        }

        /// <summary>The workbook with a theme part, as Excel writes one (an import merges the two workbooks' themes).</summary>
        private static byte[] WithTheme(byte[] xlsx)
        {
            // The theme is added as a part, a content type override and workbook relationship
            // rId4.
            xlsx = Edit(xlsx, "[Content_Types].xml", xml => xml.Replace("</Types>", "<Override PartName=\"/xl/theme/theme1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.theme+xml\"/></Types>"));
            xlsx = Edit(xlsx, "xl/_rels/workbook.xml.rels", xml => xml.Replace("</Relationships>", "<Relationship Id=\"rId4\" "
                + "Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme\" Target=\"theme/theme1.xml\"/></Relationships>"));
            return Add(xlsx, "xl/theme/theme1.xml", Templates.Theme());
        }

        /// <summary>
        /// Merges a workbook template with Data through ReportXlsx and returns the written package.
        /// </summary>
        private static byte[] Run(byte[] template)
        {
            var output = new MemoryStream();
            return BehindLicence.Run(new ReportXlsx(new MemoryStream(template), output), template, output, Data);
        }

        /// <summary>
        /// The fields that do not apply to a cell's type stay null.
        /// </summary>
        private sealed class Cell
        {
            internal string Text, Number, Formula;
            internal int Style;
        }

        /// <summary>The cells of the first sheet: the text of a string cell (inline or shared), the value of a number cell, the formula, the style.</summary>
        private static Dictionary<string, Cell> Cells(byte[] xlsx)
        {
            // The written workbook may have no shared strings part, when its texts are inline, so
            // an empty list stands in.
            var shared = Has(xlsx, "xl/sharedStrings.xml")
                ? XDocument.Parse(Templates.Part(xlsx, "xl/sharedStrings.xml")).Root.Elements(S + "si").Select(si => string.Concat(si.Descendants(S + "t").Select(t => t.Value))).ToList()
                : new List<string>();
            // Cells are keyed by their r reference; a duplicate reference makes ToDictionary
            // throw, and a cell without r fails on .Value.
            return XDocument.Parse(Templates.Part(xlsx, "xl/worksheets/sheet1.xml")).Descendants(S + "c").ToDictionary(c => c.Attribute("r").Value, c =>
            {
                // A cell with no t attribute is a number cell, as in SpreadsheetML.
                string type = (string)c.Attribute("t") ?? "n";
                string v = (string)c.Element(S + "v");
                return new Cell
                {
                    Text = type == "inlineStr" ? string.Concat(c.Descendants(S + "t").Select(t => t.Value)) : type == "s" ? shared[int.Parse(v)] : type == "str" ? v : null,
                    Number = type == "n" ? v : null,
                    Formula = (string)c.Element(S + "f"),
                    Style = (int?)c.Attribute("s") ?? 0,
                };
            });
        }

        /// <summary>
        /// Follows style → cellXfs entry → fillId → fill → fgColor rgb; style 2 gives fillId 2 and
        /// "FFFFFF00", and a fill with no fgColor gives null.
        /// </summary>
        private static string FillOf(byte[] xlsx, int style)
        {
            var sheet = XDocument.Parse(Templates.Part(xlsx, "xl/styles.xml")).Root;
            var xf = sheet.Element(S + "cellXfs").Elements(S + "xf").ElementAt(style);
            var fill = sheet.Element(S + "fills").Elements(S + "fill").ElementAt((int?)xf.Attribute("fillId") ?? 0);
            return (string)fill.Descendants(S + "fgColor").Select(c => c.Attribute("rgb")).FirstOrDefault();
        }

        private static string NumberFormatOf(byte[] xlsx, int style)
        {
            var sheet = XDocument.Parse(Templates.Part(xlsx, "xl/styles.xml")).Root;
            // An xf with no numFmtId counts as format 0, General.
            int id = (int?)sheet.Element(S + "cellXfs").Elements(S + "xf").ElementAt(style).Attribute("numFmtId") ?? 0;
            var builtIn = new Dictionary<int, string> { { 0, "General" }, { 2, "0.00" }, { 4, "#,##0.00" }, { 9, "0%" }, { 10, "0.00%" }, { 14, "m/d/yyyy" } };
            // numFmts may be absent, in which case the null-conditional gives no custom format.
            var custom = sheet.Element(S + "numFmts")?.Elements(S + "numFmt").FirstOrDefault(f => (int)f.Attribute("numFmtId") == id);
            // A custom format wins over the built-in table; an id in neither shows as "#" plus the
            // id, such as "#3", so a failure names it.
            return custom != null ? (string)custom.Attribute("formatCode") : builtIn.TryGetValue(id, out var code) ? code : "#" + id;
        }

        private static bool Has(byte[] package, string name)
        {
            // Opens the package read-only just to test for the entry.
            using (var zip = new ZipArchive(new MemoryStream(package), ZipArchiveMode.Read))
                return zip.GetEntry(name) != null;
        }

        /// <summary>The package with one part's text changed.</summary>
        internal static byte[] Edit(byte[] package, string name, Func<string, string> edit)
        {
            // Reads the part's text, applies the edit and puts the result back in place of the
            // part.
            string xml = Templates.Part(package, name);
            return Add(package, name, edit(xml));
        }

        /// <summary>The package with a part put in (in place of the one of that name).</summary>
        private static byte[] Add(byte[] package, string name, string xml)
        {
            // The bytes are copied into an expandable stream, as Update mode must grow the archive
            // and a stream over a fixed array cannot.
            var stream = new MemoryStream();
            stream.Write(package, 0, package.Length);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
            {
                // The old entry is deleted first so the archive never holds two entries of one
                // name.
                zip.GetEntry(name)?.Delete();
                using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                    writer.Write(xml);
            }
            // Read after the archive is disposed, which writes its central directory; leaveOpen
            // keeps the stream usable here.
            return stream.ToArray();
        }
    }
}
