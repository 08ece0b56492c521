/*
 * Builds the visitor that writes template content into a destination Document, and handles the
 * template elements that are not tags. Both constructors set up the same working state. The
 * protected one registers each named data source provider, pushes its root node onto the node
 * stack and, in data mode, adds one element per source under the data writer's root. The private
 * one takes UDT updates and starts with no providers. processNonTagElement keeps the document
 * position and the import-info tree in step with each element before passing it to processElement,
 * and close ends any open bookmark, pops the run pushed at construction and closes data
 * connections.
 */
using System;
using IKVM.Attributes;
using net.obteren.tags;
using net.obteren.xmlreport.errorhandling;
using net.obteren.xmlreport.xsnv;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.util.xml;
using net.obteren.datasource;
using net.obteren.util;
using net.obteren.env;
using net.obteren.env.xml;

namespace net.obteren.xmlreport
{
    public partial class XmlSubNodeVisitor
    {
        /// <summary>
        /// dataProviders is keyed by data source name. A TinyException raised while building the
        /// data-mode elements is rethrown as a DataSourceException with the UNKNOWN code.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        protected internal XmlSubNodeVisitor(java.util.Map dataProviders, Document destDoc, ProcessReportAPI proc, ProcessReport.PhoneHomeStats phoneHomeStats, ErrorHandler errorHandler)
        {
            this.providers = null;
            this.sectionSnapshot = null;
            this.pcx = new net.obteren.chart.chartml.PopulateChartXml();
            this.skipIfBlock = false;
            this.skipIfBlockLevel = 0;
            this.skipCaseBlock = false;
            this.skipSwitchCells = false;
            this.numSlideBreak = 0;
            this.listForEachIterationOn = -1;
            this.previousListIndexProp = null;
            this.prevListIndex = -1;
            // The default handler stays in place unless a non-null errorHandler is passed; the
            // check is at the end of the constructor.
            this.errorHandler = new ErrorHandler();
            // Placeholder only: it is overwritten from the default.image.dpi property once
            // properties have been read.
            this.dpiImages = 96;
            this.openDataIterators = new java.util.ArrayList();
            this.vMerge = new VMergeHandler();
            this.templateImportUtils = new TemplateImportUtils();
            this.pendingImports = new java.util.HashMap();
            this.inlineImportSheets = new java.util.ArrayList();
            this.blockToLeftOfAnotherBlockForeach = false;
            this.liCache = null;
            this.forEachTagsOutsideTableProcess = new java.util.HashSet();
            this.importDepth = 0;
            this.nestLevel = 0;
            this.findPodsMode = false;
            this.tocFieldDepth = 0;
            this.indexFieldDepth = 0;
            this.pptxSectionToReplace = new java.util.Stack();
            this.pptxSectionToReplaceItWith = new java.util.Stack();
            this.docPosBody = new net.obteren.format.DocumentPosition();
            this.docPosHeader = new net.obteren.format.DocumentPosition();
            // Positions start on the body; header elements switch docPosOn to docPosHeader until
            // the header ends.
            this.docPosOn = this.docPosBody;
            this.format = new java.text.SimpleDateFormat("yyyy-MM-dd'T'HH:mm:ss.SSS");
            this.canDeleteLastRow = false;
            this.importInfoStack = new java.util.ArrayList();
            this.bookmarkOn = null;
            this.timeCheck = XmlSubNodeVisitor.TIME_CHECK_ITER;
            this.documentStack = new DocumentStack();
            this.switchResultOn = new java.util.Stack();
            this.switchSections = new java.util.HashMap();
            this.previouslyEndedSwitch = null;
            this.endOuterLegacyFE = false;
            // Pool that getMacroState draws from before building a new ObterenMacroState.
            this.macroStatePool = new java.util.concurrent.ConcurrentLinkedDeque();
            this.proc = proc;
            // properties is assigned here, ahead of the default.image.dpi lookup below.
            this.properties = proc.getProperties();
            this.dataProviders = dataProviders;
            this.expandOutSetting = this.getExpandOutText();
            this.useParentFormat = this.isUseParentFormat();
            this.dpiImages = this.properties.getInt("default.image.dpi");
            this.phoneHomeStats = phoneHomeStats;
            // Adds to whatever count the shared stats object already holds, so stats can
            // accumulate across visitors.
            phoneHomeStats.numDatasources += dataProviders.size();
            java.util.Iterator providerIterator = dataProviders.values().iterator();
            while (providerIterator.hasNext())
            {
                DataSourceProvider dataSourceProvider = (DataSourceProvider) providerIterator.next();
                // Each provider name is appended followed by ';', so providers named A and B add
                // "A;B;" to the existing text.
                phoneHomeStats.datasourceTypes = new java.lang.StringBuilder().append(phoneHomeStats.datasourceTypes).append(dataSourceProvider.getDatasourceName()).append(';').toString();
            }
            this.nodeStack = new NodeStack();
            java.util.Iterator entryIterator = dataProviders.entrySet().iterator();
            while (entryIterator.hasNext())
            {
                java.util.Map.Entry entry = (java.util.Map.Entry) entryIterator.next();
                // Every provider's root node is pushed under its map key, in the map's iteration
                // order.
                this.nodeStack.pushNodeStack(((DataSourceProvider) entry.getValue()).getRootNode(), (string) entry.getKey());
            }
            this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NO;
            this.destDoc = destDoc;
            this.destHdr = destDoc.getHeader();
            this.destBody = new DocBody(destDoc);
            // proc must actually be a ProcessReport; the cast fails for any other ProcessReportAPI
            // implementation.
            this.procReport = (ProcessReport) proc;
            this.initLocale(proc, destDoc);
            // importInfo is only created when imports are tracked or a debug handler exists.
            // Otherwise it stays null, and the import start and end cases skip all import-info
            // bookkeeping.
            if (proc.isTrackImports() || this.procReport.getDebugHandler() != null)
                this.importInfo = new java.util.ArrayList();
            // Base run level for the body; close pops it, so close must be called once processing
            // finishes.
            this.documentStack.pushStackRun(false);
            this.sectOn = destDoc.getHeader().getSection();
            try
            {
                // For any nonzero data mode the list starts with the data writer's root, followed
                // by one child element per data source.
                if (proc.getDataMode() != 0)
                {
                    this.listDataXmlElements = new java.util.LinkedList();
                    this.listDataXmlElements.add(((ProcessReport) proc).getDataWriter().getRoot());
                    java.util.Iterator dataEntryIterator = dataProviders.entrySet().iterator();
                    while (dataEntryIterator.hasNext())
                    {
                        java.util.Map.Entry entry = (java.util.Map.Entry) dataEntryIterator.next();
                        // If the name reduces to an empty string after being made element-safe,
                        // the element is named "datasource" instead.
                        string v = StringUtils.makeSafeElementName((string) entry.getKey());
                        if (v.Length == 0)
                            v = "datasource";
                        ITinyWriteElement element = ((ProcessReport) proc).getDataWriter().getRoot().addElement(v);
                        this.listDataXmlElements.add(element);
                    }
                }
            }
            catch (TinyException ex)
            {
                throw new DataSourceException(ex.getMessage(), ex, DataSourceException.UNKNOWN);
            }
            // Returning early keeps the default ErrorHandler created above.
            if (errorHandler == null)
                return;
            this.errorHandler = errorHandler;
        }

