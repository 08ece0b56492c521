/*
 * Builds an output document by walking a template with a visitor that resolves its tags against
 * data sources. process creates a Document that shares the template's header and a visitor bound
 * either to a calling processor or to a set of data providers. It then feeds every template
 * element to the visitor, taking over any replacement iterator the visitor returns. After the walk
 * it fills ${...} tokens in batch parameters from the batch node, closes the visitor and
 * post-processes the result. findPods runs the same walk in a collecting mode, and
 * mergePodDocumentStyles hands a pod document to a DocumentImporter that uses a fresh visitor only
 * as its context.
 */
using java.io;
using java.lang;
using java.text;
using java.util;
using java.util.concurrent;

using net.obteren.chart.chartml;
using net.obteren.datasource;
using net.obteren.debug;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.format;
using net.obteren.report.data;
using net.obteren.report.data.exception;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.enums;
using net.obteren.xmlreport.errorhandling;
using net.obteren.xmlreport.xsnv;
using net.obteren.xmlreport.xsnv.processor;

namespace net.obteren.xmlreport
{
	public partial class XmlSubNodeVisitor : java.lang.Object, DataProcessor, DataContext, NodeVisitor
	{
		private static Logger log;

		private static bool isInline;

		private List providers;

		private ProcessReportAPI proc;

		private ReportProperties properties;

		/// <summary>
		/// The process method pushes the batch node here before the walk, so tags resolve against
		/// it, and pops it after batch parameters are filled.
		/// </summary>
		public NodeStack nodeStack;

		private DocIterator sectionSnapshot;

		private PopulateChartXml pcx;

		private bool ifRemoveEmptyRow;

		private bool removeNestedForeachWithIf;

		private bool skipIfBlock;

		private int skipIfBlockLevel;

		private bool skipCaseBlock;

		private bool skipSwitchCells;

		private int numSlideBreak;

		private int listForEachIterationOn;

		private ListIndexProperty previousListIndexProp;

		private int prevListIndex;

		private ErrorHandler errorHandler;

		private BaseTag skipThisIf;

		private int skipThisIfCellInd;

		private int skipThisIfRowInd;

		private int currentBlockNestLevel;

		private TextModeSetting expandOutSetting;

		private bool useParentFormat;

		private DocBody priorToImportBody;

		private int dpiImages;

		private static bool selectTestClassic;

		private List openDataIterators;

		private VMergeHandler vMerge;

		private TemplateImportUtils templateImportUtils;

		private Map pendingImports;

		private List inlineImportSheets;

		private bool blockToLeftOfAnotherBlockForeach;

		private DocIterator liCache;

		private Set forEachTagsOutsideTableProcess;

		public int importDepth;

		private Map dataProviders;

		private ProcessReport procReport;

		private ProcessReport.PhoneHomeStats phoneHomeStats;

		private Locale locale;

		private Document destDoc;

		private DocHeader destHdr;

		private DocBody destBody;

		public int nestLevel;

		internal UdtUpdate[] udts;

		private bool findPodsMode;

		private ArrayList foundPodsList;

		public DebugCommand debugCommand;

		private BaseTag debugTagOn;

		public ObterenDocument debugTemplate;

		public XmlSubNodeVisitor.RemoveParaSetting removePara;

		private int tocFieldDepth;

		private int indexFieldDepth;

		private BaseTag tagOn;

		private java.util.Stack pptxSectionToReplace;

		private java.util.Stack pptxSectionToReplaceItWith;

		private IElementForm prevForm;

		private DocumentPosition docPosBody;

		private DocumentPosition docPosHeader;

		/// <summary>
		/// Stamped onto a TagException or DataSourceException when the walk fails, so the error
		/// points at the template position being processed.
		/// </summary>
		private DocumentPosition docPosOn;

		internal DateFormat format;

		private bool canDeleteLastRow;

		/// <summary>
		/// A non-null list is handed to the ProcessReport through addImportInfo after a successful
		/// walk.
		/// </summary>
		public List importInfo;

		public List importInfoStack;

		private LinkedList listDataXmlElements;

		/// <summary>
		/// Starting count given to ProcessReport.checkTimeoutThrottled, which returns the updated
		/// count for the next call.
		/// </summary>
		private static int TIME_CHECK_ITER;

		private int timeCheck;

		public DocumentStack documentStack;

		private java.util.Stack switchResultOn;

		private Map switchSections;

		private bool endOuterLegacyFE;

		private bool hasSomeEmptyRows;

		private static string[] extDocs;

		private static string[] extBitmaps;

		private ConcurrentLinkedDeque macroStatePool;

