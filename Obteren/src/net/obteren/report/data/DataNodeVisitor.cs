/*
 * Walks a source document element by element and builds the output in a separate destination
 * document, which process returns. process checks the source, creates the destination over the
 * source header, gets a visitor from setup, runs traverse and then always calls cleanup. During
 * the walk this object is the shared state for the element and tag handlers: scopes, stacks of
 * table-expansion and logic handlers, one cell merger per table, skip markers, and elements marked
 * for later removal. A nested run started with a caller reuses the caller's node stack and
 * providers and closes only the data nodes it opened itself. cleanup(true) applies pending
 * removals and verifies the output, and close always releases data nodes and then scope iterators.
 */
namespace net.obteren.report.data {
    [IKVM.Attributes.ImplementsAttribute(new string[]{"net.obteren.report.data.DataProcessor", "net.obteren.report.data.Context"})]
    public partial class DataNodeVisitor : java.lang.Object, DataProcessor, DataContext, net.obteren.xmlreport.NodeVisitor, Context {
        
        // Static logger shared by every visitor; process logs the data processor version at info
        // level and selectLocale logs the chosen locale at debug level.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        private static net.obteren.env.Logger log;
        
        // Report settings for this run: selectLocale reads its locale first, getExpandOutText
        // reads its properties, and traverse passes it to each throttled timeout check.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private net.obteren.xmlreport.ProcessReport report;
        
        // Data source providers by name; the main constructor replaces null with an empty map, so
        // this is never null after construction, and a nested visitor gets the caller's map.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datasource/DataSourceProvider;>;")]
        private java.util.Map dataProviders;
        
        // Output document that is filled during the walk; its header gives the starting section
        // and a locale fallback, and after a successful walk its element cache is cleared and it
        // is verified.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private net.obteren.document.Document destDoc;
        
        // Body wrapper created once over destDoc in the main constructor and returned to handlers
        // by getDestBody.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private net.obteren.document.DocBody destBody;
        
        // Chosen once during construction by selectLocale and never changed; pseudoOutValue
        // formats text with it.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.util.Locale locale;
        
        // Handler for elements that carry no tag; handle picks it when DataHelper.extractTag
        // returns null.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private NodeHandler elementHandler;
        
        // Handler for tagged elements, built with this visitor's node stack and the error handler
        // given to the constructor.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private NodeHandler tagHandler;
        
        // Fallback skip state: isSkip returns it only when no skip cell, no skip-till-foreach tag
        // and no logic handler is active.
        private bool skipFlag;
        
        // Current section, which starts as the destination header's section and changes only
        // through setSection.
        private net.obteren.document.element.ElementSection sectOn;
        
        // Current bookmark, null until setBookmark is called; initializeDefaultFlags resets it.
        private net.obteren.document.element.ElementMark bookmarkOn;
        
        // While non-null, isSkip reports true for every element, whatever the logic handlers or
        // skipFlag say.
        private net.obteren.document.element.table.ElementCell skipCell;
        
        // While non-null, isSkip reports true for every element and isSkipTillForeach reports
        // true.
        private net.obteren.tags.ForEachTag skipTillForeach;
        
        // Scope deque whose head is the innermost scope: push, peek and pop all work at the head,
        // and iteration starts there. It is created with one root scope, and the assertion checks
        // keep it from being popped or removed.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.SignatureAttribute("Ljava/util/Deque<Lnet/obteren/report/data/Scope;>;")]
        private java.util.Deque scopes;
        
        // Stack of open data nodes, shared with any nested visitor created with this one as
        // caller.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private net.obteren.xmlreport.xsnv.NodeStack nodeStack;
        
        // Index of the first node-stack entry owned by this visitor: 0 for a top-level run, the
        // caller's stack length for a nested one. closeDataNodes stops here, so for example with 3
        // caller nodes and 2 more opened in the nested run only indices 4 and 3 are closed.
        private int nodeStackBase;
        
        // Created empty in the main constructor and handed out through getDocumentPosition;
        // nothing in this class changes it.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private net.obteren.format.DocumentPosition documentPosition;
        
        // Created by createDocumentStack with one run entry already pushed.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private net.obteren.xmlreport.xsnv.DocumentStack documentStack;
        
        // Elements marked for removal during the walk; they are removed only in
        // cleanupSuccessfulTraversal, so the document keeps them until a walk completes without
        // error.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private Removals removals;
        
        // Tag of the element most recently passed to handle, or null when that element had none;
        // it is overwritten on every call.
        private net.obteren.tags.BaseTag tagOn;
        
        // Nested table-expansion handlers, the top being the current one;
        // getCurrentTableForEachExpansionHandler and popTableForEachExpansionHandler return null
        // instead of throwing when it is empty.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.SignatureAttribute("Ljava/util/Stack<Lnet/obteren/report/data/expansion/TableForEachExpansionHandler;>;")]
        private java.util.Stack tableForEachExpansionHandlers;
        
        // Nested logic handlers; while any is present, the top one decides skipping in isSkip and
        // skipFlag is not consulted.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.SignatureAttribute("Ljava/util/Stack<Lnet/obteren/report/data/logic/LogicHandler;>;")]
        private java.util.Stack logicHandlers;
        
        // Row iterators by row index; setting an index again replaces the earlier iterator, and
        // this class never clears the map.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/Integer;Lnet/obteren/document/DocIterator;>;")]
        private java.util.Map currentRowIteratorMap;
        
        // Set and read through its accessors only; initializeDefaultFlags starts it as null.
        private net.obteren.report.data.expansion.ForEachGroup endForEachRowExpandRowGroup;
        
        // Set and read through its accessors only; starts false.
        private bool endForEachColumnExpandCol;
        
        // Pair of delay flag and row index, replaced as a whole by
        // setDelayTableExpansionHandlerPopTillRowEnd; the default is (false, -1).
        [IKVM.Attributes.SignatureAttribute("Lnet/obteren/util/TwoTuple<Ljava/lang/Boolean;Ljava/lang/Integer;>;")]
        private net.obteren.util.TwoTuple delayTableExpansionHandlerPopRow;
        
        // One cell merger per source table, keyed by the table object; addCellMerger replaces an
        // entry, restoreCellMerger puts a saved one back, and finishTable removes it.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Lnet/obteren/document/element/table/ElementTable;Lnet/obteren/report/data/CellMerger;>;")]
        private java.util.Map cellMergers;
        
        // Created once with this visitor and returned by getForEachMergeHandler.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private ForEachMergeHandler forEachMergeHandler;
        
        // Record of duplicate tags, cleared by the pop methods when a pop leaves no
        // table-expansion handler and no logic handler on their stacks.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private DuplicateTagHandler duplicateTagHandler;
        
        // Set and read only through setEmptyColumnExpandWithContentMode and
        // isEmptyColumnExpandWithContentMode; starts false.
        private bool columnExpandWithContent;
        
