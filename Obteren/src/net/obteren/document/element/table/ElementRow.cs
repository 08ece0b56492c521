namespace net.obteren.document.element.table {
    using System;
    using net.obteren.util;
    using net.obteren.document;
    using net.obteren.document.element;
    using net.obteren.env;

    /// <summary>
    /// A row in a table. Holds the cells of the row and the layout info of the row.
    /// </summary>

    [Serializable]
    public partial class ElementRow : Element, IElementPageBreak, ICachePropParent {
        internal bool breakWithin;
        internal bool duplicatedHeader;
        internal bool hidden;
        internal int pageBreak;
        internal global::net.obteren.document.element.table.ElementRowProps props;
        internal global::net.obteren.document.RectangleInt rect;
        internal int rowIndex;
        // The cells, and the cell index to true column cache built by getColumn (null when stale).
        internal CellList cellTable;
        internal int[] cacheColumnToCellIndex;
        // The widest top/bottom border of the row's cells; -1 until calculated.
        internal int maxTopBorderWidth;
        internal int maxBottomBorderWidth;
        // The rows of the source the cells came from (spreadsheet templates).
        internal int minSourceY;
        internal int maxSourceY;
        internal bool foreachRow;
        internal bool forceJaggedRowBehavior;
        internal bool forceDelete;
        internal bool cacheValuesSaved;
        internal bool removePending;
        // This row's piece on the page before and after when the row is split across pages.
        internal ElementRow previousPage;
        internal ElementRow nextPage;

        //=================================================================
        // Public Methods

        /// <summary>
        /// Get rect of this row.
        /// </summary>
        /// <returns> Rect of the row. </returns>
        public virtual RectangleInt getRect() {
            return rect;
        }

        public virtual int getNumCells() {
            return cellTable.size();
        }

        /// <summary>
        /// Get a cell based on its true (as if it is not horizontally merged) column position.
        /// </summary>
        /// <param name="trueColOn">column to get.</param>
        /// <returns> cell. </returns>
        public virtual ElementCell getTrueCell(int trueColOn) {
            return getCell(getIndex(trueColOn));
        }

        /// <summary>
        /// create a new row.
        /// </summary>
        public ElementRow() {
            ctor();
            cellTable = new CellList(this);
        }

        /// <summary>
        /// Add a cell at the end.
        /// </summary>
        /// <param name="cell">cell to add. </param> 
        public virtual void addCell(ElementCell cell) {
            cell.setParent(this);
            cellTable.add(cell);
            cacheColumnToCellIndex = null;
            updateTableCellCounts(getTrueNumCells());
        }
        
        /// <summary>
        /// Get cell by index.
        /// </summary>
        /// <param name="index">index of cell to get. </param>
        /// <returns> cell. </returns>
        public virtual ElementCell getCell(int index) {
            return (ElementCell)cellTable.get(index);
        }
        
        /// <summary>
        /// return a iterator across all the cells in the row.
        /// </summary>
        /// <returns> </returns>

        public virtual java.util.ListIterator listIterator() {
            return cellTable.listIterator();
        }

        /// <summary>
        /// return index of given cell in row or -1 if no there.
        /// </summary>
        /// <param name="cell">cell to find. </param>
        /// <returns> </returns>

        public virtual int cellToInd(ElementCell cell) {
            int size = getNumCells();
            for (int i = 0; i < size; ++i) {
                // Match by reference id, not object identity, so a copy carrying the same id is
                // found.
                if (getCell(i).getReferenceId() == cell.getReferenceId())
                    return i;
            }

            return -1;
        }

        public virtual ElementRowProps getProps() {
            return props;
        }
        
        /// <summary>
        /// Get index in table.
        /// </summary>
        /// <returns> table index (-1 if not set). </returns>

        public virtual int getRowIndex() {
            return rowIndex;
        }

        /// <summary>
        /// count number of true cells (as if no horiz. merging happened).
        /// </summary>
        /// <returns> number of true cells. </returns>
        public virtual int getTrueNumCells() {
            int trueNumCells = 0;
            int size = cellTable.size();
            for (int i = 0; i < size; ++i) {
                trueNumCells += getCell(i).getNumHorzMerge();
            }
            return trueNumCells;
        }

        public virtual int calcRowWidth() {
            // Row width is the before and after twips plus each cell's width; cellsBefore columns
            // count only through twipsBefore.
            int twips = props.getTwipsBefore() + props.getTwipsAfter();
            int size = cellTable.size();
            for (int i = 0; i < size; ++i) {
                twips += getCell(i).getProps().getWidthTwips();
            }
            return twips;
        }

        public virtual int getMaxBottomBorderWidth() {
            if (maxBottomBorderWidth != -1)
                return maxBottomBorderWidth;

            ElementTable table = (ElementTable)getParentOfType(15);
            // The next row is looked up through getTable() by rowIndex, so rowIndex must match
            // this row's position in that table. The last row has no next row.
            ElementRow nextRow = table == null || rowIndex >= table.getNumRows() - 1 ? null : getTable().getRow(rowIndex + 1);

            int bordWidth = 0;
            int trueIndex = 0;
            java.util.Iterator it = cellTable.iterator();
            while (it.hasNext()) {
                ElementCell cell = (ElementCell)it.next();

                // Cells are matched to the next row by true column, not cell index, so merged
                // spans line up.
                int tmp = cell.getProps().getCalculatedBorder().getBottom().getTrueWidthTwips();
                if (nextRow == null) {
                    bordWidth = Math.Max(bordWidth, tmp);
                } else {
                    int nextInd = nextRow.getIndex(trueIndex);
                    if (nextInd < 0 || nextInd >= nextRow.getNumCells()) {
                        // no above/below cell
                        bordWidth = Math.Max(bordWidth, tmp);
                    } else {
                        ElementCell nextCell = nextRow.getCell(nextInd);
                        // Where the two cells share an edge, whichever border isDisplayedBorder
                        // picks is measured. If this cell's bottom is not shown, the next cell's
                        // top width is used.
                        if (cell.isDisplayedBorder("bottom", nextCell, "top"))
                            bordWidth = Math.Max(bordWidth, tmp);
                        else
                            bordWidth = Math.Max(bordWidth,
                                    nextCell.getProps().getCalculatedBorder().getTop().getTrueWidthTwips());
                    }
                    // trueIndex only advances when a next row exists, because it is only read
                    // then.
                    trueIndex += cell.getNumHorzMerge();
                }
            }

            // Result is cached until clearCache resets it to -1. A computed width of 0 is still
            // cached.
            return maxBottomBorderWidth = bordWidth;
        }

        /// <summary>
        /// Reset the layout (clears calc values and resets).
        /// </summary>
        public override void resetLayout() {
            base.resetLayout();
            rect.zero();
        }

        /// <summary>
        /// Return Iterator (of element cells) of the current cell table.
        /// </summary>
        /// <returns> an Iterator containing ElementCell(s). </returns>

        public virtual java.util.Iterator getCellTableIterator() {
            return cellTable.iterator();
        }

        /// <summary>
        /// Find the actual row in the table (which may have changed).
        /// </summary>
        /// <returns> The row index found. </returns>

        public virtual int getCalculatedRowIndex() {
            ElementTable table = getTable();
            for (int on = 0; on < table.getNumRows(); ++on) {
                ElementRow er = table.getRow(on);
                if (er.getReferenceId() == getReferenceId())
                    return on;
            }

            // shouldn't happen but...
            throw new java.lang.IllegalArgumentException("Could not find row in table");
        }

        /// <summary>
        /// Get the parent table.
        /// </summary>
        /// <returns> </returns>

        public virtual ElementTable getTable() {
            return (ElementTable)getParent();
        }

        private void ctor() {
            props = new ElementRowProps(this);
            rowIndex = -1;
            maxSourceY = int.MaxValue;
            duplicatedHeader = false;
            breakWithin = false;
            pageBreak = 0;
            rect = new RectangleInt();
            hidden = false;
            maxTopBorderWidth = maxBottomBorderWidth = -1;
            foreachRow = false;
            forceJaggedRowBehavior = false;
            forceDelete = false;
            cacheValuesSaved = false;
        }

        /// <summary>
        /// Create a row sharing the props and cells of the passed row.
        /// </summary>
        /// <param name="src"> Source row. </param>

        protected internal ElementRow(ElementRow src) : base(src) {
            props = src.props;
            rowIndex = src.rowIndex;
            minSourceY = src.minSourceY;
            maxSourceY = src.maxSourceY;
            duplicatedHeader = src.duplicatedHeader;
            breakWithin = src.breakWithin;
            pageBreak = src.pageBreak;
            cellTable = src.cellTable;
            rect = new RectangleInt(src.rect);
            hidden = src.hidden;
            maxTopBorderWidth = src.maxTopBorderWidth;
            maxBottomBorderWidth = src.maxBottomBorderWidth;
            cacheColumnToCellIndex = src.cacheColumnToCellIndex;
            foreachRow = src.foreachRow;
            forceJaggedRowBehavior = src.forceJaggedRowBehavior;
            forceDelete = src.forceDelete;
            cacheValuesSaved = src.cacheValuesSaved;
        }

        /// <summary>
        /// Table counts only grow here. Removal goes through calcNumColumns instead.
        /// </summary>
        private void updateTableCellCounts(int trueNumCells) {
            if (getTable() != null) {
                getTable().setNumCells(Math.Max(getTable().getNumCells(), cellTable.size()));
                getTable().setNumColumns(Math.Max(getTable().getNumColumns(), trueNumCells));
            }
        }

        /// <summary>
        /// Get the cell index for a true column (includes cellsBefore).
        /// </summary>
        /// <param name="column"> true column. </param>
        /// <returns> cell index (number of cells if past the end). </returns>

        public virtual int getIndex(int column) {
            // Walks whole cells, subtracting each cell's span. If column lands inside a merged
            // cell, column goes negative and the index of that cell is returned. Example: spans
            // 2,2 with column 3 gives 1. A column inside cellsBefore gives 0, and a column past
            // the end gives getNumCells().
            int on = 0;
            column -= getProps().getCellsBefore();
            while (column > 0) {
                if (on >= getNumCells())
                    return getNumCells();
                column -= getCell(on++).getNumHorzMerge();
            }
            if (column < 0)
                return on - 1;
            return on;
        }

        /// <summary>
        /// Remove cells.
        /// </summary>
        /// <param name="ind"> index of first cell to remove. </param>
        /// <param name="len"> number of cells to remove. </param>

        public virtual void deleteCells(int ind, int len) {
            while (len-- > 0)
                cellTable.remove(ind);
            // Removing at the same index len times deletes a run of len cells; a range past the
            // end throws.
            cacheColumnToCellIndex = null;
            if (getTable() != null)
                getTable().calcNumColumns();
        }

        /// <summary>
        /// Create a copy of a row.
        /// </summary>
        /// <param name="src"> Source row. </param>
        /// <param name="copyProps"> 0: new empty props, 1/3: copy of the props. </param>
        /// <param name="copyCells"> 0: no cells, 1/3: copy of the cells. </param>

        public ElementRow(ElementRow src, int copyProps, int copyCells) : base(src) {
            rowIndex = src.rowIndex;
            minSourceY = src.minSourceY;
            maxSourceY = src.maxSourceY;
            duplicatedHeader = src.duplicatedHeader;
            breakWithin = src.breakWithin;
            pageBreak = src.pageBreak;
            rect = new RectangleInt(src.rect);
            hidden = src.hidden;
            foreachRow = src.foreachRow;
            forceJaggedRowBehavior = src.forceJaggedRowBehavior;
            forceDelete = src.forceDelete;
            cacheValuesSaved = src.cacheValuesSaved;

            switch (copyProps) {
                case 0:
                    net.obteren.env.TRAP.trap();
                    props = new ElementRowProps(this);
                    maxTopBorderWidth = maxBottomBorderWidth = -1;
                    break;
                case 1:
                case 3:                 // deep_copy_one_level
                    props = new ElementRowProps(this, src.props);
                    maxTopBorderWidth = src.maxTopBorderWidth;
                    maxBottomBorderWidth = src.maxBottomBorderWidth;
                    // The column cache is kept only when cells are not copied; case 1/3 of
                    // copyCells below clears it again.
                    cacheColumnToCellIndex = src.cacheColumnToCellIndex;
                    break;
            }

            switch (copyCells) {
                case 0:
                    // Mode 0 gives an empty list with src's size as capacity only.
                    cellTable = src.getNumCells() > 0 ? new CellList(src.getNumCells(), this) : new CellList(this);
                    break;
                case 1:
                case 3:                    // deep_copy_one_level
                    cellTable = src.getNumCells() > 0 ? new CellList(src.getNumCells(), this) : new CellList(this);
                    java.util.Iterator it = src.cellTable.iterator();
                    while (it.hasNext()) {
                        ElementCell cell = (ElementCell)it.next();
                        cellTable.add(new ElementCell(cell, true, true, false));
                    }
                    cacheColumnToCellIndex = null;
                    break;
            }
        }

        /// <summary>
        /// Calculate the absolute rectangle of this row. This is called for ALL rows
        /// in the document (including headers, footers, and nested tables).
        /// </summary>
        /// <param name="parent"> table this row was found in. </param>
        /// <param name="originalRow"> true iff this is an orginal, non-dup row. </param>
        /// <param name="lastOnPageBeforeBreak"> true iff this is the last row before a job-caused
        /// break (trailing ) and no more breaks have been found to
        /// adjust scaling. This allows us to do final formatting when
        /// some "whole" breaks are indicated. </param>
        /// <param name="isNestedTable"> true iff called from nested table (really set when calc ran across one). </param>

        public virtual void calcRect(ElementTable parent, bool originalRow, bool lastOnPageBeforeBreak, bool isNestedTable) {
            // Flags are held as 0/1 ints and converted back to bool when passed down.
            int isOrignalRow = originalRow ? 1 : 0;
            int isLastOnPageBrk = lastOnPageBeforeBreak ? 1 : 0;
            int isNested = isNestedTable ? 1 : 0;

            // first, do all nested tables.
            for (int col = 0; col < cellTable.size(); ++col) {
                java.util.ListIterator it = getCell(col).getBody().listIterator();
                while (it.hasNext()) {
                    Element element = (Element)it.next();
                    if (element.getType() == TYPE_TABLE && isOrignalRow == 0) {
                        for (int row = 0; row < ((ElementTable)element).getNumRows(); ++row)
                            ((ElementTable)element).getRow(row).calcRect((ElementTable)element, isOrignalRow != 0, isLastOnPageBrk != 0, true);
                    }
                }
            }

            // now combine all our data
            int top = int.MaxValue - 1;
            int bottom = 0;
            for (int col = 0; col < cellTable.size(); ++col) {
                ElementCell cell = getCell(col);
                // Inside a vertical merge only the last row measures the content, taken from the
                // merge parent cell. Earlier rows in the range are skipped.
                if (cell.isFirstVertMerged() || (cell.isChildVertMerged() && !cell.isLastVertMerged())) {
                    // we don't allow "starting" cells if we are in and are vert merged (ie a row in the middle of the range)
                    continue;
                }

                int vertMain = cell.isChildVertMerged() ? 1 : 0;
                if (vertMain != 0)
                    cell = cell.getVertMergeParent();
                int vertContinue = 1;
                java.util.ListIterator e = cell.getBody().listIterator();
                while (e.hasNext() && vertContinue != 0) {
                    Element element = (Element)e.next();
                    // Measurement stops at a break whose type is not 5, or after a nested table
                    // row with a break after it. Content past that point belongs to a later page.
                    switch (element.getType()) {
                        case TYPE_BREAK:
                            ElementBreak elBreak = (ElementBreak)element;
                            if (elBreak.getBreakType() != 5)
                                vertContinue = 0;
                            break;
                        case TYPE_TABLE:
                            ElementTable elTable = (ElementTable)element;
                            for (int rowOn = 0; rowOn < elTable.getNumRows(); ++rowOn) {
                                ElementRow elRow = elTable.getRow(rowOn);
                                RectangleInt rowRect = elRow.getRect();
                                bottom = Math.Max(bottom, rowRect.y + rowRect.height);
                                if (vertMain == 0)
                                    top = Math.Min(top, rowRect.y);
                                if (elRow.getBreakAfter() != 0)
                                    vertContinue = 0;
                            }
                            break;
                        case TYPE_PARA:
                            ElementPara elPara = (ElementPara)element;
                            RectangleInt elPorp = elPara.getRect();
                            int pbottom = elPara.getProps().getCalculatedSpacing().getBefore().intValue() + elPorp.y + elPorp.height;
                            pbottom += elPara.getProps().getCalculatedSpacing().getCalculatedAfter(0, null);
                            bottom = Math.Max(bottom, pbottom);
                            // Only non-merged cells in non-original rows may move the top up.
                            // Otherwise top is pinned to the row's current y.
                            if (vertMain == 0 && isOrignalRow == 0) {
                                top = Math.Min(top, elPorp.y);
                            } else {
                                top = getRect().getY();
                            }
                            break;
                        default :
                            break;

                    }
                }
            }

            // now get the largest top and bottom padding of the table and the cells
            int rowTopSpacing = parent.getProps().getCalculatedPadding().getTop();
            int rowBottomSpacing = parent.getProps().getCalculatedPadding().getBottom();
            for (int col = 0; col < getNumCells(); ++col) {
                ElementCellProps diff = getCell(col).getProps();
                rowTopSpacing = Math.Max(rowTopSpacing, diff.getCalculatedPadding().getTop());
                rowBottomSpacing = Math.Max(rowBottomSpacing, diff.getCalculatedPadding().getBottom());
            }

            // Height before this pass; the growth is used at the end to shift y upward.
            int orgHeight = rect.getHeight();

            // No content was measured, so the rect is just extended to the content bottom. A
            // positive calculated height acts as a minimum and a negative one as an exact height
            // plus padding.
            if (bottom < top) {
                if (bottom > rect.y)
                    rect.setBottom(bottom);
                if ((props.getCalculatedHeight()) == 0)        // no set height
                    return;
                else if (props.getCalculatedHeight() > 0) {
                    // min value
                    if (bottom < props.getCalculatedHeight())
                        getRect().height += props.getCalculatedHeight() - bottom;
                } else {
                    // exact height
                    getRect().height = -props.getCalculatedHeight();
                    getRect().height += rowTopSpacing + rowBottomSpacing;
                }
                return;
            }
            // For the last row before a page break, y stays where it is and only the height comes
            // from content.
            if (isLastOnPageBrk == 0)
                // adjust if page (not whole break) before us
                rect.y = top;
            rect.height = bottom - top;
            // A row split across pages ignores the height setting; otherwise a positive height is
            // a minimum and a negative one is exact.
            if (getPreviousPage() == null && getNextPage() == null && props.getHeight() != null) {
                if (props.getHeight().intValue() > 0)
                    rect.height = Math.Max(rect.height, props.getHeight().intValue());
                else
                    rect.height = -props.getHeight().intValue();
            }
            int maxTopWidth = getMaxTopBorderWidth();
            // The border widths are added around the content, so y moves up by the top border.
            rect.y -= maxTopWidth;
            rect.height += maxTopWidth + getMaxBottomBorderWidth();
            rect.height += rowTopSpacing + rowBottomSpacing;
            int diffHeight = rect.height - orgHeight;
            // && binds before ||, so a nested call always shifts y up by the growth, even a
            // negative one. Otherwise y shifts only on growth when this is not the last row before
            // the break.
            if (diffHeight > 0 && isLastOnPageBrk == 0 || isNested != 0)
                rect.y -= diffHeight;
        }

		/// <summary>
        /// return break after row.
        /// </summary>

        public virtual int getBreakAfter() {
            return pageBreak;
        }
        
        public virtual ElementRow getPreviousPage() {
            return previousPage;
        }
        
        public virtual ElementRow getNextPage() {
            return nextPage;
        }

        /// <summary>
        /// Get the maximum width of the top borders of our cells.
        /// </summary>
        /// <returns> max width top (twips). </returns>

        public virtual int getMaxTopBorderWidth() {
            if (maxTopBorderWidth != -1)
                return maxTopBorderWidth;

            ElementTable table = (ElementTable)getParentOfType(15);
            // rowIndex 0, or no enclosing table, means every top border counts as is.
            ElementRow prevRow = table == null || rowIndex == 0 ? null : getTable().getRow(rowIndex - 1);

            int bordWidth = 0;
            int trueIndex = 0;
            java.util.Iterator it = cellTable.iterator();
            while (it.hasNext()) {
                ElementCell cell = (ElementCell)it.next();

                int tmp = cell.getProps().getCalculatedBorder().getTop().getTrueWidthTwips();
                if (prevRow == null) {
                    bordWidth = Math.Max(bordWidth, tmp);
                } else {
                    int prevInd = prevRow.getIndex(trueIndex);
                    if (prevInd < 0 || prevInd >= prevRow.getNumCells()) {
                        // no above/below cell
                        bordWidth = Math.Max(bordWidth, tmp);
                    } else {
                        ElementCell prevCell = prevRow.getCell(prevInd);
                        TableStyleProps tableDiff = table.getProps().getTblStyleProps();
                        
                        // When the table style has a first-row option on and the previous row is
                        // row 0, the previous cell's bottom border is never taken, even if it is
                        // the displayed one. This row's own top width is used.
                        int addBordHoriz = tableDiff == null || !tableDiff.getFirstRow().booleanValue() || prevRow.getRowIndex() != 0 ? 0 : 1;
                        if (addBordHoriz == 0 && prevCell.isDisplayedBorder("bottom", cell, "top"))
                            bordWidth = Math.Max(bordWidth, prevCell.getProps().getCalculatedBorder().getBottom().getTrueWidthTwips());
                        else
                            bordWidth = Math.Max(bordWidth, tmp);
                    }
                    trueIndex += cell.getNumHorzMerge();
                }
            }

            // Cached until clearCache resets it to -1.
            return maxTopBorderWidth = bordWidth;
        }

        
        /// <summary>
        /// Get the last cell (null if no cells).
        /// </summary>
        /// <returns> last cell or null if no cells. </returns>

        public virtual ElementCell getLastCell() {
            if (cellTable.size() == 0)
                return null;
            return (ElementCell)cellTable.get(cellTable.size() - 1);
        }
        
        // return row as a string.
        
        /// <summary>
        /// return row as a string with indents.
        /// </summary>
        /// <param name="indent">columns to indent. </param>
        /// <returns></returns>

        public virtual string toString(int indent) {
            java.lang.StringBuffer buf = new java.lang.StringBuffer("           ");
            for(int i = 0; i < indent; ++i)
                buf.append("               ");
            
            
            buf.append("row:").append(java.lang.System.identityHashCode(this)).append("{")
                .append(props.toString())
                .append(!breakWithin ? "" : "ColBrk").append(pageBreak == 0 ? "" : ",Brk:" + pageBreak)
                .append(",Rect:").append(rect);

            buf.append(",Cells:").append(cellTable.size());
            
            return buf.toString();
        }
        
        /// <summary>
        /// Get the paraprops that we should use for paragraph-style things (if the first element is not
        /// a paragraph, this drills through tables or anything to get to the first useful one).
        /// </summary>
        /// <returns> para props (or null if none there). </returns>

        public virtual ElementParaProps getFirstParaProps() {
            // Mark and mark-end elements are skipped. The first other element decides, going into
            // the first row of a table or into a body whose first non-mark item is a para.
            if (getNumCells() == 0 || getCell(0).getBody().size() == 0)
                return null;

            // we use the first element, unless it is mark we need to skip (and anything below)
            java.util.Iterator it = getCell(0).getBody().iterator();
            while (it.hasNext()) {
                Element element = (Element)it.next();
                if (element is ElementMark)
                    continue;
                else if (element is ElementMarkEnd)
                    continue;
                else if (element is ElementPara)
                    return ((ElementPara)element).getProps();
                else if (element is ElementTable) {
                    ElementTable table = (ElementTable)element;
                    if (table.getNumRows() == 0)
                        return null;
                    return table.getRow(0).getFirstParaProps();
                } else if (element is IElementBody) {
                    java.util.Iterator enum2 = ((IElementBody)element).getElementBody().iterator();
                    while (enum2.hasNext()) {
                        Element subel = (Element)enum2.next();
                        if (subel is ElementMark)
                            continue;
                        else if (subel is ElementMarkEnd)
                            continue;
                        else if (subel is ElementPara)
                            return ((ElementPara)subel).getProps();
                        else {
                            net.obteren.env.TRAP.trap();
                            return null;
                        }
                    }

                    return null;
                } else
                    return null;
            }

            // should never get here...
            net.obteren.env.TRAP.trap();
            return null;
        }
        
        /// <summary>
        /// Return a copy (duplicate) of this object. We never call this for copying
        /// an element in a document (since elements are reused), so it is
        /// always new elements.
        /// </summary>
        /// <param name="copyProps"> - 0: new empty props, 1/3: new copy </param>
        /// <param name="copyBody"> - 0: no cells, 1/3: new copy of the cells </param>
        /// <returns> the duplicate. </returns>
        
        public virtual ElementRow duplicate(int copyProps, int copyBody) {
            ElementRow dst = new ElementRow(this);
            switch (copyProps) {
                case 0:
                    dst.props = new ElementRowProps(dst);
                    dst.maxTopBorderWidth = dst.maxBottomBorderWidth = -1;
                    break;
                case 1:
                case 3:                 // deep_copy_one_level
                    dst.props = new ElementRowProps(dst, props);
                    dst.maxTopBorderWidth = maxTopBorderWidth;
                    dst.maxBottomBorderWidth = maxBottomBorderWidth;
                    dst.cacheColumnToCellIndex = cacheColumnToCellIndex;
                    break;
            }

            switch (copyBody) {
                case 0:
                    dst.cellTable = getNumCells() > 0 ? new CellList(getNumCells(), dst) : new CellList(dst);
                    break;
                case 1:
                case 3:                    // deep_copy_one_level
                    dst.cellTable = getNumCells() > 0 ? new CellList(getNumCells(), dst) : new CellList(dst);
                    java.util.Iterator it = cellTable.iterator();
                    while (it.hasNext()) {
                        ElementCell cell = (ElementCell)it.next();
                        // Each cell is duplicated with the same props mode, and its body always at
                        // level 3.
                        cell = cell.duplicate(copyProps, 3);
                        dst.cellTable.add(cell);
                    }
                    // This clears this row's own cache, not dst's; dst keeps whatever column cache
                    // the props mode gave it.
                    cacheColumnToCellIndex = null;
                    break;
                default:
                    throw new java.lang.IllegalArgumentException("illegal copy mode " + copyBody);
            }

            return dst;
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
        public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
        	return duplicate(i1, i2);
        }

        /// <summary>
        /// create a new row.
        /// </summary>
        /// <param name="numColumns"> number of columns for this row. </param>

        public ElementRow(int numColumns) {
            ctor();
            cellTable = numColumns <= 0 ? new CellList(this) : new CellList(numColumns, this);
        }

        /// <summary>
        /// Inform this element that it needs to clear out anything cached and and recalculate totally on
        /// any next output. This is called mainly for table rows by cells when borders/heights change.
        /// </summary>

        public override void clearCache() {
            base.clearCache();
            maxTopBorderWidth = maxBottomBorderWidth = -1;
            cacheColumnToCellIndex = null;
        }

        /// <summary>
        /// Use the current props as the "parents" and create a new props where all the settings we have are "the"
        /// This is done by ElementAdd when it is desired to keep a column from getting its formatting from the
        /// style but still get all the other format settings (required for column copying in the designer).
        /// </summary>
        
        public virtual void duplicateProps() {
            props = new ElementRowProps(this, props);
        }
        
        /// <summary>
        /// return the type (row).
        /// </summary>
        public override int getType() {
            return TYPE_ROW;
        }

        /// <summary>
        /// Store previous page pointer.
        /// </summary>
        /// <param name="previous"> previous pointer. </param>

        public virtual void setPreviousPage(Element previous) {
            previousPage = (ElementRow)previous;
        }

        
        /// <summary>
        /// Store next page pointer.
        /// </summary>
        /// <param name="next"> next pointer. </param>

        public virtual void setNextPage(Element next) {
            nextPage = (ElementRow)next;
        }
        
        /// <summary>
        /// Copy all of the passed row into us.
        /// </summary>
        /// <param name="src"> Source row. </param>
        /// <param name="copyCells"> true to assign cells. </param>
        /// <param name="copyProps"> true to assign props. </param>

        public virtual void assign(ElementRow src, bool copyCells, bool copyProps) {
            int isCopyProps = copyProps ? 1 : 0;
            int isCopyCells = copyCells ? 1 : 0;

            if (isCopyProps != 0)
                props.assign(src.props);
            else
                props = new ElementRowProps(this, src.props);

            rowIndex = src.rowIndex;
            minSourceY = src.minSourceY;
            maxSourceY = src.maxSourceY;
            duplicatedHeader = src.duplicatedHeader;
            breakWithin = src.breakWithin;
            pageBreak = src.pageBreak;
            hidden = src.hidden;
            rect = new RectangleInt(src.rect);

            if (isCopyCells != 0) {
                // Cells are rebuilt from src only when asked; otherwise this row keeps its own
                // cells.
                cellTable = src.getNumCells() > 0 ? new CellList(src.getNumCells(), this) : new CellList(this);
                java.util.Iterator it = src.cellTable.iterator();
                while (it.hasNext()) {
                    ElementCell cell = (ElementCell)it.next();
                    cellTable.add(new ElementCell(cell, true, true));
                }
                cacheColumnToCellIndex = null;
            }
        }
        
        /// <summary>
        /// Return minimum sourceline anywhere in the cells of this row.
        /// </summary>
        /// <returns> get min source line. </returns>
        public virtual int getMinSourceY() {
            return minSourceY;
        }
        
        /// <summary>
        /// Return maximum sourceline anywhere in the cells of this row.
        /// </summary>
        /// <returns> get max source line. </returns>
        public virtual int getMaxSourceY() {
            return maxSourceY;
        }
        
        /// <summary>
        /// Recalculate the y values of the cells in this row. This is needed if you delete a bunch of cells from the source.
        /// </summary>

        public virtual void recalculateMinMaxSourceY() {
            minSourceY = int.MaxValue;
            maxSourceY = 0;

            java.util.Iterator it = cellTable.iterator();
            while (it.hasNext()) {
                ElementCell cell = (ElementCell)it.next();
                PointInt sp = cell.getSourceCell();
                if (sp != null) {
                    minSourceY = Math.Min(minSourceY, sp.getY());
                    maxSourceY = Math.Max(maxSourceY, sp.getY());
                }
            }
        }

        public virtual int getFullRowIndex() {
            // index in overall table, not just page.
            ElementTable table = getTable();
            // On the first page of a table rowIndex is already the overall index. On later pages
            // header rows keep their index, and body rows are offset from the table's first
            // non-header index.
            if (table.getPreviousPage() == null)
                return rowIndex;

            int headers = table.getNumHeaderRows();
            if (rowIndex < headers)
                return rowIndex;

            return table.getFirstNonHeaderRowIndex() + rowIndex - headers;
        }

        public virtual void setRowIndex(int rowIndex) {
            this.rowIndex = rowIndex;
        }

        public virtual bool isDuplicatedHeader() {
            return duplicatedHeader;
        }

        public virtual void setDuplicatedHeader(bool duplicatedHeader) {
            int isDup = duplicatedHeader ? 1 : 0;

            this.duplicatedHeader = isDup != 0;
        }

        /// <summary>
        /// Determine whether should be printed or not.
        /// </summary>
        /// <returns> a bool indicating hidden status </returns>
        public virtual bool isHidden() {
            return hidden;
        }

        public virtual void setHidden(bool hidden) {
            int isHidden = hidden ? 1 : 0;

            this.hidden = isHidden != 0;
        }

        /// <summary>
        /// Add a cell at the end.
        /// </summary>
        /// <param name="cell">cell to add. </param>
        /// <param name="trueNumCells">true number of cells in the row. </param>
        
        public virtual void addCell(ElementCell cell, int trueNumCells) {
            cell.setParent(this);
            cellTable.add(cell);
            cacheColumnToCellIndex = null;
            updateTableCellCounts(trueNumCells);
        }

        /// <summary>
        /// Add a cell at a given index.
        /// </summary>
        /// <param name="ind">index. </param>
        /// <param name="cell">cell to add. </param>
        
        public virtual void addCell(int ind, ElementCell cell) {
            cell.setParent(this);
            cellTable.add(ind, cell);
            cacheColumnToCellIndex = null;
            if (getTable() != null) {
                getTable().setNumCells(Math.Max(getTable().getNumCells(), cellTable.size()));
                getTable().setNumColumns(Math.Max(getTable().getNumColumns(), getTrueNumCells()));
            }
        }
        
        /// <summary>
        /// Remove the last cell.
        /// </summary>
        
        public virtual void deleteLastCell() {
            // Throws on an empty row. The column cache is not cleared here.
            cellTable.remove(cellTable.size() - 1);
            if (getTable() != null)
                getTable().calcNumColumns();
        }
        
        /// <summary>
        /// Remove soft created elements (like NextPages). Only applicable if copied this element,
        /// since the original has to keep its associated (ElementNextPage) elements.
        /// </summary>
        public override void stripSoftElements() {
            java.util.Iterator it = cellTable.iterator();
            while (it.hasNext()) {
                ElementCell cell = (ElementCell)it.next();
                cell.stripSoftElements();
            }
        }
        
        /// <summary>
        /// called to actually remove a given cell, shifting the rest left.
        /// </summary>
        /// <param name="colNum"> The actual column number (not the cell index). </param>
        
        public virtual void removeCellWithShift(int colNum) {
            // colNum is a true column; a cell spanning several columns just loses one column of
            // span instead of being removed.
            int cellPos = getIndex(colNum);
            if (cellPos < 0 || getNumCells() <= cellPos)
                return;

            ElementCell row = getCell(cellPos);
            if (row.getNumHorzMerge() == 1)
                deleteCells(cellPos, 1);
            else {
                net.obteren.env.TRAP.trap();
                net.obteren.env.TRAP.trap(row.isVertMerged());
                row.setNumHorzMerge(row.getNumHorzMerge() - 1);
            }
        }
        
        /// <summary>
        /// Move the given columns out of this row into a new row which is RETURNED. A cell the start column
        /// falls inside of is split.
        /// </summary>
        /// <param name="startColumn"> start take from this. Could be cell we need to split. </param>
        /// <param name="numColumns"> number of columns (true, not cells) to pull out. </param>
        /// <param name="columnWidths"> list of ColumnAutoWidth's. </param>
        /// <param name="prevRow"> the row before this one (used for vertically merged cells). </param>
        /// <returns> new row element. </returns>
        
        public virtual ElementRow take(int startColumn, int numColumns, java.util.List columnWidths, ElementRow prevRow) {
            // first copy out the row and remove cells.
            ElementRow rowCopy = new ElementRow(this, 3, 0); // the rect is also copied!!!
            // Full width is read before any cells move, so both rows scale their rect against the
            // same original width.
            float fullWidth = rowCopy.props.getWidthTwips();
            int addAfter = 0;
            for (int col = startColumn + numColumns; col < columnWidths.size(); ++col)
                addAfter += ((ColumnAutoWidth)columnWidths.get(col)).getColumnWidth();

            net.obteren.env.TRAP.trap(getProps().getCellsBefore() != 0);

            int remStart = startColumn;
            int on;
            // Walk cells until the one containing startColumn; remStart ends as the offset into
            // that cell. Example: spans 2,3 and startColumn 3 stop at cell 1 with remStart 1.
            for (on = 0; on < getNumCells(); ++on) {
                int horzMerge = getCell(on).getNumHorzMerge();
                if (horzMerge > remStart)
                    break;
                remStart -= horzMerge;
            }

            if (on < getNumCells()) {
                // the cell to delete from could be last one...
                if (remStart > 0) {
                    ElementCell toCell = getCell(on);
                    ElementCell newCell = new ElementCell(toCell, false, true);
                    newCell.setNumHorzMerge(toCell.getNumHorzMerge() - remStart);
                    toCell.setNumHorzMerge(remStart);
                    // The split-off piece must point at a vertical merge parent of its own. The
                    // first cell of prevRow (or its merge parent) is used when prevRow has cells;
                    // otherwise the old parent is copied.
                    if (newCell.isChildVertMerged()) {
                        ElementCell newParent;
                        if (prevRow != null && prevRow.getNumCells() > 0) {
                            newParent = prevRow.getCell(0);
                            if (newParent.isChildVertMerged())
                                newParent = newParent.getVertMergeParent();
                        } else {
                            net.obteren.env.TRAP.trap();
                            newParent = new ElementCell(newCell.getVertMergeParent(), false, true);
                        }
                        newCell.setVertMergeParent(newParent);
                    }
                    int twips = 0;
                    {
                        for (int i = startColumn - remStart; i < (startColumn - remStart + toCell.getNumHorzMerge()); ++i) {
                            if (columnWidths.size() > i)
                                twips += ((ColumnAutoWidth)columnWidths.get(i)).getColumnWidth();
                        }
                        toCell.getProps().setWidthAndTwips(twips);
                    }
                    twips = 0;
                    {
                        // The right piece's width covers the columns right after the left piece's
                        // span. Each cell's width then matches its new span.
                        for (int i = startColumn - remStart + toCell.getNumHorzMerge(); i < (startColumn - remStart + toCell.getNumHorzMerge() + newCell.getNumHorzMerge()); ++i) {
                            if (columnWidths.size() > i)
                                twips += ((ColumnAutoWidth)columnWidths.get(i)).getColumnWidth();
                        }
                        newCell.getProps().setWidthAndTwips(twips);
                    }
                    cellTable.add(on + 1, newCell);
                    cacheColumnToCellIndex = null;
                    on++;
                }
                // Move whole cells to the copy until numColumns true columns are covered. A merged
                // cell is moved entire, so numColumns can go negative.
                while (numColumns > 0) {
                    if (on >= getNumCells())
                        break;

                    ElementCell ce = getCell(on);
                    cellTable.remove(on);
                    cacheColumnToCellIndex = null;
                    rowCopy.addCell(ce);
                    numColumns -= ce.getNumHorzMerge();
                }

                net.obteren.env.TRAP.trap(props.getTwipsBefore() != 0);
                rowCopy.props.setTwipsBefore(0);
                // The test uses numColumns after the loop has reduced it. When the taken range
                // reaches the row's end, this row drops its trailing twips and the copy keeps
                // whatever of its copied twipsAfter the columnWidths sums did not cover.
                if (startColumn + numColumns >= getTrueNumCells()) {
                    // if takes the end, put things we couldn't column size match onto this one (since its kinda the end)
                    props.setTwipsAfter(0);
                    rowCopy.props.setTwipsAfter(Math.Max(0, rowCopy.props.getTwipsAfter() - addAfter));
                } else
                    rowCopy.props.setTwipsAfter(0);
            } else {
                // the cell to delete from is the last one 'after'. types are all arranged exactly as they need, so we only
                // have to move amounts.
                rowCopy.props.setCellsAfter(numColumns);
                int twips = 0;
                for (int i = startColumn; i < (startColumn + numColumns) && i < columnWidths.size(); ++i)
                    twips += ((ColumnAutoWidth)columnWidths.get(i)).getColumnWidth();
                rowCopy.props.setTwipsAfter(twips);
                props.setTwipsAfter(Math.Max(0, props.getTwipsAfter() - rowCopy.props.getTwipsAfter()));

                props.setCellsAfter(Math.Max(0, props.getCellsAfter() - rowCopy.props.getCellsAfter()));
            }

            props.setWidthAndTwips(calcRowWidth());
            rowCopy.props.setWidthAndTwips(rowCopy.calcRowWidth());

            // correct rect to not be wider than it really is!
            float widthPct = (float)(props.getWidthTwips() / fullWidth);
            rect.width = (int)(widthPct * rect.width);

            widthPct = (float)(rowCopy.props.getWidthTwips() / fullWidth);
            rowCopy.rect.width = (int)(widthPct * rowCopy.rect.width);

            return rowCopy;
        }
         
        /// <summary>
        /// remove all cells.
        /// </summary>
        
        public virtual void removeCells() {
            cellTable.clear();
            cacheColumnToCellIndex = null;
        }
        
        /// <summary>
        /// Get column based on cell index in cell table.
        /// </summary>
        /// <param name="cellIndex"> index into cell list. </param>
        /// <returns> Column index (includes cellsBefore). </returns>
        
        public virtual int getColumn(int cellIndex) {
            // A cellIndex above getNumCells() throws from the array, cached or not.
            if (cacheColumnToCellIndex != null)
                return cacheColumnToCellIndex[cellIndex];

            // Index i holds the starting column of cell i. Example: cellsBefore 1 and spans 2,1
            // give {1,3,4}. The extra last slot is the column just past the row. Every change to
            // cells or spans must set this cache to null, or stale columns are returned.
            cacheColumnToCellIndex = new int[getNumCells() + 1];
            int curColumn = getProps().getCellsBefore();
            cacheColumnToCellIndex[0] = curColumn;
            int on = 1;
            java.util.Iterator it = cellTable.iterator();
            while (it.hasNext()) {
                ElementCell cell = (ElementCell)it.next();

                curColumn += cell.getNumHorzMerge();
                cacheColumnToCellIndex[on++] = curColumn;
            }

            return cacheColumnToCellIndex[cellIndex];
        }
        
        /// <summary>
        /// Get index of the cell in ourselves.
        /// </summary>
        /// <param name="cell">cell </param>
        /// <returns> index </returns>
        
        public virtual int getIndex(ElementCell cell) {
            for (int on = 0; on < cellTable.size(); on++) {
                if (getCell(on).getReferenceId() == cell.getReferenceId())
                    return on;
            }

            // Unlike cellToInd, a missing cell throws instead of giving -1.
            throw new java.lang.IndexOutOfBoundsException("cell is not in this row");
        }

        /// <summary>
        /// count number of true cells that will really be printed (as if no horiz. merging and cells not forced
        /// to be deleted (because blank) happened).
        /// </summary>
        /// <returns> number of true printed cells. </returns>
        public virtual int getTrueNumCellsNoForceDelete() {
            int cells = 0;

            int max = cellTable.size();
            for (int col = 0; col < max; ++col) {
                ElementCell cell = getCell(col);
                if (cell.isForceDelete())
                    continue;

                cells += cell.getNumHorzMerge();
            }
            return cells;
        }

        /// <summary>
        /// Return total number of horiz. merged cells which are FORCED TO BE DELETED.
        /// </summary>
        /// <returns> Number of cells. </returns>
        public virtual int getNumForceDeleteCells() {
            int cells = 0;

            int max = cellTable.size();
            for (int col = 0; col < max; ++col) {
                ElementCell cell = getCell(col);
                if (!cell.isForceDelete())
                    continue;

                cells += cell.getNumHorzMerge();
            }
            return cells;
        }
        /// <summary>
        /// convert a cell to its horizontal offset (in twips) in the row. this walks the cells so does not cache
        /// anything... Note cellsBefore/twipsBefore is NOT included.
        /// </summary>
        /// <param name="cell"> cell to check. </param>
        /// <returns> -1 if no there. </returns>
        
        public virtual int _cellToCol(ElementCell cell) {
            // Offset excludes twipsBefore. Example: widths 1000,1500 give 1000 for the second
            // cell.
            int twips = 0;
            int count = getNumCells();
            for (int i = 0; i < count; ++i) {
                ElementCell cc = getCell(i);
                if (cc.getReferenceId() == cell.getReferenceId())
                    return twips;
                twips += cc.getProps().getWidthTwips();
            }

            return -1;
        }
        
        // compare for equal - we ignore identity.
        
        /// <summary>
        /// equals.
        /// </summary>
        /// <param name="obj"> compare object. </param>
        /// <returns> true if both are the same ignores identity. </returns>
        public override bool equals(object obj) {
            if (!(obj is ElementRow))
                return false;

            ElementRow row = (ElementRow)obj;
            if (!row.props.equals(props))
                return false;
            if (row.breakWithin != breakWithin)
                return false;
            if (row.pageBreak != pageBreak)
                return false;
            if (row.hidden != hidden)
                return false;
            if (!row.rect.equals(rect))
                return false;

            return true;
        }
        
        
        // cheap - means they are the same if they have equal number of same cells in same spots OR are the same instance.
        
        /// <summary>
        /// cells are equal.
        /// </summary>
        /// <param name="row"> row to compare. </param>
        /// <returns> true iff equal. </returns>
        public virtual bool cellsAreEqual(ElementRow row) {
            // Cells must be the same instances in the same order; equal content is not enough.
            if (row.getNumCells() != getNumCells())
                return false;
            for (int col = 0; col < cellTable.size(); ++col) {
                if (getCell(col) != row.getCell(col))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// hash code.
        /// </summary>
        /// <returns> the hash. </returns>
        public override int hashCode() {
            return props.hashCode() ^ rect.hashCode();
        }

        /// <summary>
        /// Create a copy for reports (options or reporter may use).
        /// </summary>
        /// <returns> copy. </returns>
        
        public virtual ElementRow snapshot() {
            // Deep copy. The last cell is swapped for its snapshot in the same slot, so cell count
            // and column positions do not change.
            ElementRow cloned = new ElementRow(this, 3, 1);
            // replace last element with element with no forced breaks (it is after the end of the range).
            if (cloned.cellTable.size() > 0) {
                // note: we have to leave the cell there to keep the size right and data aligned!
                cloned.cellTable.remove(cloned.cellTable.size() - 1);
                cloned.addCell(getLastCell().snapshot());
            }

            cloned.cacheColumnToCellIndex = null;
            
            return cloned;
        }

        /// <summary>
        /// Return bool to indicate break within row.
        /// </summary>
        /// <returns> break within row. </returns>
        
        public virtual bool isBreakWithin() {
            return breakWithin;
        }
        
        /// <summary>
        /// Set bool to indicate break within row.
        /// </summary>
        /// <param name="breakWithin"> Page break within row. </param>
        
        public virtual void setBreakWithin(bool breakWithin) {
            int isBreakIn = breakWithin ? 1 : 0;

            this.breakWithin = isBreakIn != 0;
        }
        
        /// <summary>
        /// Set break after row.
        /// </summary>
        /// <param name="brk"> the pageBrk to set. </param>

        public virtual void setBreakAfter(int brk) {
            pageBreak = brk;
        }

        /// <summary>
        /// Set the given element as the explicit (which is to say can't change this) version of all the props for
        /// the calling type. Note the style is ignored. this is mainly for the designer. 
        /// </summary>
        /// <param name="desiredProperties"> properties for the type we are shadowing. </param>

        public override void setDiffAsExplicit(Element desiredProperties) {
            getProps().setDiffAsExplicit(((ElementRow)desiredProperties).getProps());
        }

        public override string toString() {
            return toString(0);
        }
        
        /// <summary>
        /// Create simple HTML for this row.
        /// </summary>
        /// <returns> </returns>
        
        public virtual string simpleHTML() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<tr>");
            java.util.Iterator it = cellTable.iterator();
            while (it.hasNext()) {
                ElementCell cell = (ElementCell)it.next();
                sb.Append(cell.simpleHTML());
            }
            sb.Append("</tr>");
            return sb.ToString();
        }
        
        /// <summary>
        /// Test if this row is keeping with the next one. Basically keepWthNext is true for this row AND
        /// all its cells but the last one (which decides it since there is no "next"). Also checks the first para if
        /// set (mainly for preformatted tables). NOTE: We assume the paras in different cells match - basically only
        /// for preformatted tables, and Word demands they match or the cells disappear.
        /// </summary>
        /// <returns> true iff the entire row was set to keep with the next one. </returns>
        
        public virtual bool isFullKeepWithNext() {
            if (getProps().getCalculatedKeepWithNext())
                return true;

            ElementParaProps props = getFirstParaProps();
            return props != null && props.getCalculatedKeepWithNext();
        }
        
        /// <summary>
        /// Test if this row is kept together. Checks the row and the first para if
        /// set (mainly for preformatted tables). NOTE: We assume the paras in different cells match - basically only
        /// for preformatted tables, and Word demands they match or the cells disappear.
        /// </summary>
        /// <returns> true iff the entire row was set to keep together. </returns>
        
        public virtual bool isFullKeepTogether() {
            if (getProps().getCalculatedKeepTogether())
                return true;

            ElementParaProps props = getFirstParaProps();
            return props != null && props.getCalculatedKeepTogether();
        }

        /// <summary>
        /// Reverse order of cells in row.
        /// </summary>

        public virtual void reverseCells() {
            // The old list is rebuilt backwards into a new list. Column indexes restart at the old
            // cellsAfter, which becomes the new cellsBefore.
            CellList newList = cellTable;
            cellTable = getNumCells() > 0 ? new CellList(getNumCells(), this) : new CellList(this);
            for (int on = newList.size() - 1; on >= 0; on--) {
                cellTable.add((ElementCell)newList.get(on));
            }
            cacheColumnToCellIndex = null;

            int col = getProps().getCellsAfter();
            java.util.Iterator it = cellTable.iterator();
            while (it.hasNext()) {
                ElementCell cell = (ElementCell)it.next();
                cell.setColumnIndex(col);
                col += cell.getNumHorzMerge();
            }

            // Before and after amounts are swapped so the empty lead-in and tail mirror the
            // reversed cells.
            int tmp = getProps().getCellsBefore();
            int tmp2 = getProps().getTwipsBefore();
            getProps().setCellsBefore(getProps().getCellsAfter());
            getProps().setTwipsBefore(getProps().getTwipsAfter());
            getProps().setCellsAfter(tmp);
            getProps().setTwipsAfter(tmp2);
        }
        
        /// <summary>
        /// Adjust the horizontal merge settings in our cells by the passed amounts in the given amounts."
        /// </summary>
        /// <param name="adjust"> int[numExisting+1] array. adjust at index i will remove adjust[i] 
        /// or add -adjust[i] of cells at column i).</param>
        
        public virtual void adjustHorizMerge(int[] adjust) {
            // col is the cell's starting column before adjustment, since the span is read before
            // the cell changes it.
            int col = 0;
            for (int on = 0; on < getNumCells(); ++on) {
                ElementCell cell = getCell(on);
                int curSpan = cell.getNumHorzMerge();
                cell.adjustHorizMerge(adjust, col);
                col += curSpan;
            }
        }
        
        // return the number of cells that are a merge of more than 1 cell up to the
        // given cell index. this is needed to corrolate the column in the row to the
        // column in the org table if there is a size change so that a column or
        // two is affacted.
        
        /// <summary>
        /// return the number of cells that are a merge of more than 1 cell up to the
        /// given cell index. this is needed to corrolate the column in the row to the
        /// column in the org table if there is a size change so that a column or
        /// two is affacted.
        /// </summary>
        /// <param name="trueColumnIndex"> index of cell to end. </param>
        /// <returns> no. cells merged in this. </returns>
        
        public virtual int getNumHorzMergedCellsBeforeIndex(int trueColumnIndex) {
            if (trueColumnIndex <= 0)
                return 0;

            int spanSum = 0;

            // this is needed if both indexes are same we don't keep checking to the same cell (unlikely but will hannpen).
            java.util.HashSet seen = new java.util.HashSet();
            // Each column before trueColumnIndex is mapped to its cell; a column outside the
            // cells is skipped. A cell counts once, adding span minus 1.
            for (int on = 0; on < trueColumnIndex; on++) {
                int ind = getIndex(on);
                if (ind < 0 || getNumCells() <= ind)
                    continue;
                ElementCell cell = getCell(ind);
                if (seen.contains(cell))
                    continue;
                spanSum += cell.getNumHorzMerge() - 1;
                seen.add(cell);
            }

            return spanSum;
        }

        /// <summary>
        /// Check if empty - every cell in the row is empty.
        /// </summary>
        /// <param name="blankIsEmpty">true if blank text counts as empty. </param>
        /// <returns> true iff all cells are empty. </returns>
        
        public virtual bool isEmpty(bool blankIsEmpty) {
            int isblank = blankIsEmpty ? 1 : 0;
            
            java.util.Iterator it = cellTable.iterator();
            while (it.hasNext()) {
                ElementCell cell = (ElementCell)it.next();
                if (!cell.isEmpty(isblank != 0))
                    return false;
            }
            
            return true;
        }

        /// <summary>
        /// isForeachRow - is this a foreach row?.
        /// </summary>
        /// <returns> is a foreach. </returns>
        public virtual bool isForeachRow() {
            return foreachRow;
        }

        public virtual void setIsForeeachRow(bool isForeachRow) {
            int isForeach = isForeachRow ? 1 : 0;

            this.foreachRow = isForeach != 0;
        }

        /// <summary>
        /// isForceJaggedRowBehavior - is this a force jagged row behavior?.
        /// </summary>
        /// <returns> is a forceJaggedRowBehavior. </returns>
        public virtual bool isForceJaggedRowBehavior() {
            return forceJaggedRowBehavior;
        }

        public virtual void setForceJaggedRowBehavior(bool force) {
            int isForce = force ? 1 : 0;

            // Turning it on registers the row with the table, so the row must already have a table
            // parent. Turning it off does not unregister it.
            forceJaggedRowBehavior = isForce != 0;
            // we need to let the table now we are using jagged rows
            if (isForce != 0)
                getTable().addJaggedRow(this);
        }

        /// <summary>
        /// isForceDelete - is this a row that we force to be deleted (even if it has stuff)?.
        /// </summary>
        /// <returns> is force delete. </returns>
        public virtual bool isForceDelete() {
            return forceDelete;
        }

        public virtual void setForceDelete(bool force) {
            int isForce = force ? 1 : 0;

            forceDelete = isForce != 0;
        }

        /// <summary>
        /// hasCells - is this a row with cells (and not a global pagebreak row)? .
        /// </summary>
        /// <returns> has cells </returns>
        public virtual bool hasCells() {
            return getNumCells() > 0;
        }

        /// <summary>
        /// hasFormatting - does this row have any formatting?.
        /// </summary>
        /// <returns> hasFormatting </returns>
        public virtual bool hasFormatting() {
            return getProps().isSet();
        }
        
        /// <summary>
        /// Check if this row only has a break cell in it (and only one). Used by design to know what to do with row.
        /// </summary>
        /// <returns> true iff. </returns>
        public virtual bool isOnlyCellBreak() {
            return getNumCells() == 1 && getCell(0).getBody().size() == 1 && getCell(0).getBody().get(0) is ElementBreak;
        }

        // return the friendly name for this element.
        /// <summary>
        /// queryableName.
        /// </summary>
        /// <returns> query. </returns>
        public override string queryableName() {
            return "rows";
        }
        
        // when a "normal"* row is deleted, it has to be called to do it.
        // * foreach row created by this is excluded.
        /// <summary>
        /// mark this row for removal when the existing section is done.
        /// </summary>
        
        public virtual void markForRemoval() {
            // The table's pending count rises only on the first call; repeated calls on the same
            // row do nothing more.
            if (!removePending)
                getTable().addRowPending();
            removePending = true;
        }

        public virtual bool isRemovePending() {
            return removePending;
        }

        /// <summary>
        /// Recursively walk everywhere necessary to force all current props to "set"
        /// as if everything was set because the users wanted to.
        /// </summary>

        public virtual void setAllCacheValues() {
            getProps().setAllCalculatedValues();
        }

        /// <summary>
        /// Save all the calculate values to the level they were in (parent, then style, etc).
        /// </summary>

        public virtual void saveCacheValues() {
            getProps().saveCacheValues();
            cacheValuesSaved = true;
        }

        public virtual bool isCacheValuesSaved() {
            return cacheValuesSaved;
        }

        /// <summary>
        /// scale all objects by the passed amount. This is used mainly to "shrink to fit".
        /// </summary>
        /// <param name="section"> section joby is being done to </param>
        /// <param name="pct"> amount to scale. </param>

        public override void scale(ElementSection section, double pct) {
            base.scale(section, pct);

            // Width is rescaled only when its type char is 'd'. Height is always rescaled from the
            // calculated height and stored as explicit.
            if (props.getCalculatedWidth().getType().charValue() == 'd')
                props.setWidthAndTwips(Element.scaleWidth(props.getCalculatedWidth().getWidth().intValue(), pct));
            Element.scaleRect(section, rect, pct);
            props.setHeight(java.lang.Integer.valueOf(Element.scaleWidth(props.getCalculatedHeight(), pct)));
        }

        Element IElementPageBreak.getPreviousPage() {
            return getPreviousPage();
        }

        Element IElementPageBreak.getNextPage() {
            return getNextPage();
        }
        
        /// <summary>
        /// the ArrayList of cells we wrap.
        /// </summary>
        [Serializable]
        public partial class CellList : java.util.ArrayList {
            // The row the cells belong to.
            private ElementRow parent;
            
            /// <summary>
            /// Insert the specified element at the specified position in this list.
            /// Shifts the element currently at that position (if any) and any
            /// subsequent elements to the right (adds one to their indices).
            /// </summary>
            
            public virtual void add(int index, ElementCell element) {
                base.add(index, element);
                element.setParent(parent);
            }
            
            /// <summary>
            /// Appends the specified element to the end of this list.
            /// </summary>
            
            public virtual bool add(ElementCell elementCell) {
                bool rc = base.add(elementCell);
                elementCell.setParent(parent);
                return rc;
            }

            /// <summary>
            /// Create an empty list for the given row.
            /// </summary>
            internal CellList(ElementRow a) {
                parent = a;
            }

            /// <summary>
            /// Create an empty list with an initial capacity for the given row.
            /// </summary>
            internal CellList(int a, ElementRow b)
                : base(a) {
                parent = b;
            }

            public override void removeRange(int fromIndex, int toIndex) {
                base.removeRange(fromIndex, toIndex);
            }

            /// <summary>
            /// Add all the cells and set their parent.
            /// </summary>
            public override bool addAll(java.util.Collection c) {
                bool didAdd = base.addAll(c);

                java.util.Iterator it = c.iterator();
                while (it.hasNext()) {
                    ElementCell cell = (ElementCell)it.next();
                    cell.setParent(parent);
                }
                return didAdd;
            }

            /// <summary>
            /// Add all the cells at the given index and set their parent.
            /// </summary>
            public override bool addAll(int index, java.util.Collection c) {
                bool didAdd = base.addAll(index, c);

                java.util.Iterator it = c.iterator();
                while (it.hasNext()) {
                    ElementCell cell = (ElementCell)it.next();
                    cell.setParent(parent);
                }
                return didAdd;
            }

            /// <summary>
            /// The untyped overloads send cells to the typed ones, so the parent is set for them
            /// too.
            /// </summary>
            public override void add(int i, object obj) {
                add(i, (ElementCell)obj);
            }

            public override bool add(object obj) {
                return add((ElementCell)obj);
            }
        }

        /// <summary>
        /// Create a new Element for a "DOM going into Java".
        /// </summary>
        /// <param name="fields"> the fields from the DOM Element. </param>
        public ElementRow(net.obteren.document.atweb.ElementRowFields fields) : base(fields)
        {
        	if (fields.rowIndex != null)
        	{
        		rowIndex = fields.rowIndex.intValue();
        	}
        	if (fields.duplicatedHeader != null)
        	{
        		duplicatedHeader = fields.duplicatedHeader.booleanValue();
        	}
        	if (fields.breakWithin != null)
        	{
        		breakWithin = fields.breakWithin.booleanValue();
        	}
        	if (fields.pageBreak != null)
        	{
        		pageBreak = fields.pageBreak.intValue();
        	}
        	if (fields.rect != null)
        	{
        		rect = fields.rect;
        	}
        	if (fields.hidden != null)
        	{
        		hidden = fields.hidden.booleanValue();
        	}
        	if (fields.previousPage != null)
        	{
        		previousPage = fields.previousPage;
        	}
        	if (fields.nextPage != null)
        	{
        		nextPage = fields.nextPage;
        	}
        	if (fields.isRemovePending != null)
        	{
        		removePending = fields.isRemovePending.booleanValue();
        	}
        	// Props are always created bound to this row. When no props are given, defaults are
        	// used.
        	props = fields.props != null ? new ElementRowProps(this, fields.props) : new ElementRowProps(this);
        	// The cell list always starts empty here. Cells are added afterwards.
        	cellTable = new CellList(this);
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementRow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
