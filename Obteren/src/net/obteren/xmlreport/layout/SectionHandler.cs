/*
 * Tracks section, header and worksheet boundaries while a story is laid out, updating the shared
 * StoryState and DocState. processHeader starts a header slot at its margin, and processHeaderEnd
 * measures the finished slot to set its reserved height, moving the contents up when the slot was
 * laid out from near the paper bottom. processSection decides how many page breaks a new section
 * causes and carries reserved heights over. It then either opens a new page or stays on the
 * current one, and ends with restartSection to reset the horizontal edges. processWorksheet does
 * the same page bookkeeping for spreadsheet sheets.
 */
using IKVM.Attributes;
using ikvm.@internal;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.util;
using System;
using ArrayList = java.util.ArrayList;
using Math = java.lang.Math;
namespace net.obteren.xmlreport.layout
{
    internal class SectionHandler
    {
        /// <summary>
        /// Shared document state; its DocHeader holds the page total that processSection increases.
        /// </summary>
        private DocState docState;

        public SectionHandler(DocState docState)
        {
            this.docState = docState;
        }

        [Throws(new string[]
        {
            "java.io.IOException",
            "net.obteren.env.OutputLimitationException"
        })]
        public virtual void processHeader(DocIterator docIt, StoryState stateOld, ElementHeader elHeader)
        {
            // Marks which slot is being laid out and copies the element's metadata into the
            // current section's slot, then starts it on an empty page.
            stateOld.setHeaderOn(elHeader.getHeaderInd());
            stateOld.sectOn.getHeader(elHeader.getHeaderInd()).assignMeta(elHeader.getHeader());
            stateOld.stateOn.emptyPage = true;
            stateOld.setEdges(false);
            // Slots 4 to 7 start yPos near the bottom of the paper, at paper height minus the
            // footer margin; all other slots start at the header margin.
            int headerOn = stateOld.getHeaderOn();
            switch (headerOn)
            {
                case 4:
                case 5:
                case 6:
                case 7:
                    stateOld.stateOn.yPos = stateOld.sectOn.getPaperHeight().getValue() - stateOld.sectOn.getMarginFooter();
                    break;
                default:
                    stateOld.stateOn.yPos = stateOld.sectOn.getMarginHeader();
                    break;
            }
        }

