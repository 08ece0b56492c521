using System.Collections.Generic;
using System.IO;
using BrateTor.net.obteren.api.csharp.errorhandling;
using net.obteren.morph;
using net.obteren.xmlreport;
using ObterenInterfaces.net.obteren.api.csharp;
using ObterenInterfaces.net.obteren.datasource;

namespace net.obteren.api.csharp
{
    /// <summary>
    /// Base of every report: a derived constructor picks the output (ctorOutput) and makes the engine
    /// process of its report type from the template; the report then runs in three steps,
    /// ProcessSetup, ProcessData (once per data source) and ProcessComplete, all handed on to the
    /// engine.
    /// </summary>
    public abstract class Report
    {
        /// <summary>
        /// Template kinds, with the engine's template type codes (TEMPLATE_TYPE_DOCX, _XLSX, _PPTX).
        /// </summary>
        public enum TEMPLATE_TYPE
        {
            WORD = ProcessReport.TEMPLATE_TYPE_DOCX,
            EXCEL = ProcessReport.TEMPLATE_TYPE_XLSX,
            POWERPOINT = ProcessReport.TEMPLATE_TYPE_PPTX
        }

        /// <summary>
        /// How a cleaned template writes its tags, in the order of the engine's "write.tags" values
        /// (text, field, field-plus, content).
        /// </summary>
        public enum TAG_STYLE
        {
            TEXT = 0,
            FIELD = 1,
            FIELD_PLUS = 2,
            CONTENT = 3
        }

        /// <summary>
        /// A data source whose selects Clean puts right (the engine's ProcessReport.CleanDatasource).
        /// </summary>
        public class CleanDatasource
        {
            /// <summary>The kinds, with the engine's codes.</summary>
            public enum DATASOURCE_TYPE
            {
                JSON = ProcessReport.CleanDatasource.JSON,
                OData = ProcessReport.CleanDatasource.ODATA,
                SQL = ProcessReport.CleanDatasource.SQL,
                XML = ProcessReport.CleanDatasource.XML
            }

            /// <param name="type">the kind of data source.</param>
            /// <param name="name">the data source name the tags use ("" for the tags that name none).</param>
            /// <param name="smartQuote">put its selects right: plain quotes for typographic ones, none around a ${var} that goes in as a parameter.</param>
            public CleanDatasource(DATASOURCE_TYPE type, string name, bool smartQuote)
            {
                Type = type;
                Name = name;
                SmartQuote = smartQuote;
            }

            public DATASOURCE_TYPE Type { get; }

            public string Name { get; }

            public bool SmartQuote { get; }
        }

        /// <summary>The engine process of this report; every derived class assigns it in its constructors.</summary>
        protected ProcessReportAPIBase engineProcess;

        /// <summary>
        /// The report stream as the engine takes it; null when the report has no stream, and the
        /// engine then writes into a buffer of its own (which JoinReports reads).
        /// </summary>
        protected java.io.OutputStream outJava;

        /// <summary>The properties of the engine process.</summary>
        public ReportProperties Properties { get; protected set; }

        /// <summary>Sets the output the engine process is made with: the report stream, or none.</summary>
        protected void ctorOutput(Stream report)
        {
            outJava = report == null ? null : new JavaOutputStream(report);
        }

        /// <summary>
        /// A copy of this report, set up (ProcessSetup called) and not completed, that writes to
        /// output.
        /// </summary>
        public abstract Report Duplicate(Stream output);

        /// <summary>The engine process of this report.</summary>
        public ProcessReport EngineProcess => (ProcessReport)engineProcess;

        /// <summary>Initializes the engine (optional; the first report does it otherwise).</summary>
        public static void Init()
        {
            ProcessReport.init();
        }

        /// <summary>Loads the template and checks the licence for this report.</summary>
        public void ProcessSetup()
        {
            EngineProcess.processSetup();
        }

        /// <summary>Applies one data source to the template.</summary>
        /// <param name="dataSource">the data source (one of the *DataSourceImpl classes).</param>
        /// <param name="dataSourceName">the name the tags use for it ("" for the tags that name none).</param>
        public void ProcessData(IReportDataSource dataSource, string dataSourceName)
        {
            EngineProcess.processData(((DataSourceImplBase)dataSource).Datasource, dataSourceName);
        }

        /// <summary>Lays out and writes the report.</summary>
        public void ProcessComplete()
        {
            EngineProcess.processComplete();
        }

        /// <summary>Record the templates and pictures the report imports (read back in ImportInfo).</summary>
        public bool TrackImports
        {
            get => engineProcess.isTrackImports();
            set => EngineProcess.setTrackImports(value);
        }

        /// <summary>The imports of the report so far (TrackImports on), nested as they were imported.</summary>
        public IList<ImportMetrics> ImportInfo
        {
            get
            {
                java.util.List info = EngineProcess.getImportInfo();
                if (info == null)
                    return ImportMetrics.Convert(null);
                List<ImportInfo> list = new List<ImportInfo>(info.size());
                for (int i = 0; i < info.size(); i++)
                    list.Add((ImportInfo)info.get(i));
                return ImportMetrics.Convert(list);
            }
        }

        /// <summary>The data sources, variables and tags of a template (no data is applied and no output made).</summary>
        public static TemplateMetrics GetMetrics(Stream template)
        {
            return new TemplateMetrics(ProcessReport.getTemplateMetrics(new JavaInputStream(template), true));
        }

        /// <summary>
        /// Cleans a template: its tags are checked (the errors are returned, not thrown), the selects
        /// of the given data sources are put right and the template is written again with its tags in
        /// tagStyle.
        /// </summary>
        /// <param name="templateVersion">the version of the program the template was made with, -1 if not known.</param>
        /// <param name="fixEvals">put the evaluated selects ("=...") right too.</param>
        /// <returns>the errors found in the template's tags.</returns>
        public static IList<CleanTemplateError> Clean(Stream template, Stream cleaned, TEMPLATE_TYPE type, bool removeUnused, TAG_STYLE tagStyle,
            CleanDatasource[] datasources, DataSourceWrapper.PARAM_MODE paramMode, int templateVersion, bool fixEvals)
        {
            ProcessReport.CleanDatasource[] engineDatasources = null;
            if (datasources != null)
            {
                engineDatasources = new ProcessReport.CleanDatasource[datasources.Length];
                for (int i = 0; i < datasources.Length; i++)
                    engineDatasources[i] = new ProcessReport.CleanDatasource((int)datasources[i].Type, datasources[i].Name, datasources[i].SmartQuote);
            }
            JavaOutputStream cleanedJava = new JavaOutputStream(cleaned);
            java.util.List errors = ProcessReport.clean(new JavaInputStream(template), cleanedJava, (int)type, removeUnused, (int)tagStyle,
                engineDatasources, (int)paramMode, templateVersion, fixEvals);
            cleanedJava.flush();
            List<CleanTemplateError> result = new List<CleanTemplateError>();
            for (int i = 0; errors != null && i < errors.size(); i++)
            {
                net.obteren.xmlreport.errorhandling.CleanTemplateError error = (net.obteren.xmlreport.errorhandling.CleanTemplateError)errors.get(i);
                result.Add(new CleanTemplateError(error.getTagText(), error.getErrorMessage()));
            }
            return result;
        }
    }
}