        /// <summary>
        /// Closes data connections and logs any Java exception instead of propagating it, so this
        /// step never throws.
        /// </summary>
        private void abort()
        {
            try
            {
                this.closeDataConnections();
            }
            catch (java.lang.Exception ex)
            {
                log.error(ex.getMessage(), ex);
            }
        }

        /// <summary>
        /// Reuses a pooled state when one is available, refreshing its XML type and attributes from
        /// the current tag. A new state is built from tagOn and the event handler only when the
        /// pool is empty. With no current tag, a pooled state gets type 0 and keeps its earlier
        /// attributes.
        /// </summary>
        public virtual ObterenMacroState getMacroState()
        {
            if (this.macroStatePool.size() == 0)
                return new ObterenMacroState(this.tagOn, this.procReport.getEventHandler());
            ObterenMacroState obterenMacroState = (ObterenMacroState) this.macroStatePool.pop();
            if (this.tagOn != null)
            {
                obterenMacroState.setXmlType(this.tagOn.getXmlType());
                obterenMacroState.setAttributes(this.tagOn.getAttributes());
            }
            else
            {
                TRAP.trap();
                obterenMacroState.setXmlType(0);
            }
            return obterenMacroState;
        }

        /// <summary>
        /// Order matters. The open bookmark is ended first, with a null iterator, while the base
        /// run is still on the stack. The run pushed by the constructor is popped next, and the
        /// data connections are closed last.
        /// </summary>
        [Throws(new string[] {"net.obteren.tags.TagException", "net.obteren.env.DataSourceException", "net.obteren.env.OutputLimitationException", "java.io.IOException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException", "net.obteren.report.data.exception.TableForEachExpansionHandlerException"})]
        public virtual void close()
        {
            if (this.bookmarkOn != null)
            {
                this.processElement(null, new ElementMarkEnd(this.bookmarkOn), true);
                this.bookmarkOn = null;
            }
            this.documentStack.popStackRun();
            this.closeDataConnections();
            if (log.isDebugEnabled())
                log.debug(new java.lang.StringBuilder().append("Successfully completed applying datasource to document ").append(this.destHdr.getTitle()).toString());
        }

