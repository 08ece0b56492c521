using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using net.obteren.api.csharp;
using net.obteren.morph;
using net.obteren.util;
using net.obteren.xmlreport;
using ObterenInterfaces.net.obteren.datasource;
using Xunit;
using TemplateVariable = net.obteren.api.csharp.TemplateVariable;
using PropertyValue = net.obteren.api.csharp.PropertyValue;

namespace Tests.Api
{
    /// <summary>The API's jobs around the reports: template metrics and variables, pod updates, imports, properties, clean errors.</summary>
    public class TemplateJobsTests
    {
        private static readonly byte[] Letter = Templates.Docx("Dear " + Templates.NameTag + ",");

        [Fact]
        public void TemplateMetricsOfATemplateWithADataSourceAndVariables()
        {
            // The designer's AutoTag data, kept in the document variable WR_DATA: a data source profile and a variable.
            var xml = new StringBuilder();
            using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("bear");
                writer.WriteRaw("<profiles><profile name='people'><vendor full-type='SaxonDataSourceInfo' url='people.xml'>"
                    + "<datasets><dataset name='staff' select='/data/person'/></datasets></vendor></profile></profiles>");
                TemplateVariable.ToXml(writer, new[] { new TemplateVariable("city", null, true, TemplateVariable.VAR_TYPE.TEXT, "London", TemplateVariable.CAL_OFFSET.FIXED, "the city") });
                writer.WriteEndElement();
            }
            var settings = "<w:settings xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:docVars><w:docVar w:name='WR_DATA' w:val='"
                + System.Security.SecurityElement.Escape(AutoTagData(xml.ToString())) + "'/></w:docVars></w:settings>";
            var template = AddPart(Templates.Docx("<wr:out select='/data/name' datasource='people'/> from <wr:out select='${city}'/>"),
                "word/settings.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml", "settings", settings);
            Assert.Throws<LicenseException>(() => Report.GetMetrics(new MemoryStream(template)));
            // Report.GetMetrics behind the check of ProcessReport.getTemplateMetrics: the template and its AutoTag data loaded, its tags visited.
            var proc = new ProcessTxt(new JavaInputStream(new MemoryStream(template)));
            typeof(ProcessReport).GetField("parseFlags", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(proc, net.obteren.format.TemplateParser.__Fields.PARSE_FLAG_WR_DATA);
            var info = GetVarsNodeVisitor.process(BehindLicence.Load(proc, template));
            var metrics = (TemplateMetrics)Activator.CreateInstance(typeof(TemplateMetrics), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { info }, null);
            Assert.Equal(Report.TEMPLATE_TYPE.WORD, metrics.TemplateType);
            Assert.Equal(new[] { "", "people" }, metrics.Datasources);
            Assert.Equal(new[] { "city" }, metrics.Vars);
            var profile = Assert.Single(metrics.DataSourceProfiles);
            Assert.Equal(("people", "SaxonDataSourceInfo", "people.xml"), (profile.Name, profile.VendorType, profile.Properties["url"]));
            Assert.Equal("/data/person", Assert.Single(profile.Datasets).Select);
            var variable = Assert.Single(metrics.TemplateVariables);
            Assert.Equal(("city", "the city", "London"), (variable.Name, variable.Description, variable.DefaultValues.Single().Value));
        }

        /// <summary>AutoTag data as a template keeps it: "&lt;version:length&gt;" and the zlib stream of the XML in base 64.</summary>
        private static string AutoTagData(string xml)
        {
            var bytes = Encoding.UTF8.GetBytes(xml);
            var zlib = new MemoryStream();
            zlib.Write(new byte[] { 0x78, 0x9c }, 0, 2);
            using (var deflate = new DeflateStream(zlib, CompressionMode.Compress, true))
                deflate.Write(bytes, 0, bytes.Length);
            uint a = 1, b = 0;
            foreach (var c in bytes)
            {
                a = (a + c) % 65521;
                b = (b + a) % 65521;
            }
            var adler = (b << 16) | a;
            zlib.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
            return "<1:" + bytes.Length + ">" + System.Convert.ToBase64String(zlib.ToArray());
        }

