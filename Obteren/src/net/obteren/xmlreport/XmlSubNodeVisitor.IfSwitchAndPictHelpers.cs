/*
 * Helper steps for a visitor that copies template elements into a destination body (`destBody`, a
 * stack of bodies with a depth) while it processes report tags. It handles if-blocks,
 * end-of-foreach row deletion, bookmark names, inline data lookups, cached resource paths,
 * pictures, skipping through switch blocks, testing case tags and trimming tag state.
 * `prepareForIf` returns a `TagStart` holding a paragraph and run, and `completeIf` later clones
 * them so content after the block has a paragraph to land in. Data lookups go through `nodeStack`,
 * with a macro state taken from `getMacroState` before the call and handed back to
 * `releaseMacroState` after it.
 */
namespace net.obteren.xmlreport
{
    using System;
    using global::net.obteren.datasource;
    using global::net.obteren.document;
    using global::net.obteren.document.element;
    using global::net.obteren.document.element.content_control;
    using global::net.obteren.document.element.drawing;
    using global::net.obteren.document.element.field;
    using global::net.obteren.document.element.table;
    using global::net.obteren.env;
    using global::net.obteren.format;
    using global::net.obteren.format.docx;
    using global::net.obteren.format.htm;
    using global::net.obteren.report.data;
    using global::net.obteren.report.data.exception;
    using global::net.obteren.tags;
    using global::net.obteren.util;
    using global::net.obteren.util.macro;
    using global::net.obteren.xmlreport.xsnv;
    using global::net.obteren.xmlreport.xsnv.@foreach;
    using global::java.lang;
    using global::java.util;
    using global::java.io;

    public partial class XmlSubNodeVisitor
    {
        /// <summary>
        /// Finds the last paragraph in the body two levels below the top of `destBody`, and that
        /// paragraph's first character run, so `completeIf` can clone them later. The backward scan
        /// stops at the first paragraph or table it meets; hitting a table first leaves `topPara`
        /// and `topChar` null.
        /// </summary>
        private TagStart prepareForIf()
        {
            TagStart start = new TagStart(null);
            // With fewer than two bodies on the stack, `getBody(depth - 2)` below would have no
            // valid index, so the last element is pushed as a new level and the pseudo-end skip
            // flag for that level is cleared.
            if (this.destBody.getDepth() < 2)
            {
                this.destBody.push(this.destBody.getLast());
                this.destBody.setSkipNextPsuedoEnd(false);
            }
            if (this.destBody.getDepth() >= 2)
            {
                net.obteren.document.ListBody body = this.destBody.getBody(this.destBody.getDepth() - 2);
                // Starting the iterator at `body.size()` lets `hasPrevious`/`previous` walk from
                // the last element toward the first.
                java.util.ListIterator iterator = body.listIterator(body.size());
                while (iterator.hasPrevious())
                {
                    net.obteren.document.element.Element element = (net.obteren.document.element.Element) iterator.previous();
                    if (element is ElementPara)
                    {
                        start.topPara = (ElementPara) element;
                        // Only the first `ElementChar` inside the paragraph is kept; later runs
                        // are ignored.
                        java.util.Iterator paraIterator = start.topPara.getElementBody().iterator();
                        while (paraIterator.hasNext())
                        {
                            net.obteren.document.element.Element paraChild = (net.obteren.document.element.Element) paraIterator.next();
                            if (paraChild is ElementChar)
                            {
                                start.topChar = (ElementChar) paraChild;
                                break;
                            }
                        }
                        break;
                    }
                    if (element is ElementTable)
                    {
                        net.obteren.env.TRAP.trap();
                        break;
                    }
                }
            }
            else
            {
                net.obteren.env.TRAP.trap();
            }
            // The final check is made when either the paragraph or its run was not found.
            net.obteren.env.TRAP.trap((start.topPara == null) || (start.topChar == null));
            return start;
        }

