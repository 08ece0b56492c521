using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using net.obteren.api.csharp;
using net.obteren.format;
using net.obteren.morph;
using net.obteren.tags;
using net.obteren.xmlreport;
using net.obteren.xmlreport.layout;
using ObterenInterfaces.net.obteren.datasource;
using Tests.Api;
using Xunit;
using CleanDatasource = net.obteren.xmlreport.ProcessReport.CleanDatasource;

namespace Tests.CleanTemplates
{
    /// <summary>
    /// The clean of CleanTemplates (Report.Clean, ProcessReport.clean) from just behind the licence check of its
    /// processSetup, with each option of the program's usage text.
    /// </summary>
    public class CleanTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        private const string Main = "word/document.xml";

        /// <summary>
        /// ProcessReport.clean: its report in clean mode with the options as properties, the template loaded as
        /// processSetup does after the licence, the selects cleaned, the tags written back and the report written
        /// as processComplete does after the licence. The cleaned template and the errors found.
        /// </summary>
        private static (byte[] cleaned, java.util.List errors) Clean(byte[] template, int type, Report.TAG_STYLE tagStyle = Report.TAG_STYLE.FIELD_PLUS,
            bool removeUnused = true, CleanDatasource[] datasources = null, DataSourceWrapper.PARAM_MODE paramMode = DataSourceWrapper.PARAM_MODE.PARAM_PLUS,
            int version = -1, bool fixEvals = false)
        {
            var output = new MemoryStream();
            var cleaned = new JavaOutputStream(output);
            var input = new JavaInputStream(new MemoryStream(template));
            ProcessReport proc = type == ProcessReport.TEMPLATE_TYPE_XLSX ? new ProcessXlsx(input, cleaned)
                : type == ProcessReport.TEMPLATE_TYPE_PPTX ? new ProcessPptx(input, cleaned) : (ProcessReport)new ProcessDocx(input, cleaned);
            typeof(ProcessReport).GetField("behx", Private).SetValue(proc, true);
            proc.setDontCountMe(true);
            proc.getProperties().set("report.remove-unused-formats", removeUnused);
            proc.getProperties().setApiInt("write.tags", (int)tagStyle);
            if (version > 0)
                proc.getProperties().set("report.template.version", version);
            var doc = proc.loadTemplate(new JavaInputStream(new MemoryStream(template)), 0, null, null, proc.isRemoveUnusedFormats(), java.lang.System.getProperty("file.encoding"), null, false);
            typeof(ProcessReport).GetField("docToken", Private).SetValue(proc, doc);
            typeof(ProcessReport).GetField("processSetupCalled", Private).SetValue(proc, true);
            if (datasources != null)
                proc.cleanSelects(datasources, (int)paramMode, fixEvals);
            typeof(ProcessReport).GetMethod("writeCleanedTags", Private).Invoke(proc, null);
            BehindLicence.Write(proc, doc, cleaned);
            return (output.ToArray(), (java.util.List)typeof(ProcessReport).GetField("cleanTemplateErrors", Private).GetValue(proc));
        }

        /// <summary>The texts of the runs (Word w:t, Excel t, PowerPoint a:t) of a part.</summary>
        private static string[] Texts(byte[] package, string part)
        {
            return XDocument.Parse(Templates.Part(package, part)).Descendants().Where(e => e.Name.LocalName == "t").Select(e => e.Value).ToArray();
        }

        /// <summary>The select of each tag written as text (its id is new at each clean).</summary>
        private static string[] Selects(byte[] cleanedDocx)
        {
            return Texts(cleanedDocx, Main).Select(t => XElement.Parse(t.Replace("wr:", "")).Attribute("select").Value).ToArray();
        }

