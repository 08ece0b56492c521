namespace net.obteren.xmlreport.layout
{
    /// <summary>
    /// Rules for positioning an element that is absolutely positioned. Positioning such an element needs an extra
    /// pass per page so that page breaks are calculated properly. Therefore this class is called for each
    /// story when formatting each page.
    /// </summary>
    public class AbsPosHandler : java.lang.Object
    {
        // Class containing left and right margins and page width, used in processBlock() to represent
        // the usable frame of an element within which to calculate alignment positions.
        internal sealed class PageReferenceFrame : java.lang.Object
        {
            /// <summary>
            /// Holds the margins and width used to size alignment ranges, plus an origin (leftPage,
            /// topPage) that some positions are measured from.
            /// </summary>
            internal PageReferenceFrame(int leftMargin, int rightMargin, int pageWidth, int leftPage, int topPage)
            {
                this.leftMargin = leftMargin;
                this.rightMargin = rightMargin;
                this.pageWidth = pageWidth;
                this.leftPage = leftPage;
                this.topPage = topPage;
            }
            
            /// <summary>
            /// Inside a table cell laid out in-cell, this is the story state's left edge; otherwise
            /// it is the section's left margin for the current document page.
            /// </summary>
            internal int leftMargin;
            
            internal int rightMargin;
            
            /// <summary>
            /// Inside an in-cell frame, this is right edge minus left edge (for example 5000 - 2000
            /// = 3000); otherwise it is the section's full paper width.
            /// </summary>
            internal int pageWidth;
            
            /// <summary>
            /// The x of the cell's text rectangle for an in-cell frame, or 0, so positions relative
            /// to the page start at the paper's left side.
            /// </summary>
            internal int leftPage;
            
            /// <summary>
            /// The y of the cell's text rectangle for an in-cell frame, or 0 otherwise.
            /// </summary>
            internal int topPage;
        }
        
        // Class to store two integers as a pair. e.g. for getting x and y positions.
        internal sealed class IntPair : java.lang.Object
        {
            /// <summary>
            /// calculateHorizontalPosition and calculateVerticalPosition return these pairs: first
            /// is the base position and second is the free range left for alignment, clamped to at
            /// least 0.
            /// </summary>
            internal IntPair(int first, int second)
            {
                this.first = first;
                this.second = second;
            }
            
            internal int first;
            
            internal int second;
        }
        
        /// <summary>
        /// Set by the static constructor. It logs layout exceptions that are caught while textbox
        /// content is laid out again.
        /// </summary>
        private static global::net.obteren.env.Logger log;
        
        // Pass number currently being processed. The first pass on each page is pass zero.
        private int pagePass;
        
        // True if a block placed on the first pass is at or above the current y position.
        private bool absAboveYPos;
        
        // List of all absolutely positioned objects encountered this pass.
        private global::java.util.ArrayList listEncountered;
        
        // List of all absolutely positioned objects placed this pass.
        private global::java.util.ArrayList listPlaced;
        
        // List of all absolutely positioned objects encountered on the previous pass.
        private global::java.util.ArrayList listPrevPass;
        
        // shared document state
        private global::net.obteren.xmlreport.layout.DocState docState;
        
        public static void __clinit()
        {
        }
        
        /// <summary>
        /// Fits the picture to a target height while keeping its pixel aspect ratio; if the width
        /// that results exceeds maxWidth, width becomes the limit and the height is scaled down to
        /// match.
        /// </summary>
        public static void scalePictByCellHeight(global::net.obteren.document.element.ElementPict pict, int maxWidth, int height)
        {
            // Worked example: 200x100 pixels with height 50 gives newWidth 200*50/100 = 100; with
            // maxWidth 80 this is too wide, so height becomes 100*80/200 = 40 and the extent is
            // 80x40. Integer division truncates each result.
            int newWidth = pict.getPixelWidth() * height / pict.getPixelHeight();
            if (newWidth > maxWidth)
            {
                height = pict.getPixelHeight() * maxWidth / pict.getPixelWidth();
                newWidth = maxWidth;
            }
            // Both extents are raised to at least 1, so a rounding result of 0 never produces an
            // empty extent.
            pict.setExtent(new global::net.obteren.document.element.drawing.ExtentProperty(global::java.lang.Integer.valueOf(System.Math.Max(newWidth, 1)), global::java.lang.Integer.valueOf(System.Math.Max(height, 1))));
        }
        
        /// <summary>
        /// The mirror of scalePictByCellHeight: it fits a target width and caps the height, keeping
        /// the pixel aspect ratio.
        /// </summary>
        public static void scalePictByWidth(global::net.obteren.document.element.ElementPict pict, int width, int maxHeight)
        {
            // Worked example: 400x200 pixels at width 100 gives newHeight 200*100/400 = 50; with
            // maxHeight 30, width becomes 400*30/200 = 60 and the extent is 60x30.
            int newHeight = pict.getPixelHeight() * width / pict.getPixelWidth();
            if (newHeight > maxHeight)
            {
                width = pict.getPixelWidth() * maxHeight / pict.getPixelHeight();
                newHeight = maxHeight;
            }
            pict.setExtent(new global::net.obteren.document.element.drawing.ExtentProperty(global::java.lang.Integer.valueOf(System.Math.Max(width, 1)), global::java.lang.Integer.valueOf(System.Math.Max(newHeight, 1))));
        }
        
        // Record an absolutely positioned block. On the first pass it is placed. On later passes a block that was not
        // placed before is pushed off this page together with the content that holds it.
        internal virtual void addAbsBlock(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementAbsPosition block)
        {
            // A block that already has status 1, for example one pushed off by an earlier call, is
            // neither recorded nor handled again.
            if ((sbyte) block.getStatus() == 1)
            {
                return;
            }
            // Recorded before the pass switch, so listEncountered counts every block met on every
            // pass; needAnotherPass compares that count against the previous pass.
            listEncountered.add(block);
            switch (pagePass)
            {
                case 0:
                {
                    // On pass 0 every block that is met counts as placed, so getClearY moves later
                    // text below it straight away.
                    listPlaced.add(block);
                    // A block whose y is at or above the current text position overlaps text that
                    // was laid out before the block was known, so absAboveYPos makes
                    // needAnotherPass ask for another pass.
                    if (block.getYPos() <= storyOn.stateOn.yPos)
                    {
                        absAboveYPos = true;
                    }
                    return;
                }

                case 1:
                case 2:
                {
                    // Nothing is pushed off a page that is still empty; the block stays recorded
                    // as encountered only.
                    if (storyOn.stateOn.emptyPage)
                    {
                        return;
                    }
                    // Blocks that were placed on the pass before keep their place. These came in
                    // through startNextPass, restartPass or reapplyAbsBlock.
                    if (listPlaced.contains(block))
                    {
                        return;
                    }
                    // A block first met on a later pass was not known when the text above it was
                    // placed. It is given status 1, and setOffPage is called on the story state.
                    block.setStatus(1);
                    storyOn.stateOn.setOffPage();
                    // The element body that holds the block comes from the table iterator. Its
                    // trailing content is marked only if that body exists and does not already
                    // have status 1.
                    global::net.obteren.document.IElementBody element = docIterator.getTableIterator().getElemBody();
                    if (element != null && (sbyte) ((global::net.obteren.document.element.Element) element).getStatus() != 1)
                    {
                        ((global::net.obteren.document.element.Element) element).setStatus(1);
                        // Walks the body from its last child backwards, giving each child status
                        // 1, and stops after the first end-of-line element, which then sets the
                        // body to status 2. Example: [text, Eoln, text2, block] marks block, text2
                        // and Eoln, and the body gets status 2. With no Eoln, every child and the
                        // body keep status 1.
                        global::java.util.ListIterator listIterator = element.getElementBody().listIterator(element.getElementBody().size());
                        while (listIterator.hasPrevious())
                        {
                            global::net.obteren.document.element.Element child = (global::net.obteren.document.element.Element) listIterator.previous();
                            child.setStatus(1);
                            if (child is global::net.obteren.document.element.ElementEoln)
                            {
                                ((global::net.obteren.document.element.Element) element).setStatus(2);
                                return;
                            }
                        }
                        return;
                    }
                    else
                    {
                        // Without a body to mark, the block is expected to be in a table and its
                        // whole row gets status 1; outside a table, TRAP.trap is called and
                        // nothing else is marked.
                        if (!docIterator.isTable())
                        {
                            global::net.obteren.env.TRAP.trap();
                            return;
                        }
                        var row = docIterator.getRow();
                        row.setStatus(1);
                        return;
                    }
                }
            }
        }
        
        // Calculate the PageReferenceFrame for the supplied block and return it.
        private global::net.obteren.xmlreport.layout.AbsPosHandler.PageReferenceFrame calculatePageReferenceFrame(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementBlock element)
        {
            int marginLeftPage;
            int marginRightPage;
            int pageWidth;
            // Only an element in a table that has layoutInCell set uses the in-cell frame; the
            // cell is taken from the innermost table at the iterator's current row and cell.
            if (docIterator.isWithinTable() && element.getLayoutInCell().getValue())
            {
                marginLeftPage = storyOn.stateOn.leftEdge;
                marginRightPage = storyOn.stateOn.rightEdge;
                pageWidth = marginRightPage - marginLeftPage;
                int tableInd = docIterator.getInnerTableInd();
                var cellRect = docIterator.getTable(tableInd).getCellRect(docIterator.getRowInd(tableInd), docIterator.getCellInd(tableInd), global::net.obteren.document.element.table.ElementTable.RECT_AREA.TEXT);
                return new global::net.obteren.xmlreport.layout.AbsPosHandler.PageReferenceFrame(marginLeftPage, marginRightPage, pageWidth, cellRect.x, cellRect.y);
            }
            else
            {
                // The page frame uses the section's margins for the current document page and an
                // origin of 0,0.
                marginLeftPage = storyOn.sectPageOn.getMarginLeft(storyOn.getFieldData().getDocPageOn());
                marginRightPage = storyOn.sectPageOn.getMarginRight(storyOn.getFieldData().getDocPageOn());
                pageWidth = storyOn.sectPageOn.getPaperWidth().getValue();
                return new global::net.obteren.xmlreport.layout.AbsPosHandler.PageReferenceFrame(marginLeftPage, marginRightPage, pageWidth, 0, 0);
            }
        }
        
        // Calculate actual horizontal position for element.
        private global::net.obteren.xmlreport.layout.AbsPosHandler.IntPair calculateHorizontalPosition(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementBlock element, global::net.obteren.document.RectangleInt takenRect, global::net.obteren.xmlreport.layout.AbsPosHandler.PageReferenceFrame pageRefFrame)
        {
            // AbsPosRules first resolves the element's horizontal relative value using the page
            // count and the PowerPoint flag. Each case below then sets a base position (including
            // the element's left margin where added) and a range, the width still free for
            // alignment.
            int relative = global::net.obteren.xmlreport.layout.AbsPosRules.resolveHorizontalInsideOutside(element.getPositionHorizontalRelative(this.docState.getDocHeader().isPowerPointTemplate()).getValue(), this.docState.getDocHeader().getNumPages());
            int position;
            int range;
            switch (relative)
            {
                // Values 0 and 11 measure from the current x position with no range, so centre and
                // right alignment add nothing.
                case 0:
                case 11:
                {
                    position = storyOn.stateOn.xPos + element.getMargin().getLeft();
                    range = 0;
                    break;
                }

                // Example: leftEdge 1440, rightEdge 10800 and a block 2000 wide give a range of
                // 10800 - 1440 - 2000 = 7360, while the base comes from the frame's left margin.
                case 1:
                {
                    position = pageRefFrame.leftMargin + element.getMargin().getLeft();
                    range = storyOn.stateOn.rightEdge - storyOn.stateOn.leftEdge - takenRect.getWidth();
                    break;
                }

                // Measured from the paper's left side; the range is the room inside the left
                // margin, so a block wider than that margin ends with range 0.
                case 14:
                {
                    position = element.getMargin().getLeft();
                    range = pageRefFrame.leftMargin - takenRect.getWidth();
                    break;
                }

                // Example: paper width 12240 and right margin 1440 put the base at 10800 plus the
                // element's left margin, with the right margin less the block width as its range.
                case 15:
                {
                    position = element.getMargin().getLeft() + pageRefFrame.pageWidth - pageRefFrame.rightMargin;
                    range = storyOn.sectPageOn.getMarginRight(storyOn.getFieldData().getDocPageOn()) - takenRect.getWidth();
                    break;
                }

                // Measured from the frame origin, which is the cell's text rectangle inside an
                // in-cell frame and the paper corner otherwise.
                case 2:
                {
                    position = pageRefFrame.leftPage + element.getMargin().getLeft();
                    range = pageRefFrame.pageWidth - takenRect.getWidth();
                    break;
                }

                // Measured from the story state's left edge, with the text width between the edges
                // as the range.
                case 10:
                {
                    position = storyOn.stateOn.leftEdge + element.getMargin().getLeft();
                    range = storyOn.stateOn.rightEdge - storyOn.stateOn.leftEdge - takenRect.getWidth();
                    break;
                }

                // Uses the x of the innermost table's current cell spacing rectangle with no
                // range. If there is no table iterator, it asserts and falls back to the left-edge
                // computation of value 10.
                case 51:
                {
                    var tableIterator = docIterator.getTableIterator(docIterator.getInnerTableInd());
                    if (tableIterator == null)
                    {
                        global::net.obteren.util.AssertException._assert(false);
                        position = storyOn.stateOn.leftEdge + element.getMargin().getLeft();
                        range = storyOn.stateOn.rightEdge - storyOn.stateOn.leftEdge - takenRect.getWidth();
                    }
                    else
                    {
                        var cellRect = tableIterator.getTable().getCellRect(tableIterator.getRowInd(), tableIterator.getCellInd(), global::net.obteren.document.element.table.ElementTable.RECT_AREA.SPACING);
                        position = cellRect.getX();
                        range = 0;
                    }
                    break;
                }

                // Unrecognised values assert and give position 0 with no range.
                default:
                {
                    global::net.obteren.util.AssertException._assert(false);
                    position = 0;
                    range = 0;
                    break;
                }
            }
            // A negative range, from a block wider than its room, becomes 0. Example: a range of
            // 7360 - 9000 = -1640 is stored as 0, so alignment does not push the block before its
            // base.
            return new global::net.obteren.xmlreport.layout.AbsPosHandler.IntPair(position, System.Math.Max(0, range));
        }
        
        // Calculate actual vertical position for element.
        private global::net.obteren.xmlreport.layout.AbsPosHandler.IntPair calculateVerticalPosition(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementBlock element, global::net.obteren.document.RectangleInt takenRect, global::net.obteren.xmlreport.layout.AbsPosHandler.PageReferenceFrame pageRefFrame)
        {
            // Same scheme as the horizontal axis, using the element's top margin and
            // AbsPosRules.resolveVerticalInsideOutside.
            int relative = global::net.obteren.xmlreport.layout.AbsPosRules.resolveVerticalInsideOutside(element.getPositionVerticalRelative(this.docState.getDocHeader().isPowerPointTemplate()).getValue(), this.docState.getDocHeader().getNumPages());
            int position;
            int range;
            switch (relative)
            {
                // Values 0 and 21 measure from the current y position with no range.
                case 0:
                case 21:
                {
                    position = storyOn.stateOn.yPos + element.getMargin().getTop();
                    range = 0;
                    break;
                }

                // Example: paper height 15840 with top and bottom margins of 1440 and a block 2000
                // high gives a range of 15840 - 1440 - 1440 - 2000 = 10960.
                case 1:
                {
                    position = storyOn.sectPageOn.getMarginTop() + element.getMargin().getTop();
                    range = storyOn.sectPageOn.getPaperHeight().getValue() - storyOn.sectPageOn.getMarginTop() - storyOn.sectPageOn.getMarginBottom() - takenRect.getHeight();
                    break;
                }

                case 2:
                {
                    position = pageRefFrame.topPage + element.getMargin().getTop();
                    range = storyOn.sectPageOn.getPaperHeight().getValue() - takenRect.getHeight();
                    break;
                }

                // The current paragraph's spacing-before is taken off yPos. Example: yPos 3000,
                // spacing 240 and top margin 100 give 2860; with no current paragraph, yPos is
                // used as it is.
                case 20:
                {
                    if (storyOn.stateOn.paraOn != null)
                    {
                        position = storyOn.stateOn.yPos - storyOn.stateOn.paraOn.getProps().getCalculatedSpacing().getBefore().intValue() + element.getMargin().getTop();
                    }
                    else
                    {
                        position = storyOn.stateOn.yPos + element.getMargin().getTop();
                    }
                    range = 0;
                    break;
                }

                // Measured from the paper's top; the range is the true top margin, for the
                // section's page count, less the block height.
                case 23:
                {
                    position = element.getMargin().getTop();
                    range = storyOn.sectPageOn.getTrueTopMargin(storyOn.sectPageOn.getNumPages()) - takenRect.getHeight();
                    break;
                }

                // Starts where the true bottom margin area begins. Unlike the other cases, the
                // element's top margin is not added.
                case 22:
                {
                    position = storyOn.sectPageOn.getPaperHeight().getValue() - storyOn.sectPageOn.getTrueBottomMargin(storyOn.sectPageOn.getNumPages());
                    range = storyOn.sectPageOn.getTrueBottomMargin(storyOn.sectPageOn.getNumPages()) - takenRect.getHeight();
                    break;
                }

                // Uses the top of the innermost table's current row rectangle. If there is no
                // table iterator, it asserts and uses the current y position.
                case 51:
                {
                    var tableIterator = docIterator.getTableIterator(docIterator.getInnerTableInd());
                    if (tableIterator == null)
                    {
                        global::net.obteren.util.AssertException._assert(false);
                        position = storyOn.stateOn.yPos + element.getMargin().getTop();
                        range = 0;
                    }
                    else
                    {
                        position = tableIterator.getRow().getRect().getY();
                        range = 0;
                    }
                    break;
                }

                default:
                {
                    global::net.obteren.util.AssertException._assert(false);
                    position = 0;
                    range = 0;
                    break;
                }
            }
            // Same clamp as the horizontal range: a block taller than its room gets range 0.
            return new global::net.obteren.xmlreport.layout.AbsPosHandler.IntPair(position, System.Math.Max(0, range));
        }
        
        // Return true if this block has text wrapped around it and should be on the same page as the text.
        private bool calculateKeepOnPage(global::net.obteren.document.DocIterator docIterator, global::net.obteren.document.element.ElementBlock element, global::net.obteren.document.element.drawing.WrapProperty wrap)
        {
            // The result becomes fitOnPage in processBlock and turns on the clamping in both
            // default alignment branches. AbsPosRules receives the wrap type, the z-index and the
            // element's unresolved vertical relative value.
            return global::net.obteren.xmlreport.layout.AbsPosRules.keepOnPageRule(this.docState.getDocHeader().isExcelTemplate(), this.docState.getDocHeader().isPowerPointTemplate(), docIterator.getStory(), (byte) (sbyte) wrap.getType(), element.getZIndex(), (sbyte) element.getPositionVerticalRelative().getValue());
        }
        
        // Apply horizontal alignment changes to position.
        private void applyHorizontalAlignment(global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementBlock element, global::net.obteren.document.RectangleInt takenRect, int positionHorizontal, int elmtWidth, bool fitOnPage)
        {
            int posAdjustX;
            // posAdjustX is the element's left offset; only pictures outside Excel templates have
            // it changed by adjustXoffsetForRotation.
            if (this.docState.getDocHeader().isExcelTemplate() || !(element is global::net.obteren.document.element.ElementPict))
            {
                posAdjustX = element.getLeft();
            }
            else
            {
                posAdjustX = element.adjustXoffsetForRotation(element.getLeft());
            }
            // positionHorizontal already includes the element's left margin, and elmtWidth is the
            // free range from calculateHorizontalPosition, not the block width.
            int alignment = element.getPositionHorizontal().getValue();
            switch (alignment)
            {
                // Value 97 uses the base position alone and ignores the left offset.
                case 97:
                {
                    element.setXPos(positionHorizontal);
                    break;
                }

                // Value 99 removes the margin and adds half the range. Example: base 1440 plus
                // margin, offset 0 and range 7360 give 1440 + 3680 = 5120, so a 2000-wide block
                // spans 5120 to 7120 around the centre 6120. Watermark pictures are put at x 0.
                case 99:
                {
                    bool isWatermark = element is global::net.obteren.document.element.ElementPict && ((global::net.obteren.document.element.ElementPict) element).isWatermark();
                    int xPos = isWatermark ? 0 : positionHorizontal - element.getMargin().getLeft() + posAdjustX + elmtWidth / 2;
                    element.setXPos(xPos);
                    break;
                }

                // Values 42 and 108 use the base plus the offset.
                case 42:
                case 108:
                {
                    element.setXPos(positionHorizontal + posAdjustX);
                    break;
                }

                // Value 114 adds the whole range. Example: 1440 + 7360 = 8800, so a 2000-wide
                // block ends at the 10800 edge.
                case 114:
                {
                    element.setXPos(positionHorizontal - element.getMargin().getLeft() + posAdjustX + elmtWidth);
                    break;
                }

                // When fitOnPage is set, any other value is clamped into [0, paper width - block
                // width]. Example: paper 12240, width 2000 and computed x 11000 become 10240.
                default:
                {
                    element.setXPos(positionHorizontal + posAdjustX);
                    if (!fitOnPage)
                    {
                        break;
                    }
                    element.setXPos(System.Math.Min(storyOn.sectPageOn.getPaperWidth().getValue() - takenRect.getWidth(), element.getXPos()));
                    element.setXPos(System.Math.Max(0, element.getXPos()));
                    break;
                }
            }
        }
        
        // Apply vertical alignment changes to position.
        private void applyVerticalAlignment(global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementBlock element, global::net.obteren.document.RectangleInt takenRect, int positionVertical, int height, bool fitOnPage)
        {
            int posAdjustY;
            // Unlike the horizontal offset, the top offset is rotation-adjusted for every element
            // type; only Excel templates use getTop unchanged.
            if (!this.docState.getDocHeader().isExcelTemplate())
            {
                posAdjustY = element.adjustYoffsetForRotation(element.getTop());
            }
            else
            {
                posAdjustY = element.getTop();
            }
            // As on the horizontal axis, 97 uses the base alone, 99 adds half the range and 98 the
            // full range. Example: top margin 1440 and range 10960 give 1440 + 5480 = 6920 for
            // value 99.
            int alignment = element.getPositionVertical().getValue();
            switch (alignment)
            {
                case 97:
                {
                    element.setYPos(positionVertical);
                    break;
                }

                case 42:
                case 116:
                {
                    element.setYPos(positionVertical + posAdjustY);
                    break;
                }

                case 99:
                {
                    element.setYPos(positionVertical + posAdjustY + height / 2);
                    break;
                }

                case 98:
                {
                    element.setYPos(positionVertical + posAdjustY + height);
                    break;
                }

                // The clamp applies only with fitOnPage and only when the current paragraph, or
                // the previous one if none is current, has not wrapped content. Example: paper
                // 15840, true bottom 1440 and a block 1000 high cap y at 13400, and the true top
                // margin sets the floor.
                default:
                {
                    element.setYPos(positionVertical + posAdjustY);
                    bool contentWrapped = false;
                    if (storyOn.stateOn.paraOn != null)
                    {
                        contentWrapped = storyOn.stateOn.paraOn.contentWrapped;
                    }
                    else
                    {
                        if (storyOn.stateOn.prevPara != null)
                        {
                            contentWrapped = storyOn.stateOn.prevPara.contentWrapped;
                        }
                    }
                    if (fitOnPage && !contentWrapped)
                    {
                        int trueTopMargin = storyOn.sectPageOn.getTrueTopMargin(this.docState.getDocHeader().getNumPages());
                        int trueBottomMargin = storyOn.sectPageOn.getTrueBottomMargin(this.docState.getDocHeader().getNumPages());
                        element.setYPos(System.Math.Min(storyOn.sectPageOn.getPaperHeight().getValue() - trueBottomMargin - takenRect.getHeight(), element.getYPos()));
                        element.setYPos(System.Math.Max(trueTopMargin, element.getYPos()));
                    }
                    return;
                }
            }
        }
        
        // Return true if the anchor paragraph's line should be reserved below the block. This is the case for a
        // block that is not inline, inside a table, whose paragraph has no line height yet.
        private bool addAnchorLine(global::net.obteren.document.element.ElementPara paraOn, global::net.obteren.document.element.ElementBlock element, global::net.obteren.document.DocIterator docIterator)
        {
            // Anchor lines are skipped for paragraphs inside a header or a page header element.
            return docIterator.isWithinTable() && (sbyte) element.getWrap().getType() != global::net.obteren.document.element.drawing.WrapProperty.TYPE_INLINE && paraOn != null && paraOn.getLineHeight() == 0 && paraOn.getParentOfType(global::net.obteren.document.element.Element.TYPE_HEADER) == null && paraOn.getParentOfType(global::net.obteren.document.element.Element.TYPE_PAGE_HEADER) == null;
        }
        
        // Return true if the text is wrapped inline in a table cell with no text currently in it.
        private bool treatAsInline(global::net.obteren.document.element.ElementBlock element, global::net.obteren.document.element.drawing.WrapProperty wrap, global::net.obteren.document.DocIterator docIterator)
        {
            // In this test the square wrap type is the one counted as inline.
            bool isInline = (sbyte) wrap.getType() == global::net.obteren.document.element.drawing.WrapProperty.TYPE_SQUARE;
            bool withinTable = docIterator.isWithinTable();
            // The containing cell is looked up only inside a table, because the && stops early
            // outside one; an empty cell text makes the block flow inline.
            bool emptyCell = withinTable && ((global::net.obteren.document.element.table.ElementCell) element.getParentOfType(global::net.obteren.document.element.Element.TYPE_CELL)).getText().Length == 0;
            return isInline && withinTable && emptyCell;
        }
        
        // Add a block that is placed in the line of the regular text of the page.
        private void placeInlineBlock(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementBlock element, global::net.obteren.document.RectangleInt takenRect, int width, int height, global::net.obteren.document.element.ElementPara paraOn, bool lastPara)
        {
            // The current character's vertical shift is taken off yPos, and the new value carries
            // on for the rest of this line.
            if (storyOn.stateOn.charOn != null)
            {
                storyOn.stateOn.yPos = storyOn.stateOn.yPos - storyOn.stateOn.charOn.getVerticalShift(storyOn.stateOn.charOn.getCharset());
            }
            if (storyOn.stateOn.tabOn != null)
            {
                // Right tab example: rightEdge 10000, tab 9000 and width 1500 leave 1000 to the
                // edge, an overflow of 500, and xPos 8500. A width of 800 gives an overflow of
                // -200, so shift is 800 and xPos is 8200, ending the block at the tab.
                if (storyOn.stateOn.tabOn.getTabStop() == 'r')
                {
                    int spaceToEdge = storyOn.stateOn.rightEdge - storyOn.stateOn.tabOn.getPosition();
                    int overflow = takenRect.getWidth() - spaceToEdge;
                    int shift;
                    if (overflow >= 0)
                    {
                        shift = overflow;
                    }
                    else
                    {
                        shift = takenRect.getWidth();
                    }
                    storyOn.stateOn.xPos = storyOn.stateOn.tabOn.getPosition() - shift;
                }
                else
                {
                    // Centre tab: the block starts half its width before the tab, for example tab
                    // 5000 and width 1200 give xPos 4400.
                    if (storyOn.stateOn.tabOn.getTabStop() == 'c')
                    {
                        storyOn.stateOn.xPos = storyOn.stateOn.tabOn.getPosition() - takenRect.getWidth() / 2;
                    }
                }
            }
            // Read before any placement, and used both by newLine and by the final on-page status
            // test.
            int trailingHeight = docIterator.getTrailingHeight();
            // Outside tables, text may break after the block unless the block is the last child of
            // its paragraph.
            if (!docIterator.isWithinTable() && !lastPara)
            {
                storyOn.stateOn.setTextState(global::net.obteren.xmlreport.layout.State.TEXT_STATE.CAN_BREAK);
            }
            bool emptyLine = storyOn.stateOn.textState == global::net.obteren.xmlreport.layout.State.TEXT_STATE.EMPTY_LINE;
            bool preParaEncountered = storyOn.stateOn.prevPara != null;
            // columnIndex is -1 when no table row is current; otherwise it is the column of the
            // cell that contains the block.
            int columnIndex = storyOn.stateOn.rowOn == null ? -1 : ((global::net.obteren.document.element.table.ElementCell) element.getParentOfType(global::net.obteren.document.element.Element.TYPE_CELL)).getColumnIndex();
            // Decides which right limit checkIfBlockGoesOffRightSidePage measures against: the
            // story's right edge, or the paper width less the section's right margin.
            bool notTabAlignment = (columnIndex > -1 && storyOn.stateOn.rowOn.getTable().getColumnAutoWidth(columnIndex).getWidthType() != 'a') || storyOn.sectOn.getColumns().isColumns();
            bool fitsOnLine = preParaEncountered && checkIfBlockGoesOffRightSidePage(width, storyOn, notTabAlignment);
            // True when the paragraph's next sibling is a paragraph that starts with text.
            bool nextParaStartsWithText = paraOn != null && paraOn.getNext() != null && paraOn.getNext().getType() == global::net.obteren.document.element.Element.TYPE_PARA && ((global::net.obteren.document.element.ElementPara) paraOn.getNext()).startsWithText();
            // The block stays on the current line on an empty line, or, once a previous paragraph
            // exists, when it fits or the next paragraph starts with text; otherwise it starts a
            // new line.
            if (emptyLine || preParaEncountered && (fitsOnLine || nextParaStartsWithText))
            {
                if (storyOn.stateOn.lineOn != null)
                {
                    // The block sits at the current position plus its effect-extent offsets and
                    // left margin, and xPos advances by its width plus that margin.
                    element.setXPos(storyOn.stateOn.xPos + element.getEffectExtent().getLeft() + element.getMargin().getLeft());
                    element.setYPos(storyOn.stateOn.yPos + element.getEffectExtent().getTop());
                    storyOn.stateOn.xPos = storyOn.stateOn.xPos + width + element.getMargin().getLeft();
                    storyOn.stateOn.lineOn.setTextWidth(storyOn.stateOn.lineOn.getTextWidth() + width);
                    bool useBlockAscent;
                    // Shapes whose textbox fits the shape to its text take the line's text ascent
                    // plus the paragraph height instead of the block's own height.
                    if (element is global::net.obteren.document.element.drawing.ElementShape && ((global::net.obteren.document.element.drawing.ElementShape) element).getTextbox() != null && ((global::net.obteren.document.element.drawing.ElementShape) element).getTextbox().getFitShapeToText().getValue())
                    {
                        useBlockAscent = false;
                    }
                    else
                    {
                        useBlockAscent = true;
                    }
                    int ascent;
                    if (useBlockAscent)
                    {
                        // extraAscent cancels out, so the ascent equals height. Example: block
                        // ascent 200 and height 500 give 200 + 300 = 500.
                        int extraAscent = height - storyOn.stateOn.lineOn.getBlockAscent();
                        ascent = storyOn.stateOn.lineOn.getBlockAscent() + extraAscent;
                    }
                    else
                    {
                        int paraHeight;
                        if (paraOn != null)
                        {
                            paraHeight = paraOn.getRect().getHeight();
                        }
                        else
                        {
                            paraHeight = 0;
                        }
                        ascent = storyOn.stateOn.lineOn.getTextAscent() + paraHeight;
                    }
                    // The ascent goes to FinalFormatHelper at one level above the iterator depth,
                    // with the table iterator's previous index; the flag tells it whether the
                    // taken height was negative.
                    global::net.obteren.xmlreport.layout.FinalFormatHelper.setAscent(docIterator, docIterator.getDepth() - 1, docIterator.getTableIterator().previousIndex(), storyOn.stateOn.lineOn, useBlockAscent, takenRect.getHeight() < 0, ascent);
                    storyOn.stateOn.hasContent = true;
                }
            }
            else
            {
                if (storyOn.stateOn.lineOn != null)
                {
                    // New line: yPos moves down by the current line's ascent, descent and leading,
                    // and the block is placed at the left edge plus the paragraph's left indent.
                    storyOn.stateOn.yPos += storyOn.stateOn.lineOn.getLineAscent() + storyOn.stateOn.lineOn.getDescent() + storyOn.stateOn.lineOn.getLeading();
                    element.setYPos(storyOn.stateOn.yPos);
                    storyOn.stateOn.lineOn.contentWrapped = true;
                    storyOn.stateOn.xPos = storyOn.stateOn.leftEdge + storyOn.stateOn.paraOn.getProps().getCalculatedIndent().getLeft().intValue();
                    element.setXPos(storyOn.stateOn.xPos);
                    storyOn.stateOn.xPos += width;
                    // A new end-of-line element, sized to the block, is inserted before the block,
                    // and the paragraph's line count goes up. newLine receives whether the story
                    // is still on the page given the trailing height.
                    storyOn.stateOn.lineOn = new global::net.obteren.document.element.ElementEoln(2);
                    ((global::net.obteren.document.element.ElementEoln) storyOn.stateOn.lineOn).setInsertedManually(true);
                    storyOn.stateOn.lineOn.setBlockAscent(height);
                    storyOn.stateOn.lineOn.setTextWidth(width);
                    this.insertBeforeBlock(element, docIterator, storyOn.stateOn.lineOn);
                    storyOn.stateOn.paraOn.setNumLines(storyOn.stateOn.paraOn.getNumLines() + 1);
                    storyOn.stateOn.newLine(storyOn.isOnPage(trailingHeight));
                }
            }
            // Status 1 is set only on a non-empty page whose new bottom (yPos + height) is off the
            // page; otherwise status 4, which is always the result on an empty page.
            element.setStatus(!storyOn.stateOn.emptyPage && !storyOn.isYonPage(storyOn.stateOn.yPos + height, trailingHeight) ? (byte) 1 : (byte) 4);
        }
        
        // Return true if a block of the supplied width fits between the current x position and the right edge
        // (the page's right margin when notTabAlignment is false).
        private bool checkIfBlockGoesOffRightSidePage(int width, global::net.obteren.xmlreport.layout.StoryState story, bool notTabAlignment)
        {
            // prevPara must not be null here. It is only reached when a previous paragraph exists.
            return width <= (notTabAlignment ? story.stateOn.rightEdge - story.stateOn.prevPara.getProps().getCalculatedIndent().getRight().intValue() - story.stateOn.xPos : story.sectOn.getPaperWidth().getValue() - story.sectOn.getMarginRight() - story.stateOn.prevPara.getProps().getCalculatedIndent().getRight().intValue() - story.stateOn.xPos);
        }
        
        // Insert an element before the last block in the supplied table iterator.
        private void insertBeforeBlock(global::net.obteren.document.element.ElementBlock element, global::net.obteren.document.DocIterator docIterator, global::net.obteren.document.element.Element toInsert)
        {
            // Blocks with their own element body are one level deeper in the iterator, so two
            // levels are subtracted for them instead of one.
            int depth;
            if (element is global::net.obteren.document.IElementBody)
            {
                depth = docIterator.getDepth() - 2;
            }
            else
            {
                depth = docIterator.getDepth() - 1;
            }
            // A negative depth calls TRAP.trap and then uses the outermost level 0.
            if (depth < 0)
            {
                global::net.obteren.env.TRAP.trap();
                depth = 0;
            }
            // The insertion goes through the table iterator at the computed depth, so the new
            // element lands just before the block in its parent body.
            docIterator.getTableIterator(depth).insertBefore(toInsert);
        }
        
        // Translate a child shape to its parent's coordinates
        private void translate(global::net.obteren.document.element.drawing.ElementShape child, global::net.obteren.document.element.drawing.ElementGroupShape parent)
        {
            // The child's offset from the group's child origin is scaled into the parent's space.
            // Example: childX 1000, childTopLeftX 200 and scale 0.5 give 400, truncated to int. It
            // is converted from EMU to twips and added to the parent's left and top.
            var scaleX = (double) child.getScaleX(parent);
            var scaleY = (double) child.getScaleY(parent);
            int childX = child.getX();
            int childY = child.getY();
            int childTopLeftX = child.getChildX(parent);
            int childTopLeftY = child.getChildY(parent);
            int ptsOffsetX = (int) (childX * scaleX - childTopLeftX * scaleX);
            int ptsOffsetY = (int) (childY * scaleY - childTopLeftY * scaleY);
            child.left = global::java.lang.Integer.valueOf(parent.getLeft() + global::net.obteren.util.Convert.emuToTwips(ptsOffsetX));
            child.top = global::java.lang.Integer.valueOf(parent.getTop() + global::net.obteren.util.Convert.emuToTwips(ptsOffsetY));
            // The child gets new copies of the parent's relative settings and wraps, so
            // processBlock positions and wraps it the same way as its group.
            child.positionHorizontalRelative = new global::net.obteren.document.element.drawing.HorzPositionRelativeProperty(parent.getPositionHorizontalRelative());
            child.positionVerticalRelative = new global::net.obteren.document.element.drawing.VertPositionRelativeProperty(parent.getPositionVerticalRelative());
            child.msoWrap = new global::net.obteren.document.element.drawing.WrapProperty(parent.getMsoWrap());
            child.w10Wrap = new global::net.obteren.document.element.drawing.WrapProperty(parent.getW10Wrap());
        }
        
        // View the current block and calculate where to place it based off of the position rules.
        internal virtual void processBlock(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementBlock element)
        {
            // The taken rectangle and wrap are read once; takenRect is read again after alignment,
            // for size, status and inline placing.
            var takenRect = element.getTakenPosition();
            var wrap = element.getWrap();
            if ((sbyte) wrap.getType() != global::net.obteren.document.element.drawing.WrapProperty.TYPE_INLINE)
            {
                // On later passes a non-inline block keeps the position from pass 0. Only its
                // status is refreshed, from the rectangle's bottom, and blocks with wrap NONE are
                // not recorded.
                if (this.pagePass > 0)
                {
                    element.setStatus(!storyOn.stateOn.emptyPage && !storyOn.isYonPage(takenRect.getBottom(), docIterator.getTrailingHeight()) ? (byte) 1 : (byte) 4);
                    if ((sbyte) wrap.getType() != global::net.obteren.document.element.drawing.WrapProperty.TYPE_NONE)
                    {
                        this.addAbsBlock(docIterator, storyOn, element);
                    }
                    return;
                }
                var pageRefFrame = this.calculatePageReferenceFrame(docIterator, storyOn, element);
                var horz = this.calculateHorizontalPosition(docIterator, storyOn, element, takenRect, pageRefFrame);
                int horzPos = horz.first;
                int width = horz.second;
                var vert = this.calculateVerticalPosition(docIterator, storyOn, element, takenRect, pageRefFrame);
                int vertPos = vert.first;
                int height = vert.second;
                bool fitOnPage = this.calculateKeepOnPage(docIterator, element, wrap);
                // Elements created from a tag are shifted right by the current x offset from the
                // left edge. Example: xPos 3000 and leftEdge 1440 add 1560.
                if (element.isCreatedFromTag())
                {
                    horzPos += storyOn.stateOn.xPos - storyOn.stateOn.leftEdge;
                }
                this.applyHorizontalAlignment(storyOn, element, takenRect, horzPos, width, fitOnPage);
                this.applyVerticalAlignment(storyOn, element, takenRect, vertPos, height, fitOnPage);
            }
            // width1 and height1 are the block's taken size, distinct from the ranges that the
            // position methods return as width and height.
            int width1 = takenRect.getWidth();
            int height1 = takenRect.getHeight();
            // A negative taken height means the current line's height is used, so lineOn must be
            // set here.
            if (height1 < 0)
            {
                height1 = storyOn.stateOn.lineOn.getLineHeight();
            }
            else
            {
                // The anchor paragraph's empty height is added below the block, reserving its line
                // inside the table cell.
                if (this.addAnchorLine(storyOn.stateOn.paraOn, element, docIterator))
                {
                    if (storyOn.stateOn.paraOn.getLineHeight() == 0)
                    {
                        height1 += storyOn.stateOn.paraOn.getEmptyHeight();
                    }
                    else
                    {
                        height1 += storyOn.stateOn.paraOn.getLineHeight();
                    }
                }
            }
            // An absolutely positioned block whose top margin plus height reaches the state's
            // bottom limit gets status 2 whatever the page test would give.
            if (element.isAbsolutelyPositioned() && element.getMargin().getTop() + takenRect.getHeight() >= storyOn.stateOn.yPosBottom)
            {
                element.setStatus(2);
            }
            else
            {
                element.setStatus(!storyOn.stateOn.emptyPage && !storyOn.isYonPage(storyOn.stateOn.yPos + height1, docIterator.getTrailingHeight()) ? (byte) 1 : (byte) 4);
            }
            // Children of a shape stop here, so they take no part in wrapping, line placement or
            // pass lists.
            if (element.getParent() is global::net.obteren.document.element.drawing.ElementShape)
            {
                return;
            }
            // Removes the inset offsets of the parent text box that were already applied to this
            // picture: the top inset is taken from y and the left inset from x.
            if (element is global::net.obteren.document.element.ElementPict && element.getParentOfType(global::net.obteren.document.element.Element.TYPE_TEXTBOX) != null && ((global::net.obteren.document.element.ElementPict) element).isUnshiftTextboxParent())
            {
                var parentTextboxOfPict = (global::net.obteren.document.element.word.ElementTextbox) element.getParentOfType(global::net.obteren.document.element.Element.TYPE_TEXTBOX);
                int shiftDownAmount = parentTextboxOfPict.getInset().getTop();
                int shiftRightAmount = parentTextboxOfPict.getInset().getLeft();
                element.setYPos(element.getYPos() - shiftDownAmount);
                element.setXPos(element.getXPos() - shiftRightAmount);
            }
            // Blocks with wrap NONE never join the pass lists or the line; they only let text
            // break.
            if ((sbyte) wrap.getType() == global::net.obteren.document.element.drawing.WrapProperty.TYPE_NONE)
            {
                storyOn.stateOn.setTextState(global::net.obteren.xmlreport.layout.State.TEXT_STATE.CAN_BREAK);
                return;
            }
            var paragraph = storyOn.stateOn.paraOn;
            // True when the block is the last child in the current paragraph's body; this controls
            // whether text may break after it.
            bool lastPara = paragraph != null && global::java.lang.Object.instancehelper_equals(paragraph.getElementBody().getLast(), element);
            // Wrapped blocks that are not treated as inline are recorded by addAbsBlock, which on
            // pass 0 counts them as placed. Text may break after them unless the block is the last
            // in its paragraph inside a table.
            if ((sbyte) wrap.getType() != global::net.obteren.document.element.drawing.WrapProperty.TYPE_INLINE && !this.treatAsInline(element, wrap, docIterator))
            {
                this.addAbsBlock(docIterator, storyOn, element);
                if (!docIterator.isWithinTable() || !lastPara)
                {
                    storyOn.stateOn.setTextState(global::net.obteren.xmlreport.layout.State.TEXT_STATE.CAN_BREAK);
                }
                return;
            }
            // Inline blocks, and square-wrapped blocks in empty cells, are placed in the text
            // line, which overwrites any position set by alignment.
            this.placeInlineBlock(docIterator, storyOn, element, takenRect, width1, height1, paragraph, lastPara);
            storyOn.stateOn.setTextState(global::net.obteren.xmlreport.layout.State.TEXT_STATE.CAN_BREAK);
            // Outside tables, the line's lowest point grows to cover the block's bottom.
            if (element.getParentOfType(global::net.obteren.document.element.Element.TYPE_TABLE) == null)
            {
                storyOn.stateOn.yMaxLineOn = System.Math.Max(storyOn.stateOn.yPos + height1, storyOn.stateOn.yMaxLineOn);
            }
        }
        
        private static int getAvailableHeight(global::net.obteren.xmlreport.layout.StoryState story)
        {
            // The height left between the current y and the state's bottom limit.
            return story.stateOn.yPosBottom - story.stateOn.yPos;
        }
        
        private static int getAvailableWidth(global::net.obteren.xmlreport.layout.StoryState story, bool withinLine)
        {
            // Example: rightEdge 10000 and xPos 2000 give 8000, or 7200 when the picture is within
            // a line, because of the 0.9 factor and the cast that truncates.
            int width = story.stateOn.rightEdge - story.stateOn.xPos;
            if (withinLine)
            {
                width = (int) (width * 0.9f);
            }
            return width;
        }
        
        // Read in a vector image, convert to a picture and add it.
        private global::net.obteren.document.element.ElementPict convertToPicture(global::net.obteren.document.element.drawing.ElementDrawing drawing)
        {
            // A drawing that gives no PNG yields null, and processDrawing then skips it.
            var pngInput = drawing.toPNG(this.docState.getDocHeader());
            if (pngInput == null)
            {
                return null;
            }
            global::net.obteren.document.element.ElementPict.__clinit();
            var elmtPict = new global::net.obteren.document.element.ElementPict(this.docState.getDocHeader(), pngInput, 1);
            // An absolute drawing keeps a copy of its wrap and gets relative values 10 and 20,
            // which the position methods measure from the story's left edge and from the paragraph
            // top less spacing-before.
            if (drawing.isPositionAbsolute())
            {
                elmtPict.msoWrap = new global::net.obteren.document.element.drawing.WrapProperty(drawing.getWrap());
                elmtPict.positionHorizontalRelative = new global::net.obteren.document.element.drawing.HorzPositionRelativeProperty(10);
                elmtPict.positionVerticalRelative = new global::net.obteren.document.element.drawing.VertPositionRelativeProperty(20);
            }
            // The picture takes the drawing's z level as its z-index.
            elmtPict.setZIndex(drawing.getZLevel());
            // A drawing position of -1 is not set, so the picture's stays unset (null).
            elmtPict.left = drawing.getLeft() == -1 ? null : global::java.lang.Integer.valueOf(drawing.getLeft());
            elmtPict.top = drawing.getTop() == -1 ? null : global::java.lang.Integer.valueOf(drawing.getTop());
            return elmtPict;
        }
        
        // Called after every textbox's paragraphs are formatted. This will size the textbox to fit its contents.
        private void autoSizeTextboxToContent(global::net.obteren.document.element.word.ElementTextbox textbox)
        {
            var bodyRect = textbox.getBodyRect();
            var inset = textbox.getInset();
            var border = textbox.getBorder();
            // Example: body height 1000, insets of 72 at top and bottom and border width 20 give
            // 1000 + 144 + 40 = 1184. A zero body height keeps the current height, and the width
            // never changes.
            int newHeight = bodyRect.height != 0 ? bodyRect.height + inset.getTop() + inset.getBottom() + border.getTrueWidthTwips() * 2 : textbox.getExtent().getHeight();
            int width = textbox.getExtent().getWidth();
            textbox.setExtent(new global::net.obteren.document.element.drawing.ExtentProperty(global::java.lang.Integer.valueOf(width), global::java.lang.Integer.valueOf(newHeight)));
        }
        
        // Move the content that did not fit in this textbox into the linked next textbox.
        private void overflowIntoLinkedTextbox(global::net.obteren.document.element.word.ElementTextbox textboxOverflowing)
        {
            var fieldsParentBody = textboxOverflowing.getElementBody();
            // Ends as the number of leading children with status 3; those stay in this textbox,
            // and the first child without that status is the one split.
            int nextEmptyIndex = 0;
            var fieldIterator = fieldsParentBody.listIterator();
            while (fieldIterator.hasNext())
            {
                global::net.obteren.document.element.Element fldElmt = (global::net.obteren.document.element.Element) fieldIterator.next();
                if ((sbyte) fldElmt.getStatus() != 3)
                {
                    break;
                }
                nextEmptyIndex = fieldIterator.nextIndex();
            }
            // Example: children [A, B, C, D] with A and B at status 3 split C into [C1, break,
            // C2]. This box becomes [A, B, C1] and the linked box [C2, D]. If every child has
            // status 3, nothing moves.
            if (nextEmptyIndex < fieldsParentBody.size())
            {
                // The split child is broken by PageBreakHandler and then removed; its pieces are
                // placed by the two loops below.
                var breakResult = global::net.obteren.xmlreport.layout.PageBreakHandler.breakElement((global::net.obteren.document.element.Element) fieldsParentBody.get(nextEmptyIndex), 7, false, this.docState.getProc().isReportTypeOpenXml());
                fieldsParentBody.remove(nextEmptyIndex);
                var anotherBody = textboxOverflowing.getLinkNextTextbox().getElementBody();
                // The linked box is emptied first, so afterwards it holds only the overflow.
                anotherBody.clear();
                if (fieldsParentBody.size() > nextEmptyIndex)
                {
                    anotherBody.addAll(fieldsParentBody.subList(nextEmptyIndex, fieldsParentBody.size()));
                    fieldsParentBody.removeRange(nextEmptyIndex, fieldsParentBody.size());
                }
                int i = 0;
                // Pieces before the first break element go back to the end of this box; i is left
                // just past that break.
                while (i < breakResult.elements.size())
                {
                    global::net.obteren.document.element.Element nextElmt = (global::net.obteren.document.element.Element) breakResult.elements.get(i++);
                    if (nextElmt is global::net.obteren.document.element.ElementBreak)
                    {
                        break;
                    }
                    fieldsParentBody.add(nextElmt);
                }
                // The remaining pieces, with break elements skipped, are inserted in order at the
                // front of the linked box, before the moved children.
                int position = 0;
                while (i < breakResult.elements.size())
                {
                    global::net.obteren.document.element.Element nextElmt1 = (global::net.obteren.document.element.Element) breakResult.elements.get(i++);
                    if (nextElmt1 is global::net.obteren.document.element.ElementBreak)
                    {
                        continue;
                    }
                    anotherBody.add(position++, nextElmt1);
                }
                anotherBody.removePaging();
            }
        }
        
        // After every textbox's field/paragraphs are returned and added to the textbox, this will vertically align the content within
        // the textbox's area.
        private void verticallyAlignContent(global::net.obteren.document.element.word.ElementTextbox textboxOn, global::net.obteren.xmlreport.layout.FinalFormat formatter)
        {
            // A content height of 0, meaning no direct paragraphs or content running past the box
            // bottom, leaves the content where it is; anchor values other than 1 and 2 also change
            // nothing.
            switch ((sbyte) textboxOn.getTextAnchor().getValue())
            {
                case 1:
                {
                    int contentHeight = this.calculateContentHeight(textboxOn);
                    if (contentHeight == 0)
                    {
                        return;
                    }
                    int innerHeight = textboxOn.getHeight() - textboxOn.getInset().getTop() - textboxOn.getInset().getBottom();
                    // Example: textbox y 1000, height 2000, insets of 100 and content 600 give an
                    // inner height of 1800 and a start of 1000 + 100 + 900 - 300 = 1700, centring
                    // the content.
                    int startYPos = textboxOn.getYPos() + textboxOn.getInset().getTop() + innerHeight / 2 - contentHeight / 2;
                    this.verticallyAlignContent(textboxOn, formatter, startYPos, contentHeight);
                    return;
                }

                case 2:
                {
                    int contentHeight = this.calculateContentHeight(textboxOn);
                    if (contentHeight == 0)
                    {
                        return;
                    }
                    // With the same numbers the content ends at the inner bottom: 1000 + 2000 -
                    // 100 - 600 = 2300.
                    int startYPos = textboxOn.getYPos() + textboxOn.getHeight() - textboxOn.getInset().getBottom() - contentHeight;
                    this.verticallyAlignContent(textboxOn, formatter, startYPos, contentHeight);
                    return;
                }

                default:
                {
                    return;
                }
            }
        }
        
        // Lay out the textbox content again with swapped extents and rotate it.
        private void applyVerticalRotation(global::net.obteren.xmlreport.layout.State state, global::net.obteren.document.element.word.ElementTextbox textbox, global::net.obteren.xmlreport.layout.FinalFormat formatter)
        {
            // The old rectangle is what relayoutBody2 lays out into; the copy is passed to
            // rotateText.
            var oldTakenRectangle = new global::net.obteren.document.RectangleInt(textbox.getXPos(), textbox.getYPos(), textbox.getWidth(), textbox.getHeight());
            var newTakenRectangle = new global::net.obteren.document.RectangleInt(oldTakenRectangle);
            // processTextbox swapped width and height for layout flow 1, so this second swap
            // restores the extent's original orientation.
            textbox.setExtent(new global::net.obteren.document.element.drawing.ExtentProperty(global::java.lang.Integer.valueOf(oldTakenRectangle.getHeight()), global::java.lang.Integer.valueOf(oldTakenRectangle.getWidth())));
            // Layout exceptions are logged as warnings under the label processTextboxEnd() and not
            // rethrown, so rotation still runs on whatever layout exists.
            try
            {
                formatter.relayoutBody2(textbox.getElementBody(), oldTakenRectangle);
            }
            catch (global::net.obteren.format.TemplateParseException ex)
            {
                global::net.obteren.xmlreport.layout.AbsPosHandler.log.warn("processTextboxEnd()", ex);
            }
            catch (global::net.obteren.env.xml.TinyException ex)
            {
                global::net.obteren.xmlreport.layout.AbsPosHandler.log.warn("processTextboxEnd()", ex);
            }
            int rotation = textbox.getCalculatedRotationInDegrees();
            rotateText(state, textbox, newTakenRectangle, rotation);
        }
        
        // Rotate a portion of text by any degree. Currently only 90 degrees and -90 degrees are supported.
        private static void rotateText(global::net.obteren.xmlreport.layout.State state, global::net.obteren.document.element.word.ElementTextbox textbox, global::net.obteren.document.RectangleInt newTakeBlockRect, double rotationDegrees)
        {
            // A 3x3 affine matrix in row-vector form: x' = m00*x + m10*y + m20 and y' = m01*x +
            // m11*y + m21, with the translation in the last row.
            var rotateMat = new float[][] { new float[] { 0f, 0f, 0f }, new float[] { 0f, 0f, 0f }, new float[] { 0f, 0f, 0f } };
            rotateMat[2][2] = 1f;
            int portionX = newTakeBlockRect.x;
            int portionY = newTakeBlockRect.y;
            double rotationRAD = global::java.lang.Math.toRadians(rotationDegrees);
            rotateMat[0][0] = (float) System.Math.Cos(rotationRAD);
            rotateMat[0][1] = (float) System.Math.Sin(rotationRAD);
            rotateMat[1][0] = -rotateMat[0][1];
            rotateMat[1][1] = rotateMat[0][0];
            // The content height is the body's calculated rectangle height plus the top inset; it
            // is used to offset centred and bottom anchors.
            int contentHeight = textbox.getElementBody().calcRectangle(null, 0, true).height + textbox.getInset().getTop();
            // Only exactly 90 degrees takes this branch, and every other rotation takes the
            // second. At 90 degrees, x' = -y + m20 and y' = x + m21, so the corner (portionX,
            // portionY) maps to (portionX + offset, portionY).
            if (rotationDegrees == 90d)
            {
                rotateMat[2][0] = portionY + portionX;
                // Anchor 0 shifts by the full rectangle height, 1 by half the height plus half the
                // content, and 2 by the content height; other anchor values add nothing.
                switch ((sbyte) textbox.getTextAnchor().getValue())
                {
                    case 0:
                    {
                        rotateMat[2][0] += newTakeBlockRect.height;
                        break;
                    }

                    case 1:
                    {
                        rotateMat[2][0] += newTakeBlockRect.height / 2 + contentHeight / 2;
                        break;
                    }

                    case 2:
                    {
                        rotateMat[2][0] += contentHeight;
                        break;
                    }
                }
                rotateMat[2][1] = -portionX + portionY;
            }
            else
            {
                // At -90 degrees, x' = y + m20 and y' = -x + m21, so the corner maps to (portionX
                // + offset, portionY + width). Anchor 0 and unlisted anchors add no offset here.
                rotateMat[2][0] = -portionY + portionX;
                switch ((sbyte) textbox.getTextAnchor().getValue())
                {
                    case 1:
                    {
                        rotateMat[2][0] += (newTakeBlockRect.height / 2 - contentHeight / 2);
                        break;
                    }

                    case 2:
                    {
                        rotateMat[2][0] += (newTakeBlockRect.height - contentHeight);
                        break;
                    }
                }
                rotateMat[2][1] = portionX + portionY + newTakeBlockRect.width;
            }
            verticalAdjustPos(rotateMat, textbox.getElementBody());
        }
        
        // Calculate how tall the content in a textbox is. If all content will not fit in the textbox's area
        // return 0.
        private int calculateContentHeight(global::net.obteren.document.element.word.ElementTextbox textboxOn)
        {
            // Content height spans from the first paragraph's top to the last paragraph's bottom,
            // counting only paragraphs that are direct children.
            int textboxYPosBottom = textboxOn.getYPos() + textboxOn.getHeight();
            global::java.util.List paragraphs = new global::java.util.ArrayList();
            var elementIteratorAdd = textboxOn.getElementBody().iterator();
            while (elementIteratorAdd.hasNext())
            {
                var element = (global::net.obteren.document.element.Element) elementIteratorAdd.next();
                if (element is global::net.obteren.document.element.ElementPara)
                {
                    var paragraph = (global::net.obteren.document.element.ElementPara) element;
                    // Any paragraph ending below the textbox's bottom makes the result 0, which
                    // callers treat as do not align.
                    if (paragraph.getRect().getY() + paragraph.getRect().getHeight() > textboxYPosBottom)
                    {
                        return 0;
                    }
                    paragraphs.add(element);
                }
            }
            int contentHeight = 0;
            int contentHeightAdd = 0;
            int paraLastYPos = 0;
            var elementIteratorCalc = paragraphs.iterator();
            while (elementIteratorCalc.hasNext())
            {
                var element = (global::net.obteren.document.element.Element) elementIteratorCalc.next();
                if (element is global::net.obteren.document.element.ElementPara)
                {
                    var paragraph = (global::net.obteren.document.element.ElementPara) element;
                    int paraYPos = paragraph.getRect().getY();
                    // Example: paragraphs at y 1100 (height 200) and 1300 (height 300) add a gap
                    // of 200, then the last height, for a total of 500. A first paragraph at y 0
                    // is not counted as a start, because of the > 0 test.
                    if (paraLastYPos > 0)
                    {
                        contentHeight += paraYPos - paraLastYPos;
                    }
                    paraLastYPos = paraYPos;
                    contentHeightAdd = paragraph.getRect().getHeight();
                }
            }
            contentHeight += contentHeightAdd;
            return contentHeight;
        }
        
        // Lay out the textbox content again, starting at the supplied y position.
        private void verticallyAlignContent(global::net.obteren.document.element.word.ElementTextbox textboxOn, global::net.obteren.xmlreport.layout.FinalFormat formatter, int startYPos, int contentHeight)
        {
            try
            {
                // The bounding rectangle is the textbox's width inside its left and right insets,
                // starting at startYPos and as tall as the content.
                var inset = textboxOn.getInset();
                int xPos = textboxOn.getXPos() + inset.getLeft();
                int width = textboxOn.getExtent().getWidth() - inset.getLeft() - inset.getRight();
                var boundingRect = new global::net.obteren.document.RectangleInt(xPos, startYPos, width, contentHeight);
                // Failures are logged as warnings and left unthrown, so the content keeps its
                // previous layout.
                formatter.relayoutBody(textboxOn.getElementBody(), boundingRect);
            }
            catch (global::net.obteren.format.TemplateParseException ex)
            {
                global::net.obteren.xmlreport.layout.AbsPosHandler.log.warn("verticallyAlignContent()", ex);
            }
            catch (global::net.obteren.env.xml.TinyException ex)
            {
                global::net.obteren.xmlreport.layout.AbsPosHandler.log.warn("verticallyAlignContent()", ex);
            }
        }
        
        // Vertical adjust the position of all child elements in the supplied body to accommodate the vertical text rotation.
        private static void verticalAdjustPos(float[][] rotateMat, global::net.obteren.document.ListBody childrenElmts)
        {
            // Applies the matrix to every element in the body and, through the recursion at the
            // end, to every element nested in child bodies.
            var iterator = childrenElmts.iterator();
            while (iterator.hasNext())
            {
                var child = (global::net.obteren.document.element.Element) iterator.next();
                int childX;
                int childY;
                if (child is global::net.obteren.document.element.ElementPosition)
                {
                    var elmtPosition = (global::net.obteren.document.element.ElementPosition) child;
                    childX = elmtPosition.getXPos();
                    childY = elmtPosition.getYPos();
                    // Positioned elements have their x/y point transformed; Math.round turns the
                    // float results back into ints.
                    elmtPosition.setXPos(global::java.lang.Math.round(rotateMat[0][0] * childX + rotateMat[1][0] * childY + rotateMat[2][0]));
                    elmtPosition.setYPos(global::java.lang.Math.round(rotateMat[0][1] * childX + rotateMat[1][1] * childY + rotateMat[2][1]));
                }
                else
                {
                    if (child is global::net.obteren.document.element.ElementPara)
                    {
                        // For paragraphs, the far corner (x + width, y + height) is transformed,
                        // and width and height are stored relative to the unchanged x and y.
                        var paraRect = ((global::net.obteren.document.element.ElementPara) child).getRect();
                        childX = paraRect.x + paraRect.width;
                        childY = paraRect.y + paraRect.height;
                        paraRect.width = global::java.lang.Math.round(rotateMat[0][0] * childX + rotateMat[1][0] * childY + rotateMat[2][0]) - paraRect.x;
                        paraRect.height = global::java.lang.Math.round(rotateMat[0][1] * childX + rotateMat[1][1] * childY + rotateMat[2][1]) - paraRect.y;
                    }
                }
                // Containers recurse whatever their type, so paragraphs inside textboxes or cells
                // are moved too.
                if (child is global::net.obteren.document.IElementBody)
                {
                    verticalAdjustPos(rotateMat, ((global::net.obteren.document.IElementBody) child).getElementBody());
                }
            }
        }
        
        /// <summary>
        /// The lists start empty, pagePass starts at 0 and absAboveYPos at false, the same state
        /// startNewPage restores.
        /// </summary>
        public AbsPosHandler(global::net.obteren.xmlreport.layout.DocState docState)
        {
            this.docState = docState;
            this.listEncountered = new global::java.util.ArrayList();
            this.listPlaced = new global::java.util.ArrayList();
            this.listPrevPass = new global::java.util.ArrayList();
        }
        
        public virtual int getPagePass()
        {
            return this.pagePass;
        }
        
        // Return true if we need another pass through the document to calculate absolutely positioned elements.
        public virtual bool needAnotherPass()
        {
            // A page gets at most passes 0, 1 and 2: pass 0 continues only if a block reached
            // above the text, pass 1 only if it met a different number of blocks than pass 0, and
            // pass 2 or later never continues.
            switch (this.pagePass)
            {
                case 0:
                {
                    return this.absAboveYPos;
                }

                case 1:
                {
                    return !(this.listEncountered.size() == this.listPrevPass.size());
                }

                default:
                {
                    return false;
                }
            }
        }
        
        // Return the list of elements placed this pass (we are already starting the next pass).
        public virtual global::java.util.ArrayList getListPlaced()
        {
            // The live field is returned, so the caller sees later adds and removes.
            return this.listPlaced;
        }
        
        // Called at the start of each new pass.
        public virtual void startNextPass()
        {
            // Blocks met on the pass just finished become both listPrevPass and listPlaced, so on
            // the new pass addAbsBlock pushes off only blocks not met before.
            this.pagePass++;
            this.absAboveYPos = false;
            this.listPrevPass.clear();
            this.listPrevPass.addAll(this.listEncountered);
            this.listPlaced.clear();
            this.listPlaced.addAll(this.listEncountered);
            this.listEncountered.clear();
        }
        
        // Restart the current pass with the blocks encountered on the previous pass as placed.
        public virtual void restartPass()
        {
            // The same pass is repeated: listPlaced is rebuilt from listPrevPass and pagePass is
            // left unchanged.
            this.absAboveYPos = false;
            this.listPlaced.clear();
            this.listPlaced.addAll(this.listPrevPass);
            this.listEncountered.clear();
        }
        
        // Remove abs block. Used if abs block is moved to next page.
        public virtual void removeAbsBlock(global::net.obteren.document.element.ElementAbsPosition block)
        {
            // On pass 0 every met block counts as placed, so remove and reapply requests are
            // ignored there.
            if (this.pagePass == 0)
            {
                return;
            }
            this.listPlaced.remove(block);
        }
        
        // Reapply abs block. Undo of removing it if necessary.
        public virtual void reapplyAbsBlock(global::net.obteren.document.element.ElementAbsPosition block)
        {
            if (this.pagePass == 0)
            {
                return;
            }
            this.listPlaced.add(block);
        }
        
        // Called before going to the next page.
        public virtual void startNewPage()
        {
            // Must run before each page, because the pass count and all three lists belong to one
            // page.
            this.pagePass = 0;
            this.absAboveYPos = false;
            this.listEncountered.clear();
            this.listPlaced.clear();
            this.listPrevPass.clear();
        }
        
        // Determine how far text at the given position should be nudged down to clear the absolutely positioned
        // blocks placed this pass that it overlaps.
        public virtual int getClearY(int x, int y, int clear)
        {
            // Each placed block whose vertical span covers minY can move it to that block's
            // bottom. Clear 1 does so always, clear 2 only when x is right of the block's left,
            // and clear 3 only when x is left of its right; other values never move it. Because
            // minY grows during the loop, a block counts only if it comes later in the list.
            // Example: y 100, block A 50–200, then block B 180–300 gives 300; in the reverse
            // order, B is skipped because its top 180 is below 100, and the result is 200.
            int minY = y;
            var it = this.listPlaced.iterator();
            while (it.hasNext())
            {
                var abs = (global::net.obteren.document.element.ElementAbsPosition) it.next();
                if (abs.getYPos() + abs.getHeight() < minY)
                {
                    continue;
                }
                if (abs.getYPos() > minY)
                {
                    continue;
                }
                switch (clear)
                {
                    case 1:
                    {
                        minY = System.Math.Max(minY, abs.getYPos() + abs.getHeight());
                        continue;
                    }

                    case 2:
                    {
                        if (x <= abs.getXPos())
                        {
                            break;
                        }
                        minY = System.Math.Max(minY, abs.getYPos() + abs.getHeight());
                        break;
                    }

                    case 3:
                    {
                        if (x >= abs.getXPos() + abs.getWidth())
                        {
                            break;
                        }
                        minY = System.Math.Max(minY, abs.getYPos() + abs.getHeight());
                        break;
                    }
                }
            }
            return minY;
        }
        
        // A block has just finished text flow, do cleanup.
        internal virtual void processBlockEnd(global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementBlock element)
        {
            // Only inline blocks change the text position here.
            if ((sbyte) element.getWrap().getType() != global::net.obteren.document.element.drawing.WrapProperty.TYPE_INLINE)
            {
                return;
            }
            var takenRect = element.getTakenPosition();
            // While the text is still within the block's vertical span, xPos is moved to at least
            // the block's right edge.
            if (storyOn.stateOn.yPos <= takenRect.getY() + takenRect.getHeight())
            {
                storyOn.stateOn.xPos = System.Math.Max(storyOn.stateOn.xPos, takenRect.getX() + takenRect.getWidth());
            }
        }
        
        // View the current block, shape and set up the new contains for its children.
        internal virtual void processShape(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.drawing.ElementShape element)
        {
            // Group children are translated first, so processBlock uses coordinates in the group's
            // space.
            if (element.getParent() is global::net.obteren.document.element.drawing.ElementGroupShape)
            {
                this.translate(element, (global::net.obteren.document.element.drawing.ElementGroupShape) element.getParent());
            }
            this.processBlock(docIterator, storyOn, element);
            // The shape becomes the current container and its area becomes the text area;
            // paragraph and character state are reset so its content starts fresh. processShapeEnd
            // pops it.
            storyOn.stateOn.containerStack.push(element);
            storyOn.stateOn.yPos = element.getYPos();
            storyOn.setEdges(false);
            storyOn.stateOn.yPosBottom = storyOn.stateOn.yPos + element.getTakenPosition().getHeight();
            storyOn.stateOn.paraOn = null;
            storyOn.stateOn.charOn = null;
            storyOn.stateOn.newParagraph();
        }
        
        // Processes the end of a shape
        internal virtual void processShapeEnd(global::net.obteren.xmlreport.layout.State stateOn, global::net.obteren.document.element.drawing.ElementShapeEnd element)
        {
            var shape = (global::net.obteren.document.element.drawing.ElementShape) element.getStartElement();
            var textbox = shape.getTextbox();
            if (textbox != null)
            {
                // The shape takes its textbox's final extent. For a fit-to-text textbox outside a
                // header, the current line's block ascent becomes that height, unless wrap is
                // NONE.
                shape.setExtent(new global::net.obteren.document.element.drawing.ExtentProperty(global::java.lang.Integer.valueOf(textbox.getExtent().getWidth()), global::java.lang.Integer.valueOf(textbox.getExtent().getHeight())));
                if (!textbox.isInHeader() && textbox.getFitShapeToText().getValue() && (sbyte) textbox.getWrap().getType() != global::net.obteren.document.element.drawing.WrapProperty.TYPE_NONE)
                {
                    stateOn.lineOn.setBlockAscent(textbox.getExtent().getHeight());
                }
            }
            if ((sbyte) shape.getWrap().getType() == global::net.obteren.document.element.drawing.WrapProperty.TYPE_INLINE)
            {
                // After an inline shape, text continues at the right edge of the shape's taken
                // rectangle.
                stateOn.xPos = shape.getTakenPosition().getRight();
            }
            stateOn.containerStack.pop();
        }
        
        // View and modify the Pict.
        internal virtual void processPict(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.ElementPict element, bool withinLine)
        {
            // Size and crop are first limited to the space left below yPos and right of xPos.
            int height = global::net.obteren.xmlreport.layout.AbsPosHandler.getAvailableHeight(storyOn);
            int width = global::net.obteren.xmlreport.layout.AbsPosHandler.getAvailableWidth(storyOn, withinLine);
            element.adjustForSizeAndCrop(height, width);
            // A size-to-fit picture not laid out in a cell that is still wider than the space is
            // scaled to that width, keeping its aspect ratio and the available height as a cap.
            if (element.getSizeToFit() && !element.getLayoutInCell().getValue())
            {
                int availableWidth = global::net.obteren.xmlreport.layout.AbsPosHandler.getAvailableWidth(storyOn, withinLine);
                if (element.getTakenPosition().getWidth() > availableWidth)
                {
                    scalePictByWidth(element, availableWidth, height);
                }
            }
            this.processBlock(docIterator, storyOn, element);
        }
        
        // View the current drawing, convert it to a picture and process it.
        // Skipped when the OpenXML API processor renders the drawing itself.
        internal virtual void processDrawing(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.drawing.ElementDrawing element)
        {
            // Drawings are skipped entirely when the processor is ProcessOpenXmlAPI.
            if (this.docState.getProc() is global::net.obteren.xmlreport.ProcessOpenXmlAPI)
            {
                return;
            }
            var pict = this.convertToPicture(element);
            if (pict == null)
            {
                return;
            }
            // The picture is passed to docIterator.set before processBlock places it.
            docIterator.set(pict);
            this.processBlock(docIterator, storyOn, pict);
        }
        
        // View the current block and set up its new contains for its children.
        internal virtual void processTextbox(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.word.ElementTextbox textboxOn)
        {
            // A textbox inside a shape is set to offset 0,0 with relative values 10 and 21, which
            // the position methods measure from the story's left edge and the current y position.
            if (textboxOn.getParent() is global::net.obteren.document.element.drawing.ElementShape)
            {
                textboxOn.left = global::java.lang.Integer.valueOf(0);
                textboxOn.top = global::java.lang.Integer.valueOf(0);
                textboxOn.positionHorizontalRelative = new global::net.obteren.document.element.drawing.HorzPositionRelativeProperty(10);
                textboxOn.positionVerticalRelative = new global::net.obteren.document.element.drawing.VertPositionRelativeProperty(21);
            }
            // Layout flow 1 swaps width and height before positioning; applyVerticalRotation swaps
            // them back at the textbox end.
            if ((sbyte) textboxOn.getLayoutFlow().getValue() == 1)
            {
                textboxOn.setExtent(new global::net.obteren.document.element.drawing.ExtentProperty(global::java.lang.Integer.valueOf(textboxOn.getExtent().getHeight()), global::java.lang.Integer.valueOf(textboxOn.getExtent().getWidth())));
            }
            this.processBlock(docIterator, storyOn, textboxOn);
            storyOn.stateOn.containerStack.push(textboxOn);
            // Text starts below the top inset. A fit-to-text textbox has no bottom limit
            // (Int32.MaxValue), so its content is never cut, and autoSizeTextboxToContent later
            // grows the box to fit.
            storyOn.stateOn.yPos = textboxOn.getYPos() + textboxOn.getInset().getTop();
            storyOn.setEdges(false);
            if (textboxOn.getFitShapeToText().getValue())
            {
                storyOn.stateOn.yPosBottom = 2147483647;
            }
            else
            {
                storyOn.stateOn.yPosBottom = storyOn.stateOn.yPos + textboxOn.getTakenPosition().getHeight();
            }
            storyOn.stateOn.paraOn = null;
            storyOn.stateOn.charOn = null;
            storyOn.stateOn.newParagraph();
        }
        
        // View the ending of the textbox and apply the changes.
        internal virtual void processTextboxEnd(global::net.obteren.xmlreport.layout.FinalFormat formatter, global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.State stateOn, global::net.obteren.document.element.word.ElementTextboxEnd element)
        {
            var textboxOn = element.getTextbox();
            // Fit-to-text boxes are resized, linked boxes pass their overflow on, and other boxes
            // record whether text ran past the inner bottom. A box with status 4 whose text fits
            // is set to status 3.
            if (textboxOn.getFitShapeToText().getValue())
            {
                this.autoSizeTextboxToContent(textboxOn);
            }
            else
            {
                if (textboxOn.getLinkNextTextbox() != null)
                {
                    this.overflowIntoLinkedTextbox(textboxOn);
                }
                else
                {
                    textboxOn.setTextPastEndOfBox(stateOn.yPos > textboxOn.getYPos() + textboxOn.getHeight() - textboxOn.getInset().getBottom());
                    if ((sbyte) textboxOn.getStatus() == 4 && !textboxOn.isTextPastEndOfBox())
                    {
                        textboxOn.setStatus(3);
                    }
                }
            }
            // After an inline textbox, text continues at its right edge.
            if ((sbyte) textboxOn.getWrap().getType() == global::net.obteren.document.element.drawing.WrapProperty.TYPE_INLINE)
            {
                stateOn.xPos = textboxOn.getTakenPosition().getRight();
            }
            // Vertical alignment runs before rotation, so rotateText moves content that is already
            // aligned.
            this.verticallyAlignContent(textboxOn, formatter);
            if ((sbyte) textboxOn.getLayoutFlow().getValue() == 1)
            {
                this.applyVerticalRotation(stateOn, textboxOn, formatter);
            }
            stateOn.containerStack.pop();
        }
        
        // Position a group shape and set it up as the container for its children.
        public virtual void processGroupShape(global::net.obteren.document.DocIterator docIterator, global::net.obteren.xmlreport.layout.StoryState storyOn, global::net.obteren.document.element.drawing.ElementGroupShape element)
        {
            // Like processShape, but paragraph and character state are left as they are, and group
            // children are translated one by one in processShape.
            this.processBlock(docIterator, storyOn, element);
            storyOn.stateOn.containerStack.push(element);
            storyOn.stateOn.yPos = element.getYPos();
            storyOn.setEdges(false);
            storyOn.stateOn.yPosBottom = storyOn.stateOn.yPos + element.getTakenPosition().getHeight();
        }
        
        // Processes the end of a group shape
        public virtual void processGroupShapeEnd(global::net.obteren.xmlreport.layout.State stateOn, global::net.obteren.document.element.drawing.ElementGroupShapeEnd element)
        {
            var groupShape = (global::net.obteren.document.element.drawing.ElementGroupShape) element.getStartElement();
            // After an inline group, text continues at its right edge before the container is
            // popped.
            if ((sbyte) groupShape.getWrap().getType() == global::net.obteren.document.element.drawing.WrapProperty.TYPE_INLINE)
            {
                stateOn.xPos = groupShape.getTakenPosition().getRight();
            }
            stateOn.containerStack.pop();
        }
        
        static AbsPosHandler()
        {
            // The logger is created once for this class and used for every layout warning logged
            // here.
            global::net.obteren.xmlreport.layout.AbsPosHandler.log = global::net.obteren.env.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::net.obteren.xmlreport.layout.AbsPosHandler>.Value);
        }
    }
}