        /// <summary>
        /// Runs after an if-block, using the `TagStart` from `prepareForIf`, and makes sure the
        /// destination has an open element body to write into.
        /// </summary>
        private void completeIf(DocIterator it, TagStart ts)
        {
            // Only at body level (no open element body), the body is scanned backward, skipping
            // marks. A trailing paragraph, content control or table sets `index` to -1, so nothing
            // is inserted. Any other element sets the insert point just after itself. Example: for
            // [Para, Char, Mark], Mark is skipped; `previous()` returns Char at index 1,
            // `nextIndex()` is then 1, so `index` = 2. An empty body leaves `index` at 0.
            if ((ts.topPara != null) && (this.destBody.getElementBody() == null))
            {
                net.obteren.document.ListBody body = this.destBody.getBody();
                int index = body.size();
                java.util.ListIterator iterator = body.listIterator(body.size());
                while (iterator.hasPrevious())
                {
                    net.obteren.document.element.Element element = (net.obteren.document.element.Element) iterator.previous();
                    if (element is ElementMark)
                    {
                        continue;
                    }
                    if (element is ElementPara)
                    {
                        index = -1;
                    }
                    else if (element is ElementContentControlBase)
                    {
                        index = -1;
                    }
                    else if (element is ElementTable)
                    {
                        index = -1;
                    }
                    else
                    {
                        index = iterator.nextIndex() + 1;
                    }
                    break;
                }
                if (index >= 0)
                {
                    // The cloned paragraph and run are inserted only when a next source element
                    // exists and is not itself a paragraph, which would supply its own.
                    net.obteren.document.element.Element nextElement = it.peek();
                    if ((nextElement != null) && !(nextElement is ElementPara))
                    {
                        body.add(index, ts.topPara.duplicate(3, 0));
                        ((ElementPara) body.get(index)).getElementBody().add(ts.topChar.duplicate(3, 0));
                    }
                }
            }
            // If the last element is a container it is pushed and written into. Otherwise a cloned
            // paragraph is added, followed by either a cloned run or a new `ElementChar` using the
            // paragraph's style when no run was recorded.
            if (this.destBody.getElementBody() == null)
            {
                if (this.destBody.getLast() is IElementBody)
                {
                    this.destBody.push(this.destBody.getLast());
                    this.destBody.setSkipNextPsuedoEnd(false);
                }
                else
                {
                    this.destBody.add(ts.topPara.duplicate(3, 0));
                    ElementChar element = (ts.topChar == null) ? new ElementChar(this.getDestHeader().getStyle(ts.topPara.getProps().getStyle())) : ts.topChar.duplicate(3, 0);
                    this.destBody.add(element);
                }
            }
        }

        public virtual DocHeader getDestHeader()
        {
            return this.destHdr;
        }

        /// <summary>
        /// Decides whether an end-foreach removes its table row. Tags that are not end-foreach
        /// always give false. An end-foreach with delete-row inside a table gives true when any
        /// non-legacy foreach is on the position's tag stack. All other cases fall back to
        /// `ifRemoveEmptyRow`.
        /// </summary>
        private bool deleteRowForEach(net.obteren.tags.BaseTag tag)
        {
            if (!net.obteren.tags.EndForEachTag.isEndForEachTag(tag.getXmlType()))
            {
                return false;
            }
            net.obteren.tags.EndForEachTag endTag = (net.obteren.tags.EndForEachTag) tag;
            if (endTag.isDeleteRow() && this.destBody.isInsideTable())
            {
                foreach (DocumentPosition.TagPosition position in this.getDocumentPosition().getTagStack())
                {
                    net.obteren.tags.BaseTag tagOn = position.getTagOn();
                    if (net.obteren.tags.ForEachTag.isForEachTag(tagOn.getXmlType()) && !((net.obteren.tags.ForEachTag) tagOn).isLegacy())
                    {
                        return true;
                    }
                }
            }
            return this.ifRemoveEmptyRow;
        }

        /// <summary>
        /// Builds a bookmark name from the trimmed input. Letters and digits are kept, spaces
        /// become underscores and every other character is dropped.
        /// </summary>
        private string makeBookmarkSafeName(string name)
        {
            name = name.Trim();
            java.lang.StringBuffer builder = new java.lang.StringBuffer();
            for (int i = 0; i < name.Length; i++)
            {
                char ch = name[i];
                if (Character.isLetterOrDigit(ch))
                {
                    builder.append(ch);
                }
                else if (ch == ' ')
                {
                    builder.append('_');
                }
            }
            // A name that parses as an `int` gets an "N" prefix; otherwise leading digits are
            // stripped. Example: "12 ab!" becomes "12_ab", which fails to parse and loses "12",
            // giving "_ab". "123" becomes "N123". A digit string too large for an `int` fails
            // `parseInt` and is stripped to "". An empty builder also fails `parseInt` and stays
            // empty.
            try
            {
                Integer.parseInt(builder.toString());
                builder.insert(0, "N");
            }
            catch (java.lang.Exception)
            {
                while ((builder.length() > 0) && Character.isDigit(builder.charAt(0)))
                {
                    builder.deleteCharAt(0);
                }
            }
            // The result is cut to 40 characters. The warning compares against the trimmed name,
            // so trimming alone does not log anything.
            string text = builder.length() <= 40 ? builder.toString() : builder.substring(0, 40);
            if (!text.Equals(name))
            {
                log.warn("The bookmark '" + name + "' was renamed '" + text + "' due to Word naming requirements");
            }
            return text;
        }

