/*
 * Applies one element of a normalized template to the output document and holds the visitor's
 * shared state. visit either copies an element through, writes a tag as literal text inside TOC or
 * index fields, or runs it. To run a tag it checks it against the document stack and its data
 * source, validates it once, and gives the debugger and event handler a turn before handing it to
 * processTagElement. Every normal return after the tag is pushed on docPosOn's tag stack pops it
 * again. The constructor sets the starting state, and the nested types serve the visitor: a chunk
 * writer, a table-position snapshot and two enum classes.
 */
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using java.lang;
using java.text;
using java.util;
using java.util.concurrent;
using java.util.function;
using net.obteren.chart;
using net.obteren.chart.chartml;
using net.obteren.datasource;
using net.obteren.debug;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.@field;
using net.obteren.document.element.table;
using net.obteren.format;
using net.obteren.util;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.report.data;
using net.obteren.report.data.exception;
using net.obteren.tags;
using net.obteren.xmlreport.errorhandling;
using net.obteren.xmlreport.layout;
using net.obteren.xmlreport.xsnv;
using System.Runtime.CompilerServices;

/// Visitor to build the template DOM (MIX) from a "normalized" template document.
namespace net.obteren.xmlreport
{
    public partial class XmlSubNodeVisitor
    {
        /// <summary>
        /// Returns the iterator position after the element is written, copied or run; level is only
        /// passed on to processTagElement.
        /// </summary>
        public virtual DocIterator visit(Element elem, DocIterator li, int level)
        {
            // timeCheck is carried from call to call through checkTimeoutThrottled together with
            // TIME_CHECK_ITER (1000), so the counter must be stored back each time.
            timeCheck = ProcessReport.checkTimeoutThrottled(procReport, timeCheck, TIME_CHECK_ITER);
            // TOC and index fields can nest, so these are depth counters rather than flags; a
            // field end lowers only the counter for the kind of field it closes.
            if (elem is ElementFieldTOC)
                tocFieldDepth++;
            else if (elem is ElementFieldIndex)
                indexFieldDepth++;
            else if (elem is ElementFieldEnd)
            {
                ElementField fld = ((ElementFieldEnd) elem).getField();
                if (fld is ElementFieldTOC)
                    tocFieldDepth--;
                else if (fld is ElementFieldIndex)
                    indexFieldDepth--;
            }

            //had issues here with class cast where text nodes i passed were already
            //being cast to BaseTag, so added check that its a tag first
            BaseTag tag = (elem is BaseTag) ? (BaseTag) elem : null;
            // A wrapping element's tag replaces the cast result, so an element is treated as a tag
            // only if one of these two routes yields one.
            if (elem is IElementWithTag)
                tag = ((IElementWithTag) elem).getTag();
            if (tag == null)
                return processNonTagElement(elem, li);

          
            // Inside a TOC or index field the tag's full text is written as plain text, so it is
            // not counted, not pushed and not run.
            if ((tocFieldDepth > 0) || (indexFieldDepth > 0))
            {
                //fix for T65 - if in TOC or index field, tag should be inserted as text
                ElementText newTxt = new ElementText(tag.getFullTag());
                return processNonTagElement(newTxt, li);
            }

            // tagOn is set before convertTagToSelect, so it keeps the tag reference as it was
            // before conversion; the debugger code below uses tagOn.
            phoneHomeStats.numTags++;
            tagOn = tag;

            docPosOn.pushTagStack(tag);

            // take a selected tag and convert it to a select or sumselect
            tag = convertTagToSelect(tag);

            // False when there is no provider map or the tag's datasource name is not a key in it;
            // such tags are passed through by the default branch below.
            bool confirmDatasourceExists = (dataProviders != null && dataProviders.containsKey(tag.getDatasource()));

            //this lets out nested tags in skipinline mode
            switch (tag.getXmlType())
            {
                case BaseTag.FOREACH:
                case BaseTag.IF:
                case BaseTag.LINK:
                case BaseTag.SWITCH:
                case BaseTag.DRILL_DOWN:
                case BaseTag.REPEAT:
                case BaseTag.ROWEXPAND:
                case BaseTag.COLUMNEXPAND:
                    nestLevel = tag.getLevel();
                    break;
                case BaseTag.END_FOREACH:
                case BaseTag.END_IF:
                case BaseTag.END_LINK:
                case BaseTag.END_SWITCH:
                case BaseTag.END_DRILL_DOWN:
                case BaseTag.END_REPEAT:
                case BaseTag.END_ROWEXPAND:
                    nestLevel = tag.getLevel() - 1;
                    break;
            }
            BaseTag t = tag;
            // True when a tag matched by SameTagIdPredicate is already on the tag stack of the top
            // run stack.
            bool tagInProcess = documentStack.getTopRunStack().getTagStack().stream().anyMatch(new SameTagIdPredicate(t));

            switch (tag.getXmlType())
            {
                // A nested END_IF whose IF is not in process (nestLevel > 0) breaks out and is run
                // normally. Otherwise the condition reads as (non-null state that keeps null) or
                // in process; then the tag is copied through as an element. Only true end tags pop
                // the document stack, because ELSE and CASE sit inside a block that stays open.
                case BaseTag.ELSE:
                case BaseTag.END_FOREACH:
                case BaseTag.END_IF:
                case BaseTag.END_LINK:
                case BaseTag.END_SWITCH:
                case BaseTag.CASE:
                case BaseTag.END_DRILL_DOWN:
                case BaseTag.END_REPEAT:
                case BaseTag.END_ROWEXPAND:
                case BaseTag.END_COLUMNEXPAND:
                    if (tag.getXmlType() == BaseTag.END_IF && nestLevel > 0 && !tagInProcess)
                        break;
                    TagState tagState = documentStack.getTopTagState();
                    if (tagState != null && tagState.isKeepNull() || tagInProcess)
                    {
                        if (tag.getXmlType() != BaseTag.ELSE && tag.getXmlType() != BaseTag.CASE)
                            documentStack.popTagStack();

                        docPosOn.popTagStack();
                        return processElement(li, elem, true);
                    }
                    break;

                // A tag is only run when udts is null and its datasource is registered; otherwise
                // it is copied through. Opening block tags are still pushed on the document stack
                // here, and only the end-tag branch above pops that stack.
                default:
                    if (udts != null || !confirmDatasourceExists)
                    {
                        switch (tag.getXmlType())
                        {
                            case BaseTag.FOREACH:
                            case BaseTag.IF:
                            case BaseTag.LINK:
                            case BaseTag.SWITCH:
                            case BaseTag.DRILL_DOWN:
                            case BaseTag.REPEAT:
                            case BaseTag.ROWEXPAND:
                                documentStack.pushTagStack(tag, true);
                                break;
                        }
                        docPosOn.popTagStack();
                        return processElement(li, elem, true);
                    }
                    break;
            }

            // The validated flag makes sure a tag object is converted, checked and select-filtered
            // by its provider only once, even if it is visited again.
            if (!tag.isValidated())
            {
                TagPropUtil.handleTagConversions(tag);

                DataSourceProvider provider = getDataSourceProviderWithName(tag.getDatasource());
                provider.validateTag(tag);
                provider.approveDenyModifySelect(tag);
                tag.setValidated(true);
            }
            if (log.isDebugEnabled())
                log.debug("Applying tag " + XmlParser.decode(tag.safeToText()));

            // Any tag that gets this far marks the destination header as having processed tags,
            // whatever the outcome below.
            destHdr.setProcessedTags(true);

            // A break is hit when the command's execute value is 1 or the handler is paused. With
            // execute 2, each breakpoint guid is compared with the tag's "id" attribute. If the
            // tag carries no id, Equals against null gives false, so no match occurs.
            if (procReport.getDebugHandler() != null)
            {
                debugTagOn = tagOn;

                TRAP.trap(procReport.getDebugHandler().isPaused());

                bool breakHit = debugCommand.getExecute() == 1 ||
                                procReport.getDebugHandler().isPaused();

                // see if it matches a breakpoint on this stuff
                if (!breakHit && debugCommand.getBreakpointGuids() != null && debugCommand.getExecute() == 2)
                {
                    // see if this id is in the array
                    for (int i = 0; i < debugCommand.getBreakpointGuids().Length; i++)
                    {
                        if (debugCommand.getBreakpointGuids()[i].Equals(tagOn.getAttribute("id")))
                        {
                            breakHit = true;
                            break;
                        }
                    }
                }

                if (breakHit)
                {
                    TRAP.trap(importInfoStack.size() != 0);

                    // getImportStack gets true exactly when no import is active.
                    string[] importStack = getImportStack(importInfoStack.size() == 0);

                    // The debugger returns the next command; an execute value of 0 stops
                    // processing by throwing DebugException.
                    debugCommand = procReport.getDebugHandler().datasourceBreakpointHit(
                        nodeStack.getTopNode(tag.getDatasource()).getDatasourceState(nodeStack.getArray()), importStack, new ObterenDocument.Tag(tagOn), debugTemplate, new ObterenDocument(destDoc));
                    if (debugCommand.getExecute() == 0)
                        throw new DebugException(0);
                }
            }
            // The handler may return replacement attributes. They are copied into a new map first,
            // because the returned map could be the tag's own attribute map, and clearing it
            // before putAll would then leave the tag with no attributes.
            if (procReport.getEventHandler() != null)
            {
                Map tagAttributeReplacement = procReport.getEventHandler().processTag(tag.getXmlType(), tag.getAttributes());
                if (tagAttributeReplacement != null)
                {
                    HashMap mapByCopy = new HashMap();
                    mapByCopy.putAll(tagAttributeReplacement);
                    tag.getAttributes().clear();
                    tag.getAttributes().putAll(mapByCopy);
                }
            }

            // Exceptions that know about tags get the tag's text attached and are rethrown
            // unchanged. TinyException becomes a DataSourceException with UNKNOWN, and
            // IllegalArgumentException becomes a TemplateParseException with code 5.
            DocIterator retLi;
            try
            {
                retLi = processTagElement(elem, li, level, tag);
            }
            catch (TagException te)
            {
                te.setFullTag(tag.safeToText());
                throw te;
            }
            catch (net.obteren.env.xml.TinyException te)
            {
                throw new DataSourceException(Throwable.instancehelper_getMessage(te), te, DataSourceException.UNKNOWN);
            }
            catch (DataSourceException te)
            {
                te.setFullTag(tag.safeToText());
                throw te;
            }
            catch (net.obteren.format.TemplateParseException te)
            {
                te.setFullTag(tag.safeToText());
                throw te;
            }
            catch (OutputLimitationException te)
            {
                te.setFullTag(tag.safeToText());
                throw te;
            }
            catch (IllegalArgumentException e)
            {
                throw new TemplateParseException(Throwable.instancehelper_getMessage(e), e,
                    5);
            }
            // Matches the push at the top of the tag path; prevForm is cleared only after a tag
            // has actually run.
            docPosOn.popTagStack();
            prevForm = null;
            return retLi;
        }