		public static Document process(DataProcessor caller, Map dataProviders, Document src, ProcessReport proc, DataSourceIterator batchIterator, Map batchParameters, ProcessReport.PhoneHomeStats phoneHomeStats, ErrorHandler errorHandler)
		{

			if (XmlSubNodeVisitor.log.isInfoEnabled())
			{
				XmlSubNodeVisitor.log.info(String.format("Data processor: %s", new object[]
				{
					proc.getDataProcessorVersion()
				}));
			}
			// Only a top-level run with no calling processor registers the data source names for
			// verification.
			if (caller == null && errorHandler.isVerifyOn())
			{
				errorHandler.setDataSources(dataProviders.keySet());
			}
			if (XmlSubNodeVisitor.log.isInfoEnabled() && dataProviders != null)
			{
				StringBuilder datasources = new StringBuilder("Applying datasources [");
				Iterator iterator = dataProviders.entrySet().iterator();

				while (iterator.hasNext())
				{
					Map.Entry entry = (Map.Entry)iterator.next();
					datasources.append((string)entry.getKey()).append('=').append(Object.instancehelper_getClass(entry.getValue()).getSimpleName()).append(';');
				}
				// Turns the final ';' into the closing bracket, so "[a=X;b=Y;" becomes
				// "[a=X;b=Y]".
				datasources.setCharAt(datasources.length() - 1, ']');
				XmlSubNodeVisitor.log.info(datasources.toString());
			}
			AssertDocBody.verify(src);
			// The new document reuses the template's header, and the visitor writes the body.
			Document doc = new Document(src.getHeader());
			XmlSubNodeVisitor visitor;
			// With a caller, the visitor is built from that caller. Without one, it gets the
			// providers, stats and error handler directly.
			if (caller != null)
			{
				visitor = new XmlSubNodeVisitor(caller, doc, proc);
			}
			else
			{
				visitor = new XmlSubNodeVisitor(dataProviders, doc, proc, phoneHomeStats, errorHandler);
			}
			try
			{
				IDebugHandler debugHandler = proc.getDebugHandler();
				DataSourceNode node = null;
				if (batchIterator != null)
				{
					// Only the batch iterator's next node is consumed, and it is pushed together
					// with the iterator tag's data source.
					node = (DataSourceNode)batchIterator.next();
					visitor.nodeStack.pushNodeStack(node, batchIterator.getTag().getDatasource());
				}
				if (debugHandler != null)
				{
					visitor.debugTemplate = new ObterenDocument(src);
					// The debugger is started with the first provider from the map's values.
					DataSourceProvider datasource = (DataSourceProvider)dataProviders.values().iterator().next();
					DebugDatasourceState.Variable[] vars = DebugDatasourceState.Variable.factory(proc.getParameters());
					visitor.debugCommand = debugHandler.datasourceStart(datasource, new DebugDatasourceState(vars), null, visitor.debugTemplate, null);
					// An execute value of 0 from the debugger ends the run with a DebugException
					// before any element is visited.
					if (visitor.debugCommand.getExecute() == 0)
					{
						throw new DebugException(0);
					}
				}
				ObterenException failure = null;
				try
				{
					int throttle = XmlSubNodeVisitor.TIME_CHECK_ITER;
					DocIterator docIterator = new DocIterator(src);
					while (docIterator.hasNext())
					{
						Element element = docIterator.next();
						throttle = ProcessReport.checkTimeoutThrottled(proc, throttle);
						if (errorHandler.isVerifyOn())
						{
							errorHandler.verify(element);
						}
						// When accept returns an iterator, the walk continues from it. A null
						// result keeps the current iterator.
						DocIterator nextIterator = element.accept(visitor, docIterator, 0);
						if (nextIterator != null)
						{
							docIterator = nextIterator;
						}
					}
				}
				catch (TagException ex)
				{
					failure = ex;
				}
				catch (DataSourceException ex)
				{
					failure = ex;
				}
				// Both caught exception types get the same handling: position stamped, debugger
				// notified with the output so far, visitor aborted, then rethrown. Other
				// exceptions except timeouts leave without abort.
				if (failure != null)
				{
					failure.setDocPos(visitor.docPosOn);
					if (debugHandler != null)
					{
						debugHandler.exceptionHit(failure, new ObterenDocument.Tag(visitor.debugTagOn), visitor.debugTemplate, new ObterenDocument(visitor.destDoc));
					}
					visitor.abort();
					throw failure;
				}

				if (visitor.importInfo != null)
				{
					proc.addImportInfo(visitor.importInfo);
				}
				if (node != null)
				{
					if (batchParameters != null)
					{
						// Each non-empty parameter value has its ${...} tokens replaced with
						// values read from the batch node.
						Iterator itt = batchParameters.entrySet().iterator();
						while (itt.hasNext())
						{
							Map.Entry parameter = (Map.Entry)itt.next();
							string text = (string)parameter.getValue();
							if (!StringUtils.isNullOrEmpty(text))
							{
								StringBuilder sb = new StringBuilder(text);
								int start = 0;
								int paramThrottle = XmlSubNodeVisitor.TIME_CHECK_ITER;
								for (;;)
								{
									paramThrottle = ProcessReport.checkTimeoutThrottled(proc, paramThrottle);
									// start is not moved after a replacement, so the next search
									// begins again at the same place. With "Q ${n}" and n = 7, the
									// text becomes "Q 7" and the next search finds nothing.
									int varStart = sb.indexOf("${", start);
									if (varStart == -1)
									{
										break;
									}
									// A "${" with no later "}" ends the scan and leaves the rest
									// unchanged.
									int varEnd = sb.indexOf("}", varStart);
									if (varEnd == -1)
									{
										break;
									}
									// The token is XML-escaped because it is placed inside the
									// attribute of an out tag built from markup.
									string select = org.apache.commons.lang3.StringEscapeUtils.escapeXml("'" + sb.substring(varStart, varEnd + 1));
									OutTag outTag = (OutTag)BaseTag.factory("<wr:out select='" + select + "'/>", 0, false);
									object value = node.getOut(outTag, visitor.nodeStack.getArray(), LocaleUtils.getSpecifiedLocaleForDataRetrieval(visitor.procReport, visitor.locale), visitor.getMacroState());
									if (value != null)
									{
										sb.replace(varStart, varEnd + 1, Object.instancehelper_toString(value));
									}
									else
									{
										// When the node has no value, the token is kept and the
										// search resumes after its "}".
										start = varEnd + 1;
									}
								}
								parameter.setValue(sb.toString());
							}
						}
					}
					// Pops the node pushed before the walk, then closes it, once all batch
					// parameters are done.
					visitor.nodeStack.popNodeStack();
					node.close();
				}
				// The output document is read only after the visitor is closed.
				visitor.close();
				doc = visitor.getDestDoc();
				doc.postDataProcess();
				doc.clearAllElementsCache();
				AssertDocBody.verify(doc);
				return doc;
			}
			catch (TimeoutException)
			{
				// A timeout aborts the visitor before the exception goes up.
				visitor.abort();
				throw;
			}
		}