        public virtual void processHeaderEnd(DocIterator docIt, StoryState stateOld, ElementHeaderEnd elHeaderEnd, ArrayList absPosHeaderFooter)
        {
            // Must run while getHeaderOn() still names the slot just laid out; the marker is reset
            // to -1 at the end.
            int headerOn = stateOld.getHeaderOn();
            int marginTop = stateOld.sectPageOn.getMarginTop();
            PageHeader header = stateOld.sectOn.getHeader(headerOn);
            header.addAbsPosObjects(absPosHeaderFooter);
            // minTop and maxBottom bound the in-flow content; absBottom tracks the lowest
            // vertically absolute block that adds to spacing.
            int minTop = 2147483647;
            int maxBottom = -2147483648;
            int absBottom = 0;
            DocIterator docIterator = new DocIterator(header.getBody());
            while (docIterator.hasNext())
            {
                Element element = docIterator.next();
                // Fallback content is skipped up to its matching end marker so it is not measured.
                if (element is ElementFallback)
                {
                    docIterator.skipTo(ClassLiteral<ElementFallbackEnd>.Value);
                }
                if (!docIterator.isAbsolutelyPositioned())
                {
                    // Pictures placed behind the document are not measured.
                    if (element is ElementPict && ((ElementPict)element).getBehindDoc().getValue())
                    {
                        // Continue
                    }
                    else if (element.getType() == Element.TYPE_TABLE)
                    {
                        RectangleInt rect = ((ElementTable)element).getRect();
                        minTop = Math.min(minTop, rect.y);
                        maxBottom = Math.max(maxBottom, rect.y + rect.height);
                    }
                    else if (element is ElementBlock)
                    {
                        ElementBlock elementBlock = (ElementBlock)element;
                        // Shapes and textboxes skip their inner content, so only the outer block's
                        // own position counts.
                        if (elementBlock is ElementShape)
                        {
                            docIterator.skipTo(ClassLiteral<ElementShapeEnd>.Value);
                        }
                        else if (elementBlock is ElementTextbox)
                        {
                            docIterator.skipTo(ClassLiteral<ElementTextboxEnd>.Value);
                        }
                        WrapProperty wrap = elementBlock.getWrap();
                        // A block counts only if it has a wrap type that adds to spacing and its
                        // status is not 1. Vertically absolute blocks only raise absBottom; others
                        // count from no higher than the page's top margin.
                        if (wrap != null && wrap.hasType() && wrap.isAddToSpacing() && elementBlock.getStatus() != 1)
                        {
                            if (elementBlock.getPositionVerticalRelative().isAbsolute())
                            {
                                absBottom = Math.max(absBottom, elementBlock.getTakenPosition().getBottom());
                            }
                            else
                            {
                                int blockTop = Math.max(marginTop, elementBlock.getYPos());
                                minTop = Math.min(minTop, blockTop);
                                maxBottom = Math.max(maxBottom, elementBlock.getTakenPosition().getBottom());
                            }
                        }
                    }
                    else if (element.getType() == Element.TYPE_PARA)
                    {
                        RectangleInt paraRect = ((ElementPara)element).getRect();
                        minTop = Math.min(minTop, paraRect.y);
                        // A paragraph's bottom includes any extra bottom-border height from
                        // calculateAdditionalHeight.
                        int additionalHeight = this.calculateAdditionalHeight((ElementPara)element);
                        maxBottom = Math.max(maxBottom, paraRect.y + paraRect.height + additionalHeight);
                    }
                    else if (element is ElementRow && !docIterator.getTable().isAbsPositioned())
                    {
                        // Rows count only when their table is not absolutely positioned.
                        RectangleInt rowRect = ((ElementRow)element).getRect();
                        minTop = Math.min(minTop, rowRect.y);
                        maxBottom = Math.max(maxBottom, rowRect.y + rowRect.height);
                    }
                }
            }
            // Reserved height is the span from the highest to the lowest in-flow item; e.g. minTop
            // 720 and maxBottom 1500 give 780.
            int reservedHeight = maxBottom - minTop;
            // For slots below 4, a vertically absolute block can enlarge the height measured from
            // the header margin. Example: absBottom 1800 with a header margin of 700 gives at
            // least 1100.
            if (absBottom > 0 && headerOn < 4)
            {
                int absHeight = absBottom - stateOld.sectOn.getMarginHeader();
                reservedHeight = Math.max(reservedHeight, absHeight);
            }
            header.setReservedHeight(reservedHeight);
            // Slots 4 and up were laid out from near the paper bottom, so once their height is
            // known each in-flow item is moved up by it. Items inside an absolutely positioned
            // outer table are left alone.
            if (headerOn >= 4 && reservedHeight > 0)
            {
                DocIterator footerIterator = new DocIterator(header.getBody());
                while (footerIterator.hasNext())
                {
                    Element element = footerIterator.next();
                    if (!footerIterator.isAbsolutelyPositioned())
                    {
                        if (!footerIterator.isWithinTable() || !footerIterator.getTable(footerIterator.getOuterTableInd()).isAbsPositioned())
                        {
                            switch (element.getType())
                            {
                                case Element.TYPE_CELL:
                                    {
                                        ElementCell cell = (ElementCell)element;
                                        // A cell without a crop rectangle has nothing to move.
                                        if (cell.getCrop() == null)
                                        {
                                            continue;
                                        }
                                        cell.getCrop().y -= reservedHeight;
                                        continue;
                                    }
                                case Element.TYPE_PARA:
                                    {
                                        ElementPara elementPara = (ElementPara)element;
                                        RectangleInt paraRect = elementPara.getRect();
                                        paraRect.y -= reservedHeight;
                                        continue;
                                    }
                                case Element.TYPE_PICT:
                                case Element.TYPE_OBJECT:
                                    {
                                        ElementBlock elementBlock = (ElementBlock)element;
                                        // Pictures and objects with an absolute vertical position
                                        // outside any table stay put; inside a table they move.
                                        if (elementBlock.getPositionVerticalRelative().isAbsolute() && !footerIterator.isWithinTable())
                                        {
                                            continue;
                                        }
                                        elementBlock.setYPos(elementBlock.getYPos() - reservedHeight);
                                        continue;
                                    }
                                case Element.TYPE_TEXT:
                                    {
                                        ElementPosition elementPosition = (ElementPosition)element;
                                        elementPosition.setYPos(elementPosition.getYPos() - reservedHeight);
                                        continue;
                                    }
                                case Element.TYPE_TABLE:
                                    {
                                        ElementTable elementTable = (ElementTable)element;
                                        // An in-flow table is moved. An absolutely positioned one
                                        // is skipped whole by counting nested table starts and
                                        // ends until its own end marker drives the count below
                                        // zero.
                                        if (!elementTable.getPositionVerticalRelative().isAbsolute())
                                        {
                                            ((ElementPosition)element).setYPos(((ElementPosition)element).getYPos() - reservedHeight);
                                            continue;
                                        }
                                        int nestLevel = 0;
                                        while (footerIterator.hasNext())
                                        {
                                            element = footerIterator.next();
                                            if (element is ElementTable)
                                            {
                                                nestLevel++;
                                            }
                                            else if (element is ElementTableEnd)
                                            {
                                                nestLevel += -1;
                                                if (nestLevel < 0)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        continue;
                                    }
                                case Element.TYPE_ROW:
                                    {
                                        ElementRow row = (ElementRow)element;
                                        RectangleInt rowRect = row.getRect();
                                        rowRect.y -= reservedHeight;
                                        continue;
                                    }
                                case Element.TYPE_TEXTBOX:
                                    {
                                        ElementBlock textbox = (ElementBlock)element;
                                        if (!textbox.getPositionVerticalRelative().isAbsolute())
                                        {
                                            textbox.setYPos(textbox.getYPos() - reservedHeight);
                                        }
                                        continue;
                                    }
                                case Element.TYPE_SHAPE:
                                    {
                                        ElementAbsPosition elementAbsPosition = (ElementAbsPosition)element;
                                        elementAbsPosition.setYPos(elementAbsPosition.getYPos() - reservedHeight);
                                        continue;
                                    }
                                default:
                                    continue;
                            }
                        }
                    }
                }
            }
            // Reset the slot marker to -1 once the slot is finished.
            stateOld.setHeaderOn(-1);
        }

        [Throws(new string[]
        {
            "java.io.IOException",
            "net.obteren.env.OutputLimitationException"
        })]
        public virtual void processSection(DocIterator docIt, StoryState stateOld, ElementSection sect, AbsPosHandler absPosHandler, MiscHandler miscHandler, int startPos)
        {
            // Number of page breaks the section asks for, given the current page total and the
            // section being left.
            int numBreaks = sect.getNumPageBreaks(this.docState.getDocHeader().getNumPages(), stateOld.sectOn);
            // Unless isPowerPointTemplate() holds, one break is dropped when the current page is
            // still empty right after a page break, or when the next element is itself a page
            // break; the count never goes below zero.
            if (!docIt.getDocHeader().isPowerPointTemplate())
            {
                Element next = sect.getNext();
                if ((stateOld.stateOn.emptyPage && stateOld.justBrokePage) || (next is ElementBreak && ((ElementBreak)next).getBreakType() == ElementBreak.PAGE_BREAK))
                {
                    numBreaks = Math.max(0, numBreaks - 1);
                }
            }
            sect.setNumPageBreaksOutput(numBreaks);
            // When no break occurs and the old section balances columns, yPos moves below its
            // deepest column before restartSection replaces the column state. This is skipped when
            // the document header turns column balancing off.
            if (numBreaks == 0 && stateOld.isColumnable() && stateOld.sectOn != null && stateOld.sectOn.getColumns().isColumns() && !this.docState.getDocHeader().getNoColumnBalance().getValue())
            {
                for (int i = 0; i < stateOld.sectOn.getColumns().getNumColumns(); i++)
                {
                    stateOld.stateOn.yPos = Math.max(stateOld.stateOn.yPos, stateOld.stateOn.yMaxColumns[i]);
                }
            }
            // Each of the 8 slots the new section does not define takes the old section's reserved
            // height; this must happen before sectOn is replaced.
            for (int j = 0; j < 8; j++)
            {
                if (!sect.getHeader(j).exists())
                {
                    sect.getHeader(j).setReservedHeight(stateOld.sectOn.getHeader(j).getReservedHeight());
                }
            }
            stateOld.sectOn = sect;
            // breakType is -1 when the section causes page breaks and 0 otherwise.
            int breakType = (numBreaks != 0) ? -1 : 0;
            stateOld.getFieldData().sectionBreak(sect, breakType);
            bool startNewPage;
            // When isPowerPointTemplate() holds, a new page starts whenever the current one has
            // content, using at least one break; otherwise only when breaks remain.
            if (this.docState.getDocHeader().isPowerPointTemplate())
            {
                startNewPage = !stateOld.stateOn.emptyPage;
            }
            else
            {
                startNewPage = (numBreaks > 0);
            }

            if (startNewPage)
            {
                if (numBreaks == 0 && this.docState.getDocHeader().isPowerPointTemplate())
                {
                    numBreaks = 1;
                }
                DocHeader docHeader = this.docState.getDocHeader();
                // The page total and the field data's page counter both advance once per break.
                docHeader.setNumPages(docHeader.getNumPages() + numBreaks);
                int pageInd = 0;
                while (pageInd < numBreaks)
                {
                    stateOld.getFieldData().pageBreak(true);
                    pageInd++;
                }
                // Order matters: the new section becomes the page's section, the current page is
                // completed, absolute positioning is reset, and only then is a fresh page opened
                // and marked empty.
                stateOld.sectPageOn = stateOld.sectOn;
                miscHandler.completePage(docIt, startPos, stateOld.stateOn, false);
                absPosHandler.startNewPage();
                stateOld.newPage();
                stateOld.stateOn.emptyPage = true;
                stateOld.justBrokePage = true;
            }
            else
            {
                // A section that stays on the page takes over the page's section settings only if
                // the previous non-empty element was a page break.
                if (ElementUtils.isPreviousNonEmptyElementAPageBreak(sect))
                {
                    stateOld.sectPageOn = stateOld.sectOn;
                }
                stateOld.newSection();
            }
            // Both paths end by resetting the horizontal edges for the new section.
            this.restartSection(stateOld);
        }

        [Throws(new string[]
        {
            "java.io.IOException",
            "net.obteren.env.OutputLimitationException"
        })]
        public virtual void processWorksheet(DocIterator docIt, StoryState stateOld, ElementWorksheet sheet)
        {
            // Sheets whose name starts with WR_DATA, compared ordinally, turn the no-text-break
            // flag on; all other sheets turn it off.
            stateOld.setNoTextBreak(sheet.getName().StartsWith("WR_DATA", StringComparison.Ordinal));
            stateOld.sectPageOn = sheet;
            stateOld.sectOn = sheet;
            stateOld.stateOn.emptyPage = true;
            // Every sheet after the first begins a new page; the first-sheet flag is cleared
            // afterward, so this takes effect from the second sheet on.
            if (!stateOld.isFirstSheet())
            {
                stateOld.newPage();
                stateOld.justBrokePage = true;
            }
            stateOld.setFirstSheet(false);
        }

        /// <summary>
        /// Left edge comes from the section margin for the current document page. Without columns,
        /// or when the story is not columnable, the right edge is paper width minus the right
        /// margin. Otherwise layout restarts in column 0, whose width sets the right edge, with a
        /// new zeroed yMaxColumns array sized to the column count.
        /// </summary>
        public virtual void restartSection(StoryState stateOld)
        {
            stateOld.stateOn.leftEdge = stateOld.sectOn.getMarginLeft(stateOld.getFieldData().getDocPageOn());
            if (!stateOld.isColumnable() || !stateOld.sectOn.getColumns().isColumns())
            {
                stateOld.stateOn.rightEdge = stateOld.sectOn.getPaperWidth().getValue() - stateOld.sectOn.getMarginRight(stateOld.getFieldData().getDocPageOn());
                return;
            }
            stateOld.stateOn.colOn = 0;
            stateOld.stateOn.rightEdge = stateOld.stateOn.leftEdge + stateOld.sectOn.getColumns().getColumn(0).getWidth();
            stateOld.stateOn.yMaxColumns = new int[stateOld.sectOn.getColumns().getNumColumns()];
        }

        /// <summary>
        /// Only the last paragraph in its chain, with a bottom border that has a space value, gets
        /// extra height: the space plus the border width in twips. For example, space 40 and width
        /// 20 give 60. Every other paragraph gets 0.
        /// </summary>
        private int calculateAdditionalHeight(ElementPara paragraph)
        {
            int additionalHeight = 0;
            Border border = (paragraph.getProps().getCalculatedBorder() == null) ? null : paragraph.getProps().getCalculatedBorder().getBottom();
            if (paragraph.getNext() == null && border != null && border.getSpace() != null)
            {
                additionalHeight = border.getSpace().intValue() + border.getWidthTwips();
            }
            return additionalHeight;
        }

    }
}