        public virtual Document getDestDoc()
        {
            return this.destDoc;
        }

        /// <summary>
        /// Gets the same defaults as the other constructor, but with an empty provider map, a fresh
        /// stats object and the given UDT updates. No node is pushed, no data-mode elements are
        /// built, importInfo stays null, and the default error handler is kept.
        /// </summary>
        private XmlSubNodeVisitor(ProcessReportAPI proc, Document doc, UdtUpdate[] udts)
        {
            this.providers = null;
            this.sectionSnapshot = null;
            this.pcx = new net.obteren.chart.chartml.PopulateChartXml();
            this.skipIfBlock = false;
            this.skipIfBlockLevel = 0;
            this.skipCaseBlock = false;
            this.skipSwitchCells = false;
            this.numSlideBreak = 0;
            this.listForEachIterationOn = -1;
            this.previousListIndexProp = null;
            this.prevListIndex = -1;
            this.errorHandler = new ErrorHandler();
            this.dpiImages = 96;
            this.openDataIterators = new java.util.ArrayList();
            this.vMerge = new VMergeHandler();
            this.templateImportUtils = new TemplateImportUtils();
            this.pendingImports = new java.util.HashMap();
            this.inlineImportSheets = new java.util.ArrayList();
            this.blockToLeftOfAnotherBlockForeach = false;
            this.liCache = null;
            this.forEachTagsOutsideTableProcess = new java.util.HashSet();
            this.importDepth = 0;
            this.nestLevel = 0;
            this.findPodsMode = false;
            this.tocFieldDepth = 0;
            this.indexFieldDepth = 0;
            this.pptxSectionToReplace = new java.util.Stack();
            this.pptxSectionToReplaceItWith = new java.util.Stack();
            this.docPosBody = new net.obteren.format.DocumentPosition();
            this.docPosHeader = new net.obteren.format.DocumentPosition();
            this.docPosOn = this.docPosBody;
            this.format = new java.text.SimpleDateFormat("yyyy-MM-dd'T'HH:mm:ss.SSS");
            this.canDeleteLastRow = false;
            this.importInfoStack = new java.util.ArrayList();
            this.bookmarkOn = null;
            this.timeCheck = XmlSubNodeVisitor.TIME_CHECK_ITER;
            this.documentStack = new DocumentStack();
            this.switchResultOn = new java.util.Stack();
            this.switchSections = new java.util.HashMap();
            this.previouslyEndedSwitch = null;
            this.endOuterLegacyFE = false;
            this.macroStatePool = new java.util.concurrent.ConcurrentLinkedDeque();
            this.properties = proc.getProperties();
            this.dataProviders = new java.util.HashMap();
            this.phoneHomeStats = new ProcessReport.PhoneHomeStats();
            // A non-null udts makes processNonTagElement pass each element through
            // updatePodElement first.
            this.udts = udts;
            this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NO;
            this.expandOutSetting = this.getExpandOutText();
            this.useParentFormat = this.isUseParentFormat();
            this.dpiImages = this.properties.getInt("default.image.dpi");
            this.destDoc = doc;
            this.destHdr = doc.getHeader();
            this.destBody = new DocBody(doc);
            this.procReport = (ProcessReport) proc;
            this.initLocale(proc, doc);
            this.nodeStack = new NodeStack();
            this.documentStack.pushStackRun(false);
            this.sectOn = doc.getHeader().getSection();
        }