        /// <summary>
        /// Evaluates a value as if it were an out tag and returns its formatted text. Empty input
        /// returns "" without any lookup. `xpath` chooses the "select" attribute over "value", and
        /// an empty datasource leaves that attribute out. A null result returns null.
        /// </summary>
        private string psuedoOut(string sValue, string datasource, bool xpath)
        {
            if (sValue.Length == 0)
            {
                return "";
            }
            HashMap map = new HashMap();
            if (xpath)
            {
                map.put("select", sValue);
            }
            else
            {
                map.put("value", sValue);
            }
            if (datasource.Length > 0)
            {
                map.put("datasource", datasource);
            }
            try
            {
                OutTag outTag = new OutTag(map, true, false);
                ObterenMacroState state = this.getMacroState();
                object outValue = this.nodeStack.getTopNode(datasource).getOut(outTag, this.nodeStack.getArray(), this.locale, state);
                this.releaseMacroState(state);
                // `Date` results go through this visitor's `format`; other results use `ToString`
                // and then the out tag's own text formatting.
                string text = (outValue is Date) ? this.format.format((Date) outValue) : ((outValue != null) ? outValue.ToString() : null);
                if (text != null)
                {
                    text = outTag.formatText(text, null, this.locale, false, false).getText();
                }
                return text;
            }
            catch (TagException exception)
            {
                log.warn("psuedoOut", exception);
                // A `TagException` is logged and rethrown as a `DataSourceException` with the
                // UNKNOWN code, so callers only see data-source failures.
                throw new net.obteren.env.DataSourceException(exception.Message, exception, net.obteren.env.DataSourceException.UNKNOWN);
            }
        }

        /// <summary>
        /// Returns a `TwoTuple` of (cache file path, file extension) for an import. When the
        /// provider has parameters, the path is first recomputed through `getImport` with the
        /// data-retrieval locale.
        /// </summary>
        private TwoTuple getCachedResourceFilename(net.obteren.tags.ImportTag tag, DataSourceNode topNode, string path, ObterenMacroState state)
        {
            if (!topNode.getDataSourceProvider().getParameters().isEmpty())
            {
                path = topNode.getImport(tag, this.nodeStack.getArray(), net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(this.procReport, this.locale), state);
            }
            string cachDir = net.obteren.xmlreport.ProcessReport.cacheHandler.getCachDir();
            string paths = path.Substring("file://resources/".Length) + ".resourceCache";
            string fileExtension = net.obteren.xmlreport.ProcessReport.cacheHandler.getFileExtension(paths);
            string cachePath = global::java.nio.@file.Paths.get(cachDir, new string[] { paths }).ToString();
            XmlSubNodeVisitor.log.info("processImport() - CACHE PATH: " + cachePath);
            return new TwoTuple(cachePath, fileExtension);
        }

        /// <summary>
        /// Builds a populated picture from the stream. When the tag already carries an
        /// `ElementPict`, that picture is the template: an `OutTag` passes its "type" attribute as
        /// given, while other tags pass `imgType` converted by `stringToTypeNoError`. Otherwise a
        /// warning is logged and the picture is built from the tag itself with a default stretch.
        /// </summary>
        private ElementPict addToOrCreateElementPict(net.obteren.tags.BaseTag tag, InputStream inp, string imgType, NodeStack topNode, ObterenMacroState state)
        {
            ElementPict pict;
            if (tag.getData() is ElementPict)
            {
                if (tag is OutTag)
                {
                    pict = new ElementPict(this.destHdr, inp, (ElementPict) tag.getData(), tag.getAttribute("type"));
                }
                else
                {
                    pict = new ElementPict(this.destHdr, inp, (ElementPict) tag.getData(), HtmlImage.stringToTypeNoError(imgType));
                }
            }
            else
            {
                log.warn("The tag " + tag.safeToText() + " should have type='BITMAP' set");
                pict = new ElementPict(this.destHdr, inp, tag, HtmlImage.stringToTypeNoError(imgType));
                pict.setStretch(new ElementPict.ElementStretch(new EdgeProperty()));
            }
            pict.setPopulated(true);
            string altText = tag.getAttribute("image-alt-text");
            // The "image-alt-text" attribute is evaluated as a select against the tag's
            // datasource. If the lookup returns null, the raw attribute text becomes the
            // description.
            if (!StringUtils.isNullOrEmpty(tag.getAttribute("image-alt-text")))
            {
                HashMap map = new HashMap();
                map.put("select", tag.getAttribute("image-alt-text"));
                map.put("datasource", tag.getAttribute("datasource"));
                OutTag altTextTag = new OutTag(map, true, false);
                object altValue = topNode.getTopNode(tag.getDatasource()).getOut(altTextTag, topNode.getArray(), this.locale, state);
                altText = (altValue != null) ? altValue.ToString() : tag.getAttribute("image-alt-text");
            }
            pict.setDescription(altText);
            return pict;
        }

