using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using net.obteren.api.csharp;
using net.obteren.datasource;
using net.obteren.report.data;
using net.obteren.xmlreport;
using Xunit;

namespace Tests.Api
{
    /// <summary>
    /// The data merge of a report: DOCX templates with forEach, if/else, set, out and query tags, merged with an XML
    /// and a JSON data source and read back as text, run from just behind the licence check.
    /// </summary>
    public class MergeTests
    {
        private const string Xml = "<shop><name>Corner Shop</name><opened>2021-03-05</opened>"
            + "<order><customer>Ann</customer><total>12.5</total><item>Pen</item><item>Ink</item></order>"
            + "<order><customer>Bob</customer><total>1234.5</total><item>Pad</item></order>"
            + "<order><customer>Cy</customer><total>0.25</total></order></shop>";

        private const string Json = "{\"shop\":{\"name\":\"Corner Shop\",\"opened\":\"2021-03-05\",\"orders\":["
            + "{\"customer\":\"Ann\",\"total\":12.5,\"items\":[\"Pen\",\"Ink\"]},"
            + "{\"customer\":\"Bob\",\"total\":1234.5,\"items\":[\"Pad\"]},"
            + "{\"customer\":\"Cy\",\"total\":0.25,\"items\":[]}]}}";

        private static DataSourceProvider Source(string kind) => kind == "xml"
            ? new SaxonDataSourceImpl(Xml).Datasource
            : new JsonDataSourceImpl(Json, JsonDataSourceImpl.MODE.RAW_TEXT).Datasource;

        /// <summary>
        /// The text report of a template merged with one data source (ProcessSetup, ProcessData, ProcessComplete behind
        /// the licence); the issues the report lists are added to issues.
        /// </summary>
        private static string Merge(byte[] template, DataSourceProvider data, java.util.List issues = null)
        {
            var output = new MemoryStream();
            ProcessReport proc = new ReportText(new MemoryStream(template), output) { UseSoftEoln = false }.EngineProcess;
            var doc = BehindLicence.Load(proc, template);
            data.setProperties(proc.getProperties());
            var providers = new java.util.HashMap();
            providers.put("", data);
            doc = DataProcessorFactory.process(null, providers, doc, proc, null, null, new ProcessReport.PhoneHomeStats(), proc.getErrorHandler());
            BehindLicence.Write(proc, doc, new net.obteren.morph.JavaOutputStream(output));
            issues?.addAll(proc.getErrorHandler().getErrors());
            return Encoding.UTF8.GetString(output.ToArray());
        }

        /// <summary>
        /// The template marked as made for the second tag processor (the document variable WR_TAGPROCESSOR 2 in its
        /// settings), which the engine merges with DataNodeVisitor instead of XmlSubNodeVisitor.
        /// </summary>
        private static byte[] Processor2(byte[] docx)
        {
            var stream = new MemoryStream();
            stream.Write(docx, 0, docx.Length);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
            {
                var types = zip.GetEntry("[Content_Types].xml");
                string text;
                using (var reader = new StreamReader(types.Open()))
                    text = reader.ReadToEnd();
                types.Delete();
                using (var writer = new StreamWriter(zip.CreateEntry("[Content_Types].xml").Open()))
                    writer.Write(text.Replace("</Types>", "<Override PartName=\"/word/settings.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml\"/></Types>"));
                using (var writer = new StreamWriter(zip.CreateEntry("word/settings.xml").Open()))
                    writer.Write("<w:settings xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:docVars><w:docVar w:name=\"WR_TAGPROCESSOR\" w:val=\"2\"/></w:docVars></w:settings>");
            }
            return stream.ToArray();
        }

        /// <summary>A table, one row a string array of cell texts.</summary>
        private static string Table(params string[][] rows)
        {
            var xml = new StringBuilder("<w:tbl><w:tblPr><w:tblW w:w=\"0\" w:type=\"auto\"/></w:tblPr><w:tblGrid>");
            foreach (var cell in rows[0])
                xml.Append("<w:gridCol w:w=\"3000\"/>");
            xml.Append("</w:tblGrid>");
            foreach (var row in rows)
                xml.Append("<w:tr>").Append(string.Concat(row.Select(text => "<w:tc><w:tcPr><w:tcW w:w=\"3000\" w:type=\"dxa\"/></w:tcPr><w:p><w:r><w:t xml:space=\"preserve\">"
                    + SecurityElement.Escape(text) + "</w:t></w:r></w:p></w:tc>"))).Append("</w:tr>");
            return xml.Append("</w:tbl>").ToString();
        }

