/*
 * Walks a document's elements in order and hands each one to an output builder, which writes the
 * actual output. A director is bound either to a whole Document or to a bare ListBody; the choice
 * decides what the iterator walks and what gets verified. buildNoEof creates a DocIterator, lends
 * it to the builder for the length of the walk, and sends every element through processElem.
 * processElem skips headers when the render extent asks for it, brackets each remaining element
 * with the builder's preProcess/postProcess, and calls the builder method that matches the
 * element's type code. build runs the whole walk and then asks the builder for the end of file.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.format.htm;
using net.obteren.xmlreport;
using Object = java.lang.Object;

namespace net.obteren.format
{
    public class OutputDirector : Object
    {
        /// <exception cref="java.lang.IllegalArgumentException"></exception>
        /// <exception cref="java.io.IOException"></exception>
        /// <exception cref="net.obteren.env.OutputLimitationException"></exception>
        /// <exception cref="net.obteren.env.xml.TinyException"></exception>
        /// <exception cref="net.obteren.format.TemplateParseException"></exception>
        /// <exception cref="net.obteren.env.InvalidImportException"></exception>
        [Throws(new string[] { "java.lang.IllegalArgumentException", "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" })]
        [LineNumberTable(new byte[]
        {
            159, 112, 162, 103,
            109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void build(bool docIsLaidOut)
        {
            // The traversal (which closes the builder and restores its old iterator) must finish
            // before buildEof, so end-of-file output comes after everything else.
            buildNoEof(docIsLaidOut);
            bldr.buildEof();
        }

        /// <exception cref="java.lang.IllegalArgumentException"></exception>
        /// <exception cref="java.io.IOException"></exception>
        /// <exception cref="net.obteren.env.OutputLimitationException"></exception>
        /// <exception cref="net.obteren.env.xml.TinyException"></exception>
        /// <exception cref="net.obteren.format.TemplateParseException"></exception>
        /// <exception cref="net.obteren.env.InvalidImportException"></exception>
        [Throws(new string[] { "java.lang.IllegalArgumentException", "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" })]
        [LineNumberTable(new byte[]
        {
            159, 98, 162, 112,
            139, 104, 141, 171,
            127, 17, 108, 177,
            102, 109, 114, 140,
            135, 100, 97, 162,
            107, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void buildNoEof(bool docIsLaidOut, Element lastElem)
        {
            // Only when the source was laid out and the builder is not page-oriented is paging
            // stripped; a page-oriented builder keeps the page structure as it is.
            if (docIsLaidOut && !bldr.isPageOriented())
            {
                // For a Document-bound director, body is that document's body (taken in the
                // constructor), so this strips paging from the document's own body.
                body.removePaging();
                // Re-verify after paging is removed: the whole document if there is one, otherwise
                // only the body.
                if (srcDoc != null)
                {
                    AssertDocBody.verify(srcDoc);
                }
                else
                {
                    AssertDocBody.verify(body);
                }
            }

            // srcDoc is non-null only when built from a Document; the ListBody constructor leaves
            // it null, so the iterator then walks just that body.
            docIterator = (srcDoc != null) ? new DocIterator(srcDoc) : new DocIterator(body);
            // Keep the builder's current iterator so it can be put back after this walk; this lets
            // walks nest, each restoring the one outside it.
            DocIterator previousIterator = bldr.getDocIterator();
            // The builder shares this same iterator object, so anything it reads or moves is seen
            // by the loop below (the field case relies on this).
            bldr.setDocIterator(docIterator);
            // Starting value for the timeout check; each call returns the value to pass next time,
            // so it is fed back on every step rather than reset.
            int throttle = 1000;
            while (true)
            {
                if (!docIterator.hasNext())
                {
                    break;
                }

                // The timeout check runs before each element is taken, so a long document can be
                // stopped between elements.
                throttle = ProcessReport.checkTimeoutThrottled(bldr.proc, throttle);
                Element element = docIterator.next();
                processElem(element);
                // Compares by object identity: the walk stops right after the given element has
                // been fully processed, including its postProcess.
                if (element == lastElem)
                {
                    // This early return skips the close and the iterator restore below, so after a
                    // stop at lastElem the builder is still open and still holds this director's
                    // iterator.
                    return;
                }
            }

            // Close first, then give the builder back the iterator it had before this call.
            bldr.close();
            bldr.setDocIterator(previousIterator);
        }

        /// <exception cref="java.io.IOException"></exception>
        /// <exception cref="net.obteren.env.OutputLimitationException"></exception>
        /// <exception cref="net.obteren.env.xml.TinyException"></exception>
        /// <exception cref="net.obteren.format.TemplateParseException"></exception>
        /// <exception cref="net.obteren.env.InvalidImportException"></exception>
        [Throws(new string[] { "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" })]
        [LineNumberTable(new byte[]
        {
            160, 101, 104, 106,
            103, 129, 126, 103,
            193, 204, 244, 160,
            206, 108, 37, 236,
            159, 51, 129, 159,
            160, 179, 113, 133,
            113, 133, 113, 133,
            113, 165, 113, 133,
            113, 133, 113, 133,
            113, 133, 113, 133,
            113, 165, 113, 133,
            113, 133, 113, 133,
            107, 113, 107, 133,
            113, 133, 113, 133,
            113, 133, 103,
            98, 127, 1, 104, 103,
            130, 98, 109, 133, 113,
            133, 113, 133, 113, 133,
            113, 133, 113, 133, 113, 133, 113, 133, 113, 133, 113, 133, 113, 133,
            113, 133, 113, 165,
            113, 165, 113, 165, 113, 133, 113, 133, 113, 133, 113, 197, 165, 113,
            165, 113, 133, 113, 133, 113, 133, 113, 133, 113, 133, 113, 165, 113, 133, 113, 165, 113, 133, 113, 133, 113, 133, 113, 133, 113, 133, 113, 133, 113, 133, 113,
            165, 113, 130, 113, 130,
            113, 162, 113, 162, 223,
            13, 108, 35, 98, 98
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void processElem(Element elem)
        {
            // While skipping, every element is dropped with no preProcess or postProcess,
            // including the closing HEADER_END. The first HEADER_END seen ends the skip.
            if (inHeaderSkipIt)
            {
                if (elem.getType() == Element.TYPE_HEADER_END)
                {
                    inHeaderSkipIt = false;
                }
            }
            else
            {
                // Tests the bit with value 2 in the render extent. For example, an extent of 3
                // gives 3 & 2 = 2, so headers are skipped; an extent of 1 gives 0, so headers are
                // built.
                if (elem.getType() == Element.TYPE_HEADER && ((bldr.proc.getRenderExtent() & 2) != 0))
                {
                    // The HEADER element that starts the skip is itself neither pre-processed nor
                    // built.
                    inHeaderSkipIt = true;
                    return;
                }

                // preProcess runs before the builder decides whether to handle the element. The
                // finally below pairs it with exactly one postProcess.
                bldr.preProcess(elem);
                // The finally guarantees postProcess for every element that reached preProcess.
                // This holds when build returns false, when a build method throws, and when the
                // type is unknown.
                try
                {
                    // A false result means the builder has dealt with, or rejected, the element;
                    // no type-specific method is called, but postProcess still runs.
                    if (!bldr.build(elem))
                    {
                        return;
                    }

                    // Each case casts to the class that belongs to the type code. An element whose
                    // class does not match its code fails here with a cast exception, which still
                    // runs postProcess.
                    switch (elem.getType())
                    {
                        case Element.TYPE_SECTION:
                            bldr.buildSection(((ElementSection) elem));
                            break;
                        case Element.TYPE_SECTION_END:
                            bldr.buildSectionEnd(((ElementSectionEnd) elem));
                            break;
                        case Element.TYPE_HEADER:
                            bldr.buildHeader(((ElementHeader) elem));
                            break;
                        case Element.TYPE_HEADER_END:
                            bldr.buildHeaderEnd(((ElementHeaderEnd) elem));
                            break;
                        case Element.TYPE_TABLE:
                            bldr.buildTable(((ElementTable) elem));
                            break;
                        case Element.TYPE_TABLE_END:
                            bldr.buildTableEnd(((ElementTableEnd) elem));
                            break;
                        case Element.TYPE_ROW:
                            bldr.buildRow(((ElementRow) elem));
                            break;
                        case Element.TYPE_ROW_END:
                            bldr.buildRowEnd(((ElementRowEnd) elem));
                            break;
                        case Element.TYPE_CELL:
                            bldr.buildCell(((ElementCell) elem));
                            break;
                        case Element.TYPE_CELL_END:
                            bldr.buildCellEnd(((ElementCellEnd) elem));
                            break;
                        case Element.TYPE_BREAK:
                            bldr.buildBreak(((ElementBreak) elem));
                            break;
                        case Element.TYPE_CHAR:
                            bldr.buildChar(((ElementChar) elem));
                            break;
                        case Element.TYPE_EOLN:
                            bldr.buildEoln(((ElementEoln) elem));
                            break;
                        case Element.TYPE_FIELD:
                            // buildField may move the shared iterator, for example by reading
                            // ahead through the field's contents. Saving and restoring puts the
                            // loop back where it was, so the elements after the field start are
                            // still processed in order.
                            docIterator.savePosition();
                            bldr.buildField(((ElementField) elem));
                            docIterator.restorePosition();
                            break;
                        case Element.TYPE_FIELD_END:
                            bldr.buildFieldEnd(((ElementFieldEnd) elem));
                            break;
                        case Element.TYPE_MARK:
                            bldr.buildMark(((ElementMark) elem));
                            break;
                        case Element.TYPE_MARK_END:
                            bldr.buildMarkEnd(((ElementMarkEnd) elem));
                            break;
                        case Element.TYPE_PARA:
                        {
                            // Finds the first ElementChar in the paragraph's own body to pass
                            // along with the paragraph; it stays null when the body has none.
                            ElementPara elementPara = ((ElementPara) elem);
                            ElementChar firstChar = null;
                            java.util.Iterator iterator = elementPara.getElementBody().iterator();
                            // Stops at the first match. For a body of [tab, char 'a', char 'b'],
                            // firstChar becomes the 'a' element.
                            while (iterator.hasNext())
                            {
                                Element item = (Element) iterator.next();
                                if (item is ElementChar)
                                {
                                    firstChar = ((ElementChar) item);
                                    break;
                                }
                            }

                            bldr.buildPara(elementPara, firstChar);
                            break;
                        }
                        case Element.TYPE_PARA_END:
                            bldr.buildParaEnd(((ElementParaEnd) elem));
                            break;
                        case Element.TYPE_PICT:
                            bldr.buildPict(((ElementPict) elem));
                            break;
                        case Element.TYPE_SHAPE:
                            bldr.buildShape(((ElementShape) elem));
                            break;
                        case Element.TYPE_SHAPE_END:
                            bldr.buildShapeEnd(((ElementShapeEnd) elem));
                            break;
                        case Element.TYPE_GROUP_SHAPE:
                            bldr.buildGroupShape(((ElementGroupShape) elem));
                            break;
                        case Element.TYPE_GROUP_SHAPE_END:
                            bldr.buildGroupShapeEnd(((ElementGroupShapeEnd) elem));
                            break;
                        case Element.TYPE_TEXTBOX:
                            bldr.buildTextbox(((ElementTextbox) elem));
                            break;
                        case Element.TYPE_TEXTBOX_END:
                            bldr.buildTextboxEnd(((ElementTextboxEnd) elem));
                            break;
                        case Element.TYPE_TAB:
                            bldr.buildTab(((ElementTab) elem));
                            break;
                        case Element.TYPE_TEXT:
                            bldr.buildText(((ElementText) elem));
                            break;
                        case Element.TYPE_LINK:
                            bldr.buildLink(((ElementLink) elem));
                            break;
                        case Element.TYPE_LINK_END:
                            bldr.buildLinkEnd(((ElementLinkEnd) elem));
                            break;
                        case Element.TYPE_PDF:
                            bldr.buildPdf(((ElementPdf) elem));
                            break;
                        case Element.TYPE_WORKSHEET:
                            bldr.buildWorksheet(((ElementWorksheet) elem));
                            break;
                        case Element.TYPE_CONTENT_CONTROL_TAG:
                            bldr.buildContentControlTag(((ElementContentControlTag) elem));
                            break;
                        case Element.TYPE_CONTENT_CONTROL:
                            bldr.buildContentControl(((ElementContentControl) elem));
                            break;
                        case Element.TYPE_CONTENT_CONTROL_END:
                            bldr.buildContentControlEnd(((ElementContentControlEnd) elem));
                            break;
                        case Element.TYPE_CHART:
                            bldr.buildChart(((ElementChart) elem));
                            break;
                        // Import markers get no build call of their own, but they still pass
                        // through build, preProcess and postProcess above.
                        case Element.TYPE_IMPORT_START:
                        case Element.TYPE_IMPORT_END:
                            break;
                        case Element.TYPE_CHART_NATIVE:
                            bldr.buildChartNative(((ElementChartNative) elem));
                            break;
                        case Element.TYPE_ALTERNATE_CONTENT:
                            bldr.buildAlternateContent(((ElementAlternateContent) elem));
                            break;
                        case Element.TYPE_CHOICE:
                            bldr.buildChoice(((ElementChoice) elem));
                            break;
                        case Element.TYPE_CHOICE_END:
                            bldr.buildChoiceEnd(((ElementChoiceEnd) elem));
                            break;
                        case Element.TYPE_FALLBACK:
                            bldr.buildFallback(((ElementFallback) elem));
                            break;
                        case Element.TYPE_FALLBACK_END:
                            bldr.buildFallbackEnd(((ElementFallbackEnd) elem));
                            break;
                        case Element.TYPE_ALTERNATE_CONTENT_END:
                            bldr.buildAlternateContentEnd(((ElementAlternateContentEnd) elem));
                            break;
                        case Element.TYPE_OBJECT:
                            bldr.buildObject(((ElementObject) elem));
                            break;
                        case Element.TYPE_DRAWING:
                            bldr.buildDrawing(((ElementDrawing) elem));
                            break;
                        case Element.TYPE_FOOTNOTE_REFERENCE:
                            bldr.buildFootnoteReference(((ElementFootnoteReference) elem));
                            break;
                        case Element.TYPE_FOOTNOTE_REF:
                            bldr.buildFootnoteRef(((ElementFootnoteRef) elem));
                            break;
                        case Element.TYPE_FOOTNOTE:
                            bldr.buildFootnote(((ElementFootnote) elem));
                            break;
                        case Element.TYPE_FOOTNOTE_END:
                            bldr.buildFootnoteEnd(((ElementFootnoteEnd) elem));
                            break;
                        case Element.TYPE_FOOTNOTES_DOC:
                            bldr.buildFootnotesDoc(((ElementFootnotesDoc) elem));
                            break;
                        case Element.TYPE_FOOTNOTES_DOC_END:
                            bldr.buildFootnotesDocEnd(((ElementFootnotesDocEnd) elem));
                            break;
                        case Element.TYPE_FOOTNOTES_BLOCK:
                            bldr.buildFootnotesBlock(((ElementFootnoteBlock) elem));
                            break;
                        case Element.TYPE_FOOTNOTES_BLOCK_END:
                            bldr.buildFootnotesBlockEnd(((ElementFootnoteBlockEnd) elem));
                            break;
                        case Element.TYPE_PERM_START:
                            bldr.buildPermStart(((ElementPermStart) elem));
                            break;
                        case Element.TYPE_PERM_END:
                            bldr.buildPermEnd(((ElementPermEnd) elem));
                            break;
                        case Element.TYPE_SYMBOL:
                            bldr.buildSymbol(((ElementSymbol) elem));
                            break;
                        case Element.TYPE_PPTX_CONNECTOR_SHAPE:
                            bldr.buildPptConnector(((ElementPptxConnectorShape) elem));
                            break;
                        default:
                            // Any type code not listed ends the walk with an
                            // IllegalArgumentException that carries the numeric code; postProcess
                            // for this element runs first, through the finally.
                            string @string = new java.lang.StringBuilder().append("Unknown element type: ")
                                .append(elem.getType()).toString();
                            throw new java.lang.IllegalArgumentException(@string);
                    }
                }
                finally
                {
                    bldr.postProcess(elem);
                }
            }
        }

        /// <exception cref="java.lang.IllegalArgumentException"></exception>
        /// <exception cref="java.io.IOException"></exception>
        /// <exception cref="net.obteren.env.OutputLimitationException"></exception>
        /// <exception cref="net.obteren.env.xml.TinyException"></exception>
        /// <exception cref="net.obteren.format.TemplateParseException"></exception>
        /// <exception cref="net.obteren.env.InvalidImportException"></exception>
        [Throws(new string[] { "java.lang.IllegalArgumentException", "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" })]
        [LineNumberTable(new byte[]
        {
            159, 107, 98, 112,
            139, 104, 141, 171,
            127, 17, 108, 177,
            102, 109, 114, 108,
            103, 162, 107, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void buildNoEof(bool docIsLaidOut)
        {
            // Same as the overload that takes lastElem, but it always runs to the end of the
            // document, so the close and iterator restore below always happen unless an element
            // throws.
            if (docIsLaidOut && !bldr.isPageOriented())
            {
                body.removePaging();
                if (srcDoc != null)
                {
                    AssertDocBody.verify(srcDoc);
                }
                else
                {
                    AssertDocBody.verify(body);
                }
            }

            docIterator = (srcDoc != null) ? new DocIterator(srcDoc) : new DocIterator(body);
            DocIterator previousIterator = bldr.getDocIterator();
            bldr.setDocIterator(docIterator);
            int throttle = 1000;
            while (true)
            {
                if (!docIterator.hasNext())
                {
                    break;
                }

                // The value is fed back into the next call, as in the lastElem overload.
                throttle = ProcessReport.checkTimeoutThrottled(bldr.proc, throttle);
                Element element = docIterator.next();
                processElem(element);
            }

            // Runs only after the iterator is exhausted. An exception from processElem skips both
            // the close and the restore.
            bldr.close();
            bldr.setDocIterator(previousIterator);
        }

        [LineNumberTable(442)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.io.BufferedWriter getOut()
        {
            // The cast fails at run time if the builder handed to the constructor is not a
            // BaseOutputBuilder.
            return ((BaseOutputBuilder) (object) bldr).getOut();
        }

        private static Logger log;

        /// <summary>
        /// Null when the director was built from a ListBody. buildNoEof checks this to choose
        /// between walking the whole document and walking only the body.
        /// </summary>
        private Document srcDoc;

        /// <summary>
        /// For a Document-bound director this is the document's body; either way it is the body
        /// whose paging buildNoEof may strip.
        /// </summary>
        private ListBody body;

        private OutputBuilder bldr;

        /// <summary>
        /// Replaced with a fresh iterator on every buildNoEof call, and also read by the field case
        /// in processElem.
        /// </summary>
        private DocIterator docIterator;

        /// <summary>
        /// Kept across processElem calls, and across walks, so a header skip started by one element
        /// lasts until a later HEADER_END arrives.
        /// </summary>
        private bool inHeaderSkipIt;

        [LineNumberTable(new byte[]
        {
            35, 104, 134, 103, 113,
            103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OutputDirector(Document document, OutputBuilder builder)
        {
            // The document is verified before anything is stored, so a document that fails
            // verification never yields a director.
            AssertDocBody.verify(document);
            srcDoc = document;
            // Storing the body lets buildNoEof strip paging directly on it; walking still uses the
            // whole document because srcDoc is set.
            body = srcDoc.getBody();
            bldr = builder;
        }

        [LineNumberTable(new byte[]
        {
            55, 104, 134, 103, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OutputDirector(ListBody body, OutputBuilder builder, ElementSection sect)
        {
            // Only the body is verified and stored; srcDoc stays null, so later walks and
            // re-verification cover just this body.
            AssertDocBody.verify(body);
            this.body = body;
            bldr = builder;
        }

        [LineNumberTable(49)]
        static OutputDirector()
        {
            log = Logger.getLogger(ikvm.@internal.ClassLiteral<OutputDirector>.Value);
        }
    }
}