        [Fact]
        public void TemplateVariablesToXmlAndBack()
        {
            var start = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc);
            var vars = new[]
            {
                new TemplateVariable("start", null, true, TemplateVariable.VAR_TYPE.DATE, start, TemplateVariable.CAL_OFFSET.START_OF_MONTH, "first day"),
                new TemplateVariable("count", null, false, TemplateVariable.VAR_TYPE.INTEGER, 12L, TemplateVariable.CAL_OFFSET.FIXED, null),
                new TemplateVariable("region", "g-1", true, true, false, true, false, TemplateVariable.VAR_TYPE.SELECT, "North", "", "sales", "/regions/region", "All"),
                new TemplateVariable("old", null, false, TemplateVariable.VAR_TYPE.TEXT, null, TemplateVariable.CAL_OFFSET.FIXED, null) { IsInherited = true },
            };
            var xml = new StringBuilder();
            using (var writer = XmlWriter.Create(xml))
            {
                writer.WriteStartElement("template");
                TemplateVariable.ToXml(writer, vars);
                writer.WriteEndElement();
            }
            var doc = new XmlDocument();
            doc.LoadXml(xml.ToString());
            var back = TemplateVariable.FromXml(doc.DocumentElement);

            Assert.Equal(new[] { "start", "count", "region" }, back.Select(v => v.Name));
            Assert.Equal(TemplateVariable.CAL_OFFSET.START_OF_MONTH, back[0].CalOffset);
            Assert.Equal(start, back[0].DefaultValues.Single().Value);
            Assert.Equal("first day", back[0].Description);
            Assert.Equal(TemplateVariable.VAR_TYPE.INTEGER, back[1].VarType);
            Assert.Equal(12L, back[1].DefaultValues.Single().Value);
            Assert.Equal(TemplateVariable.VAR_TYPE.SELECT, back[2].VarType);
            Assert.Equal("g-1", back[2].UdtGuid);
            Assert.Equal("sales", back[2].Datasource);
            Assert.Equal("/regions/region", back[2].Select);
            Assert.False(back[2].AllowList);
            Assert.Equal("North", back[2].DefaultValues.Single().Value);
        }

        [Fact]
        public void AnAutoSelectVariableKeepsItsMetadata()
        {
            var auto = new TemplateVariable("region", null, true, true, false, true, false, TemplateVariable.VAR_TYPE.AUTO_SELECT, "North", "", "sales", "/regions/region", "All") { AutoMetadata = "regions" };
            var xml = new StringBuilder();
            using (var writer = XmlWriter.Create(xml))
            {
                writer.WriteStartElement("template");
                TemplateVariable.ToXml(writer, new[] { auto });
                writer.WriteEndElement();
            }
            var doc = new XmlDocument();
            doc.LoadXml(xml.ToString());
            Assert.Equal("regions", TemplateVariable.FromXml(doc.DocumentElement).Single().AutoMetadata);
        }

