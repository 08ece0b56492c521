using System;
using IKVM.Attributes;
using java.io;
using java.util;
using net.obteren.chart;
using net.obteren.datasource;
using net.obteren.debug;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.env.phoneHome;
using net.obteren.format;
using net.obteren.format.htm.parse;
using net.obteren.report.data;
using net.obteren.report.data.exception;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.AccessProviders.models;
using net.obteren.util.offlinelicense;
using net.obteren.util.xml;
using net.obteren.xmlreport.errorhandling;
using Exception = System.Exception;
using IllegalArgumentException = java.lang.IllegalArgumentException;
using Logger = net.obteren.env.Logger;
using Random = java.util.Random;
using StringBuilder = java.lang.StringBuilder;
using Throwable = java.lang.Throwable;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// The state of a report (what the other pieces of ProcessReport read and set), its constants,
	/// the licence lookup, the template load and the steps of a report that the public API and
	/// the programs call: properties, type and locale, processData, process, clean, the template
	/// metrics.
	/// </summary>
	public abstract partial class ProcessReport
	{
		// ---------------------------------------------------------------------------------------
		// constants

		/// <summary>The version as text, major.minor.release (getVersionMajor, getVersionMinor, getVersionRelease).</summary>
		public const string VERSION_STR = "26.3.2";

		internal const int VERSION_MAJOR = 26;

		/// <summary>Template type codes (a template's header gives one of these; TemplateType.guess reads them).</summary>
		public const int TEMPLATE_TYPE_HTML = 3;
		public const int TEMPLATE_TYPE_DOCX = 8;
		public const int TEMPLATE_TYPE_XLSX = 9;
		public const int TEMPLATE_TYPE_PPTX = 10;
		public const int TEMPLATE_TYPE_XLSM = 11;
		public const int TEMPLATE_TYPE_DOCM = 12;
		public const int TEMPLATE_TYPE_PPTM = 13;

		/// <summary>The product number of AutoTag in a licence key (LicenseKey.Key.getExPrevProduct).</summary>
		public const int PRODUCT_AUTOTAG = 3;

		/// <summary>The title that marks the report AutoTag makes for a drag and drop (not counted as usage).</summary>
		internal const string DRAG_DROP_MAGIC_STRING = "__AutoTag_DragDrop__";

		/// <summary>Hours a licence-server key may run without reaching the server (flex keys that report usage, other keys).</summary>
		internal const int NUM_HOURS_OK_NO_LICENSE_COMMUNICATION_FLEX = 24;
		internal const int NUM_HOURS_OK_NO_LICENSE_COMMUNICATION_PRO = 72;

		/// <summary>Elements (or rows) handled between two timeout checks.</summary>
		internal const int DEFAULT_CHECKPOINT_ITERATIONS = 100;

		internal const string LICENSE_CONNECTION_WARNING_MESSAGE = "Error connecting with license server. Continued connection errors will result in license errors.";

		/// <summary>The names getTagTree writes for a page header index (PageHeader: 0-3 headers, 4-7 footers).</summary>
		private static readonly string[] headerNames = new string[] { "header", "header-first", "header-odd", "header-even", "footer", "footer-first", "footer-odd", "footer-even" };

		/// <summary>Global settings whose values must not reach the log.</summary>
		private static readonly string[] secretProps = new string[] { "license", "api-key", "pdf.owner_password", "pdf.user_password", "proxy.authentication", "onedrive_clientSecret" };

		/// <summary>Global settings that are no longer read.</summary>
		private static readonly string[] obsoleteProps = new string[0];

		// ---------------------------------------------------------------------------------------
		// engine state

		internal static Logger log = Logger.getLogger(ikvm.@internal.ClassLiteral<ProcessReport>.Value);

		private static bool initCalled;

		private static bool wrShutdown;

		/// <summary>The first failure of init, kept for the report.</summary>
		private static Exception prevInitException;

		/// <summary>The licences in use (licence text, or "" for the configured one, to LicenseKeyWrapper).</summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lnet/obteren/util/LicenseKeyWrapper;>;")]
		private static Map cacheLicenseKeys = new HashMap();

		/// <summary>Reports between processSetup and the end of the template load (one-at-a-time licences).</summary>
		private static int inProcess;

		/// <summary>Day of the year of the daily report count.</summary>
		private static int today = new GregorianCalendar().get(Calendar.DAY_OF_YEAR);

		private static Random rnd = new Random();

		private static Random rand = new Random();

		/// <summary>The cache of downloaded resources (set through processSetup).</summary>
		public static ICacheHandler cacheHandler;

		// ---------------------------------------------------------------------------------------
		// report state

		private bool isAutoTagDragDrop;

		private DataSourceProvider dataSource;

		private int numDatasources;

		private InputStream template;

		/// <summary>Where the report is written.</summary>
		protected internal OutputStream @out;

		private bool closeOutWhenDone;

		/// <summary>The template, and once processed, the report.</summary>
		protected internal Document docToken;

		private IDebugHandler debugHandler;

		private int parseFlags;

		private bool debugMode;

		protected internal bool processSetupCalled;

		protected internal bool processCompleteCalled;

		private bool processDataCalled;

		protected internal bool processBatchInitCalled;

		private int numPages;

		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		protected internal Map parameters;

		private ChartProvider chartProvider;

		private DrillDownTemplate drillDownInfo;

		private bool preserveFraming;

		private int timeout;

		private Date timeoutDate;

		private volatile bool timeoutSetByApi;

		private volatile bool abortReport;

		private Throwable abortRequestedFrom;

		private string abortRequestedByThread;

		private long abortRequestedAtMillis;

		/// <summary>True while the report cleans a template (tags are checked, errors collected).</summary>
		private bool behx;

		/// <summary>The OpenXML report an external output builder converts.</summary>
		private ProcessOpenXml intermediateReport;

		private int dataMode;

		protected internal LicenseKeyWrapper keyWrapper;

		private bool ignoreTags;

		private ErrorHandler errorHandler;

		private bool _dontCountMe;

		internal bool noOutput;

		[Signature("Ljava/util/List<Lnet/obteren/xmlreport/errorhandling/CleanTemplateError;>;")]
		private List cleanTemplateErrors;

		private ReportProperties properties;

		/// <summary>The licence given for this report (setLicense), else the configured one is used.</summary>
		private string userLicense;

		private PhoneHomeStats phoneHomeStats;

		private ObterenEventHandler eventHandler;

		private OfflineLicenseServerClient offlineLicenseServerClient;

		private IOutputBuilderEngine outputBuilder;

		private object outputBuilderData;

		private PhoneHomeWrapper.PhoneHomeConnection phoneHomeConnSetup;

		/// <summary>The message id and nonce of the licence server's authorization of this report.</summary>
		private string phoneHomeMsgGuid;

		private string phoneHomeNonce;

		[Signature("Ljava/util/List<Lnet/obteren/xmlreport/ImportInfo;>;")]
		private List importInfo;

		private OutputStream dataStream;

		private DataWriter dataXmlDocument;

		private Document batchDocTemplate;

		private Map batchDataProviders;

		private DataSourceIterator batchIterator;

		private Map batchParameters;

		/// <summary>Runs the class initialiser before a subclass uses the engine state.</summary>
		public static void __clinit()
		{
		}

		// ---------------------------------------------------------------------------------------
		// kind of report

		public abstract int getReportType();

		public abstract string getReportTypeString();

		/// <summary>A copy of this report (after processSetup, before processComplete) that writes to out.</summary>
		public abstract ProcessReportAPIBase duplicate(OutputStream @out);

		public virtual ReportProperties getProperties()
		{
			return properties;
		}

		/// <summary>The report's locale: the report.locale property, else the engine's default locale.</summary>
		public virtual Locale getLocale()
		{
			Locale locale = ObriTro.loadLocale(getProperties().getString("report.locale"));
			return locale != null ? locale : ObriTro.getDefaultLocale();
		}

		/// <summary>True for reports laid out in pages (PDF, images, printer...).</summary>
		public virtual bool isPageBasedReport()
		{
			return false;
		}

		public virtual bool isPdfA()
		{
			return false;
		}

		public virtual bool isPdfUA()
		{
			return false;
		}

		/// <summary>Only the OpenXML reports copy the template's metadata; the others keep COPY_METADATA_NEVER.</summary>
		public virtual void setCopyMetadata(int copy)
		{
		}

		/// <summary>The font the report writes a font as (the layout measures text in it); the font itself here.</summary>
		public virtual string adjustFontName(DocHeader docHeader, string fontName)
		{
			return fontName;
		}

		/// <summary>The size the report writes a font size as (the layout measures text in it); the size itself here.</summary>
		public virtual int adjustFontSize(int fontSize)
		{
			return fontSize;
		}

		public virtual bool isTemplateTypePPTX()
		{
			return docToken.getHeader().isPowerPointTemplate();
		}

		public virtual string getTitle()
		{
			return getProperties().getString("report.title");
		}

		public virtual string getSubject()
		{
			return getProperties().getString("report.subject");
		}

		public virtual string getKeywords()
		{
			return getProperties().getString("report.keywords");
		}

		public virtual int getRenderExtent()
		{
			return getProperties().getApiInt("graphics.render-extent");
		}

		public virtual bool isTrackImports()
		{
			return getProperties().getBoolean("report.track-imports");
		}

		public virtual bool isRemoveUnusedFormats()
		{
			return getProperties().getBoolean("report.remove-unused-formats");
		}

		public virtual bool isLayoutDocument()
		{
			return getProperties().getBoolean("layout.document");
		}

		public virtual void setLayoutDocument(bool layout)
		{
			getProperties().set("layout.document", layout);
		}

		public virtual bool isUseExternalOutputBuilder()
		{
			return getProperties().getBoolean("use.external.output.builder");
		}

		/// <summary>True when the output builder set for this report (output.builder, setOutputBuilder) builds it.</summary>
		public virtual bool buildUsingExternalOutputBuilder()
		{
			return outputBuilder != null && outputBuilder.canBuild(this);
		}

		public virtual bool isDebugMode()
		{
			return debugMode;
		}

		public virtual IDebugHandler getDebugHandler()
		{
			return debugHandler;
		}

		public virtual ErrorHandler getErrorHandler()
		{
			return errorHandler;
		}

		/// <summary>When set, the report is not counted as usage (tools; cleared after each report).</summary>
		public virtual void setDontCountMe(bool dontCountMe)
		{
			_dontCountMe = dontCountMe;
		}

		/// <summary>The licence to use for this report instead of the configured one.</summary>
		public virtual void setLicense(string license)
		{
			userLicense = license;
		}

		/// <summary>The version of the engine that fills the template (the data.processor property).</summary>
		public virtual string getDataProcessorVersion()
		{
			return DataProcessorFactory.version(this);
		}

		/// <summary>True when the newer tag processor (DataNodeVisitor) fills the template.</summary>
		public virtual bool isTagProcessor2Enabled()
		{
			return getProperties().getString("data.processor").Contains("DataNodeVisitor");
		}

		/// <summary>Adds what the imports of a processing step recorded (tracked with setTrackImports or a debugger).</summary>
		public virtual void addImportInfo(List info)
		{
			if (importInfo == null)
				importInfo = new ArrayList();
			importInfo.addAll(info);
		}

		/// <summary>The imports recorded so far (ImportInfo), null when none are tracked.</summary>
		public virtual List getImportInfo()
		{
			return importInfo;
		}

		public static int checkTimeoutThrottled(ProcessReportAPI report, int countdown, int iterations)
		{
			// The check runs once every 'iterations' calls; the caller keeps the countdown.
			if (--countdown > 0)
				return countdown;
			if (report is ProcessReport)
				((ProcessReport)report).checkTimeout();
			return iterations;
		}

		// ---------------------------------------------------------------------------------------
		// licence

		/// <summary>The licence for this report (the one given by setLicense, else the configured one).</summary>
		/// <param name="forReport">true when a report runs on it: its licence daemon is started.</param>
		/// <exception cref="LicenseException">no licence (1), a licence that is refused, revoked (16)...</exception>
		public virtual LicenseKeyWrapper getLicenseForReport(bool forReport, string license)
		{
			return new LicenseChecker().getLicenseForReport(forReport, license);
		}

		/// <summary>
		/// A licence allows the OpenXML outputs of the template kinds it allows (bit 1 Word, 2 Excel,
		/// 4 PowerPoint, as for the templates).
		/// </summary>
		private void checkOutputFormat()
		{
			int mask;
			switch (getReportType())
			{
				case 1:
				case 8:
					mask = 1;
					break;
				case 9:
					mask = 2;
					break;
				case 10:
					mask = 4;
					break;
				default:
					return;
			}
			if ((keyWrapper.licenseKey.getTemplate() & mask) == 0)
				throw new LicenseException(25, "License does not include " + getReportTypeString() + " reports");
		}

		/// <summary>PDF/A output needs a production licence (not a test, dev, demo or otherwise restricted one).</summary>
		private void validatePdfACompatibleWithLicense()
		{
			if (isPdfA() && keyWrapper.license.isRestricted(keyWrapper.licenseKey))
				throw new LicenseException(32);
		}

		/// <summary>
		/// A licence-server key asks the server to authorize each report; the reply is awaited in
		/// processComplete. Other keys need no connection.
		/// </summary>
		private PhoneHomeWrapper.PhoneHomeConnection getPhoneHomeConnection(LicenseKey.Key licenseKey, LicenseKey license)
		{
			if (_dontCountMe || !keyWrapper.isLicenseServerKey())
				return null;
			phoneHomeMsgGuid = UUID.randomUUID().toString();
			return keyWrapper.authorizeRun(new StringBuilder().append("report ").append(getReportTypeString()).toString(), phoneHomeMsgGuid, false);
		}

		/// <summary>Counts the completed report and tells the licence daemon.</summary>
		private void endingReport()
		{
			if (_dontCountMe)
				return;
			keyWrapper.incrementTotalReportsToday();
			if (keyWrapper.getDaemon() != null)
				keyWrapper.getDaemon().endingReport();
		}

		/// <summary>
		/// PDF from a PowerPoint template goes through the PDFTron builder when no output builder was
		/// chosen (PDF/A and PDF/UA are made by the engine itself).
		/// </summary>
		private void applyDefaultPptxToPdfBuilder()
		{
			if (!(this is ProcessPdf) || !isTemplateTypePPTX() || isPdfA() || isPdfUA())
				return;
			if (outputBuilder == null || outputBuilder is SimpleOutputBuilderEngine)
				outputBuilder = new PDFTronOutputBuilder();
		}

		// ---------------------------------------------------------------------------------------
		// report steps

		/// <summary>processSetup for the template's own type.</summary>
		public virtual void processSetup()
		{
			processSetup(0);
		}

		public virtual long processComplete()
		{
			return processComplete(false);
		}

		/// <summary>
		/// Loads and parses a template, and breaks its text out into tags.
		/// </summary>
		/// <param name="template">the template</param>
		/// <param name="inputType">the template type (TEMPLATE_TYPE_*), 0 to find it from the content</param>
		/// <param name="destHdr">header of the document an imported template goes into (null for a report's template)</param>
		/// <param name="destBody">body of that document</param>
		/// <param name="removeUnused">remove the formats (styles...) the template does not use</param>
		/// <param name="encoding">encoding of a text (HTML) template</param>
		/// <param name="importStack">the import stack, for a debugger (null for a report's template)</param>
		/// <param name="useChildStyles">an imported template keeps its own styles</param>
		public virtual Document loadTemplate(InputStream template, int inputType, DocHeader destHdr, DocBody destBody, bool removeUnused, string encoding, string[] importStack, bool useChildStyles)
		{
			checkTimeout();
			// The type is found from the first bytes; they are read again by the parser.
			if (!template.markSupported())
				template = new BufferedInputStream(template);
			template.mark(1024);
			TemplateType type = TemplateType.guess(inputType & 0xff, template);
			template.reset();
			TemplateParser parser;
			if (type == TemplateType.html)
			{
				parser = destHdr == null ? new HtmlParser() : new HtmlParser(destHdr, destBody, encoding, useChildStyles);
			}
			else if (type == TemplateType.unknown || type == TemplateType.pdf)
			{
				throw new TemplateParseException(TemplateParseException.TYPE_NOT_OPENXML_FILE);
			}
			else
			{
				int fileType = 0;
				if (type == TemplateType.docx)
					fileType = TEMPLATE_TYPE_DOCX;
				else if (type == TemplateType.docm)
					fileType = TEMPLATE_TYPE_DOCM;
				else if (type == TemplateType.xlsx)
					fileType = TEMPLATE_TYPE_XLSX;
				else if (type == TemplateType.xlsm)
					fileType = TEMPLATE_TYPE_XLSM;
				else if (type == TemplateType.pptx)
					fileType = TEMPLATE_TYPE_PPTX;
				else if (type == TemplateType.pptm)
					fileType = TEMPLATE_TYPE_PPTM;
				parser = new OfficeMLParser(fileType, parseFlags);
			}
			parser.setProc(this);
			Document doc;
			try
			{
				parser.parse(template);
				doc = parser.getDocument();
			}
			finally
			{
				parser.close();
			}
			if (removeUnused)
				removeUnusedStyles(doc);
			checkTimeout();
			return BreakOutNodeVisitor.process(this, doc, debugHandler != null, importStack);
		}

		/// <summary>
		/// The styles the document does not use are removed from its header (the formats a report
		/// or a cleaned template would carry for nothing). A style is used when a paragraph, run or
		/// table names it, when it is a default style, and when a used style is based on it or links
		/// to it.
		/// </summary>
		private static void removeUnusedStyles(Document doc)
		{
			DocHeader header = doc.getHeader();
			DocIterator docIterator = new DocIterator(doc);
			while (docIterator.hasNext())
			{
				Element element = docIterator.next();
				if (element is ElementPara)
					markStyleUsed(header, ((ElementPara)element).getProps().getStyle());
				else if (element is ElementChar)
					markStyleUsed(header, ((ElementChar)element).getStyle());
				else if (element is net.obteren.document.element.table.ElementTable)
					markStyleUsed(header, ((net.obteren.document.element.table.ElementTable)element).getProps().getStyle());
			}
			ArrayList unused = new ArrayList();
			Iterator styles = header.getStyleMap().values().iterator();
			while (styles.hasNext())
			{
				ParaStyle style = (ParaStyle)styles.next();
				if (style.isDefaultStyle())
					markStyleUsed(header, style.getId());
			}
			styles = header.getStyleMap().values().iterator();
			while (styles.hasNext())
			{
				ParaStyle style = (ParaStyle)styles.next();
				if (!style.isUsed())
					unused.add(style.getId());
			}
			for (int i = 0; i < unused.size(); i++)
				header.getStyleMap().remove(unused.get(i));
		}

		private static void markStyleUsed(DocHeader header, string id)
		{
			ParaStyle style = id == null ? null : header.getStyle(id);
			if (style == null || style.isUsed())
				return;
			style.setUsed(true);
			markStyleUsed(header, style.getBasedOn());
			markStyleUsed(header, style.getLinkStyle());
		}

		/// <summary>
		/// Core of the report: fills the template with the data of the data sources (name to
		/// DataSourceProvider). May be called more than once, each call applying its data sources to
		/// what the previous calls left.
		/// </summary>
		[Signature("(Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datasource/DataSourceProvider;>;)V")]
		public virtual void processData(Map dataProviders)
		{
			if (!processSetupCalled || processCompleteCalled || processBatchInitCalled)
				throw new AlreadyProcessedException(3);
			processDataCalled = true;
			checkTimeout();
			Iterator it = dataProviders.values().iterator();
			while (it.hasNext())
			{
				DataSourceProvider provider = (DataSourceProvider)it.next();
				provider.setProperties(properties);
				provider.setParameters(parameters);
			}
			numDatasources += dataProviders.size();
			// With an external builder, the data goes into the OpenXML report it converts.
			if (buildUsingExternalOutputBuilder() && intermediateReport != null && !(this is ProcessOpenXml))
			{
				intermediateReport.processData(dataProviders);
				return;
			}
			Document document;
			try
			{
				document = DataProcessorFactory.process(null, dataProviders, docToken, this, null, null, phoneHomeStats, errorHandler);
			}
			catch (TableForEachExpansionHandlerException ex)
			{
				throw new DataSourceException(ex.getMessage(), ex, DataSourceException.UNKNOWN);
			}
			docToken.close();
			docToken = document;
			checkTimeout();
		}

		/// <summary>
		/// Runs the whole report at once: setup, the data source given to the constructor (if any)
		/// and completion.
		/// </summary>
		public virtual void process()
		{
			processSetup();
			if (dataSource != null)
				processData(dataSource, "");
			processComplete();
			if (closeOutWhenDone)
				@out.close();
		}

		// ---------------------------------------------------------------------------------------
		// template metrics, clean

		public static TemplateInfo getTemplateMetrics(InputStream file, bool quiet)
		{
			return getTemplateMetrics(file, quiet, null);
		}

		/// <summary>
		/// The data sources, variables, tags and settings a template uses (no data is applied and no
		/// output is made).
		/// </summary>
		/// <param name="quiet">no start-up banner on the console</param>
		/// <param name="countUsage">the run counts as a report for the licence</param>
		/// <param name="license">the licence to use, null for the configured one</param>
		public static TemplateInfo getTemplateMetrics(InputStream file, bool quiet, bool countUsage, string license)
		{
			_init(quiet);
			ProcessTxt processTxt = new ProcessTxt(file);
			processTxt.setDontCountMe(!countUsage);
			if (!StringUtils.isNullOrEmpty(license))
				processTxt.setLicense(license);
			processTxt.setLayoutDocument(false);
			// The AutoTag data the template keeps (its data source profiles and variables) is read too.
			processTxt.parseFlags = net.obteren.format.TemplateParser.__Fields.PARSE_FLAG_WR_DATA;
			processTxt.processSetup();
			return GetVarsNodeVisitor.process(processTxt.docToken);
		}

		/// <summary>
		/// Cleans a template: its tags are parsed and checked (errors are collected, not thrown),
		/// the selects of the given data sources are cleaned and the template is written again as
		/// cleanedType with its tags in tagStyle.
		/// </summary>
		/// <param name="cleanedType">TEMPLATE_TYPE_DOCX/DOCM, XLSX/XLSM or PPTX/PPTM</param>
		/// <param name="removeUnused">remove the formats the template does not use</param>
		/// <param name="tagStyle">TAG_STYLE_TEXT, TAG_STYLE_FIELD, TAG_STYLE_FIELD_2007 or 3 (content controls)</param>
		/// <param name="datasources">the data sources whose selects are cleaned (may be null)</param>
		/// <param name="paramMode">how SQL selects take parameters (0 substitution, 1 parameters, 2 always parameters)</param>
		/// <param name="templateVersion">the version the template was made with (report.template.version), -1 if not known</param>
		/// <param name="fixEvals">clean the evaluated selects ("=...") too</param>
		/// <returns>the errors found (CleanTemplateError)</returns>
		[Signature("(Ljava/io/InputStream;Ljava/io/OutputStream;IZI[Lnet/obteren/xmlreport/ProcessReport$CleanDatasource;IIZ)Ljava/util/List<Lnet/obteren/xmlreport/errorhandling/CleanTemplateError;>;")]
		public static List clean(InputStream template, OutputStream cleanedStream, int cleanedType, bool removeUnused, int tagStyle, CleanDatasource[] datasources, int paramMode, int templateVersion, bool fixEvals)
		{
			_init(true);
			ProcessReport proc;
			switch (cleanedType)
			{
				case TEMPLATE_TYPE_DOCX:
				case TEMPLATE_TYPE_DOCM:
					proc = new ProcessDocx(template, cleanedStream);
					break;
				case TEMPLATE_TYPE_XLSX:
				case TEMPLATE_TYPE_XLSM:
					proc = new ProcessXlsx(template, cleanedStream);
					break;
				case TEMPLATE_TYPE_PPTX:
				case TEMPLATE_TYPE_PPTM:
					proc = new ProcessPptx(template, cleanedStream);
					break;
				default:
					throw new IllegalArgumentException("clean(): cleanedType " + cleanedType + " is not a DOCX, XLSX or PPTX type");
			}
			proc.behx = true;
			proc.setDontCountMe(true);
			proc.getProperties().set("report.remove-unused-formats", removeUnused);
			proc.getProperties().setApiInt("write.tags", tagStyle);
			// A version below 1 is not known: the template is read as one of this version.
			if (templateVersion > 0)
				proc.getProperties().set("report.template.version", templateVersion);
			proc.processSetup();
			if (datasources != null && datasources.Length > 0)
				proc.cleanSelects(datasources, paramMode, fixEvals);
			proc.writeCleanedTags();
			proc.processComplete();
			return proc.cleanTemplateErrors;
		}

		/// <summary>
		/// The tags of a cleaned template go back into it in the tag style asked for (write.tags), in
		/// place of the data no report applied: a Word report writes field (1) and field-plus (2) as an
		/// AUTOTEXTLIST field with the tag in its \t switch, as the template parser reads a tag field,
		/// showing the kind of tag ([out]) or what it selects ([name]), and content (3) as a content
		/// control; text (0), and every style in the other reports, as the tag's text (which an Excel
		/// report writes as an autotag macro unless the style is text).
		/// </summary>
		private void writeCleanedTags()
		{
			int style = getWriteTags();
			bool word = getReportType() == TEMPLATE_TYPE_DOCX;
			DocIterator docIterator = new DocIterator(docToken);
			while (docIterator.hasNext())
			{
				BaseTag tag = docIterator.next() as BaseTag;
				if (tag == null)
					continue;
				if (word && style == 3)
				{
					docIterator.set(new net.obteren.document.element.content_control.ElementContentControlTag(tag));
				}
				else if (word && (style == 1 || style == 2))
				{
					ListBody shown = new ListBody();
					shown.add(new ElementText(tag.toDisplay(style == 1 ? BaseTag.TAG_DISPLAY_TAG : BaseTag.TAG_DISPLAY_SELECT)));
					docIterator.set(new net.obteren.document.element.field.ElementFieldTag(false, "AUTOTEXTLIST \\t \"" + tag.toText() + "\"", shown));
				}
				else
				{
					docIterator.set(new ElementText(tag.toText()));
				}
			}
		}

		/// <summary>
		/// Cleans the selects of the tags of the given data sources whose smart quote is on: the
		/// typographic quotes a word processor puts in place of ' and " become plain quotes again, and
		/// the quotes around a ${var} that goes into the select as a parameter are removed (the data
		/// source quotes a parameter itself): in mode 2 every ${var}, in mode 1 those whose name does
		/// not start with '_' (those are written into the select's text, as in mode 0). A select that
		/// is evaluated ("=...") is cleaned only with fixEvals. For SQL data sources the parameter mode
		/// is set (sql.parameters).
		/// </summary>
		/// <param name="arrDatasources">the data sources; a name of "" stands for the tags that name no data source</param>
		/// <param name="mode">parameter mode (0 substitution, 1 parameters, 2 always parameters)</param>
		/// <param name="fixEvals">clean the evaluated selects too</param>
		public virtual void cleanSelects(CleanDatasource[] arrDatasources, int mode, bool fixEvals)
		{
			if (!processSetupCalled || processCompleteCalled)
				throw new AlreadyProcessedException(2);
			HashMap byName = new HashMap();
			for (int i = 0; i < arrDatasources.Length; i++)
			{
				byName.put(arrDatasources[i].getName() == null ? "" : arrDatasources[i].getName(), arrDatasources[i]);
				if (arrDatasources[i].getType() == CleanDatasource.SQL)
					getProperties().setApiInt("sql.parameters", mode);
			}
			DocIterator docIterator = new DocIterator(docToken);
			while (docIterator.hasNext())
			{
				Element element = docIterator.next();
				BaseTag tag = element as BaseTag;
				if (element is IElementWithTag)
					tag = ((IElementWithTag)element).getTag();
				if (tag == null)
					continue;
				CleanDatasource ds = (CleanDatasource)byName.get(tag.getDatasource());
				string select = (string)tag.getAttributes().get("select");
				if (ds == null || !ds.isSmartQuote() || select == null || (!fixEvals && select.StartsWith("=")))
					continue;
				string clean = select.Replace('\u2018', '\'').Replace('\u2019', '\'').Replace('\u201C', '"').Replace('\u201D', '"');
				if (mode != BaseTag.PARAM_MODE_SUBSTITUTION)
					clean = global::System.Text.RegularExpressions.Regex.Replace(clean, "(['\"])(\\$\\{([^}]*)\\})\\1",
						m => mode == BaseTag.PARAM_MODE_PARAMS && m.Groups[3].Value.StartsWith("_") ? m.Value : m.Groups[2].Value);
				if (clean != select)
					tag.setAttribute("select", clean);
			}
		}

		// ---------------------------------------------------------------------------------------
		// nested types

		/// <summary>Finds and checks the licence a report runs on.</summary>
		public sealed class LicenseChecker : java.lang.Object
		{
			/// <summary>
			/// The licence: the one given (licence text), else the configured one (KeyWrapper). With no
			/// licence, LicenseException 1. A licence is authorized once (LicenseKeyWrapper) and then
			/// kept for later reports; a revoked certificate is refused (16).
			/// </summary>
			/// <param name="forReport">true when a report runs on it: its licence daemon is started.</param>
			/// <param name="license">licence text, null or "" for the configured licence.</param>
			public LicenseKeyWrapper getLicenseForReport(bool forReport, string license)
			{
				string cacheKey = StringUtils.isNullOrEmpty(license) ? "" : license;
				LicenseKeyWrapper wrapper;
				lock (cacheLicenseKeys)
				{
					wrapper = (LicenseKeyWrapper)cacheLicenseKeys.get(cacheKey);
					if (wrapper == null)
					{
						LicenseKey licenseKey;
						if (cacheKey.Length == 0)
							licenseKey = KeyWrapper.getLicense();
						else
							licenseKey = LicenseKey.getLicense(new ByteArrayInputStream(java.lang.String.instancehelper_getBytes(license)), ObriTro.getProperty("wr.application"));
						if (licenseKey == null)
							throw new LicenseException(1);
						wrapper = LicenseKeyWrapper.getLicense(licenseKey);
						if (LicenseKeyChecker.isRevoked(wrapper.license.getCertId()))
						{
							ProcessReport.statLine(ObriTro.getResource("error.exception", "License revoked"), true);
							throw new LicenseException(16);
						}
						cacheLicenseKeys.put(cacheKey, wrapper);
					}
				}
				if (forReport && !wrapper.isLicenseServerKey())
					wrapper.startDaemon();
				return wrapper;
			}
		}

		/// <summary>What a report used, sent with its usage to the licence server.</summary>
		public sealed class PhoneHomeStats : java.lang.Object
		{
			public int numDatasources;

			public int numTemplateImports;

			public int numTags;

			private int numCharts;

			/// <summary>The data source kinds, each followed by ';'.</summary>
			public string datasourceTypes = "";

			public void incrementChartsCount()
			{
				numCharts++;
			}

			public int getNumCharts()
			{
				return numCharts;
			}

			public int getNumTags()
			{
				return numTags;
			}

			public string getDatasourceTypes()
			{
				return datasourceTypes;
			}
		}

		/// <summary>The XML document the data of a report is written to (setDataMode).</summary>
		public sealed class DataWriter : java.lang.Object
		{
			private readonly ITinyWriteDocument document;

			private readonly ITinyWriteElement root;

			internal DataWriter(ITinyWriteDocument document, ITinyWriteElement root)
			{
				this.document = document;
				this.root = root;
			}

			public ITinyWriteDocument getDocument()
			{
				return document;
			}

			/// <summary>The root element the data elements are added to.</summary>
			public ITinyWriteElement getRoot()
			{
				return root;
			}
		}

		/// <summary>A data source whose selects clean() cleans.</summary>
		public sealed class CleanDatasource : java.lang.Object
		{
			/// <summary>Data source kinds.</summary>
			public const int JSON = 0;
			public const int ODATA = 1;
			public const int SQL = 2;
			public const int XML = 3;

			private readonly int type;

			private readonly string name;

			private readonly bool smartQuote;

			/// <param name="type">JSON, ODATA, SQL or XML</param>
			/// <param name="name">the data source name the tags use ("" for the tags that name none)</param>
			/// <param name="smartQuote">clean its selects (typographic quotes, quotes around a ${var} that is a parameter)</param>
			public CleanDatasource(int type, string name, bool smartQuote)
			{
				this.type = type;
				this.name = name;
				this.smartQuote = smartQuote;
			}

			public int getType()
			{
				return type;
			}

			public string getName()
			{
				return name;
			}

			public bool isSmartQuote()
			{
				return smartQuote;
			}
		}

		/// <summary>Waits, on its own thread, for the licence server's answer to a usage update.</summary>
		private sealed class FlexRequestCompleteTask : java.lang.Object, java.lang.Runnable
		{
			private readonly PhoneHomeWrapper.PhoneHomeConnection connection;

			internal FlexRequestCompleteTask(PhoneHomeWrapper.PhoneHomeConnection connection)
			{
				this.connection = connection;
			}

			public void run()
			{
				handleLicenseQueryResponse(connection);
			}
		}
	}
}