        /// <summary>
        /// Order matters: properties must exist before dpiImages is read from "default.image.dpi",
        /// which replaces the 96 set earlier. destHdr and destBody both derive from the new
        /// destDoc. docPosOn starts as the body position, not the header one.
        /// </summary>
        protected internal XmlSubNodeVisitor()
        {
            providers = null;
            sectionSnapshot = null;
            pcx = new PopulateChartXml();
            skipIfBlock = false;
            skipIfBlockLevel = 0;
            skipCaseBlock = false;
            skipSwitchCells = false;
            numSlideBreak = 0;
            listForEachIterationOn = - 1;
            previousListIndexProp = null;
            prevListIndex = - 1;
            errorHandler = new ErrorHandler();
            dpiImages = 96;
            openDataIterators = new ArrayList();
            vMerge = new VMergeHandler();
            templateImportUtils = new TemplateImportUtils();
            pendingImports = new HashMap();
            inlineImportSheets = new ArrayList();
            blockToLeftOfAnotherBlockForeach = false;
            liCache = null;
            forEachTagsOutsideTableProcess = new HashSet();
            importDepth = 0;
            nestLevel = 0;
            findPodsMode = false;
            tocFieldDepth = 0;
            indexFieldDepth = 0;
            // The two pptx stacks are filled in parallel elsewhere; both start empty here.
            pptxSectionToReplace = new java.util.Stack();
            pptxSectionToReplaceItWith = new java.util.Stack();
            docPosBody = new DocumentPosition();
            docPosHeader = new DocumentPosition();
            docPosOn = docPosBody;
            format = new SimpleDateFormat("yyyy-MM-dd'T'HH:mm:ss.SSS");
            canDeleteLastRow = false;
            importInfoStack = new ArrayList();
            bookmarkOn = null;
            timeCheck = TIME_CHECK_ITER;
            documentStack = new DocumentStack();
            switchResultOn = new java.util.Stack();
            switchSections = new HashMap();
            previouslyEndedSwitch = null;
            endOuterLegacyFE = false;
            macroStatePool = new java.util.concurrent.ConcurrentLinkedDeque();
            properties = new ReportProperties();
            destDoc = new Document();
            destHdr = destDoc.getHeader();
            destBody = new DocBody(destDoc);
            expandOutSetting = getExpandOutText();
            useParentFormat = isUseParentFormat();
            dpiImages = properties.getInt("default.image.dpi");
        }