        /// <summary>
        /// Copies source elements into a snapshot of `destBody` until a tag of type 0x16 or 0x17 at
        /// the starting tag's level appears. It then calls `adjustEnd` and returns that tag. The
        /// last paragraph and run seen are tracked for `adjustEnd`.
        /// </summary>
        private net.obteren.tags.BaseTag skipBlockSwitch(net.obteren.tags.BaseTag tag, DocIterator b, bool dec)
        {
            SwitchTag switchTag;
            int level = tag.getLevel();
            ElementPara prevPara = this.documentStack.getTopRunStack().getPrevPara();
            ElementChar prevChar = this.documentStack.getTopRunStack().getPrevChar();
            DocBody body = this.destBody.snapshot();
            if (tag is SwitchTag)
            {
                switchTag = (SwitchTag) tag;
            }
            else
            {
                switchTag = (SwitchTag) this.documentStack.getTopRunStack().getTopTagState().getTag();
            }
            bool insideTable = this.destBody.isInsideTable();
            try
            {
                while (b.hasNext())
                {
                    net.obteren.document.element.Element o = b.next();
                    net.obteren.tags.BaseTag elementTag = (o is net.obteren.tags.BaseTag) ? ((net.obteren.tags.BaseTag) o) : null;
                    // Elements that wrap a tag are treated as that tag, so they are not copied as
                    // plain content.
                    if (o is IElementWithTag)
                    {
                        elementTag = ((IElementWithTag) o).getTag();
                    }
                    // Reaching a cell clears `insideTable` for the later `adjustEnd` call.
                    if (o is ElementCell)
                    {
                        insideTable = false;
                    }
                    if (elementTag == null)
                    {
                        int type = o.getType();
                        if (type == Element.TYPE_CHAR)
                        {
                            prevChar = (ElementChar) o;
                        }
                        else if (type == Element.TYPE_PARA)
                        {
                            prevPara = (ElementPara) o;
                        }
                        // Cells are copied through `dupCell` with the iterator. A paragraph end is
                        // dropped when `dec` is set and the snapshot is at depth 1. All other
                        // plain elements are duplicated.
                        if (o is ElementCell)
                        {
                            body.add(this.dupCell(b, o, true));
                        }
                        else if (!((o is ElementParaEnd) && dec && (body.getDepth() == 1)))
                        {
                            body.add(o.duplicate(1, 0));
                        }
                        continue;
                    }
                    // Tagged elements that do not end the block fall out of the switch and are not
                    // copied.
                    switch (elementTag.getXmlType())
                    {
                        case 0x16:
                            if (elementTag.getLevel() == level)
                            {
                                // For 0x16, the tag of the 0x15 state at this level, if one
                                // exists, is kept in `previouslyEndedSwitch`.
                                TagState tagStateOfType = this.documentStack.getTagStateOfType(0x15, level);
                                if (tagStateOfType != null)
                                {
                                    this.previouslyEndedSwitch = (SwitchTag) tagStateOfType.getTag();
                                }
                                this.adjustEnd(body, b, prevPara, prevChar, dec, insideTable);
                                return elementTag;
                            }
                            break;
                        case 0x17:
                            if (elementTag.getLevel() == level)
                            {
                                this.adjustEnd(body, b, prevPara, prevChar, dec, insideTable);
                                return elementTag;
                            }
                            break;
                    }
                }
            }
            finally
            {
                // The snapshot is closed on every exit, including the early returns and
                // exceptions.
                body.close();
            }
            // Running out of source elements without a matching end reaches the assertion.
            net.obteren.util.AssertException._assert(false);
            return null;
        }