		/// <summary>
		/// Walks the template in find-pods mode and returns what the visitor collected, without
		/// producing output. As in the report walk, a null accept result keeps the current iterator.
		/// </summary>
		public static List findPods(ProcessReportAPI proc, Document src)
		{

			Document doc = new Document(src.getHeader());
			// An empty update array is given because no output is kept from this walk.
			XmlSubNodeVisitor xmlSubNodeVisitor = new XmlSubNodeVisitor(proc, doc, new UdtUpdate[0]);
			// The mode must be on before the walk so that accept calls add to foundPodsList.
			xmlSubNodeVisitor.findPodsMode = true;
			xmlSubNodeVisitor.foundPodsList = new ArrayList();
			try
			{
				DocIterator docIterator = new DocIterator(src);
				while (docIterator.hasNext())
				{
					Element element = docIterator.next();
					docIterator = element.accept(xmlSubNodeVisitor, docIterator, 0) ?? docIterator;
				}
				xmlSubNodeVisitor.close();
			}
			catch (TableForEachExpansionHandlerException ex)
			{
				string message = Throwable.instancehelper_getMessage(ex);
				// Expansion failures reach callers as a DataSourceException with the UNKNOWN code
				// and the original message.
				throw new DataSourceException(message, ex, DataSourceException.UNKNOWN);
			}
			return xmlSubNodeVisitor.foundPodsList;
		}

		public static Document mergePodDocumentStyles(ProcessReport processReport, Document src, InputStream podDocument, bool useChildStyles)
		{
			// The child-styles choice is passed on to mergePodDocument as its style-merge flag.
			int mergeStyles = useChildStyles ? 1 : 0;
			Document dest = new Document(src.getHeader());
			// This visitor never walks anything here. It only gives the importer access to the
			// report and the destination document.
			XmlSubNodeVisitor parentVisitor = new XmlSubNodeVisitor(processReport, dest, null);
			DocumentImporter documentImporter = new DocumentImporter(parentVisitor);
			// The pod is imported with FULL strip mode, and the final argument is false.
			return documentImporter.mergePodDocument(src, podDocument, ImportTag.StripMode.FULL, mergeStyles != 0, false);
		}
	}
}