        [Theory]
        [InlineData(Report.TAG_STYLE.TEXT, null)]
        [InlineData(Report.TAG_STYLE.FIELD, "[out]")]
        [InlineData(Report.TAG_STYLE.FIELD_PLUS, "[name]")]
        [InlineData(Report.TAG_STYLE.CONTENT, "[out]")]
        public void WritesTheTagsInEachTagStyle(Report.TAG_STYLE style, string shown)
        {
            // -tt, -tf, -tp, -tc. Word: text, AUTOTEXTLIST fields showing the kind of tag or what it selects, a
            // content control; each read back as the tag by a clean of the cleaned template.
            var (docx, _) = Clean(Templates.Docx("Dear " + Templates.NameTag + ","), ProcessReport.TEMPLATE_TYPE_DOCX, style);
            var document = Templates.Part(docx, Main);
            Assert.Equal(style == Report.TAG_STYLE.FIELD || style == Report.TAG_STYLE.FIELD_PLUS, document.Contains("AUTOTEXTLIST \\t \"&lt;wr:out select='/data/name' id='"));
            Assert.Equal(style == Report.TAG_STYLE.CONTENT, document.Contains("<w:alias w:val=\"&lt;wr:out select='/data/name' id='"));
            if (style == Report.TAG_STYLE.CONTENT)
                Assert.StartsWith("<wr:out select='/data/name' id='", XDocument.Parse(Templates.Part(docx, "word/settings.xml")).Descendants().Single(e => e.Name.LocalName == "docVar").Attributes().Last().Value);
            var text = string.Concat(Texts(docx, Main));
            Assert.Matches(shown == null ? "^Dear <wr:out select='/data/name' id='\\w{8}'/>,$" : "^Dear " + System.Text.RegularExpressions.Regex.Escape(shown) + ",$", text);
            var (again, errors) = Clean(docx, ProcessReport.TEMPLATE_TYPE_DOCX, Report.TAG_STYLE.TEXT);
            Assert.StartsWith("Dear <wr:out select='/data/name'", string.Concat(Texts(again, Main)));
            Assert.Equal(0, errors.size());

            // Excel: the tag as text, else as an autotag macro; PowerPoint: the tag as text in every style.
            var (xlsx, _) = Clean(Templates.Xlsx(Templates.NameTag), ProcessReport.TEMPLATE_TYPE_XLSX, style);
            var cell = XDocument.Parse(Templates.Part(xlsx, "xl/worksheets/sheet1.xml")).Descendants().Single(e => e.Name.LocalName == "c");
            var formula = cell.Elements().SingleOrDefault(e => e.Name.LocalName == "f");
            if (style == Report.TAG_STYLE.TEXT)
                Assert.Matches("^<wr:out select='/data/name' id='\\w{8}'/>$", cell.Value);
            else
                Assert.Matches("^=autotag\\(\"<wr:out select='/data/name' id='\\w{8}'/>\"\\)$", formula.Value);
            var (pptx, _) = Clean(Templates.Pptx(Templates.NameTag), ProcessReport.TEMPLATE_TYPE_PPTX, style);
            Assert.Matches("^<wr:out select='/data/name' id='\\w{8}'/>$", Assert.Single(Texts(pptx, "ppt/slides/slide1.xml")));
        }

        [Theory]
        [InlineData(DataSourceWrapper.PARAM_MODE.PARAM_SUBSTITUTION, true, false, "/p[@n='${name}' and @m='${_raw}']", "='${name}'")]
        [InlineData(DataSourceWrapper.PARAM_MODE.PARAM_PLUS, true, false, "/p[@n=${name} and @m='${_raw}']", "='${name}'")]
        [InlineData(DataSourceWrapper.PARAM_MODE.PARAM_ONLY, true, false, "/p[@n=${name} and @m=${_raw}]", "='${name}'")]
        [InlineData(DataSourceWrapper.PARAM_MODE.PARAM_ONLY, false, false, "/p[@n='${name}' and @m='${_raw}']", "='${name}'")]
        [InlineData(DataSourceWrapper.PARAM_MODE.PARAM_ONLY, true, true, "/p[@n=${name} and @m=${_raw}]", "=${name}")]
        public void CleansTheSelectsOfTheDataSourcesGiven(DataSourceWrapper.PARAM_MODE mode, bool smartQuote, bool fixEvals, string select, string evaluated)
        {
            // -ps, -pp, -po; -sq (smart quote off); -fe; -xml:orders (also -json, -odata, -sql: the kind does not change
            // a select). The quotes around a ${var} that goes in as a parameter go; a data source not given is left alone.
            const string other = "/p[@n='${name}']";
            var template = Templates.Docx("<wr:out select=\"/p[@n='${name}' and @m='${_raw}']\" datasource='orders'/>",
                "<wr:out select=\"='${name}'\" datasource='orders'/>", "<wr:out select=\"" + other + "\"/>");
            foreach (int kind in new[] { CleanDatasource.XML, CleanDatasource.JSON, CleanDatasource.ODATA, CleanDatasource.SQL })
            {
                var (cleaned, _) = Clean(template, ProcessReport.TEMPLATE_TYPE_DOCX, Report.TAG_STYLE.TEXT, datasources: new[] { new CleanDatasource(kind, "orders", smartQuote) },
                    paramMode: mode, fixEvals: fixEvals);
                Assert.Equal(new[] { select, evaluated, other }, Selects(cleaned));
            }
        }

        [Theory]
        [InlineData(-1, "/data/name")]
        [InlineData(9, "!/data/name")]
        [InlineData(14, "/data/name")]
        public void ReadsTheSelectsOfTheTemplateVersion(int version, string select)
        {
            // -v9: a template of version 9 or earlier has its plain selects made explicit ("!"); -v14 only converts
            // data formatting, which nothing in the engine reads any more.
            var (cleaned, _) = Clean(Templates.Docx(Templates.NameTag, "<wr:out select='=1+1'/>"), ProcessReport.TEMPLATE_TYPE_DOCX, Report.TAG_STYLE.TEXT, version: version);
            Assert.Equal(new[] { select, "=1+1" }, Selects(cleaned));
        }