        // Set and read only through its accessors; starts false.
        private bool allExpandsInRowAreEmpty;
        
        // Row indices recorded through addRemovedRow; as a set, recording the same index twice
        // keeps one entry.
        [IKVM.Attributes.SignatureAttribute("Ljava/util/Set<Ljava/lang/Integer;>;")]
        private java.util.Set removedRowsInTable;
        
        // Logic blocks whose end is postponed to the row end; as a list it can hold the same block
        // more than once.
        [IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lnet/obteren/report/data/logic/LogicBlock;>;")]
        private java.util.List delayEndLogicBlockTillRowEnd;
        
        // One formatter shared by every visitor; pseudoOutValue formats Date results with it only
        // while holding a lock on this object.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        private static java.text.DateFormat PSEUDO_OUT_DATE_FORMAT;
        
        // When true, popScope, pushScope and removeScope skip their scope-count checks.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
        internal static bool assertionsDisabled;
        
        // Picks the constructor. With a caller, that caller must be a DataNodeVisitor because the
        // nested constructor casts it, and the dataProviders and phoneHomeStats arguments are not
        // used.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException"})]
        [IKVM.Attributes.SignatureAttribute("(Lnet/obteren/report/data/DataProcessor;Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datas" +
            "ource/DataSourceProvider;>;Lnet/obteren/document/Document;Lnet/obteren/xmlreport/P" +
            "rocessReport;Lnet/obteren/xmlreport/ProcessReport$PhoneHomeStats;Lnet/obteren/x" +
            "mlreport/errorhandling/ErrorHandler;)Lnet/obteren/report/data/DataNodeVisitor;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                63, 99, 173})]
        internal static DataNodeVisitor setup(DataProcessor caller, java.util.Map dataProviders, net.obteren.document.Document destDoc, net.obteren.xmlreport.ProcessReport report, net.obteren.xmlreport.ProcessReport.PhoneHomeStats phoneHomeStats, net.obteren.xmlreport.errorhandling.ErrorHandler errorHandler) {
            // A non-null caller means a nested run: the new visitor reuses the caller's node stack
            // and data providers instead of building its own, so it sees the same open data nodes.
            if (caller != null)
                return new DataNodeVisitor(caller, destDoc, report, errorHandler);
            // Top-level run: a new node stack is built over dataProviders and the data source
            // names may be passed to the error handler.
            return new DataNodeVisitor(dataProviders, destDoc, report, phoneHomeStats, errorHandler);
        }
        
        // Walks src from its first element until the iterator ends or a handler returns null; the
        // visitor must come from setup and cleanup should follow, as process does.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.tags.TagException",
                "net.obteren.env.DataSourceException",
                "java.io.IOException",
                "net.obteren.format.TemplateParseException",
                "net.obteren.env.OutputLimitationException",
                "net.obteren.env.InvalidImportException",
                "net.obteren.report.data.exception.TableForEachExpansionHandlerException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                76, 103, 102, 107, 109, 103, 106, 98})]
        internal virtual void traverse(net.obteren.document.Document src) {
            // The iterator always starts at the beginning of the source document; output goes into
            // destDoc, not src.
            net.obteren.document.DocIterator iterator = new net.obteren.document.DocIterator(src);
            // Starting value handed to the first throttled timeout check; each later call gets the
            // value the previous call returned.
            int throttle = 1000;
            // The handler may return a different iterator, or null, to continue from; a null
            // iterator ends the walk instead of throwing.
            while (iterator != null && iterator.hasNext()) {
                // The throttle counter is passed in and returned each pass so the timeout check
                // only does its full work periodically rather than on every element.
                throttle = net.obteren.xmlreport.ProcessReport.checkTimeoutThrottled(report, throttle);
                // next is called only after hasNext is true, so an empty source document ends the
                // loop without touching any element.
                net.obteren.document.element.Element elem = iterator.next();
                // Each element can consume further elements (for example a loop body) and hands
                // back the iterator positioned where the walk should resume.
                iterator = elem.accept(this, iterator, 0);
            }
        }
        
        // Ends a run started by traverse; process calls it once, from a finally block, with
        // success true only when traverse returned normally.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.tags.TagException",
                "net.obteren.env.DataSourceException",
                "java.io.IOException",
                "net.obteren.format.TemplateParseException",
                "net.obteren.env.OutputLimitationException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 108, 162, 99, 136, 170, 102, 35, 98, 98})]
        internal virtual void cleanup(bool success) {
            // success selects the cleanup path; pending removals and body verification only happen
            // after a complete traversal, while a failed one only closes connections.
            try {
                if (success) {
                    this.cleanupSuccessfulTraversal();
                }
                else {
                    this.cleanupFailedTraversal();
                }
            }
            finally {
                // close runs in finally so data connections are released even when
                // cleanupSuccessfulTraversal throws, for example from the body verification.
                this.close();
            }
        }
        
        // Nested-run constructor: takes the caller's node stack and provider map but this call's
        // destination, report and error handler, so the caller's report is not used.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 138, 127, 3})]
        private DataNodeVisitor(DataProcessor caller, net.obteren.document.Document destDoc, net.obteren.xmlreport.ProcessReport report, net.obteren.xmlreport.errorhandling.ErrorHandler errorHandler) : 
                this(destDoc, ((DataNodeVisitor)caller).nodeStack, report, ((DataNodeVisitor)caller).dataProviders, errorHandler) {
            // Recorded after the delegated constructor has run; closeDataNodes later closes only
            // entries at or above this index and leaves the caller's nodes open.
            this.nodeStackBase = ((DataNodeVisitor)caller).nodeStack.getLength();
        }
        
        // Top-level constructor: builds a new node stack over the given providers before
        // delegating to the main constructor.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException"})]
        [IKVM.Attributes.SignatureAttribute("(Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datasource/DataSourceProvider;>;Lnet/windwa" +
            "rd/document/Document;Lnet/obteren/xmlreport/ProcessReport;Lnet/obteren/xmlreport" +
            "/ProcessReport$PhoneHomeStats;Lnet/obteren/xmlreport/errorhandling/ErrorHandler;)V")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 129, 145, 105, 143})]
        private DataNodeVisitor(java.util.Map dataProviders, net.obteren.document.Document destDoc, net.obteren.xmlreport.ProcessReport report, net.obteren.xmlreport.ProcessReport.PhoneHomeStats phoneHomeStats, net.obteren.xmlreport.errorhandling.ErrorHandler errorHandler) : 
                this(destDoc, new net.obteren.xmlreport.xsnv.NodeStack(dataProviders), report, dataProviders, errorHandler) {
            // Data source names are only registered with the error handler when verification is
            // on; a null dataProviders here would throw on keySet before the main constructor's
            // null check applies.
            if (errorHandler.isVerifyOn())
                errorHandler.setDataSources(dataProviders.keySet());
        }
        
        // Runs only when traverse completed; verification happens after removal, so an error from
        // AssertDocBody.verify concerns the final output, and close still runs afterwards in
        // cleanup's finally.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                101, 230, 69, 139, 109})]
        private void cleanupSuccessfulTraversal() {
            // Pending removals are applied before the element cache is cleared and the body
            // verified, so verification sees the document without the removed elements.
            this.removePending();
            // Clearing the cache after removal means later lookups on destDoc are not answered
            // from entries that may refer to removed elements.
            this.destDoc.clearAllElementsCache();
            net.obteren.document.AssertDocBody.verify(this.destDoc);
        }
        
        // The failed path does nothing here: pending removals stay unapplied and the output is not
        // verified, while close still runs from cleanup.
        private void cleanupFailedTraversal() {
        }
        
        // Releases the data resources held by this visitor; besides cleanup's finally, any holder
        // of the visitor can call it.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.tags.TagException",
                "net.obteren.env.DataSourceException",
                "java.io.IOException",
                "net.obteren.format.TemplateParseException",
                "net.obteren.env.OutputLimitationException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 24, 104})]
        public virtual void close() {
            this.closeDataConnections();
        }
        
        // Applies every removal recorded through pendingRemoval and not taken back by
        // unmarkRemoval.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 4, 109})]
        private void removePending() {
            this.removals.remove();
        }
        
        // Main constructor that both others delegate to. Field order matters: collections first,
        // then report and destDoc for selectLocale, then nodeStack for the tag handler.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException"})]
        [IKVM.Attributes.SignatureAttribute("(Lnet/obteren/document/Document;Lnet/obteren/xmlreport/xsnv/NodeStack;Lnet/obteren/x" +
            "mlreport/ProcessReport;Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datasource/D" +
            "ataSourceProvider;>;Lnet/obteren/xmlreport/errorhandling/ErrorHandler;)V")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 144, 232, 15, 139, 171, 235, 70, 151, 139, 140, 235, 72, 139, 235, 87, 103, 191, 7, 103, 108, 140, 103, 108, 142, 108, 134, 139, 140, 139, 113})]
        private DataNodeVisitor(net.obteren.document.Document destDoc, net.obteren.xmlreport.xsnv.NodeStack nodeStack, net.obteren.xmlreport.ProcessReport report, java.util.Map dataProviders, net.obteren.xmlreport.errorhandling.ErrorHandler errorHandler) {
            // Both handler stacks start empty, so getCurrentLogicHandler and
            // getCurrentTableForEachExpansionHandler return null until a push.
            this.tableForEachExpansionHandlers = new java.util.Stack();
            this.logicHandlers = new java.util.Stack();
            this.currentRowIteratorMap = new java.util.HashMap();
            // A TwoTuple of (delay flag, row index); false with -1 means no table expansion
            // handler pop is being postponed to a row end.
            this.delayTableExpansionHandlerPopRow = new net.obteren.util.TwoTuple(java.lang.Boolean.valueOf(false), java.lang.Integer.valueOf(-1));
            // No cell merger exists at first; addCellMerger creates one for each table.
            this.cellMergers = new java.util.HashMap();
            this.forEachMergeHandler = new ForEachMergeHandler(this);
            this.duplicateTagHandler = new DuplicateTagHandler();
            // These two collections must exist before initializeDefaultFlags runs below, because
            // it clears them.
            this.removedRowsInTable = new java.util.HashSet();
            this.delayEndLogicBlockTillRowEnd = new java.util.ArrayList();
            // report is assigned before selectLocale is called, which reads it.
            this.report = report;
            // A null provider map becomes an empty map so later lookups never need a null check.
            this.dataProviders = (dataProviders == null) ? new java.util.HashMap() : dataProviders;
            this.destDoc = destDoc;
            // The body wrapper is built over the new destination document, before any content is
            // added by the walk.
            this.destBody = new net.obteren.document.DocBody(destDoc);
            // selectLocale reads report and destDoc, so both fields must be assigned before this
            // call.
            this.locale = this.selectLocale();
            // Set before the handlers are created: createTagHandler passes this field on.
            this.nodeStack = nodeStack;
            // Handlers are created after nodeStack is set because the tag handler is given that
            // stack at construction.
            this.elementHandler = this.createElementHandler();
            this.tagHandler = this.createTagHandler(errorHandler);
            // The root scope pushed here stays on the bottom for the visitor's whole life.
            this.scopes = this.createScopeStack();
            // initializeDefaultFlags clears removedRowsInTable and delayEndLogicBlockTillRowEnd,
            // so those collections must already exist above.
            this.initializeDefaultFlags();
            // The remaining state starts fresh for every visitor, nested or not; only the node
            // stack and providers come from a caller.
            this.documentPosition = new net.obteren.format.DocumentPosition();
            this.documentStack = this.createDocumentStack();
            this.removals = new Removals();
            // The current section starts as the one on the output header and is replaced through
            // setSection as the walk proceeds.
            this.sectOn = destDoc.getHeader().getSection();
        }
        