        /// <summary>The text report's lines, trimmed, the cells of a table row joined by " | ".</summary>
        private static string Lines(string text) => string.Join("\n", text.Split('\n').Select(line => Regex.Replace(line.Trim(), @"\s{2,}", " | "))).Trim();

        /// <summary>The lines of the text report of a template (the paragraphs and tables given) merged with the data of a kind ("xml" or "json").</summary>
        private static string Run(string kind, bool processor2, params string[] body) => Run(kind, processor2, null, body);

        private static string Run(string kind, bool processor2, java.util.List issues, params string[] body)
        {
            var template = Templates.Docx(body);
            return Lines(Merge(processor2 ? Processor2(template) : template, Source(kind), issues));
        }

        // A row forEach writes its row once a record under the header row; with no record the row goes.
        [Theory]
        [InlineData("xml", false, "/shop/order", "Ann | 12.5\nBob | 1234.5\nCy | 0.25\n")]
        [InlineData("xml", true, "/shop/order", "Ann | 12.5\nBob | 1234.5\nCy | 0.25\n")]
        [InlineData("json", false, "$.shop.orders[*]", "Ann | 12.5\nBob | 1,234.5\nCy | 0.25\n")]
        [InlineData("json", true, "$.shop.orders[*]", "Ann | 12.5\nBob | 1,234.5\nCy | 0.25\n")]
        [InlineData("xml", false, "/shop/order[customer = 'Zed']", "")]
        [InlineData("xml", true, "/shop/order[customer = 'Zed']", "")]
        [InlineData("json", true, "$.shop.orders[?(@.customer == 'Zed')]", "")]
        public void ForEachRepeatsTableRows(string kind, bool processor2, string orders, string rows)
        {
            var text = Run(kind, processor2, "Orders", Table(new[] { "Customer", "Total" },
                new[] { "<wr:forEach select=\"" + orders + "\" var='o' order='row'><wr:out select='${o.customer}'/>", "<wr:out select='${o.total}'/></wr:forEach>" }), "End");
            Assert.Equal("Orders\nCustomer | Total\n" + rows + "End", text);
        }

        // A forEach outside a table repeats its paragraphs, a nested one its text within them, one with no record
        // writes nothing; a paragraph that held only tags goes (the first processor keeps the last one of the end tag,
        // and the one of a nested forEach that wrote nothing).
        [Theory]
        [InlineData("xml", false, "/shop/order", "${o}/item", "- Ann:\nPen, Ink,\n- Bob:\nPad,\n- Cy:\n\n\n")]
        [InlineData("xml", true, "/shop/order", "${o}/item", "- Ann:\nPen, Ink,\n- Bob:\nPad,\n- Cy:\n")]
        [InlineData("json", false, "$.shop.orders[*]", "${o.items}[*]", "- Ann:\nPen, Ink,\n- Bob:\nPad,\n- Cy:\n\n\n")]
        [InlineData("json", true, "$.shop.orders[*]", "${o.items}[*]", "- Ann:\nPen, Ink,\n- Bob:\nPad,\n- Cy:\n")]
        [InlineData("xml", false, "/shop/order[customer = 'Zed']", "${o}/item", "")]
        [InlineData("xml", true, "/shop/order[customer = 'Zed']", "${o}/item", "")]
        public void ForEachRepeatsParagraphs(string kind, bool processor2, string orders, string items, string written)
        {
            var text = Run(kind, processor2, "Start", "<wr:forEach select=\"" + orders + "\" var='o'>", "- <wr:out select='${o.customer}'/>:",
                "<wr:forEach select='" + items + "' var='i'> <wr:out select='${i}'/>,</wr:forEach>", "</wr:forEach>", "End");
            Assert.Equal("Start\n" + written + "End", text);
        }

