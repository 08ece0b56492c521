using System;
using System.IO;
using System.Linq;
using System.Reflection;
using net.obteren.api.csharp;
using net.obteren.morph;
using net.obteren.xmlreport;
using net.obteren.xmlreport.layout;
using net.obteren.format;
using ObterenInterfaces.net.obteren.datasource;
using Tests.Api;
using Xunit;
using Xunit.Abstractions;

namespace Tests.CleanTemplates
{
    /// <summary>
    /// ProcessReport.clean, as Report.Clean reaches it, from just behind the licence check of its processSetup.
    /// </summary>
    public class CleanTests
    {
        private readonly ITestOutputHelper log;

        public CleanTests(ITestOutputHelper log)
        {
            this.log = log;
        }

        private static readonly BindingFlags Field = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>What ProcessReport.clean does, processSetup taken from just after its licence check.</summary>
        internal static (byte[] cleaned, java.util.List errors) Clean(byte[] template, int type, bool removeUnused, Report.TAG_STYLE tagStyle,
            ProcessReport.CleanDatasource[] datasources, DataSourceWrapper.PARAM_MODE paramMode, int version, bool fixEvals)
        {
            var output = new MemoryStream();
            var cleanedJava = new JavaOutputStream(output);
            var input = new JavaInputStream(new MemoryStream(template));
            ProcessReport proc = type == ProcessReport.TEMPLATE_TYPE_XLSX ? new ProcessXlsx(input, cleanedJava)
                : type == ProcessReport.TEMPLATE_TYPE_PPTX ? (ProcessReport)new ProcessPptx(input, cleanedJava) : new ProcessDocx(input, cleanedJava);
            typeof(ProcessReport).GetField("behx", Field).SetValue(proc, true);
            proc.setDontCountMe(true);
            proc.getProperties().set("report.remove-unused-formats", removeUnused);
            proc.getProperties().setApiInt("write.tags", (int)tagStyle);
            if (version > 0)
                proc.getProperties().set("report.template.version", version);
            var doc = proc.loadTemplate(new JavaInputStream(new MemoryStream(template)), 0, null, null, removeUnused, java.lang.System.getProperty("file.encoding"), null, false);
            typeof(ProcessReport).GetField("docToken", Field).SetValue(proc, doc);
            typeof(ProcessReport).GetField("processSetupCalled", Field).SetValue(proc, true);
            if (datasources != null && datasources.Length > 0)
                proc.cleanSelects(datasources, (int)paramMode, fixEvals);
            typeof(ProcessReport).GetMethod("writeCleanedTags", Field).Invoke(proc, null);
            doc = (net.obteren.document.Document)typeof(ProcessReport).GetField("docToken", Field).GetValue(proc);
            if (proc.performLayout())
                FinalFormat.process(proc, doc, true);
            else
                FinalFormatSetup.finalizeDocument(proc, doc);
            new OutputDirector(doc, OutputBuilder.getInstance(doc, proc, cleanedJava)).build(proc.performLayout());
            cleanedJava.flush();
            return (output.ToArray(), (java.util.List)typeof(ProcessReport).GetField("cleanTemplateErrors", Field).GetValue(proc));
        }

        [Fact]
        public void Scratch()
        {
            var t = Templates.Docx("<wr:out select=\"/data/p[@n='${name}' and @m='${_raw}']\"/>", "<wr:out select=\"='${name}'\"/>", "<wr:out select=\"/data/p[@n='${name}']\" datasource='other'/>",
                "<wr:out select='name' format='#,##0'/>", "<wr:out select='/data/p[@n=“x”]'/>", "<wr:out/>", "<wr:out select='/a' nonsense='1'/>", "<wr:if select='/a'>x</wr:if>");
            var sb = new System.Text.StringBuilder();
            foreach (var (mode, sq, fe, v) in new[] { (0, true, false, -1), (1, true, false, -1), (2, true, false, -1), (2, false, false, -1), (2, true, true, -1), (1, true, false, 9), (1, true, false, 14) })
            {
                try
                {
                    var (cleaned, errors) = Clean(t, 8, true, Report.TAG_STYLE.TEXT, new[] { new ProcessReport.CleanDatasource(ProcessReport.CleanDatasource.XML, "", sq) }, (DataSourceWrapper.PARAM_MODE)mode, v, fe);
                    sb.Append("== " + (mode, sq, fe, v) + "\n");
                    foreach (System.Xml.Linq.XElement e in System.Xml.Linq.XDocument.Parse(Templates.Part(cleaned, "word/document.xml")).Descendants().Where(e => e.Name.LocalName == "t")) sb.Append(e.Value + "\n");
                    for (int i = 0; i < errors.size(); i++) { var er = (net.obteren.xmlreport.errorhandling.CleanTemplateError)errors.get(i); sb.Append("ERR " + er.getTagText() + " : " + er.getErrorMessage() + "\n"); }
                }
                catch (Exception e) { sb.Append(e + "\n"); }
            }
            File.WriteAllText("/tmp/sel.txt", sb.ToString());
        }
    }
}