        // Called once from the main constructor; report and destDoc must already be set.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 211, 108, 99, 117, 134, 99, 134, 108, 159, 5})]
        private java.util.Locale selectLocale() {
            // Locale falls back in order: report setting, then the Latin language of the output
            // header character properties, then the JVM default.
            java.util.Locale selected = this.report.getLocale();
            // The header fallback chains getCharProps, getCalculatedLang and getLatin without null
            // checks, so those header parts must exist whenever the report gives no locale.
            if (selected == null)
                selected = this.destDoc.getHeader().getCharProps().getCalculatedLang().getLatin();
            if (selected == null)
                selected = java.util.Locale.getDefault();
            // The debug string is built only when debug logging is on.
            if (log.isDebugEnabled())
                log.debug(new java.lang.StringBuilder().append("Using locale ").append(selected).toString());
            return selected;
        }
        
        // Element handler for untagged elements, bound to this visitor.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(284)))]
        private NodeHandler createElementHandler() {
            return new ElementHandler(this);
        }
        
        // Tag handler bound to this visitor and its node stack; for a nested visitor that stack is
        // the caller's.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException"})]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(288)))]
        private NodeHandler createTagHandler(net.obteren.xmlreport.errorhandling.ErrorHandler errorHandler) {
            return new TagHandler(this, this.nodeStack, errorHandler);
        }
        
        // Builds the scope deque with its permanent root scope.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("()Ljava/util/Deque<Lnet/obteren/report/data/Scope;>;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 178, 102, 107})]
        private java.util.Deque createScopeStack() {
            // The stack starts with one root scope; pushScope copies the current top and pop
            // operations refuse to remove this last one.
            java.util.ArrayDeque stack = new java.util.ArrayDeque();
            // Root scope made with the no-argument constructor; scopes pushed later copy their
            // parent through the Scope(Scope) constructor.
            stack.push(new Scope());
            return stack;
        }
        
