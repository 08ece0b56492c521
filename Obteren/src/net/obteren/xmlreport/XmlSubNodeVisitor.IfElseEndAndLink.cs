/*
 * Evaluates conditional and link tags while template elements are copied into the destination
 * body, and moves over branches that must not appear in the output. processIf resolves the
 * condition through the top datasource node. When the condition holds, it pushes the tag and lets
 * copying continue. When it fails, skipBlock walks the iterator up to the matching ELSE or END at
 * the same level. processElse skips an else branch reached after a taken IF. processEnd pops the
 * tag stack for IF, ELSE, SWITCH and LINK/DRILL_DOWN tags. processLink opens a link and records
 * its state on the top run stack, and processEnd reads that state to decide whether to emit a link
 * end. The skipThisIf fields, listDataXmlElements and the document stack are shared between these
 * methods.
 */
using net.obteren.datasource;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.xml;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.xmlreport
{
    public partial class XmlSubNodeVisitor
    {
        /// <summary>
        /// Moves iter past a block until it meets an ELSE or END tag whose level equals startTag's
        /// level. Untagged elements met on the way are duplicated into a snapshot of the
        /// destination body, so cell and section structure keeps pace with the source. Tags at
        /// other levels belong to nested blocks and are passed over. The method returns iter
        /// positioned just after the closing tag.
        /// </summary>
        private DocIterator skipBlock(BaseTag startTag, DocIterator iter, bool removedPrevPara)
        {
            // Marks the IF being skipped; finding its matching ELSE or END_IF clears the mark
            // again.
            if (startTag.getXmlType() == BaseTag.IF)
                this.skipThisIf = startTag;
            int level = startTag.getLevel();
            // These start from the run stack and are replaced by each untagged paragraph or char
            // that is passed, so adjustEnd and any reopening use the formatting nearest the end of
            // the block.
            ElementPara prevPara = this.documentStack.getTopRunStack().getPrevPara();
            ElementChar prevChar = this.documentStack.getTopRunStack().getPrevChar();
            // A table with no open body is popped. If nothing is then open, a paragraph and run
            // copied from the previous ones are reopened so that later content has somewhere to
            // go.
            if (this.destBody.isTable() && this.destBody.getBody() == null)
            {
                this.destBody.pop();
                if (this.destBody.getElementBody() == null)
                {
                    this.destBody.add(prevPara.duplicate(1, 0));
                    this.destBody.add(prevChar.duplicate(1, 0));
                }
            }

            // Receives the duplicated structural elements. The finally block closes it whether the
            // method returns or throws.
            DocBody bodySnapshot = this.destBody.snapshot();
            try
            {
                ElementSection slideSection = null;
                ElementSection lastSection = null;
                DocIterator sectionIter = null;
                bool sectionFollowsTextbox = false;
                // Applies to PowerPoint when an IF is the last element of its paragraph, that
                // paragraph sits in a textbox, and the textbox is directly followed by a section.
                // In that case both section branches below are turned off.
                if (this.destHdr.isPowerPointTemplate() && startTag is IfTag && startTag.getNext() == null)
                {
                    ElementPara parentPara = (ElementPara)startTag.getParent();
                    if (parentPara.getParent() is ElementTextbox)
                        sectionFollowsTextbox = parentPara.getParent().getNext() is ElementSection;
                }

                // Passed to adjustEnd. It is cleared once a cell is passed inside the skipped
                // block.
                bool insideTable = this.destBody.isInsideTable();
                while (iter.hasNext())
                {
                    Element elem = iter.next();
                    BaseTag tag = !(elem is BaseTag) ? null : (BaseTag)elem;
                    if (elem is IElementWithTag)
                        tag = ((IElementWithTag)elem).getTag();
                    // Keeps an iterator positioned just before a section, so
                    // fixDocxSectionBreakMetadata can work from that point.
                    if (iter.peek() is ElementSection)
                        sectionIter = iter.snapshot();
                    if (elem is ElementCell)
                        insideTable = false;
                    if (tag == null)
                    {
                        // Only untagged elements reach this branch; a tag comes either from a
                        // BaseTag itself or from an IElementWithTag.
                        int elemType = elem.getType();
                        if (elemType == Element.TYPE_CHAR)
                            prevChar = (ElementChar)elem;
                        else if (elemType == Element.TYPE_PARA)
                            prevPara = (ElementPara)elem;

                        this.adjustForVertMerge(elem, iter);
                        if (elem is ElementCell)
                        {
                            ElementCell cell = (ElementCell)elem;
                            // Cells are always duplicated so the output row keeps its cell count.
                            // Vertically merged cells are also recorded in the merge info, and
                            // every cell marks the last cell as regular.
                            bodySnapshot.add(this.dupCell(iter, elem, true));
                            if (cell.isVertMerged())
                                (getVertMergInfo(iter)).addCell(cell);
                            (getVertMergInfo(iter)).lastCellWasRegular(true);
                        }
                        else if (this.destHdr.isPowerPointTemplate() && elem is ElementSectionEnd && ((ElementSectionEnd)elem).getSection().getPageBreak() == 1 && slideSection == null && !sectionFollowsTextbox)
                        {
                            // Only the first PowerPoint section end with page break 1 is kept as
                            // the slide section; later ones fall to the generic branch.
                            slideSection = ((ElementSectionEnd)elem).getSection();
                            bodySnapshot.add(slideSection.duplicate(1, 0));
                        }
                        else if (elem is ElementSection && ((ElementSection)elem).getPageBreak() == 1 && !sectionFollowsTextbox)
                        {
                            // Word output duplicates each page-break section. PowerPoint output
                            // duplicates the previous one instead, so with sections A, B and C it
                            // adds A and then B.
                            if (this.destHdr.isDocxTemplate())
                                bodySnapshot.add(elem.duplicate(1, 0));
                            else if (this.destHdr.isPowerPointTemplate() && lastSection != null)
                                bodySnapshot.add(lastSection.duplicate(1, 0));
                            lastSection = (ElementSection)elem;
                        }
                        else
                        {
                            // At top depth, when the caller already removed the previous
                            // paragraph, its paragraph end is dropped so that no paragraph is
                            // closed that is no longer open.
                            if (elem is ElementParaEnd && removedPrevPara && bodySnapshot.getDepth() == 1)
                                continue;
                            bodySnapshot.add(elem.duplicate(1, 0));
                        }

                        continue;
                    }

                    // Runs at every tagged element once sections have been seen, including tags of
                    // nested blocks.
                    if (this.destHdr.isPowerPointTemplate() && slideSection != null && lastSection != null)
                    {
                        this.fixPowerPointSlideMetadata(slideSection, lastSection);
                    }
                    else if (this.destHdr.isDocxTemplate() && lastSection != null)
                    {
                        // The Word section break is fixed only when startTag is preceded solely by
                        // control-tag content, and its parent paragraph is preceded only by empty
                        // paragraphs back to a section or to the start.
                        Element prevElem = startTag.getPrev();
                        Element prevParent = prevElem.getParent();
                        bool onlyControlTags = true;
                        while (prevElem != null && onlyControlTags)
                        {
                            if (!this.isControlTagContent(prevElem))
                            {
                                onlyControlTags = false;
                                break;
                            }

                            prevElem = prevElem.getPrev();
                        }

                        // Steps back over empty paragraphs and stops at the first element that is
                        // not an empty paragraph.
                        Element beforeParent = prevParent.getPrev();
                        while (beforeParent != null)
                        {
                            if (!(beforeParent is ElementPara) || !((ElementPara)beforeParent).isEmpty())
                                break;
                            beforeParent = beforeParent.getPrev();
                        }

                        if (beforeParent != null && !(beforeParent is ElementSection))
                            onlyControlTags = false;
                        if (onlyControlTags)
                        {
                            // A successful fix clears lastSection and sectionIter, so the same
                            // section is not fixed again at a later tag.
                            if (this.fixDocxSectionBreakMetadata(lastSection, sectionIter))
                            {
                                lastSection = null;
                                sectionIter = null;
                            }
                        }
                        else
                            sectionIter = null;
                    }

                    switch (tag.getXmlType())
                    {
                        // An ELSE at the same level ends the skip, and its branch is then copied.
                        // Pushing it lets its END be handled by processEnd.
                        case BaseTag.ELSE:
                            if (tag.getLevel() != level)
                                continue;
                            this.skipThisIf = null;
                            this.skipThisIfCellInd = -1;
                            this.skipThisIfRowInd = -1;
                            this.documentStack.pushTagStack(tag, false);
                            this.adjustEnd(bodySnapshot, iter, prevPara, prevChar, removedPrevPara, insideTable);
                            // An empty paragraph that is left open takes the props of the last
                            // skipped paragraph, so the else content keeps that formatting.
                            if (this.destBody.getElementBody() != null && this.destBody.getElementBody() is ElementPara && prevPara != null)
                            {
                                ElementPara bodyPara = (ElementPara)this.destBody.getElementBody();
                                if (bodyPara.isEmpty() && !prevPara.getProps().equals(bodyPara.getProps()))
                                    bodyPara.getProps().assign(prevPara.getProps());
                            }

                            return iter;
                        case BaseTag.END_FOREACH:
                        case BaseTag.END_IF:
                        case BaseTag.END_REPEAT:
                        case BaseTag.END_ROWEXPAND:
                        case BaseTag.END_COLUMNEXPAND:
                            if (tag.getLevel() != level)
                                continue;
                            if (tag.getXmlType() == BaseTag.END_IF)
                            {
                                this.skipThisIf = null;
                                this.skipThisIfCellInd = -1;
                                this.skipThisIfRowInd = -1;
                                // Pops only a state at this level, such as an IF pushed when its
                                // branch was taken and whose ELSE is now being skipped. A false IF
                                // pushed nothing, so there is nothing to pop.
                                TagState topState = (this.getDocumentStack()).getTopTagState();
                                if (topState != null && topState.getTag().getLevel() == level)
                                    (this.getDocumentStack()).popTagStack();
                            }

                            this.adjustEnd(bodySnapshot, iter, prevPara, prevChar, removedPrevPara, insideTable);
                            this.deleteRowIfPossible(startTag);
                            // The new nest level is the enclosing level. For example, an END at
                            // level 2 leaves nestLevel at 1.
                            this.nestLevel = tag.getLevel() - 1;
                            // The source is still inside an element body but the destination has
                            // none. If a paragraph end comes next, the next pseudo end is skipped;
                            // otherwise a paragraph and run are reopened.
                            if (iter.getElemBody() != null && this.destBody.getElementBody() == null)
                            {
                                if (iter.peek() is ElementParaEnd)
                                    this.destBody.setSkipNextPsuedoEnd(true);
                                else
                                {
                                    this.destBody.add(prevPara.duplicate(1, 0));
                                    this.destBody.add(prevChar.duplicate(1, 0));
                                }
                            }

                            // The source is deeper than the destination, so the coming pseudo end
                            // has nothing to close in the output.
                            if (iter.getDepth() > this.destBody.getDepth() && iter.peek() is ElementPsuedoEnd)
                                this.destBody.setSkipNextPsuedoEnd(true);

                            return iter;
                        default:
                            continue;
                    }
                }
            }
            finally
            {
                bodySnapshot.close();
                // When the current cell index is 0 or less and the source is deeper than the
                // table, the last cell of that table is marked as not regular.
                if (this.destBody.isInsideTable())
                {
                    int tableIndex = this.destBody.tableDepthToIndex(this.destBody.getTableDepth());
                    if (this.destBody.getCellInd(tableIndex) <= 0 && iter.getDepth() > tableIndex)
                        (this.getVertMergInfo(iter, tableIndex)).lastCellWasRegular(false);
                }
            }

            // Reached only when the iterator runs out without a matching ELSE or END.
            AssertException._assert(false);
            return iter;
        }

        /// <summary>
        /// Resolves the IF through the top node for its datasource, using the whole node stack. An
        /// error that the handler ignores skips the block without calling prepareForIf or
        /// completeIf and without pushing the tag. An error that is not ignored is logged and
        /// rethrown.
        /// </summary>
        private DocIterator processIf(DocIterator iter, IfTag tag)
        {
            string datasource = tag.getDatasource();
            DataSourceNode node = this.nodeStack.getTopNode(datasource);
            DataSourceNode[] nodes = this.nodeStack.getArray();
            bool isTrue;
            try
            {
                ObterenMacroState macroState = this.getMacroState();
                isTrue = node.isIf(tag, nodes, macroState);
                this.releaseMacroState(macroState);
            }
            catch (DataSourceException ex)
            {
                if (!this.errorHandler.ignore(tag, ex))
                {
                    log.warn("processIf", ex);
                    throw;
                }

                this.skipBlock(tag, iter, false);
                return iter;
            }

            // A false IF that follows a foreach sets a flag that is read elsewhere.
            if (!isTrue && this.isPreviousElemAForeach(tag))
                this.removeNestedForeachWithIf = true;
            // The handler receives null for false and Boolean true for true.
            this.errorHandler.check(tag, !isTrue ? null : global::java.lang.Boolean.valueOf(true), node, nodes);
            TagStart tagStart = this.prepareForIf();
            bool removedPrevPara = this.destBody.removePrevPara(iter, true);
            ITinyWriteElement dataXml = this.writeDataXml(tag, null);
            if (dataXml != null)
            {
                // The outcome is recorded as the string "true" or "false".
                dataXml.addAttribute("value", !isTrue ? "false" : "true");
                this.listDataXmlElements.add(dataXml);
            }

            if (isTrue)
            {
                // The pushed tag lets a later ELSE or END find this IF on the stack. If a
                // paragraph is open while another paragraph comes next, the open one is popped so
                // that paragraphs are not nested.
                this.documentStack.pushTagStack(tag, false);
                if (this.destBody.getElementBody() is ElementPara && iter.peek() is ElementPara)
                    this.destBody.pop();
                this.skipThisIf = null;
                this.skipThisIfCellInd = -1;
                this.skipThisIfRowInd = -1;
                return iter;
            }

            // When the run stack size is unchanged after the skip and more than one data XML entry
            // exists, the last entry is removed.
            int stackSize = (this.documentStack.getTopRunStack()).getStackSize();
            this.skipBlock(tag, iter, removedPrevPara);
            if (this.listDataXmlElements != null && this.listDataXmlElements.size() > 1 && stackSize == (this.documentStack.getTopRunStack()).getStackSize())
                this.listDataXmlElements.removeLast();
            this.completeIf(iter, tagStart);
            // After the skip, the open paragraph may hold only one char while a paragraph end
            // comes next. In that case the paragraph is normally removed and the next pseudo end
            // is skipped.
            if (iter.peek() is ElementParaEnd && this.destBody.getElementBody() is ElementPara && this.destBody.getLast() is ElementChar && this.destBody.getBody().size() == 1)
            {
                bool removePara = true;
                // A paragraph that is the only body element of a page header is kept.
                if (((ElementPara)this.destBody.getElementBody()).getParent() is PageHeader)
                {
                    PageHeader header = (PageHeader)((ElementPara)this.destBody.getElementBody()).getParent();
                    removePara = !(header.getBody().size() == 1);
                }

                // Inside a table, the paragraph is removed only when something other than
                // paragraph ends follows before the cell end. A cell with nothing left keeps its
                // paragraph.
                if (this.destBody.isInsideTable())
                {
                    removePara = false;
                    DocIterator lookAhead = iter.snapshot();
                    while (lookAhead.hasNext())
                    {
                        Element elem = lookAhead.next();
                        if (elem is ElementCellEnd)
                            break;
                        if (!(elem is ElementParaEnd))
                        {
                            removePara = true;
                            break;
                        }
                    }
                }

                if (removePara)
                {
                    this.destBody.pop();
                    this.destBody.removeLast();
                    this.destBody.setSkipNextPsuedoEnd(true);
                }
            }

            // An open paragraph deeper than the source is popped before a new source paragraph
            // begins.
            if (this.destBody.getElementBody() is ElementPara && iter.peek() is ElementPara && this.destBody.getDepth() > iter.getDepth())
                this.destBody.pop();
            TRAP.trap(this.destBody.getDepth() == 1 && iter.peek() is ElementText);
            return iter;
        }

        /// <summary>
        /// Handles an ELSE that is reached while copying, that is, after the IF branch was output.
        /// The else branch is skipped up to its END, and the last data XML entry is dropped when
        /// more than one exists.
        /// </summary>
        private DocIterator processElse(DocIterator iter, BaseTag tag)
        {
            TagStart tagStart = this.prepareForIf();
            bool removedPrevPara = this.destBody.removePrevPara(iter);
            this.skipBlock(tag, iter, removedPrevPara);
            if (this.listDataXmlElements != null && this.listDataXmlElements.size() > 1)
                this.listDataXmlElements.removeLast();
            this.completeIf(iter, tagStart);
            // An empty paragraph two levels up, followed by a paragraph end with no cell text
            // collected, is closed by pushing its end element. Outside a table, the last element
            // at depth-1 is also removed, and the next pseudo end is skipped.
            if (this.destBody.getDepth() > 1 && this.destBody.getLast(this.destBody.getDepth() - 2) is ElementPara)
            {
                ElementPara para = (ElementPara)this.destBody.getLast(this.destBody.getDepth() - 2);
                if (para.isEmpty() && iter.peek() is ElementParaEnd)
                {
                    global::java.lang.StringBuilder cellText = (this.documentStack.getTopRunStack()).getCellText();
                    if (cellText == null || cellText.length() == 0)
                    {
                        this.destBody.push(para.createElementEnd());
                        if (!this.destBody.isTable())
                            this.destBody.removeLast(this.destBody.getDepth() - 1);
                        this.destBody.setSkipNextPsuedoEnd(true);
                    }
                }
            }

            return iter;
        }

        private DocIterator processEnd(DocIterator iter, BaseTag tag, int stopLevel)
        {
            // Closes a link or drill-down. A link end is emitted only for LINK_GOOD, because an
            // empty link never emitted a start. The state is then reset to LINK_NONE.
            if ((this.documentStack.getTopTagState()).getTag().getXmlType() == BaseTag.LINK || (this.documentStack.getTopTagState()).getTag().getXmlType() == BaseTag.DRILL_DOWN)
            {
                if (this.documentStack.getTopRunStack().getLinkState() == LinkType.LINK_GOOD)
                    this.processElement(iter, new ElementLinkEnd(), true);
                this.documentStack.popTagStack();
                this.documentStack.getTopRunStack().setLinkState(LinkType.LINK_NONE);
                return iter;
            }

            int topType;
            // Unless the top tag is a foreach or switch, the paragraph that held the END is
            // removed, using the same table rule as processIf.
            if (!ForEachTag.isForEachTag((this.documentStack.getTopTagState()).getTag().getXmlType()) && (this.documentStack.getTopTagState()).getTag().getXmlType() != BaseTag.SWITCH)
            {
                bool removePara = true;
                if (this.destBody.isInsideTable())
                {
                    removePara = false;
                    DocIterator lookAhead = iter.snapshot();
                    while (lookAhead.hasNext())
                    {
                        Element elem = lookAhead.next();
                        if (elem is ElementCellEnd)
                            break;
                        if (!(elem is ElementParaEnd))
                        {
                            removePara = true;
                            break;
                        }
                    }
                }

                if (removePara)
                    this.destBody.removePrevPara(iter);
            }

            topType = (this.documentStack.getTopTagState()).getTag().getXmlType();
            if (topType == BaseTag.IF || topType == BaseTag.ELSE || topType == BaseTag.SWITCH)
            {
                if (tag.getLevel() <= (this.documentStack.getTopTagState()).getTag().getLevel())
                {
                    // Pops from the top level down to the END's level, both included. For example,
                    // a top level of 3 and an END at level 2 give popCount 2.
                    int popCount = (this.documentStack.getTopTagState()).getTag().getLevel() - tag.getLevel() + 1;
                    int popped = 0;
                    while (popped < popCount)
                    {
                        this.documentStack.popTagStack();
                        popped++;
                    }

                    TagState topState = (this.documentStack.getTopTagState());
                    // When an END_IF closes an IF, skipIfBlock takes keepNull from the state that
                    // is now on top.
                    if (topState != null && tag.getXmlType() == BaseTag.END_IF && topType == BaseTag.IF)
                        this.skipIfBlock = topState.isKeepNull();
                    if (this.listDataXmlElements != null && this.listDataXmlElements.size() > 1)
                        this.listDataXmlElements.removeLast();
                }
            }

            if (tag is EndForEachTag)
            {
                this.ifRemoveEmptyRow = this.deleteRowForEach(tag);
            }

            // Returns null instead of iter for an END at or below stopLevel.
            if (tag.getLevel() <= stopLevel)
                return null;
            // With no open body, and no body or table coming next, the last paragraph is reopened
            // so that following content continues inside it.
            if (this.destBody.getElementBody() == null && !(iter.peek() is IElementBody) && !(iter.peek() is ElementTable) && this.destBody.getLast() is ElementPara)
            {
                this.destBody.push(this.destBody.getLast());
                this.destBody.setSkipNextPsuedoEnd(false);
            }

            // An outer foreach end at stop level 0 whose level is above the current nest level
            // sets endOuterLegacyFE.
            if (tag is EndForEachTag && stopLevel == 0 && this.getNestLevel() < tag.getLevel())
                this.endOuterLegacyFE = true;
            return iter;
        }

        /// <summary>
        /// Resolves the URL through the top node. If the handler ignores a lookup error, no tag is
        /// pushed and no link state is set.
        /// </summary>
        private DocIterator processLink(DocIterator iter, LinkTag tag)
        {
            string url;
            try
            {
                url = this.nodeStack.getTopNode(tag.getDatasource()).getLink(tag, this.nodeStack.getArray());
            }
            catch (DataSourceException ex)
            {
                if (!this.errorHandler.ignore(tag, ex))
                {
                    log.warn("processLink", ex);
                    throw;
                }

                return iter;
            }

            ITinyWriteElement dataXml = this.writeDataXml(tag, null);
            if (dataXml != null)
                dataXml.addAttribute("value", url);
            // Links cannot nest; any state other than LINK_NONE means a link is already open.
            if (this.documentStack.getTopRunStack().getLinkState() != LinkType.LINK_NONE)
                throw new TagException(TagException.NESTED_LINK, null, tag);
            if (url == null)
                url = "";
            string linkType = tag.getAttribute("type");
            bool isBookmark = linkType != null && linkType.Equals("bookmark");
            // For type "bookmark" the target is converted to a safe bookmark name, and the
            // ElementLink below gets flag 1 instead of 0.
            if (isBookmark)
                url = this.makeBookmarkSafeName(url);
            // An empty URL still pushes the tag, so its END is popped, but with LINK_EMPTY no link
            // element or link end is written.
            if (url.Length == 0)
            {
                this.documentStack.getTopRunStack().setLinkState(LinkType.LINK_EMPTY);
                this.documentStack.pushTagStack(tag, false);
                return iter;
            }

            ElementLink link = new ElementLink(url, isBookmark ? 1 : 0);
            iter = this.processElement(iter, link, true);
            this.documentStack.getTopRunStack().setLinkState(LinkType.LINK_GOOD);
            this.documentStack.pushTagStack(tag, false);
            return iter;
        }
    }
}