        /// <summary>
        /// Replaces the header taken from destDoc in the constructor; destDoc itself is left as it
        /// was.
        /// </summary>
        protected internal virtual void setDestHeader(DocHeader header)
        {
            destHdr = header;
        }

        protected internal virtual void setProcReport(ProcessReport proc)
        {
            procReport = proc;
        }

        protected internal virtual void setTagOn(BaseTag tag)
        {
            tagOn = tag;
        }

        /// <summary>
        /// The constructor does not set locale, so getLocale returns null until this is called.
        /// </summary>
        protected internal virtual void setLocale(java.util.Locale locale)
        {
            this.locale = locale;
        }

        /// <summary>
        /// Tests a single character, not a string, and returns true for the Arabic, Hebrew and
        /// Devanagari Unicode blocks alike. For example, Hebrew alef gives true and Latin 'a' gives
        /// false.
        /// </summary>
        private bool textContainsArabic(char c)
        {
            int ch = c;
            if (java.lang.Character.UnicodeBlock.of(ch) == Character.UnicodeBlock.ARABIC ||
                java.lang.Character.UnicodeBlock.of(ch) == Character.UnicodeBlock.HEBREW ||
                java.lang.Character.UnicodeBlock.of(ch) == Character.UnicodeBlock.DEVANAGARI)
                return true;

            return false;
        }