        // An if writes its content or its else part: in a paragraph, in a cell of a row forEach, and around a whole
        // row, which goes when the condition is false.
        [Theory]
        [InlineData("xml", false, "/shop/name = 'Corner Shop'", "/shop/name = 'Other'", "/shop/order", "${o.total} &gt; 10")]
        [InlineData("xml", true, "/shop/name = 'Corner Shop'", "/shop/name = 'Other'", "/shop/order", "${o.total} &gt; 10")]
        [InlineData("json", false, "$.shop[?(@.name == 'Corner Shop')]", "$.shop[?(@.name == 'Other')]", "$.shop.orders[*]", "${o.total} &gt; 10")]
        [InlineData("json", true, "$.shop[?(@.name == 'Corner Shop')]", "$.shop[?(@.name == 'Other')]", "$.shop.orders[*]", "${o.total} &gt; 10")]
        public void IfWritesItsContentOrElse(string kind, bool processor2, string yes, string no, string orders, string big)
        {
            var text = Run(kind, processor2, "<wr:if select=\"" + yes + "\">open<wr:else/>closed</wr:if>", "<wr:if select=\"" + no + "\">open<wr:else/>closed</wr:if>",
                Table(new[] { "Customer", "Size" },
                    new[] { "<wr:forEach select=\"" + orders + "\" var='o' order='row'><wr:out select='${o.customer}'/>", "<wr:if select=\"" + big + "\">big<wr:else/>small</wr:if></wr:forEach>" },
                    new[] { "<wr:if select=\"" + yes + "\" order='row'>shown</wr:if>", "" },
                    new[] { "<wr:if select=\"" + no + "\" order='row'>hidden</wr:if>", "" }), "End");
            Assert.Equal("open\nclosed\nCustomer | Size\nAnn | big\nBob | big\nCy | small\nshown\nEnd", text);
        }

        // A set tag's var and a query tag's var are read by later tags; an out tag formats a number or a date.
        [Theory]
        [InlineData("xml", false, "/shop/name", "/shop/order[2]", "/shop/order[2]/total", "/shop/opened")]
        [InlineData("xml", true, "/shop/name", "/shop/order[2]", "/shop/order[2]/total", "/shop/opened")]
        [InlineData("json", false, "$.shop.name", "$.shop.orders[1]", "$.shop.orders[1].total", "$.shop.opened")]
        [InlineData("json", true, "$.shop.name", "$.shop.orders[1]", "$.shop.orders[1].total", "$.shop.opened")]
        public void SetQueryAndFormattedOut(string kind, bool processor2, string name, string order, string total, string opened)
        {
            var text = Run(kind, processor2, "<wr:set var='shop' select='" + name + "'/><wr:query var='big' select='" + order + "'/>Report",
                "<wr:out select='${shop}'/>: <wr:out select='${big.customer}'/>", "<wr:out select='" + total + "' type='NUMBER' format='#,##0.00'/>",
                "<wr:out select='" + opened + "' type='DATE' format='MMMM d, yyyy'/>");
            Assert.Equal("Report\nCorner Shop: Bob\n1,234.50\nMarch 5, 2021", text);
        }

        // A missing field writes nothing; an unknown variable or a bad select stops the report, unless the tag's
        // error handling ignores the select error, which the report then lists.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OutErrors(bool processor2)
        {
            Assert.Equal("[][]\n[]", Run("xml", processor2, "<wr:forEach select='/shop/order[position() &lt; 3]' var='o'>[<wr:out select='${o.nothing}'/>]</wr:forEach>", "[<wr:out select='/shop/nothing'/>]"));
            var unknown = Assert.Throws<net.obteren.env.DataSourceException>(() => Run("xml", processor2, "<wr:out select='${nope}'/>"));
            Assert.Contains("unknown variable ${nope}", unknown.getMessage());
            Assert.Throws<net.obteren.env.DataSourceException>(() => Run("xml", processor2, "<wr:out select='/shop/order[[1]'/>"));
            var issues = new java.util.ArrayList();
            Assert.Equal("AB", Run("xml", processor2, issues, "A<wr:out select='/shop/order[[1]' error-handling='Ignore select error'/>B"));
            Assert.Contains(issues.toArray(), issue => ((net.obteren.xmlreport.errorhandling.Issue)issue).getType() == net.obteren.xmlreport.errorhandling.Issue.Type.SELECT);
        }
    }
}