        /// <summary>
        /// Updates position counters, table and vertical-merge state, header switching and import
        /// nesting for one element, then emits it through processElement and returns the iterator
        /// that call yields.
        /// </summary>
        [Throws(new string[] {"net.obteren.tags.TagException", "net.obteren.env.DataSourceException", "java.io.IOException", "net.obteren.format.TemplateParseException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.env.InvalidImportException", "net.obteren.report.data.exception.TableForEachExpansionHandlerException"})]
        private DocIterator processNonTagElement(Element elem, DocIterator i)
        {
            if (this.udts != null)
                elem = this.updatePodElement(elem, i);
            // Any element other than a char or text ends the open bookmark first, so a bookmark
            // only spans text runs. The iterator returned by that call is used from here on.
            if (this.bookmarkOn != null && elem.getType() != Element.TYPE_CHAR && elem.getType() != Element.TYPE_TEXT)
            {
                i = this.processElement(i, new ElementMarkEnd(this.bookmarkOn), true);
                this.bookmarkOn = null;
            }
            switch (elem.getType())
            {
                case Element.TYPE_BREAK:
                    // Only page breaks advance the paragraph number; other break types leave the
                    // position unchanged.
                    if (((ElementBreak) elem).getBreakType() == ElementBreak.PAGE_BREAK)
                    {
                        this.docPosOn.incrementParaNumber();
                        break;
                    }
                    break;
                case Element.TYPE_CELL:
                    // A table level is pushed when the iterator is deeper than the tracked
                    // position. For example, a tracked depth of 1 and an iterator depth of 2 (a
                    // nested table) push one level before the cell is counted.
                    if (this.docPosOn.getTableDepth() < i.getTableDepth())
                        this.docPosOn.pushTableStack();
                    this.docPosOn.getTableOn().newCell();
                    break;
                case Element.TYPE_PARA:
                    this.docPosOn.incrementParaNumber();
                    break;
                case Element.TYPE_TABLE:
                    // Only top-level tables, at depth 1, advance the table number; nested tables
                    // do not.
                    if (i.getTableDepth() == 1)
                        this.docPosOn.incrementTableNumber();
                    if (this.docPosOn.getTableDepth() < i.getTableDepth())
                        this.docPosOn.pushTableStack();
                    // A fresh VertMergeInfo is attached to the iterator for each table.
                    // getVertMergInfo reads it back at row end and table end.
                    i.setObject(new XmlSubNodeVisitor.VertMergeInfo(null));
                    break;
                case Element.TYPE_ROW:
                    if (this.docPosOn.getTableDepth() < i.getTableDepth())
                        this.docPosOn.pushTableStack();
                    this.docPosOn.getTableOn().newRow();
                    break;
                case Element.TYPE_TABLE_END:
                    // Pops when the tracked depth has reached the iterator's depth, undoing the
                    // push made at the table, row or cell.
                    if (this.docPosOn.getTableDepth() >= i.getTableDepth())
                        this.docPosOn.popTableStack();
                    // End-of-table vertical merge processing is skipped when the top tag state
                    // belongs to a forEach tag.
                    if (this.documentStack.getTopTagState() == null || !ForEachTag.isForEachTag(this.documentStack.getTopTagState().getTag().getXmlType()))
                        XmlSubNodeVisitor.VertMergeInfo.callProcessEndOfTable(getVertMergInfo(i), this.destBody.getTable());
                    break;
                case Element.TYPE_ROW_END:
                    // Clears the no-vertical-merge flag so it does not carry into the next row.
                    XmlSubNodeVisitor.VertMergeInfo.setNoVertMergeRowOn(getVertMergInfo(i), false);
                    break;
                case Element.TYPE_SECTION:
                    this.docPosOn.incrementSectionNumber();
                    // prevForm is reset at each section and at each header start and end.
                    this.prevForm = null;
                    break;
                case Element.TYPE_HEADER:
                    // Header content gets its own position, restarted for each header, and its own
                    // run level. The header end pops that level and returns to the body position.
                    this.docPosHeader.restartHeader();
                    this.docPosOn = this.docPosHeader;
                    this.documentStack.pushStackRun(false);
                    this.prevForm = null;
                    break;
                case Element.TYPE_HEADER_END:
                    this.docPosOn = this.docPosBody;
                    this.documentStack.popStackRun();
                    this.prevForm = null;
                    break;
                case Element.TYPE_IMPORT_START:
                    // The position records the import on its own stack; the end case pops it.
                    this.docPosOn.pushImportStack((ElementImportStart) elem);
                    // The imports recorded until the matching end are the children of this import
                    // (the last one recorded): the list so far waits on importInfoStack meanwhile.
                    if (this.importInfo != null)
                    {
                        this.importInfoStack.add(this.importInfo);
                        this.importInfo = new java.util.ArrayList();
                    }
                    break;
                case Element.TYPE_IMPORT_END:
                    this.docPosOn.popImportStack();
                    if (this.importInfo != null)
                    {
                        java.util.List children = this.importInfo;
                        // Restores the list saved at the matching start, so nested imports unwind
                        // in reverse order.
                        this.importInfo = (java.util.List) this.importInfoStack.remove(this.importInfoStack.size() - 1);
                        // A linked Word object (processElement) comes between markers with no import
                        // recorded for it: with no children there is nothing to add.
                        if (!children.isEmpty())
                            ((ImportInfo) this.importInfo.get(this.importInfo.size() - 1)).addChildren(children);
                    }
                    break;
            }
            if (elem is ElementPara)
            {
                // A pending REMOVE_YES setting drops the last body element before this paragraph is
                // emitted, but only when that element is itself an empty paragraph. The run
                // stack's previous paragraph is then cleared so it does not keep pointing at the
                // removed element.
                if (this.removePara == XmlSubNodeVisitor.RemoveParaSetting.REMOVE_YES && !this.destBody.getBody().isEmpty() && this.destBody.getBody().getLast() is ElementPara && ((ElementPara) this.destBody.getBody().getLast()).isEmpty())
                {
                    this.destBody.getBody().removeLast();
                    this.documentStack.getTopRunStack().setPrevPara(null);
                }
                // The setting is reset on every paragraph whether or not anything was removed, so
                // it applies to at most the next paragraph.
                this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NO;
            }
            // Every element, including those handled in the switch above, is emitted through
            // processElement.
            return this.processElement(i, elem, true);
        }

