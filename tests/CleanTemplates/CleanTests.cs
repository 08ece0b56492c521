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
            doc = (net.obteren.document.Document)typeof(ProcessReport).GetField("docToken", Field).GetValue(proc);
            if (proc.performLayout())
                FinalFormat.process(proc, doc, true);
            else
                FinalFormatSetup.finalizeDocument(proc, doc);
            new OutputDirector(doc, OutputBuilder.getInstance(doc, proc, cleanedJava)).build(proc.performLayout());
            cleanedJava.flush();
            return (output.ToArray(), (java.util.List)typeof(ProcessReport).GetField("cleanTemplateErrors", Field).GetValue(proc));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void Scratch(int style)
        {
            var rtf = System.Text.Encoding.ASCII.GetBytes("{\\rtf1\\ansi{\\fonttbl{\\f0 Arial;}}\\f0 " + Templates.NameTag + "\\par}");
            foreach (var (name, t, type, part) in new[] { ("docx", Templates.Docx("Dear " + Templates.NameTag + ",", "<wr:nosuchtag select='/data/name'/>"), 8, "word/document.xml"),
                ("xlsx", Templates.Xlsx(Templates.NameTag), 9, "xl/worksheets/sheet1.xml"), ("pptx", Templates.Pptx(Templates.NameTag), 10, "ppt/slides/slide1.xml"), ("rtf", rtf, 8, "word/document.xml") })
            {
                try
                {
                    var (cleaned, errors) = Clean(t, type, true, (Report.TAG_STYLE)style, null, DataSourceWrapper.PARAM_MODE.PARAM_PLUS, -1, false);
                    File.WriteAllBytes("/tmp/clean" + style + "." + name + ".zip", cleaned);
                    File.WriteAllText("/tmp/clean" + style + "." + name + ".txt", Templates.Part(cleaned, part) + "\n" + errors.size());
                }
                catch (Exception e)
                {
                    File.WriteAllText("/tmp/clean" + style + "." + name + ".txt", e.ToString());
                }
            }
        }
    }
}
