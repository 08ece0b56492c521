/*
 * Builds report processors and drives batch generation from one parsed template. Each constructor
 * first resets the shared fields to defaults and then does one of three things: it runs ctor on
 * the given data, template and output; it copies the setup state and license of a processor that
 * is already set up; or it adopts an already parsed Document. Static helpers either parse a
 * template to write out how its tags nest as XML, or pass their arguments on to fuller overloads.
 * Batch runs need a fixed order: setup first, then batchSetup once, then batchNext repeatedly
 * until it returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using IKVM.Attributes;
using IKVM.Runtime;
using global::java.io;
using global::java.lang;
using global::java.net;
using global::java.util;
using global::net.obteren.chart;
using global::net.obteren.datasource;
using global::net.obteren.debug;
using global::net.obteren.document;
using global::net.obteren.document.element;
using global::net.obteren.env;
using global::net.obteren.env.xml;
using global::net.obteren.format;
using global::net.obteren.report;
using global::net.obteren.report.data.exception;
using global::net.obteren.tags;
using global::net.obteren.util;
using global::net.obteren.util.xml;
using global::net.obteren.xmlreport;
using global::net.obteren.xmlreport.errorhandling;
using global::net.obteren.xmlreport.xsnv;
using Object = System.Object;
using Exception = System.Exception;
using String = System.String;
using Math = System.Math;

namespace net.obteren.xmlreport {

public abstract partial class ProcessReport
{
    [LineNumberTable(new byte[] { 168, 114, 232, 151, 207, 167, 167, 167, 167, 167, 167, 231, 88, 167, 167, 167, 103, 103, 103, 199, 231, 78, 139, 135, 103, 103, 103, 103, 105, 105, 105, 110, 111, 231, 74, 167, 231, 71, 231, 108, 135, 235, 162, 149, 231, 73, 231, 164, 16, 235, 160, 237, 107, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.windward.util.LicenseException", "net.windward.xmlreport.SetupException"})]
    public ProcessReport(DataSourceProvider data, InputStream template, OutputStream report) {
        // Every constructor repeats this same block of defaults before doing its own work, so each
        // field has a known value even if later setup throws.
        isAutoTagDragDrop = false;
        dataSource = null;
        numDatasources = 0;
        this.template = null;
        @out = null;
        closeOutWhenDone = false;
        docToken = null;
        debugHandler = null;
        parseFlags = 0;
        debugMode = false;
        processSetupCalled = false;
        processCompleteCalled = false;
        processDataCalled = false;
        processBatchInitCalled = false;
        numPages = 1;
        parameters = new global::java.util.HashMap();
        chartProvider = null;
        drillDownInfo = null;
        preserveFraming = false;
        timeout = 0;
        timeoutDate = null;
        timeoutSetByApi = false;
        abortReport = false;
        abortRequestedFrom = null;
        abortRequestedByThread = null;
        // The barrier and volatile write make the cleared abort timestamp visible to other threads
        // that may later read it to decide whether an abort is pending.
        System.Threading.Thread.MemoryBarrier();
        System.Threading.Volatile.Write(ref abortRequestedAtMillis, 0L);
        behx = false;
        intermediateReport = null;
        dataMode = 0;
        keyWrapper = null;
        ignoreTags = false;
        errorHandler = new global::net.obteren.xmlreport.errorhandling.ErrorHandler();
        _dontCountMe = false;
        noOutput = false;
        cleanTemplateErrors = new global::java.util.ArrayList();
        properties = new global::net.obteren.xmlreport.ReportProperties();
        // The defaults must be in place before ctor runs, because ctor works from the data
        // provider, template and output given here.
        ctor(data, template, report);
    }

    [LineNumberTable(new byte[] { 168, 131, 232, 151, 190, 167, 167, 167, 167, 167, 167, 231, 88, 167, 167, 167, 103, 103, 103, 199, 231, 78, 139, 135, 103, 103, 103, 103, 105, 105, 105, 110, 111, 231, 74, 167, 231, 71, 231, 108, 135, 235, 162, 149, 231, 73, 231, 164, 16, 235, 160, 254, 182, 112, 140, 101, 108, 108, 104, 147, 109, 113, 118, 108, 108, 108, 103, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.windward.xmlreport.AlreadyProcessedException", "net.windward.util.LicenseException", "net.windward.xmlreport.SetupException"})]
    public ProcessReport(ProcessReport src, OutputStream @out) {
        isAutoTagDragDrop = false;
        dataSource = null;
        numDatasources = 0;
        template = null;
        this.@out = null;
        closeOutWhenDone = false;
        docToken = null;
        debugHandler = null;
        parseFlags = 0;
        debugMode = false;
        processSetupCalled = false;
        processCompleteCalled = false;
        processDataCalled = false;
        processBatchInitCalled = false;
        numPages = 1;
        parameters = new global::java.util.HashMap();
        chartProvider = null;
        drillDownInfo = null;
        preserveFraming = false;
        timeout = 0;
        timeoutDate = null;
        timeoutSetByApi = false;
        abortReport = false;
        abortRequestedFrom = null;
        abortRequestedByThread = null;
        System.Threading.Thread.MemoryBarrier();
        System.Threading.Volatile.Write(ref abortRequestedAtMillis, 0L);
        behx = false;
        intermediateReport = null;
        dataMode = 0;
        keyWrapper = null;
        ignoreTags = false;
        errorHandler = new global::net.obteren.xmlreport.errorhandling.ErrorHandler();
        _dontCountMe = false;
        noOutput = false;
        cleanTemplateErrors = new global::java.util.ArrayList();
        // Properties are built from the source's properties, while parameters, error handler and
        // abort state start fresh, so the new processor shares no mutable run state with src.
        properties = new global::net.obteren.xmlreport.ReportProperties(src.properties);
        // The source must have finished setup and not yet completed; otherwise
        // AlreadyProcessedException with code 1 is thrown before any license lookup happens.
        if (!src.processSetupCalled || src.processCompleteCalled) {
            throw new AlreadyProcessedException(1);
        }
        _init();
        keyWrapper = src.keyWrapper;
        userLicense = src.userLicense;
        // The source's license wrapper is reused when present, and a license is fetched only when
        // src had none.
        if (keyWrapper == null) {
            keyWrapper = getLicenseForReport(true, userLicense);
        }
        // The flag is true exactly when the caller gave no stream; in that case output goes to an
        // in-memory ByteArrayOutputStream.
        closeOutWhenDone = @out == null;
        this.@out = ((@out != null) ? @out : new global::java.io.ByteArrayOutputStream());
        // The new processor gets its own Document built from the source's parsed template, so it
        // can be processed separately from src.
        docToken = new global::net.obteren.document.Document(src.docToken);
        debugMode = src.debugMode;
        // Copying both flags lets this processor skip setup and go straight to data processing.
        processSetupCalled = src.processSetupCalled;
        processCompleteCalled = src.processCompleteCalled;
        numPages = 1;
        phoneHomeStats = new ProcessReport.PhoneHomeStats();
    }

    [LineNumberTable(new byte[] { 168, 160, 232, 151, 161, 167, 167, 167, 167, 167, 167, 231, 88, 167, 167, 167, 103, 103, 103, 199, 231, 78, 139, 135, 103, 103, 103, 103, 105, 105, 105, 110, 111, 231, 74, 167, 231, 71, 231, 108, 135, 235, 162, 149, 231, 73, 231, 164, 16, 235, 161, 27, 150, 108, 108, 104, 147, 114, 123, 118, 108, 108, 108, 103, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.windward.util.LicenseException"})]
    public ProcessReport(ProcessReport src) {
        isAutoTagDragDrop = false;
        dataSource = null;
        numDatasources = 0;
        template = null;
        @out = null;
        closeOutWhenDone = false;
        docToken = null;
        debugHandler = null;
        parseFlags = 0;
        debugMode = false;
        processSetupCalled = false;
        processCompleteCalled = false;
        processDataCalled = false;
        processBatchInitCalled = false;
        numPages = 1;
        parameters = new global::java.util.HashMap();
        chartProvider = null;
        drillDownInfo = null;
        preserveFraming = false;
        timeout = 0;
        timeoutDate = null;
        timeoutSetByApi = false;
        abortReport = false;
        abortRequestedFrom = null;
        abortRequestedByThread = null;
        System.Threading.Thread.MemoryBarrier();
        System.Threading.Volatile.Write(ref abortRequestedAtMillis, 0L);
        behx = false;
        intermediateReport = null;
        dataMode = 0;
        keyWrapper = null;
        ignoreTags = false;
        errorHandler = new global::net.obteren.xmlreport.errorhandling.ErrorHandler();
        _dontCountMe = false;
        noOutput = false;
        cleanTemplateErrors = new global::java.util.ArrayList();
        properties = new global::net.obteren.xmlreport.ReportProperties(src.properties);
        keyWrapper = src.keyWrapper;
        userLicense = src.userLicense;
        if (keyWrapper == null) {
            keyWrapper = getLicenseForReport(true, userLicense);
        }
        // The output field was just reset to null above, so the flag here is always true and
        // output always goes to a new in-memory buffer.
        closeOutWhenDone = @out == null;
        @out = ((@out != null) ? @out : new global::java.io.ByteArrayOutputStream());
        docToken = new global::net.obteren.document.Document(src.docToken);
        debugMode = src.debugMode;
        processSetupCalled = src.processSetupCalled;
        processCompleteCalled = src.processCompleteCalled;
        numPages = 1;
        phoneHomeStats = new ProcessReport.PhoneHomeStats();
    }

    [LineNumberTable(new byte[] { 168, 186, 232, 151, 135, 167, 167, 167, 167, 167, 167, 231, 88, 167, 167, 167, 103, 103, 103, 199, 231, 78, 139, 135, 103, 103, 103, 103, 105, 105, 105, 110, 111, 231, 74, 167, 231, 71, 231, 108, 135, 235, 162, 149, 231, 73, 231, 164, 16, 235, 161, 53, 107, 105, 103, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.windward.xmlreport.SetupException"})]
    protected internal ProcessReport(Document document) {
        isAutoTagDragDrop = false;
        dataSource = null;
        numDatasources = 0;
        template = null;
        @out = null;
        closeOutWhenDone = false;
        docToken = null;
        debugHandler = null;
        parseFlags = 0;
        debugMode = false;
        processSetupCalled = false;
        processCompleteCalled = false;
        processDataCalled = false;
        processBatchInitCalled = false;
        numPages = 1;
        parameters = new global::java.util.HashMap();
        chartProvider = null;
        drillDownInfo = null;
        preserveFraming = false;
        timeout = 0;
        timeoutDate = null;
        timeoutSetByApi = false;
        abortReport = false;
        abortRequestedFrom = null;
        abortRequestedByThread = null;
        System.Threading.Thread.MemoryBarrier();
        System.Threading.Volatile.Write(ref abortRequestedAtMillis, 0L);
        behx = false;
        intermediateReport = null;
        dataMode = 0;
        keyWrapper = null;
        ignoreTags = false;
        errorHandler = new global::net.obteren.xmlreport.errorhandling.ErrorHandler();
        _dontCountMe = false;
        noOutput = false;
        cleanTemplateErrors = new global::java.util.ArrayList();
        properties = new global::net.obteren.xmlreport.ReportProperties();
        // ctor receives nulls for data, template and output, and the Document passed in replaces
        // docToken afterwards.
        ctor(null, null, null);
        docToken = document;
        // The document is already parsed, so setup is marked as done and later steps that require
        // processSetupCalled can run.
        processSetupCalled = true;
    }

    [LineNumberTable(new byte[] { 170, 167, 104, 113 }), MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ChartProvider getChartProvider() {
        // The provider is created once, on first request, from the properties current at that
        // moment, and the cached instance is returned afterwards.
        if (chartProvider == null) {
            chartProvider = ObterenWrapper.createDefaultChartProvider(properties);
        }
        return chartProvider;
    }

    [LineNumberTable(new byte[] { 171, 46, 98 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.windward.xmlreport.SetupException", "net.windward.format.TemplateParseException", "net.windward.env.DataSourceException", "java.io.IOException", "net.windward.tags.TagException", "net.windward.xmlreport.AlreadyProcessedException", "net.windward.env.OutputLimitationException", "net.windward.env.InvalidImportException", "net.windward.env.xml.TinyException"})]
    public static TemplateInfo getTemplateMetrics(InputStream file) {
        // Passes quiet as false to the two-argument overload.
        return getTemplateMetrics(file, false);
    }

    [LineNumberTable(new byte[] { 
        171, 107, 134, 103, 103, 104, 135, 103, 166, 104, 108, 145, 98, 167, 99, 131, 126, 105, 117, 105, 142, 
        100, 105, 110, 108, 99, 100, 109, 232, 70, 100, 109, 122, 105, 99, 99, 195, 127, 39, 127, 11, 127, 1, 
        162, 255, 109, 73, 105, 99, 226, 73, 173, 133, 102, 104
     }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {
        "net.windward.xmlreport.SetupException", "net.windward.format.TemplateParseException", "net.windward.env.DataSourceException", "java.io.IOException", "net.windward.tags.TagException", "net.windward.env.InvalidImportException", "net.windward.xmlreport.AlreadyProcessedException", "net.windward.env.OutputLimitationException", "net.windward.env.xml.TinyException"
    })]
    public static void getTagTree(InputStream file, OutputStream tagTree, string license) {
        // Writes an XML tree of the template's tags. Elements with no tag only track header
        // regions. Each tag becomes an XML element named after its node name with spaces removed,
        // and it carries the tag's attributes. Opening block tags push the current parent and
        // become the new parent; matching end tags pop. For example, forEach, out, endForEach
        // gives a forEach element containing an out element, and the endForEach is written as a
        // sibling of forEach.
        _init(true);
        ProcessTxt processTxt = new ProcessTxt(file);
        // The processor is marked so that this call is not counted as a report run.
        processTxt.setDontCountMe(true);
        if (!StringUtils.isNullOrEmpty(license)) {
            processTxt.setLicense(license);
        }
        // The template is parsed but not laid out; only its tag sequence is read.
        processTxt.setLayoutDocument(false);
        processTxt.processSetup();
        ITinyWriteDocument tinyWriteDocument = TinyWriteDocument.createDocument(tagTree, false);
        ITinyWriteElement rootElement = tinyWriteDocument.addElement("windward-tag-tree");
        rootElement.addAttribute("version", getVersion());
        ITinyWriteElement parentElement = rootElement;
        global::java.util.Stack stack = new global::java.util.Stack();
        ElementHeader elementHeader = null;
        bool headerPushed = false;
        // The document is walked in order, and the stack keeps the chain of open XML parents.
        DocIterator docIterator = new DocIterator(processTxt.docToken);
        while (docIterator.hasNext()) {
            global::net.obteren.document.element.Element element = docIterator.next();
            BaseTag baseTag = (element as BaseTag);
            // Elements that wrap a tag contribute their inner tag, so they nest like a plain tag.
            if (element is IElementWithTag) {
                baseTag = ((IElementWithTag)element).getTag();
            }
            if (baseTag == null) {
                if (element is ElementHeader) {
                    elementHeader = (ElementHeader)element;
                }
                else if (element is ElementHeaderEnd) {
                    // At a header end, the header wrapper is closed only if a tag inside the
                    // header opened one.
                    elementHeader = null;
                    if (headerPushed) {
                        parentElement = (ITinyWriteElement)stack.pop();
                    }
                    headerPushed = false;
                }
            } else {
                ITinyWriteElement tagElement;
                // A header wrapper is opened lazily at the first tag after a header start, so
                // headers without tags produce no element. Clearing elementHeader makes later tags
                // in the same header share that wrapper.
                if (elementHeader != null) {
                    tagElement = parentElement.addElement("header");
                    tagElement.addAttribute("index", headerNames[elementHeader.getHeaderInd()]);
                    stack.push(parentElement);
                    headerPushed = true;
                    parentElement = tagElement;
                    elementHeader = null;
                }
                tagElement = parentElement.addElement(baseTag.tagNodeName().Replace(" ", ""));
                Iterator iterator = baseTag.getAttributes().entrySet().iterator();
                while (iterator.hasNext()) {
                    global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
                    tagElement.addAttribute((string)entry.getKey(), (string)entry.getValue());
                }
                // Only the listed block types change the nesting. Every other tag stays a leaf
                // under the current parent.
                switch (baseTag.getXmlType()) {
                    case BaseTag.FOREACH:
                    case BaseTag.IF:
                    case BaseTag.LINK:
                    case BaseTag.SWITCH:
                    case BaseTag.DRILL_DOWN:
                    case BaseTag.REPEAT:
                    case BaseTag.ROWEXPAND:
                    case BaseTag.COLUMNEXPAND:
                        stack.push(parentElement);
                        parentElement = tagElement;
                        break;
                    case BaseTag.END_FOREACH:
                    case BaseTag.END_IF:
                    case BaseTag.END_LINK:
                    case BaseTag.END_SWITCH:
                    case BaseTag.END_DRILL_DOWN:
                    case BaseTag.END_REPEAT:
                    case BaseTag.END_ROWEXPAND:
                    case BaseTag.END_COLUMNEXPAND:
                        parentElement = (ITinyWriteElement)stack.pop();
                        break;
                }
            }
        }

        // Completing the writer and flushing push the XML into tagTree; the stream itself is not
        // closed here.
        tinyWriteDocument.complete();
        tagTree.flush();
    }

    [LineNumberTable((ushort)3171), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {
        "net.windward.xmlreport.SetupException", "net.windward.format.TemplateParseException", "net.windward.env.DataSourceException", "java.io.IOException", "net.windward.tags.TagException", "net.windward.xmlreport.AlreadyProcessedException", "net.windward.env.OutputLimitationException", "net.windward.env.xml.TinyException", "net.windward.env.InvalidImportException"
    })]
    [Signature("(Ljava/io/InputStream;Ljava/io/OutputStream;IZI[Lnet/windward/xmlreport/ProcessReport$CleanDatasource;II)Ljava/util/List<Lnet/windward/xmlreport/errorhandling/CleanTemplateError;>;")]
    public static List clean(InputStream template, OutputStream cleanedStream, int cleanedType, bool removeUnused, int tagStyle, CleanDatasource[] datasources, int paramMode, int templateVersion) {
        // Passes false as the final flag of the full overload and returns its list of clean
        // errors.
        return clean(template, cleanedStream, cleanedType, removeUnused, tagStyle, datasources, paramMode, templateVersion, false);
    }

    [LineNumberTable((ushort)3152), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {
        "net.windward.xmlreport.SetupException", "net.windward.format.TemplateParseException", "net.windward.env.DataSourceException", "java.io.IOException", "net.windward.tags.TagException", "net.windward.xmlreport.AlreadyProcessedException", "net.windward.env.InvalidImportException", "net.windward.env.OutputLimitationException", "net.windward.env.xml.TinyException"
    })]
    public static TemplateInfo getTemplateMetrics(InputStream file, bool quiet, string license) {
        // Passes false as the third argument to the four-argument overload.
        return getTemplateMetrics(file, quiet, false, license);
    }

    [LineNumberTable(new byte[] { 172, 80, 112, 140, 110 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {
        "java.io.IOException", "net.windward.tags.TagException", "net.windward.xmlreport.AlreadyProcessedException"
    })]
    public virtual void buildSchema(OutputStream xmlSchema) {
        // A schema can only be built from a template that is set up and not yet completed;
        // otherwise code 2 is thrown.
        if (!processSetupCalled || processCompleteCalled) {
            throw new AlreadyProcessedException(2);
        }
        // The schema is derived from the parsed docToken and written to xmlSchema.
        GetSchemaVisitor.process(docToken, xmlSchema);
    }

    public virtual void setEventHandler(ObterenEventHandler eventHandler) {
        this.eventHandler = eventHandler;
    }

    public virtual ObterenEventHandler getEventHandler() {
        return eventHandler;
    }

    public virtual void setDebugHandler(IDebugHandler debugHandler) {
        this.debugHandler = debugHandler;
    }

    [LineNumberTable(new byte[] { 173, 59, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.windward.xmlreport.AlreadyProcessedException"})]
    public virtual void cleanSelects(CleanDatasource[] arrDatasources, int mode) {
        // Passes false as the final flag of the three-argument overload.
        cleanSelects(arrDatasources, mode, false);
    }

    [LineNumberTable(new byte[] { 
        174, 39, 120, 108, 167, 127, 1, 118, 118, 98, 179, 108, 103, 199, 110, 110, 127, 24, 102, 127, 5, 127, 
        6, 120, 116
     }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.windward.tags.TagException", "net.windward.xmlreport.AlreadyProcessedException", "net.windward.env.DataSourceException"})]
    [Signature("(Ljava/util/Map<Ljava/lang/String;Lnet/windward/datasource/DataSourceProvider;>;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
    public virtual void batchSetup(Map dataProviders, string batchForEach, Map parameters) {
        // Allowed only once, after setup and before any normal data processing; any other state
        // throws code 3.
        if (!processSetupCalled || processDataCalled || processBatchInitCalled) {
            throw new AlreadyProcessedException(3);
        }
        // The flag is set before validation, so a failure below still leaves the processor marked
        // as batch-initialized.
        processBatchInitCalled = true;
        Iterator providerIterator = dataProviders.entrySet().iterator();
        while (providerIterator.hasNext()) {
            // Every provider receives this processor's properties and its own parameters field,
            // not the map passed in; that map is kept separately for batchNext.
            global::java.util.Map.Entry entry = (global::java.util.Map.Entry)providerIterator.next();
            ((DataSourceProvider)entry.getValue()).setProperties(properties);
            ((DataSourceProvider)entry.getValue()).setParameters(this.parameters);
        }
        // The count grows by the number of providers in the map.
        numDatasources += dataProviders.size();
        // The parsed template is saved so that each batchNext can start from it again.
        batchDocTemplate = docToken;
        batchDataProviders = dataProviders;
        batchParameters = parameters;
        // The batch forEach text is parsed as a tag, and its datasource name must be one of the
        // map's keys; otherwise a TagException is thrown.
        ForEachTag forEachTag = (ForEachTag)BaseTag.factory(batchForEach, 0, false);
        if (!dataProviders.containsKey(forEachTag.getDatasource())) {
            string message = new global::java.lang.StringBuilder().append("batch forEach tag datasource ").append(forEachTag.getDatasource()).append(" not found").toString();
            throw new TagException(TEMPLATE_TYPE_PPTX, message, forEachTag);
        }
        // Each provider's root node is pushed under its map key, so the iterator can resolve
        // references to any datasource by name.
        NodeStack nodeStack = new NodeStack();
        Iterator stackIterator = dataProviders.entrySet().iterator();
        while (stackIterator.hasNext()) {
            global::java.util.Map.Entry entry2 = (global::java.util.Map.Entry)stackIterator.next();
            nodeStack.pushNodeStack(((DataSourceProvider)entry2.getValue()).getRootNode(), (string)entry2.getKey());
        }
        DataSourceNode rootNode = ((DataSourceProvider)dataProviders.@get(forEachTag.getDatasource())).getRootNode();
        // The iterator walks the forEach's datasource root, and each item it yields drives one
        // batch report.
        batchIterator = rootNode.iterator(forEachTag, nodeStack.getArray());
    }

    [LineNumberTable(new byte[] { 
        174, 78, 104, 172, 145, 109, 98, 102, 104, 172, 191, 3, 121, 127, 2, 123, 130, 191, 31, 2, 97, 152, 112, 
        108, 101, 118, 130, 191, 28, 2, 97, 152, 107, 231, 69, 203, 103, 104, 108, 136
     }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.io.IOException", "net.windward.tags.TagException", "net.windward.xmlreport.AlreadyProcessedException", "net.windward.env.DataSourceException", "net.windward.format.TemplateParseException", "net.windward.env.OutputLimitationException", "net.windward.env.xml.TinyException", "net.windward.env.InvalidImportException"})]
    public virtual BatchReport batchNext(OutputStream report) {
        // batchSetup must have run first; otherwise code 3 is thrown.
        if (!processBatchInitCalled) {
            throw new AlreadyProcessedException(3);
        }
        // The output stream is replaced on every call, even when no rows remain; a null report
        // gives a fresh in-memory buffer.
        @out = ((report != null) ? report : new global::java.io.ByteArrayOutputStream());
        // Returns null once the batch iterator is exhausted, which tells the caller the batch is
        // finished.
        if (!batchIterator.hasNext()) {
            return null;
        }
        // Each report gets a new map seeded from the batch parameters. The same map is passed to
        // processing and returned in the BatchReport.
        HashMap hashMap = new HashMap();
        if (batchParameters != null) {
            hashMap.putAll(batchParameters);
        }
        phoneHomeConnSetup = getPhoneHomeConnection(keyWrapper.licenseKey, keyWrapper.license);
        TRAP.trap(intermediateReport != null && this is ProcessOpenXml);
        // When an external output builder is in use and an intermediate report exists, the data is
        // merged into the intermediate report's document; otherwise it is merged into this
        // processor's own document.
        if (buildUsingExternalOutputBuilder() && intermediateReport != null && !(this is ProcessOpenXml)) {
            ProcessOpenXml processOpenXml = intermediateReport;
            // A new Document is built from the saved template each time, so batchDocTemplate
            // itself is not used up by processing.
            processOpenXml.docToken = new global::net.obteren.document.Document(batchDocTemplate);
            Document document;
            try {
                // The visitor merges data for the current iterator position and returns a new
                // document.
                document = XmlSubNodeVisitor.process(null, batchDataProviders, intermediateReport.docToken, this, batchIterator, hashMap, phoneHomeStats, errorHandler);
            }
            catch (TableForEachExpansionHandlerException ex) {
                // Table expansion failures are rethrown as DataSourceException with code 0.
                throw new DataSourceException(ex.getMessage(), ex, 0);
            }
            // The template copy is closed and replaced by the merged result.
            intermediateReport.docToken.close();
            intermediateReport.docToken = document;
        }
        else {
            docToken = new global::net.obteren.document.Document(batchDocTemplate);
            Document document;
            try {
                document = XmlSubNodeVisitor.process(null, batchDataProviders, docToken, this, batchIterator, hashMap, phoneHomeStats, errorHandler);
            }
            catch (TableForEachExpansionHandlerException ex) {
                throw new DataSourceException(ex.getMessage(), ex, 0);
            }
            docToken.close();
            docToken = document;
        }
        // Element caches are cleared before completion so they are built again from the merged
        // document.
        docToken.clearAllElementsCache();
        // Both completion flags are reset so that _processComplete runs again for this report and
        // does not treat the processor as already finished from the previous batch item.
        processCompleteCalled = false;
        if (intermediateReport != null) {
            intermediateReport.processCompleteCalled = false;
        }
        _processComplete(true);
        // The result pairs the output stream with the page count and the parameter map used for
        // this report.
        return new BatchReport(@out, getNumPages(), hashMap);
    }
}

}