        [Fact]
        public void BooleanAndFloatDefaultsReadBackWithTheirTypes()
        {
            var flag = new TemplateVariable("flag", null, false, TemplateVariable.VAR_TYPE.BOOLEAN, true, TemplateVariable.CAL_OFFSET.FIXED, null);
            var rate = new TemplateVariable("rate", null, false, TemplateVariable.VAR_TYPE.FLOAT, 1.5, TemplateVariable.CAL_OFFSET.FIXED, null);
            var xml = new StringBuilder();
            using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("bear");
                TemplateVariable.ToXml(writer, new[] { flag, rate });
                writer.WriteEndElement();
            }
            var doc = new XmlDocument();
            doc.LoadXml(xml.ToString());
            var back = TemplateVariable.FromXml(doc.DocumentElement);
            Assert.Equal(new object[] { true, 1.5 }, back.Select(v => v.DefaultValues.Single().Value));
            // The engine reads the same XML from a template's AutoTag data.
            var engine = net.obteren.xmlreport.TemplateVariable.FromXml(net.obteren.env.xml.TinyDocument.loadFromUtf8String(xml.ToString()).getRootElement());
            Assert.Equal(new object[] { true, 1.5 }, Enumerable.Range(0, 2).Select(i => new TemplateVariable((net.obteren.xmlreport.TemplateVariable)engine.get(i)).DefaultValues.Single().Value));
        }

        [Fact]
        public void PodUpdatesFromAnRdlxFile()
        {
            var body = System.Convert.ToBase64String(Encoding.UTF8.GetBytes("<pod/>"));
            var rdlx = "<user-defined-tags><items><item guid='6f1c' name='pod one'><body>" + body + "</body></item>"
                + "<item guid='7a2d' name='pod two'><body>" + body + "</body></item></items></user-defined-tags>";
            var pods = PodUpdate.Factory(new MemoryStream(Encoding.UTF8.GetBytes(rdlx)));
            Assert.Equal(new[] { "6f1c", "7a2d" }, pods.Select(p => p.Guid));
            var doclet = (UdtUpdate.Doclet)PodUpdate.Convert(pods).First();
            Assert.Equal("pod one", doclet.name);
            Assert.Equal("<pod/>", Encoding.UTF8.GetString(doclet.getFile()));
        }

        [Fact]
        public void ImportMetricsOfTheImportedTemplates()
        {
            // The parent imports child one and child two, child one imports the grandchild: ImportInfo nests them so.
            // Child one has a theme part, which an import merges into; the others have none (a theme part is optional).
            var dir = Path.Combine(Path.GetTempPath(), "h-api-import-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string grandchild = Path.Combine(dir, "grandchild.docx"), child1 = Path.Combine(dir, "child1.docx"), child2 = Path.Combine(dir, "child2.docx");
            string Import(string file) => "<wr:import url=\"'" + file + "'\" type='docx'/>";
            File.WriteAllBytes(grandchild, Templates.Docx("grandchild text"));
            File.WriteAllBytes(child1, WithTheme(Templates.Docx("child one", Import(grandchild))));
            File.WriteAllBytes(child2, Templates.Docx("child two"));
            try
            {
                var template = Templates.Docx("before", Import(child1), Import(child2), "after");
                var report = new ReportText(new MemoryStream(template), new MemoryStream());
                report.TrackImports = true;
                BehindLicence.ApplyData(report.EngineProcess, BehindLicence.Load(report.EngineProcess, template));
                var imports = report.ImportInfo;
                Assert.Equal(new[] { child1, child2 }, imports.Select(i => i.Filename));
                Assert.Equal(ImportMetrics.IMPORT_TYPE.TEMPLATE, imports[0].Type);
                var nested = Assert.Single(imports[0].Children);
                Assert.Equal(grandchild, nested.Filename);
                Assert.Empty(nested.Children);
                Assert.Empty(imports[1].Children);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>The DOCX with a theme part, as Word writes one (an import merges the two documents' themes).</summary>
        private static byte[] WithTheme(byte[] docx)
        {
            return AddPart(docx, "word/theme/theme1.xml", "application/vnd.openxmlformats-officedocument.theme+xml", "theme", Templates.Theme());
        }

        /// <summary>The DOCX with one more part of the main document.</summary>
        internal static byte[] AddPart(byte[] docx, string name, string contentType, string relationship, string xml)
        {
            var stream = new MemoryStream();
            stream.Write(docx, 0, docx.Length);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
            {
                Replace(zip, "[Content_Types].xml", "</Types>", "<Override PartName=\"/" + name + "\" ContentType=\"" + contentType + "\"/></Types>");
                Replace(zip, "word/_rels/document.xml.rels", "</Relationships>", "<Relationship Id=\"rId" + relationship + "\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/"
                    + relationship + "\" Target=\"" + name.Substring("word/".Length) + "\"/></Relationships>");
                using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                    writer.Write(xml);
            }
            return stream.ToArray();
        }

        private static void Replace(ZipArchive zip, string name, string from, string to)
        {
            var entry = zip.GetEntry(name);
            string text;
            using (var reader = new StreamReader(entry.Open()))
                text = reader.ReadToEnd();
            entry.Delete();
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                writer.Write(text.Replace(from, to));
        }

        [Fact]
        public void BitmapTagsInTextTakeTheDataPictures()
        {
            // The tag in a paragraph's text loads as a placeholder picture; each item's picture takes its place.
            byte[] red = Png(8, System.Drawing.Color.Red), blue = Png(16, System.Drawing.Color.Blue);
            var data = "<data><item><pic>" + System.Convert.ToBase64String(red) + "</pic></item><item><pic>" + System.Convert.ToBase64String(blue) + "</pic></item></data>";
            var template = Templates.Docx("<wr:forEach select='/data/item'>", "Picture: <wr:out select='./pic' type='BITMAP'/>", "</wr:forEach>");
            var output = new MemoryStream();
            var proc = new ProcessDocx(new JavaInputStream(new MemoryStream(template)), new JavaOutputStream(output));
            BehindLicence.Write(proc, BehindLicence.ApplyData(proc, BehindLicence.Load(proc, template), data), new JavaOutputStream(output));
            var docx = output.ToArray();
            Assert.Equal(new[] { "cx=\"76200\"", "cx=\"152400\"" }, System.Text.RegularExpressions.Regex.Matches(Templates.Part(docx, "word/document.xml"), "<wp:extent (cx=\"\\d+\")").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));
            using (var zip = new ZipArchive(new MemoryStream(docx)))
                Assert.Equal(new[] { red, blue }, zip.Entries.Where(e => e.FullName.StartsWith("word/media/")).OrderBy(e => e.FullName).Select(e => { var bytes = new MemoryStream(); e.Open().CopyTo(bytes); return bytes.ToArray(); }));
        }

        /// <summary>A square PNG picture of one colour.</summary>
        internal static byte[] Png(int size, System.Drawing.Color color)
        {
            using (var bitmap = new System.Drawing.Bitmap(size, size))
            using (var stream = new MemoryStream())
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                    graphics.Clear(color);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Fact]
        public void ReportPropertiesAndPropertyValues()
        {
            var report = new ReportPdf(new MemoryStream(Letter));
            Assert.False(report.Properties.IsSet("pdf.compression_level"));
            report.Properties.Set("pdf.compression_level", "maximum");
            Assert.Equal(ReportPdf.COMP.MAX, report.CompressionLevel);
            PropertyValue value = report.Properties["pdf.compression_level"];
            Assert.Equal("maximum", value.StringValue);
            Assert.Equal(new[] { "none", "fast", "maximum" }, value.AllowedValues);
            Assert.False(value.IsAllowedAreFlags);
            report.Security = ReportPdf.ALLOW.COPY | ReportPdf.ALLOW.PRINTING;
            Assert.True(report.Properties["pdf.security"].IsAllowedAreFlags);
            Assert.Equal(ReportPdf.ALLOW.COPY | ReportPdf.ALLOW.PRINTING, report.Security);
            Assert.Throws<ArgumentException>(() => report.Properties.Set("pdf.compression_level", "extreme"));
            Assert.Throws<ArgumentException>(() => report.Properties.Set("no.such.property", "x"));
        }

        [Fact]
        public void CleanTemplateErrors()
        {
            var template = Templates.Docx("Dear " + Templates.NameTag, "<wr:nosuchtag select='/data/name'/>");
            Assert.Throws<LicenseException>(() => Report.Clean(new MemoryStream(template), new MemoryStream(), Report.TEMPLATE_TYPE.WORD, true,
                Report.TAG_STYLE.CONTENT, null, DataSourceWrapper.PARAM_MODE.PARAM_PLUS, -1, false));
            // ProcessReport.clean behind the licence check: its report in clean mode, the template loaded as processSetup does.
            var proc = new ProcessDocx(new JavaInputStream(new MemoryStream(template)), new java.io.ByteArrayOutputStream());
            typeof(ProcessReport).GetField("behx", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(proc, true);
            proc.getProperties().setApiInt("write.tags", (int)Report.TAG_STYLE.CONTENT);
            BehindLicence.Load(proc, template);
            var errors = (java.util.List)typeof(ProcessReport).GetField("cleanTemplateErrors", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(proc);
            var error = (net.obteren.xmlreport.errorhandling.CleanTemplateError)Assert.Single(Enumerable.Range(0, errors.size()).Select(i => errors.get(i)));
            Assert.Equal("<wr:nosuchtag select='/data/name'/>", error.getTagText());
            Assert.NotEmpty(error.getErrorMessage());
            // A template cut in the middle of its document's zip entry: the parse's own error reaches the caller.
            var latin = Encoding.GetEncoding("ISO-8859-1").GetString(template);
            int at = latin.IndexOf("word/document.xml", StringComparison.Ordinal);
            var cut = template.Take((at + latin.IndexOf("PK\u0003\u0004", at, StringComparison.Ordinal)) / 2).ToArray();
            Assert.Equal("Unexpected end of ZLIB input stream", Assert.Throws<java.io.EOFException>(() => BehindLicence.Load(proc, cut)).Message);
        }
    }
}
