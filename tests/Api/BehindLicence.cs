using System.IO;
using System.Reflection;
using net.obteren.document;
using net.obteren.format;
using net.obteren.morph;
using net.obteren.report.data;
using net.obteren.xmlreport;
using net.obteren.xmlreport.layout;

namespace Tests.Api
{
    /// <summary>
    /// A report run from just behind its licence check: what ProcessReport's processSetup, processData and
    /// processComplete do after the licence is found (with no key here, processSetup refuses).
    /// </summary>
    internal static class BehindLicence
    {
        /// <summary>The template loaded and its tags broken out, the report's document (processSetup after the licence).</summary>
        internal static Document Load(ProcessReport proc, byte[] template)
        {
            var doc = proc.loadTemplate(new JavaInputStream(new MemoryStream(template)), 0, null, null, false, null, null, false);
            typeof(ProcessReport).GetField("docToken", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(proc, doc);
            return doc;
        }

        /// <summary>The data (by default Templates.DataXml) applied (processData), as the data source "".</summary>
        internal static Document ApplyData(ProcessReport proc, Document doc, string data = Templates.DataXml)
        {
            var providers = new java.util.HashMap();
            providers.put("", new net.obteren.datasource.xml.SaxonDataSource(data));
            return DataProcessorFactory.process(null, providers, doc, proc, null, null, new ProcessReport.PhoneHomeStats(), proc.getErrorHandler());
        }

        /// <summary>The document laid out and written to output (processComplete), by the report's output builder or the one given.</summary>
        internal static void Write(ProcessReport proc, Document doc, java.io.OutputStream output, OutputBuilder builder = null)
        {
            if (proc.performLayout())
                FinalFormat.process(proc, doc, true);
            else
                FinalFormatSetup.finalizeDocument(proc, doc);
            new OutputDirector(doc, builder ?? OutputBuilder.getInstance(doc, proc, output)).build(proc.performLayout());
            output.flush();
        }

        /// <summary>The whole report: template, the data (by default Templates.DataXml), output to the report stream.</summary>
        internal static byte[] Run(net.obteren.api.csharp.Report report, byte[] template, MemoryStream reportStream, string data = Templates.DataXml)
        {
            ProcessReport proc = report.EngineProcess;
            Write(proc, ApplyData(proc, Load(proc, template), data), new JavaOutputStream(reportStream));
            return reportStream.ToArray();
        }
    }
}