        [Fact]
        public void RemovesTheUnusedStylesUnlessAsked()
        {
            // -ru keeps the styles no paragraph uses (Unused); Heading1, its base Normal and the default stay always.
            const string w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            var template = TemplateJobsTests.AddPart(Templates.Docx("<wr:out select='/data/title'/>"), "word/styles.xml",
                "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml", "styles", "<w:styles xmlns:w='" + w + "'>"
                + "<w:style w:type='paragraph' w:default='1' w:styleId='Normal'><w:name w:val='Normal'/></w:style>"
                + "<w:style w:type='paragraph' w:styleId='Heading1'><w:name w:val='heading 1'/><w:basedOn w:val='Normal'/><w:rPr><w:b/></w:rPr></w:style>"
                + "<w:style w:type='paragraph' w:styleId='Unused'><w:name w:val='Unused'/><w:rPr><w:i/></w:rPr></w:style></w:styles>");
            template = WithStyle(template, "Heading1");
            foreach (var removeUnused in new[] { true, false })
            {
                var (cleaned, _) = Clean(template, ProcessReport.TEMPLATE_TYPE_DOCX, removeUnused: removeUnused);
                var styles = XDocument.Parse(Templates.Part(cleaned, "word/styles.xml")).Descendants(XName.Get("style", w))
                    .Select(s => s.Attribute(XName.Get("styleId", w)).Value).OrderBy(s => s).ToArray();
                Assert.Equal(removeUnused ? new[] { "Heading1", "Normal" } : new[] { "Heading1", "Normal", "Unused" }, styles);
            }
        }

        [Fact]
        public void CollectsTheErrorsOfBadTags()
        {
            // A tag that is not one is an error of the clean: it stays as highlighted text, the other tags are
            // cleaned. A missing end tag ends the clean.
            var (cleaned, errors) = Clean(Templates.Docx("Dear " + Templates.NameTag, "<wr:nosuchtag select='/data/name'/>"), ProcessReport.TEMPLATE_TYPE_DOCX, Report.TAG_STYLE.TEXT);
            var error = (net.obteren.xmlreport.errorhandling.CleanTemplateError)Assert.Single(Enumerable.Range(0, errors.size()).Select(errors.get));
            Assert.Equal("<wr:nosuchtag select='/data/name'/>", error.getTagText());
            Assert.StartsWith("An unknown tag: <wr:nosuchtag", error.getErrorMessage());
            var document = XDocument.Parse(Templates.Part(cleaned, Main));
            var bad = document.Descendants().Single(e => e.Name.LocalName == "r" && e.Value == "<wr:nosuchtag select='/data/name'/>");
            Assert.Equal("yellow", bad.Descendants().Single(e => e.Name.LocalName == "highlight").Attributes().Single().Value);
            Assert.StartsWith("Dear <wr:out select='/data/name' id='", Texts(cleaned, Main)[0]);
            Assert.Throws<TagException>(() => Clean(Templates.Docx("<wr:if select='/data/name'>", "text"), ProcessReport.TEMPLATE_TYPE_DOCX));
        }

        [Fact]
        public void RefusesAnRtfTemplate()
        {
            // CleanTemplates hands an rtf (or xml) template on as Word; the engine reads only DOCX, XLSX and PPTX.
            var rtf = System.Text.Encoding.ASCII.GetBytes("{\\rtf1\\ansi{\\fonttbl{\\f0 Arial;}}\\f0 " + Templates.NameTag + "\\par}");
            Assert.Equal(1, Assert.Throws<TemplateParseException>(() => Clean(rtf, ProcessReport.TEMPLATE_TYPE_DOCX)).getType());
        }

        /// <summary>The DOCX with its paragraph in the given style.</summary>
        private static byte[] WithStyle(byte[] docx, string style)
        {
            var stream = new MemoryStream();
            stream.Write(docx, 0, docx.Length);
            using (var zip = new System.IO.Compression.ZipArchive(stream, System.IO.Compression.ZipArchiveMode.Update, true))
            {
                var entry = zip.GetEntry(Main);
                string xml;
                using (var reader = new StreamReader(entry.Open()))
                    xml = reader.ReadToEnd();
                entry.Delete();
                using (var writer = new StreamWriter(zip.CreateEntry(Main).Open()))
                    writer.Write(xml.Replace("<w:p><w:r>", "<w:p><w:pPr><w:pStyle w:val=\"" + style + "\"/></w:pPr><w:r>"));
            }
            return stream.ToArray();
        }
    }
}