        // Called once from the constructor and sets every skip, table and row marker to its empty
        // default.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 190, 103, 103, 103, 103, 103, 103, 103, 119, 103, 103, 107, 109})]
        private void initializeDefaultFlags() {
            this.skipFlag = false;
            this.skipCell = null;
            this.skipTillForeach = null;
            this.tagOn = null;
            this.bookmarkOn = null;
            this.endForEachRowExpandRowGroup = null;
            this.endForEachColumnExpandCol = false;
            // Same (false, -1) default as the constructor, built as a new tuple object.
            this.delayTableExpansionHandlerPopRow = new net.obteren.util.TwoTuple(java.lang.Boolean.valueOf(false), java.lang.Integer.valueOf(-1));
            this.columnExpandWithContent = false;
            this.allExpandsInRowAreEmpty = false;
            // Clearing needs the collections created earlier in the constructor, which this call
            // comes after.
            this.removedRowsInTable.clear();
            this.delayEndLogicBlockTillRowEnd.clear();
        }
        
        // Creates the document stack with one initial run entry.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 184, 102, 103})]
        private net.obteren.xmlreport.xsnv.DocumentStack createDocumentStack() {
            net.obteren.xmlreport.xsnv.DocumentStack stack = new net.obteren.xmlreport.xsnv.DocumentStack();
            // The document stack starts with one run entry pushed with false so there is always a
            // current run to read.
            stack.pushStackRun(false);
            return stack;
        }
        
        // Closes every node from the top of the shared stack down to nodeStackBase; with the base
        // equal to the length, for example a nested run that opened nothing, the loop does not
        // run.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 239, 114, 49, 166})]
        private void closeDataNodes() {
            // Nodes are closed from the top of the stack down, so the innermost data node is
            // closed before the outer ones it was opened under.
            for (int index = (this.nodeStack.getLength() - 1); (index >= this.nodeStackBase); index += -1) {
                this.nodeStack.getNode(index).close();
            }
        }
        
        // Pops every scope except the root, innermost first, and closes the data source iterator
        // of each scope that has a foreach group; afterwards the scope deque holds only the root.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 249, 110, 103, 104, 107, 98})]
        private void closeDataIterators() {
            // Stops at one scope because popScope asserts at least one must remain; the bottom
            // scope is never a foreach scope opened during traversal, so its iterator is left
            // alone.
            while ((this.scopes.size() > 1)) {
                // popScope's check passes here, because the loop runs only while more than one
                // scope is present.
                Scope scope = this.popScope();
                if (scope.foreachGroup != null)
                    scope.foreachGroup.closeDataSourceIterator();
            }
        }
        
        // Removes and returns the innermost scope.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 224, 159, 6})]
        public virtual Scope popScope() {
            // With assertions enabled, popping the last scope fails here; the bottom scope pushed
            // by createScopeStack must always remain so peek and pushScope have a parent to copy.
            if (!DataNodeVisitor.assertionsDisabled && this.scopes.size() <= 1)
                throw new java.lang.AssertionError("at least single scope must remain");
            return (Scope)this.scopes.pop();
        }
        
        // Sends each element to the tag or element handler and returns that handler's iterator,
        // which traverse continues from.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException",
                "java.io.IOException",
                "net.obteren.env.OutputLimitationException",
                "net.obteren.tags.TagException",
                "net.obteren.format.TemplateParseException",
                "net.obteren.env.InvalidImportException",
                "net.obteren.report.data.exception.TableForEachExpansionHandlerException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 113, 103, 103})]
        public virtual net.obteren.document.DocIterator handle(net.obteren.document.element.Element elem, net.obteren.document.DocIterator si) {
            // A null tag means a plain element; the null check below relies on that.
            net.obteren.tags.BaseTag tag = net.obteren.report.data.DataHelper.extractTag(elem);
            this.tagOn = tag;
            // Elements carrying a tag go to the tag handler, everything else to the element
            // handler; tagOn is set first so handlers can read the tag being processed.
            NodeHandler handler = (tag == null) ? this.elementHandler : this.tagHandler;
            return handler.handle(elem, si);
        }
        
        // Closes data nodes and then scope iterators; an exception from closeDataNodes stops
        // before closeDataIterators runs.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                160, 230, 102, 104})]
        private void closeDataConnections() {
            // Data nodes are closed before the foreach iterators held by scopes; both run even
            // after a failed traversal because cleanup calls close in a finally block.
            this.closeDataNodes();
            this.closeDataIterators();
        }
        
        // Innermost logic handler, or null when none is pushed; isSkip relies on the null case.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(837)))]
        public virtual net.obteren.report.data.logic.LogicHandler getCurrentLogicHandler() {
            return this.logicHandlers.isEmpty() ? null : (net.obteren.report.data.logic.LogicHandler)this.logicHandlers.peek();
        }
        
        public virtual DuplicateTagHandler getDuplicateTagHandler() {
            return this.duplicateTagHandler;
        }
        
        // Innermost table-expansion handler, or null when none is pushed; currentColumnExpansion
        // returns null in that case.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(810)))]
        public virtual net.obteren.report.data.expansion.TableForEachExpansionHandler getCurrentTableForEachExpansionHandler() {
            return this.tableForEachExpansionHandlers.isEmpty() ? null : (net.obteren.report.data.expansion.TableForEachExpansionHandler)this.tableForEachExpansionHandlers.peek();
        }
        
        // Merger registered for the table, or null when none was added or it was already removed.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(757)))]
        public virtual CellMerger getCellMerger(net.obteren.document.element.table.ElementTable table) {
            return (CellMerger)this.cellMergers.get(table);
        }
        
        // Returns the removed merger, or null when the table had none.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(762)))]
        public virtual CellMerger removeCellMerger(net.obteren.document.element.table.ElementTable table) {
            return (CellMerger)this.cellMergers.remove(table);
        }
        
        // Example: with one table handler and no logic handler, the duplicate record is cleared
        // and that handler is returned. With zero table handlers the record is also cleared and
        // null is returned.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 188, 155, 171, 109, 130})]
        public virtual net.obteren.report.data.expansion.TableForEachExpansionHandler popTableForEachExpansionHandler() {
            // The duplicate tag record is cleared when this pop leaves no table expansion handler
            // and no logic handler active, that is on leaving the outermost table or logic block.
            if ((this.tableForEachExpansionHandlers.size() <= 1) && this.logicHandlers.isEmpty()) {
                this.getDuplicateTagHandler().clear();
            }
            // Popping an empty stack returns null rather than throwing, so callers such as
            // finishTable may pop when nothing was pushed.
            if (this.tableForEachExpansionHandlers.isEmpty())
                return null;
            // Removes the innermost handler; the duplicate check above ran on the size before this
            // pop.
            return (net.obteren.report.data.expansion.TableForEachExpansionHandler)this.tableForEachExpansionHandlers.pop();
        }
        