        /// <summary>
        /// Rewrites the attribute of the listed tag types into the tag's node, mutating the tag and
        /// returning the same instance; other types pass through. Outside classic mode, value
        /// becomes a quoted literal and evaluate or test becomes an '=' expression. In classic mode
        /// only select or url is rewritten.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        private BaseTag convertTagToSelect(BaseTag tag)
        {
            switch (tag.getXmlType())
            {
                case BaseTag.IF:
                case BaseTag.IMPORT:
                case BaseTag.LINK:
                case BaseTag.OUT:
                case BaseTag.SET:
                case BaseTag.TEXT:
                case BaseTag.NUMBER:
                case BaseTag.DATE:
                case BaseTag.IMAGE_DIRECT:
                case BaseTag.IMAGE_INDIRECT:
                case BaseTag.DOCUMENT_DIRECT:
                case BaseTag.DOCUMENT_INDIRECT:
                    // A value of abc becomes the node 'abc, and a value already starting with a
                    // quote is kept as is. The value attribute is then removed.
                    if (tag.containsAttribute("value") && !XmlSubNodeVisitor.selectTestClassic)
                    {
                        string literal = tag.getAttribute("value");
                        if (!literal.StartsWith("'", StringComparison.Ordinal))
                            literal = new java.lang.StringBuilder().append("'").append(literal).toString();
                        tag.getAttributes().remove("value");
                        tag.setNode(literal);
                        return tag;
                    }
                    string expression;
                    if (tag.containsAttribute("evaluate") || tag.containsAttribute("test"))
                    {
                        if (!XmlSubNodeVisitor.selectTestClassic)
                        {
                            // When both evaluate and test are present, evaluate wins. A test of
                            // x>1 becomes the node =x>1.
                            string key = !tag.containsAttribute("evaluate") ? "test" : "evaluate";
                            expression = tag.getAttribute(key);
                            if (!expression.StartsWith("=", StringComparison.Ordinal))
                                expression = new java.lang.StringBuilder().append("=").append(expression).toString();
                            else
                                TRAP.trap();
                            tag.getAttributes().remove(key);
                            tag.setNode(expression);
                            return tag;
                        }
                    }
                    if (tag.containsAttribute("select") || tag.containsAttribute("url"))
                    {
                        string key = !tag.containsAttribute("select") ? "url" : "select";
                        expression = tag.getAttribute(key);
                        // Expressions already marked as a literal (') or a formula (=) are left in
                        // the attribute untouched.
                        if (expression.StartsWith("'", StringComparison.Ordinal) || expression.StartsWith("=", StringComparison.Ordinal))
                            return tag;
                        if (XmlSubNodeVisitor.selectTestClassic)
                        {
                            // The provider is looked up by the tag's data source name, which
                            // throws DataSourceException if no provider has that name. A nonzero
                            // query mode prefixes the expression with '!'.
                            if (this.getDataSourceProviderWithName(tag.getDatasource()).getQueryMode(expression, tag) != 0)
                                expression = new java.lang.StringBuilder().append("!").append(expression).toString();
                            tag.getAttributes().remove("select");
                            tag.setNode(expression);
                            return tag;
                        }
                        // Outside classic mode a select or url attribute is not moved into the
                        // node.
                        return tag;
                    }
                    return tag;
                default:
                    return tag;
            }
        }