        /// <summary>
        /// Null or empty gives false. Otherwise the match is case-insensitive against extBitmaps
        /// without a leading dot, so "PNG" gives true but ".png" gives false.
        /// </summary>
        private static bool isBitmap(string ext)
        {
            if ((ext == null) || (String.instancehelper_length(ext) == 0))
                return false;
            foreach (string chk in extBitmaps)
            {
                if (String.instancehelper_compareToIgnoreCase(ext, chk) == 0)
                    return true;
            }
            return false;
        }

        public virtual ReportProperties getProperties()
        {
            return properties;
        }

        /// <inheritdoc />
        public virtual ProcessReport getReport()
        {
            return getProcReport();
        }

        
        public virtual Locale getLocale()
        {
            return locale;
        }

        /// <inheritdoc />
        public virtual void incrementImportDepth()
        {
            // Callers must pair this with decrementImportDepth; neither method checks the value's
            // range.
            importDepth++;
        }

        /// <inheritdoc />
        public virtual void decrementImportDepth()
        {
            importDepth--;
        }

        /// <summary>
        /// Stores one of the three RemoveParaSetting values; null is not rejected.
        /// </summary>
        public virtual void setRemoveParaSetting(RemoveParaSetting value)
        {
            removePara = value;
        }

        /// <summary>
        /// selectTestClassic and the extension lists are fixed once per process. Both lists hold
        /// lower-case extensions without dots, and isBitmap matches against extBitmaps.
        /// </summary>
        static XmlSubNodeVisitor()
        {
            log = Logger.getLogger(ikvm.@internal.ClassLiteral<XmlSubNodeVisitor>.Value);
            isInline = false;
            selectTestClassic = SystemProperties.props.getBoolean("select.test-classic");
            TIME_CHECK_ITER = 1000;
            extDocs = new string[] { "docx", "docm", "htm", "html", "rtf", "xlsx", "xlsm", "xml" };
            extBitmaps = new string[] { "bmp", "dib", "gif", "jpeg", "jpg", "png", "tif", "tiff" };
        }

        /// <summary>
        /// Routes text-region chunks back into the visitor's processElement, so chunk output goes
        /// through the same write path as template elements. writeText wraps the string in an
        /// ElementText and always passes prevIsElem as true.
        /// </summary>
        internal class TextChunkWriter : Object, TextRegionUtil.ChunkOutputHandler
        {
            internal TextChunkWriter(XmlSubNodeVisitor visitor)
            {
                this.visitor = visitor;
            }

            public virtual DocIterator writeElement(Element elem, DocIterator li, bool prevIsElem)
            {
                return visitor.processElement(li, elem, prevIsElem);
            }

            public virtual DocIterator writeText(string text, DocIterator li)
            {
                return visitor.processElement(li, new ElementText(text), true);
            }