        // Example: with one logic handler and no table handler, the duplicate record is cleared
        // and the handler is returned; an empty stack also clears and returns null.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 215, 155, 171, 109, 130})]
        public virtual net.obteren.report.data.logic.LogicHandler popLogicHandler() {
            // Mirrors popTableForEachExpansionHandler: duplicates are forgotten once the last
            // logic handler goes and no expansion handler is active.
            if ((this.logicHandlers.size() <= 1) && this.tableForEachExpansionHandlers.isEmpty()) {
                this.getDuplicateTagHandler().clear();
            }
            if (this.logicHandlers.isEmpty())
                return null;
            return (net.obteren.report.data.logic.LogicHandler)this.logicHandlers.pop();
        }
        
        // Public entry for a data run: returns the new output document built from src, or throws
        // whatever traverse or cleanup throws after connections have been closed.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException",
                "java.io.IOException",
                "net.obteren.env.OutputLimitationException",
                "net.obteren.tags.TagException",
                "net.obteren.format.TemplateParseException",
                "net.obteren.env.InvalidImportException",
                "net.obteren.report.data.exception.TableForEachExpansionHandlerException"})]
        [IKVM.Attributes.SignatureAttribute("(Lnet/obteren/report/data/DataProcessor;Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datas" +
            "ource/DataSourceProvider;>;Lnet/obteren/document/Document;Lnet/obteren/xmlreport/ProcessReport;Lnet/obteren/datasource/DataSourceIterator;Ljava/" +
            "util/Map<Ljava/lang/String;Ljava/lang/String;>;Lnet/obteren/xmlreport/ProcessRepo" +
            "rt$PhoneHomeStats;Lnet/obteren/xmlreport/errorhandling/ErrorHandler;)Lnet/windwa" +
            "rd/document/Document;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                34, 108, 191, 4, 134, 113, 110, 162, 103, 166, 103, 35, 98, 130})]
        public static net.obteren.document.Document process(DataProcessor caller, java.util.Map dataProviders, net.obteren.document.Document src, net.obteren.xmlreport.ProcessReport report, net.obteren.datasource.DataSourceIterator batchIterator, java.util.Map batchParameters, net.obteren.xmlreport.ProcessReport.PhoneHomeStats phoneHomeStats, net.obteren.xmlreport.errorhandling.ErrorHandler errorHandler) {
            // The version string is fetched only when info logging is on.
            if (DataNodeVisitor.log.isInfoEnabled())
                DataNodeVisitor.log.info(java.lang.String.format("Data processor: %s", new object[] {
                            report.getDataProcessorVersion()}));
            net.obteren.document.AssertDocBody.verify(src);
            // Output goes into a fresh document sharing the source header; the source is only
            // read, and is verified first so a malformed template fails before any data source is
            // touched.
            net.obteren.document.Document document = new net.obteren.document.Document(src.getHeader());
            // A non-null caller makes this a nested run that shares the caller's node stack and
            // providers.
            DataNodeVisitor visitor = net.obteren.report.data.DataNodeVisitor.setup(caller, dataProviders, document, report, phoneHomeStats, errorHandler);
            // success is set only after traverse returns normally, so any exception leads cleanup
            // down the failed path while still closing connections.
            bool success = false;
            try {
                visitor.traverse(src);
                success = true;
            }
            finally {
                // Cleanup runs for both outcomes; if both traverse and cleanup throw, the
                // exception from cleanup is the one that propagates.
                visitor.cleanup(success);
            }
            // Reached only when traversal and cleanup both finished without throwing.
            return document;
        }
        
        // Visitor callback that sends the element straight to handle; the level argument does not
        // affect the result.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.tags.TagException",
                "net.obteren.env.DataSourceException",
                "java.io.IOException",
                "net.obteren.format.TemplateParseException",
                "net.obteren.env.OutputLimitationException",
                "net.obteren.env.xml.TinyException",
                "net.obteren.env.InvalidImportException",
                "net.obteren.report.data.exception.TableForEachExpansionHandlerException"})]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(387)))]
        public virtual net.obteren.document.DocIterator visit(net.obteren.document.element.Element elem, net.obteren.document.DocIterator si, int level) {
            return this.handle(elem, si);
        }
        
        // Output document that handlers write into.
        public virtual net.obteren.document.Document getDestDoc() {
            return this.destDoc;
        }
        
        public virtual net.obteren.document.DocBody getDestBody() {
            return this.destBody;
        }
        
        // The header comes from the destination document, which shares the header of the source.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(417)))]
        public virtual net.obteren.document.DocHeader getDestHeader() {
            return this.destDoc.getHeader();
        }
        
        public virtual net.obteren.xmlreport.ProcessReport getReport() {
            return this.report;
        }
        
        public virtual java.util.Locale getLocale() {
            return this.locale;
        }
        
        public virtual net.obteren.document.element.ElementSection getSection() {
            return this.sectOn;
        }
        
        // Replaces the current section; nothing here checks that the section belongs to destDoc.
        public virtual void setSection(net.obteren.document.element.ElementSection sect) {
            this.sectOn = sect;
        }
        
        public virtual net.obteren.document.element.ElementMark getBookmark() {
            return this.bookmarkOn;
        }
        
        // Replaces the current bookmark; null clears it.
        public virtual void setBookmark(net.obteren.document.element.ElementMark mark) {
            this.bookmarkOn = mark;
        }
        
        [IKVM.Attributes.SignatureAttribute("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datasource/DataSourceProvider;>;")]
        public virtual java.util.Map getDataProviders() {
            return this.dataProviders;
        }
        
        // A non-null cell makes isSkip true for every element until the cell is set back to null.
        public virtual void setSkipCell(net.obteren.document.element.table.ElementCell cell) {
            this.skipCell = cell;
        }
        
        public virtual net.obteren.document.element.table.ElementCell getSkipCell() {
            return this.skipCell;
        }
        
        // A non-null tag makes isSkip true for every element until it is set back to null.
        public virtual void setSkipTillForeach(net.obteren.tags.ForEachTag foreachTag) {
            this.skipTillForeach = foreachTag;
        }
        
        public virtual net.obteren.tags.ForEachTag getSkipTillForeachTag() {
            return this.skipTillForeach;
        }
        
        // Takes effect only while no logic handler is pushed and no skip cell or skip-till-foreach
        // tag is set.
        public virtual void setSkip(bool skipFlag) {
            this.skipFlag = skipFlag;
        }
        
        // Example: with no skip markers, no logic handler and skipFlag true, this returns true;
        // once a logic handler is pushed, its isSkipElement answer is used and skipFlag is
        // ignored.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 145, 117, 99, 98, 104, 135})]
        public virtual bool isSkip(net.obteren.document.element.Element elem) {
            // An active skip cell or skip-till-foreach overrides everything; otherwise the
            // innermost logic handler decides, and skipFlag is used only when no logic handler is
            // active.
            if ((skipCell != null) || (skipTillForeach != null))
                return true;
            // getCurrentLogicHandler returns null on an empty stack, which is how the no-handler
            // case is detected.
            if ((this.getCurrentLogicHandler() == null))
                return this.skipFlag;
            return this.getCurrentLogicHandler().isSkipElement(elem);
        }
        
        public virtual bool isSkipTillForeach() {
            return skipTillForeach != null;
        }
        
        // Opens a nested scope that starts as a copy of the current innermost one.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 161, 159, 6, 127, 3})]
        public virtual void pushScope() {
            // With assertions enabled, pushing requires an existing scope; the new scope is
            // constructed from the current top so it starts from its parent's state.
            if (!DataNodeVisitor.assertionsDisabled && this.scopes.size() <= 0)
                throw new java.lang.AssertionError("at least single scope must exist");
            this.scopes.push(new Scope((Scope)this.scopes.peek()));
        }
        
        // Innermost scope, which is the root scope while nothing has been pushed; same as
        // peekScope.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(538)))]
        public virtual Scope scope() {
            return (Scope)this.scopes.peek();
        }
        
        // Scopes whose startTag is null or not a ForEachTag fail the type test and are skipped.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 176, 98, 127, 1, 109, 146, 98})]
        public virtual int getForEachDepth() {
            // Returns the highest foreach tag level among all open scopes, not the count of
            // foreach scopes; 0 when none are open. Scopes with levels 1 and 3 give 3.
            int depth = 0;
            for (java.util.Iterator iterator = this.scopes.iterator(); iterator.hasNext();) {
                Scope scope = (Scope)iterator.next();
                if (scope.startTag is net.obteren.tags.ForEachTag)
                    depth = java.lang.Math.max(depth, scope.startTag.getLevel());
            }
            return depth;
        }
        
        // Innermost expansion scope whose foreach group's start tag equals the given tag, or null
        // when no open scope qualifies.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 192, 127, 1, 127, 9, 98, 130})]
        public virtual Scope getForeachScope(net.obteren.tags.ForEachTag tag) {
            for (java.util.Iterator iterator = this.scopes.iterator(); iterator.hasNext();) {
                Scope scope = (Scope)iterator.next();
                // Only FOREACH scopes match; scopes of other types that carry the same foreach
                // group are passed over. Iteration starts at the top of the deque, so the
                // innermost match wins.
                if ((scope.foreachGroup != null) && scope.foreachGroup.getForEachTag().equals(tag) && (scope.scopeType == ScopeType.EXPANSION)) {
                    return scope;
                }
            }
            return null;
        }
        
        // Same search as getForeachScope but keyed on the group's end tag: innermost expansion
        // scope first, null when none matches.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 207, 127, 1, 110, 154, 130, 130})]
        public virtual Scope getEndForeachScope(net.obteren.tags.EndForEachTag tag) {
            for (java.util.Iterator iterator = this.scopes.iterator(); iterator.hasNext();) {
                Scope scope = (Scope)iterator.next();
                if ((scope.foreachGroup != null) && scope.foreachGroup.getEndForEachTag().equals(tag) && (scope.scopeType == ScopeType.EXPANSION)) {
                    return scope;
                }
            }
            return null;
        }
        
        // Innermost scope, the same result as scope().
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(589)))]
        public virtual Scope peekScope() {
            return (Scope)this.scopes.peek();
        }
        
        // Removes the first matching scope counted from the innermost one and returns false when
        // none matched; unlike popScope, it can take out a scope below the top.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                161, 231, 159, 6})]
        public virtual bool removeScope(Scope scope) {
            // With assertions enabled, removal requires more than one scope; the scope to remove
            // is matched by equals and may be anywhere in the deque, not only on top.
            if (!DataNodeVisitor.assertionsDisabled && this.scopes.size() <= 1)
                throw new java.lang.AssertionError("at least single scope must remain");
            return this.scopes.remove(scope);
        }
        
        // Writes the flag into all open scopes, the root included, so scopes pushed later copy it
        // from their parent.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                158, 246, 66, 127, 1, 103, 98})]
        public virtual void setOnSkipRow(bool value) {
            // The skip-row flag is written into every open scope, not just the current one.
            for (java.util.Iterator iterator = this.scopes.iterator(); iterator.hasNext();) {
                Scope scope = (Scope)iterator.next();
                scope.onSkipRow = value;
            }
        }
        
        // Adds or removes one entry for the block, with matching done by equals.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                158, 245, 162, 99, 143, 109})]
        public virtual void setDelayEndLogicBlockTillRowEnd(net.obteren.report.data.logic.LogicBlock block, bool delay) {
            // Adding the same block twice stores it twice, and one remove call then drops only one
            // copy, so isDelayEndLogicBlockTillRowEnd stays true.
            if (delay)
                this.delayEndLogicBlockTillRowEnd.add(block);
            else
                this.delayEndLogicBlockTillRowEnd.remove(block);
        }
        
        // True while at least one entry equal to the block remains in the list.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(623)))]
        public virtual bool isDelayEndLogicBlockTillRowEnd(net.obteren.report.data.logic.LogicBlock block) {
            return this.delayEndLogicBlockTillRowEnd.contains(block);
        }
        
        // Reads the flag from the given scope, not from the innermost one; a null scope throws.
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(628)))]
        public virtual bool isOnSkipRow(Scope scope) {
            return scope.onSkipRow;
        }
        
        // Compares logic groups by reference, innermost scope first; null when no open scope holds
        // the group.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 7, 127, 1, 105, 98, 130})]
        public virtual Scope getScopeForLogicGroup(net.obteren.report.data.logic.LogicGroup group) {
            for (java.util.Iterator iterator = this.scopes.iterator(); iterator.hasNext();) {
                Scope scope = (Scope)iterator.next();
                if (scope.logicGroup == group) {
                    return scope;
                }
            }
            return null;
        }
        
        // Marks the element for removal at successful cleanup; the element stays in the document
        // during the walk.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 17, 110})]
        public virtual void pendingRemoval(net.obteren.document.element.Element elem) {
            this.removals.add(elem);
        }
        
        // Takes back a mark made by pendingRemoval, so the element survives cleanup.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 21, 110})]
        public virtual void unmarkRemoval(net.obteren.document.element.Element elem) {
            this.removals.unmark(elem);
        }
        
        public virtual void setAllExpandsInRowAreEmpty(bool allEmpty) {
            this.allExpandsInRowAreEmpty = allEmpty;
        }
        
        public virtual bool isAllExpandsInRowAreEmpty() {
            return this.allExpandsInRowAreEmpty;
        }
        
        // The index is boxed into the set; removed rows stay recorded until clearRemovedRows or
        // initializeDefaultFlags.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 36, 114})]
        public virtual void addRemovedRow(int rowIndex) {
            this.removedRowsInTable.add(java.lang.Integer.valueOf(rowIndex));
        }
        
        // Returns the live set itself, so changes made by the caller affect this visitor.
        [IKVM.Attributes.SignatureAttribute("()Ljava/util/Set<Ljava/lang/Integer;>;")]
        public virtual java.util.Set getRemovedRows() {
            return this.removedRowsInTable;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 46, 109})]
        public virtual void clearRemovedRows() {
            this.removedRowsInTable.clear();
        }
        
        public virtual void incrementImportDepth() {
        }
        
        public virtual void decrementImportDepth() {
        }
        
        public virtual net.obteren.format.DocumentPosition getDocumentPosition() {
            return this.documentPosition;
        }
        
        // Tag of the element most recently passed to handle, null if that element had none.
        public virtual net.obteren.tags.BaseTag getTagOn() {
            return this.tagOn;
        }
        
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(709)))]
        public virtual string[] getImportStack(bool useMainList) {
            return new string[0];
        }
        
        public virtual int getNestLevel() {
            return 0;
        }
        
        public virtual net.obteren.xmlreport.xsnv.DocumentStack getDocumentStack() {
            return this.documentStack;
        }
        
        public virtual void setRemoveParaSetting(net.obteren.xmlreport.XmlSubNodeVisitor.RemoveParaSetting value) {
        }
        
        // The stack shared with any nested visitors and the tag handler.
        public virtual net.obteren.xmlreport.xsnv.NodeStack getNodeStack() {
            return this.nodeStack;
        }
        
        // Reads the property on every call, so a change in the report's properties is picked up on
        // the next call.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 111, 159, 104, 134, 134, 134})]
        public virtual net.obteren.util.enums.TextModeSetting getExpandOutText() {
            string setting = this.report.getProperties().getString("expand.out.text");
            // A null property would make this switch throw; any unrecognised value falls back to
            // PRESERVE.
            switch (setting) {
                case "newline":
                    // Example: "newline" gives NEWLINE, "ignore" gives IGNORE, "trim" gives TRIM;
                    // matching is exact and case-sensitive.
                    return net.obteren.util.enums.TextModeSetting.NEWLINE;
                case "ignore":
                    return net.obteren.util.enums.TextModeSetting.IGNORE;
                case "trim":
                    return net.obteren.util.enums.TextModeSetting.TRIM;
                default:
                    // A C# string switch sends null to default as well, so a missing property also
                    // yields PARAGRAPH.
                    return net.obteren.util.enums.TextModeSetting.PARAGRAPH;
            }
        }
        
        // Always installs a new, empty merger for the table and returns it, dropping any earlier
        // merger for the same table.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 125, 114})]
        public virtual CellMerger addCellMerger(net.obteren.document.element.table.ElementTable table) {
            // Any existing merger for this table is replaced by a new one; restoreCellMerger puts
            // a saved one back.
            this.cellMergers.put(table, new CellMerger());
            return (CellMerger)this.cellMergers.get(table);
        }
        
        // Evaluates a single value the way an out tag would, against the current node stack, and
        // returns the formatted text, null for a null result, or the input unchanged when it is
        // null or empty.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                "net.obteren.env.DataSourceException",
                "net.obteren.tags.TagException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 144, 104, 130, 102, 109, 104, 141, 105, 115, 99, 130, 127, 2})]
        public virtual string pseudoOutValue(string value, string datasource) {
            // Null or empty input is returned unchanged, without evaluating a tag or touching data
            // sources.
            if (net.obteren.util.StringUtils.isNullOrEmpty(value)) {
                return value;
            }
            // The attribute map carries the value, plus the datasource only when one is given.
            java.util.HashMap attributes = new java.util.HashMap();
            attributes.put("value", value);
            // An empty datasource is left out, the same as a null one.
            if (!net.obteren.util.StringUtils.isNullOrEmpty(datasource)) {
                attributes.put("datasource", datasource);
            }
            // A temporary out tag is built from the value and optional datasource, so a single
            // value is evaluated and formatted the same way as an out tag in the template.
            net.obteren.tags.OutTag outTag = new net.obteren.tags.OutTag(attributes, true, false);
            OutEval eval = new OutEval(outTag, this.nodeStack, this);
            // Evaluation may throw DataSourceException or TagException, which pass straight to the
            // caller.
            object result = eval.eval();
            // A null evaluation result yields null rather than an empty string.
            if (result == null) {
                return null;
            }
            // Dates use the fixed ISO-like pattern with milliseconds, for example
            // 2020-01-02T03:04:05.006; other results use toString before locale formatting.
            string text;
            // The lock makes concurrent callers wait for each other on the shared formatter; the
            // toString branch also runs inside the lock.
            lock (net.obteren.report.data.DataNodeVisitor.PSEUDO_OUT_DATE_FORMAT) {
                text = (result is java.util.Date) ? net.obteren.report.data.DataNodeVisitor.PSEUDO_OUT_DATE_FORMAT.format((java.util.Date)result) : java.lang.Object.instancehelper_toString(result);
            }
            // Formatting uses this visitor's locale chosen at construction.
            return outTag.formatText(text, null, this.locale, false, false).getText();
        }
        
        // Puts back a merger saved earlier, for example one returned by getCellMerger before
        // addCellMerger replaced it.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 163, 99, 110})]
        public virtual void restoreCellMerger(net.obteren.document.element.table.ElementTable table, CellMerger merger) {
            // A null merger is ignored, so restoring after a table that had none leaves the map
            // unchanged.
            if (merger != null)
                this.cellMergers.put(table, merger);
        }
        
        public virtual ForEachMergeHandler getForEachMergeHandler() {
            return this.forEachMergeHandler;
        }
        
        // Returns the live stack, so pushes or pops made through it skip the duplicate clearing
        // done by popTableForEachExpansionHandler.
        [IKVM.Attributes.SignatureAttribute("()Ljava/util/Stack<Lnet/obteren/report/data/expansion/TableForEachExpansionHandler;>;")]
        public virtual java.util.Stack getTableForEachExpansionHandlers() {
            return this.tableForEachExpansionHandlers;
        }
        
        // Makes the handler the current one for getCurrentTableForEachExpansionHandler and
        // currentColumnExpansion.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 179, 109})]
        public virtual void pushTableForEachExpansionHandler(net.obteren.report.data.expansion.TableForEachExpansionHandler handler) {
            this.tableForEachExpansionHandlers.push(handler);
        }
        
        // Returns the live stack; pops made through it skip the duplicate clearing done by
        // popLogicHandler.
        [IKVM.Attributes.SignatureAttribute("()Ljava/util/Stack<Lnet/obteren/report/data/logic/LogicHandler;>;")]
        public virtual java.util.Stack getLogicHandlers() {
            return this.logicHandlers;
        }
        
        // From now on this handler decides isSkip, until it is popped.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 206, 109})]
        public virtual void pushLogicHandler(net.obteren.report.data.logic.LogicHandler handler) {
            this.logicHandlers.push(handler);
        }
        
        // Stores the iterator under the row index, replacing any earlier one for that row.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                162, 228, 115})]
        public virtual void setCurrentRowIt(net.obteren.document.DocIterator rowIt, int rowIndex) {
            this.currentRowIteratorMap.put(java.lang.Integer.valueOf(rowIndex), rowIt);
        }
        
        // Iterator last stored for the row, or null when none was stored.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(((ushort)(859)))]
        public virtual net.obteren.document.DocIterator getCurrentRowIt(int rowIndex) {
            return (net.obteren.document.DocIterator)this.currentRowIteratorMap.get(java.lang.Integer.valueOf(rowIndex));
        }
        
        public virtual void setEndForEachRowExpandRowGroup(net.obteren.report.data.expansion.ForEachGroup endRowGroup) {
            this.endForEachRowExpandRowGroup = endRowGroup;
        }
        
        public virtual bool isEndForEachColumnExpandCol() {
            return this.endForEachColumnExpandCol;
        }
        
        public virtual void setEndForEachColumnExpandCol(bool endCol) {
            this.endForEachColumnExpandCol = endCol;
        }
        
        public virtual net.obteren.report.data.expansion.ForEachGroup getEndForEachRowExpandRowGroup() {
            return this.endForEachRowExpandRowGroup;
        }
        
        // Replaces the tuple with a new object, so a tuple fetched earlier through the getter
        // keeps the old values.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                158, 177, 66, 119})]
        public virtual void setDelayTableExpansionHandlerPopTillRowEnd(bool delay, int row) {
            this.delayTableExpansionHandlerPopRow = new net.obteren.util.TwoTuple(java.lang.Boolean.valueOf(delay), java.lang.Integer.valueOf(row));
        }
        
        [IKVM.Attributes.SignatureAttribute("()Lnet/obteren/util/TwoTuple<Ljava/lang/Boolean;Ljava/lang/Integer;>;")]
        public virtual net.obteren.util.TwoTuple getDelayTableExpansionHandlerPopTillRow() {
            return this.delayTableExpansionHandlerPopRow;
        }
        
        // Returns the column-expansion group covering the given row, column and destination cell
        // under the current table handler, or null when there is no handler, no matching group, or
        // the handler finds no column expansion for it.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                163, 19, 103, 99, 130, 102, 102, 102, 102, 102, 102, 101, 134, 104, 99, 106})]
        public virtual net.obteren.report.data.expansion.ForEachGroup currentColumnExpansion(int row, int col, net.obteren.document.element.table.ElementCell destCell) {
            net.obteren.report.data.expansion.TableForEachExpansionHandler handler = this.getCurrentTableForEachExpansionHandler();
            // Outside any table expansion there is no column expansion, so null is returned.
            if ((handler == null)) {
                return null;
            }
            // Only groups that have started are considered, finished ones included, matched
            // against the given row, column and destination cell.
            net.obteren.report.data.expansion.ExpansionGroupSearchCriteria criteria = new net.obteren.report.data.expansion.ExpansionGroupSearchCriteria.ExpansionSearchBuilder().setRowIndex(row)
                            .setColIndex(col)
                            .setIncludeNonStartedGroups(false)
                            .setIncludeFinishedGroups(true)
                            .setCheckCurrentCell(true)
                            .setDestCell(destCell)
                            .build();
            // The criteria leave out groups that have not started and include finished ones,
            // checking the current cell against destCell.
            net.obteren.report.data.expansion.ForEachGroup group = handler.determineForEachGroup(criteria);
            if ((group != null)) {
                // The found group is passed back to the handler, which decides whether it is part
                // of a column expansion.
                return handler.determineIfInColumnExpansionAndReturnGroup(group);
            }
            return null;
        }
        
        public virtual void setEmptyColumnExpandWithContentMode(bool expandWithContent) {
            this.columnExpandWithContent = expandWithContent;
        }
        
        public virtual bool isEmptyColumnExpandWithContentMode() {
            return this.columnExpandWithContent;
        }
        
        // Closes the table's state in order: cleans and pops the merger's current level, drops the
        // merger from the map, then pops one table-expansion handler and one logic handler.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                163, 48, 104, 102, 134, 104, 103, 135, 106, 136})]
        public virtual void finishTable(net.obteren.document.element.table.ElementTable srcTable) {
            // Assumes a merger was registered for this table; with none, merger is null and
            // cleanupLevel throws.
            CellMerger merger = this.getCellMerger(srcTable);
            // The level cleanup runs before the level is popped.
            merger.cleanupLevel();
            merger.pop();
            // Removed from the map before the handler pops, so later getCellMerger calls for this
            // table return null.
            this.removeCellMerger(srcTable);
            // Table handlers are popped after the merger is removed; each pop may clear the
            // duplicate tag record when it leaves no handlers active.
            this.popTableForEachExpansionHandler();
            // Popped after the table handler; either stack being empty only makes its pop return
            // null.
            this.popLogicHandler();
            // The merger's full cleanup runs only when the table has no ancestor of element type
            // 15; otherwise only its current level is cleaned and popped.
            if ((srcTable.getParentOfType(15) == null)) {
                // This last cleanup uses the local merger reference, which is already out of the
                // map.
                merger.cleanup();
            }
        }
        
        // Static setup that runs before any visitor is created: assertion flag, logger and the
        // shared date formatter.
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                8, 117, 239, 162, 195})]
        static DataNodeVisitor() {
            // assertionsDisabled is set from the JVM assertion status of this class, so the
            // scope-count checks only run when assertions are enabled.
            DataNodeVisitor.assertionsDisabled = !ikvm.@internal.ClassLiteral<net.obteren.report.data.DataNodeVisitor>.Value.desiredAssertionStatus();
            // One logger shared by all visitors.
            log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<net.obteren.report.data.DataNodeVisitor>.Value);
            // SimpleDateFormat is not thread safe, and this static instance is shared by every
            // visitor, so pseudoOutValue formats under a lock on it.
            PSEUDO_OUT_DATE_FORMAT = new java.text.SimpleDateFormat("yyyy-MM-dd\'T\'HH:mm:ss.SSS");
        }
    }
}