        /// <summary>
        /// A "defaultCase" attribute of true, on or yes (any case) matches at once. Otherwise the
        /// case value is looked up against the switch's datasource, or the case tag's own
        /// datasource when there is no switch.
        /// </summary>
        private bool isCaseTagTrue(CaseTag ct, object theValue, SwitchTag swTag)
        {
            string s = ct.getAttribute("defaultCase");
            if ((s != null) && !s.Equals(""))
            {
                if (s.ToLower().Equals("true"))
                {
                    return true;
                }
                if (s.ToLower().Equals("on"))
                {
                    return true;
                }
                if (s.ToLower().Equals("yes"))
                {
                    return true;
                }
            }
            object caseValue;
            try
            {
                ObterenMacroState macroState = this.getMacroState();
                caseValue = this.nodeStack.getTopNode((swTag == null) ? ct.getDatasource() : swTag.getDatasource()).getCase(ct, this.nodeStack.getArray(), this.locale, macroState);
                this.releaseMacroState(macroState);
            }
            catch (net.obteren.env.DataSourceException exception)
            {
                log.warn("processSwitch", exception);
                throw;
            }
            catch (TagException exception)
            {
                log.warn("processSwitch", exception);
                throw;
            }
            // When both values share a runtime type, equality alone decides, so an unequal value
            // of the same type is false. Other cases use truthiness. Example: switch value Integer
            // 3 and case value Long 3 differ in type, and the nonzero Long gives true.
            if ((theValue != null) && (caseValue != null) && (theValue.GetType() == caseValue.GetType()))
            {
                return theValue.Equals(caseValue);
            }
            if (caseValue != null)
            {
                if ((caseValue is java.lang.Boolean) && ((java.lang.Boolean) caseValue).booleanValue())
                {
                    return true;
                }
                if ((caseValue is Number) && (((Number) caseValue).intValue() != 0))
                {
                    return true;
                }
                // Any case value whose text is not "false" or "0" counts as true. Example: 0.5 has
                // `intValue` 0, but its text "0.5" makes it true.
                if (!caseValue.ToString().ToLower().Equals("false") && !caseValue.ToString().ToLower().Equals("0"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Throws `TagException` 0x1a when the run stack has no tag state or its top tag is not a
        /// `SwitchTag`.
        /// </summary>
        private static void failIfNotInSwitch(StackRun runStack, CaseTag newCaseTag)
        {
            if (!runStack.hasTagState() || !(runStack.getTopTagState().getTag() is SwitchTag))
            {
                throw new TagException(0x1a, "Case tag must be in a switch block", newCaseTag);
            }
        }

        /// <summary>
        /// Applies only when the top run stack holds a legacy foreach. Tags are then popped off the
        /// document stack while the top tag is not a foreach and sits in the same table as the
        /// iterator's innermost table. Popping stops at an empty stack, a foreach, a tag outside
        /// any table, or a different table.
        /// </summary>
        private void purgeTagState(DocIterator body)
        {
            java.util.ArrayList tagStack = this.documentStack.getTopRunStack().getTagStack();
            bool hasLegacyForEach = false;
            java.util.Iterator iterator = tagStack.iterator();
            while (iterator.hasNext())
            {
                TagState state = (TagState) iterator.next();
                net.obteren.tags.BaseTag tag = state.getTag();
                if (net.obteren.tags.ForEachTag.isForEachTag(tag.getXmlType()) && ((net.obteren.tags.ForEachTag) tag).isLegacy())
                {
                    hasLegacyForEach = true;
                    break;
                }
            }
            if (hasLegacyForEach)
            {
                while (true)
                {
                    TagState topState = this.documentStack.getTopTagState();
                    if (topState == null)
                    {
                        break;
                    }
                    net.obteren.tags.BaseTag topTag = topState.getTag();
                    if (net.obteren.tags.ForEachTag.isForEachTag(topTag.getXmlType()))
                    {
                        break;
                    }
                    ElementTable parentOfType = (ElementTable) topTag.getParentOfType(Element.TYPE_TABLE);
                    if (parentOfType == null)
                    {
                        break;
                    }
                    if (parentOfType != body.getInnermostTable())
                    {
                        break;
                    }
                    this.documentStack.popTagStack();
                }
            }
        }

        /// <summary>
        /// Each list entry is cast to a `TwoTuple` whose first item is an `IterPos`. Returns true
        /// if any entry's tag equals the given foreach; an empty list gives false.
        /// </summary>
        private bool isEndForEachInSameTable(net.obteren.tags.ForEachTag topForEachTag, java.util.List tableForEachPosList)
        {
            java.util.Iterator iterator = tableForEachPosList.iterator();
            while (iterator.hasNext())
            {
                TwoTuple tuple = (TwoTuple) iterator.next();
                if (((IterPos) tuple.first).tag.equals(topForEachTag))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