            internal XmlSubNodeVisitor visitor;
        }

        /// <summary>
        /// An enum built as a class: three fixed instances created in the static constructor, with
        /// values() returning a clone so callers cannot change allValues.
        /// </summary>
        public sealed class LinkType : Enum
        {
            private LinkType(string _str, int _val) : base(_str, _val)
            {
                System.GC.KeepAlive(this);
            }

            public static LinkType[] values()
            {
                return (LinkType[]) allValues.Clone();
            }

            public static LinkType valueOf(string name)
            {
                return (LinkType) Enum.valueOf(ikvm.@internal.ClassLiteral<XmlSubNodeVisitor.LinkType>.Value, name);
            }

            static LinkType()
            {
                linkNone = new LinkType("LINK_NONE", 0);
                linkGood = new LinkType("LINK_GOOD", 1);
                linkEmpty = new LinkType("LINK_EMPTY", 2);
                allValues = new LinkType[]{linkNone, linkGood, linkEmpty};
            }

            public static LinkType LINK_NONE
            {
                [HideFromJava]
                get
                {
                    return linkNone;
                }
            }

            public static LinkType LINK_GOOD
            {
                [HideFromJava]
                get
                {
                    return linkGood;
                }
            }

            public static LinkType LINK_EMPTY
            {
                [HideFromJava]
                get
                {
                    return linkEmpty;
                }
            }

            // No link open; a link element open (a drill-down link too), closed by a link end; a link
            // with no target.
            internal static LinkType linkNone;
            internal static LinkType linkGood;
            internal static LinkType linkEmpty;
            private static LinkType[] allValues;
        }

        /// <summary>
        /// Takes the row and cell indices of the innermost output table when it is built; they stay
        /// -1 outside any table and do not follow later changes to docOut.
        /// </summary>
        internal class PositionInTable : Object
        {
            public PositionInTable(DocBody docOut)
            {
                rowIndex = -1;
                cellIndex = -1;
                ElementTable tableOut = docOut.getInnermostTable();
                if (tableOut != null)
                {
                    // Indices are looked up by the innermost table's nesting level, so nested
                    // tables report their own row and cell, not the outer table's.
                    int level = tableOut.getLevel();
                    rowIndex = docOut.getRowInd(level);
                    cellIndex = docOut.getCellInd(level);
                }
            }

            public virtual int row()
            {
                return rowIndex;
            }

            public virtual int cell()
            {
                return cellIndex;
            }

            private int rowIndex;
            private int cellIndex;
        }

        /// <summary>
        /// An enum built the same way as LinkType, holding the three paragraph-removal states that
        /// setRemoveParaSetting stores.
        /// </summary>
        public sealed class RemoveParaSetting : Enum
        {
            private RemoveParaSetting(string _str, int _val) : base(_str, _val)
            {
                System.GC.KeepAlive(this);
            }

            /// <summary>
            /// Cloning keeps allValues unchanged whatever a caller does to the returned array.
            /// </summary>
            public static RemoveParaSetting[] values()
            {
                return (RemoveParaSetting[]) allValues.Clone();
            }

            public static RemoveParaSetting valueOf(string name)
            {
                return (RemoveParaSetting)Enum.valueOf(ikvm.@internal.ClassLiteral<XmlSubNodeVisitor.RemoveParaSetting>.Value, name);
            }

            static RemoveParaSetting()
            {
                removeNada = new RemoveParaSetting("REMOVE_NADA", 0);
                removeNo = new RemoveParaSetting("REMOVE_NO", 1);
                removeYes = new RemoveParaSetting("REMOVE_YES", 2);
                allValues = new RemoveParaSetting[]{removeNada, removeNo, removeYes};
            }

            public static RemoveParaSetting REMOVE_NADA
            {
                [HideFromJava]
                get
                {
                    return removeNada;
                }
            }

            public static RemoveParaSetting REMOVE_NO
            {
                [HideFromJava]
                get
                {
                    return removeNo;
                }
            }

            public static RemoveParaSetting REMOVE_YES
            {
                [HideFromJava]
                get
                {
                    return removeYes;
                }
            }

            // A tag of the paragraph was written, so it stays; the state a paragraph starts in; the
            // paragraph only held suppressed tags or an import, so an empty one is removed.
            internal static RemoveParaSetting removeNada;
            internal static RemoveParaSetting removeNo;
            internal static RemoveParaSetting removeYes;
            private static RemoveParaSetting[] allValues;
        }
    }
}