        /// <summary>
        /// An exact name match wins. An empty name falls back to the first provider in the map's
        /// iteration order. Any other unknown name raises DataSourceException.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        private DataSourceProvider getDataSourceProviderWithName(string datasourceName)
        {
            DataSourceProvider dataSourceProvider = (DataSourceProvider) this.dataProviders.get(datasourceName);
            if (dataSourceProvider != null)
                return dataSourceProvider;
            if (datasourceName.Length == 0)
            {
                DataSourceProvider sourceProvider = (DataSourceProvider) this.dataProviders.values().iterator().next();
                return sourceProvider;
            }
            string message = java.lang.String.format("Data source name '%s' does not exist.", new object[1]
            {
                datasourceName
            });
            DataSourceException dataSourceException = new DataSourceException(message, DataSourceException.UNKNOWN);
            // Attaches the current tag's properties so the error can be tied to the tag being
            // processed.
            dataSourceException.setProperties(this.getTagOn());
            throw dataSourceException;
        }

        /// <summary>
        /// Returns the recorded import filenames in order. useMainList selects importInfo;
        /// otherwise the list saved on top of importInfoStack is used, which is the enclosing
        /// level's list while inside an import.
        /// </summary>
        public virtual string[] getImportStack(bool useMainList)
        {
            java.util.List list = useMainList ? this.importInfo : (java.util.List) this.importInfoStack.get(this.importInfoStack.size() - 1);
            string[] strArray = new string[list.size()];
            for (int index = 0; index < list.size(); ++index)
                strArray[index] = ((ImportInfo) list.get(index)).getFilename();
            return strArray;
        }
    }
}
