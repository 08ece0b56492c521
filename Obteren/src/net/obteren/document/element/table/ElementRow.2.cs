/*
 * Models one table row in the document element tree. It owns a CellList that points each added
 * cell's parent back at the row, a props object, a layout rectangle, and links to the pieces of a
 * row that is split across pages. A cell can span several columns (its horizontal merge count),
 * and the props add padding columns and twips before and after the cells. getIndex, getColumn and
 * getTrueNumCells translate between true column numbers and positions in the cell list. calcRect
 * builds the row's rectangle from its cells' contents, using border widths that are computed from
 * the neighbouring rows and then cached until clearCache runs or a copy mode resets them. Copies
 * are made by the constructors, duplicate, assign, snapshot and take, which each decide separately
 * whether the props and the cells are shared or copied.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.element.table
{

    [Serializable]
    [Implements(new string[] {"net.obteren.document.element.IElementPageBreak"})]
    public partial class ElementRow : net.obteren.document.element.Element, net.obteren.document.element.IElementPageBreak
    {
        // Returns the row's own rectangle, not a copy. calcRect, resetLayout, take and scale
        // change this object in place, so any caller holding it sees those changes.
        public virtual net.obteren.document.element.RectangleInt getRect()
        {
            return this.rect;
        }
        
        // Counts physical cells. A cell merged across three columns counts once here;
        // getTrueNumCells counts the columns it spans.
        [LineNumberTable(985), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getNumCells()
        {
            return this.cellTable.size();
        }
        
        // Converts a true column to a cell position with getIndex, then fetches that cell. A
        // column left of the first cell maps to -1 and a column past the last cell maps to
        // getNumCells(), so both make the list lookup throw.
        [LineNumberTable(971), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.obteren.document.element.table.ElementCell getTrueCell(int trueColOn)
        {
            return this.getCell(this.getIndex(trueColOn));
        }
        
        // ctor() has to run first because it sets every default, including the -1 markers that the
        // border-width caches depend on. The cell list starts empty.
        [LineNumberTable(new byte[]
        {
            70, 136, 102, 108
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementRow() : base()
        {
            this.ctor();
            this.cellTable = new ElementRow.CellList(this);
        }
        
        // Parents the cell, appends it, and drops the column cache because column positions have
        // changed. The table's cell and column counts can only grow here, through max. For
        // example, a table holding 4 cells and 6 columns, with this row now at 5 cells spanning 5
        // columns, ends with 5 cells and 6 columns.
        [LineNumberTable(new byte[]
        {
            161, 137, 103, 109, 103, 104, 127, 7, 
            159, 4
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addCell(net.obteren.document.element.table.ElementCell cell)
        {
            cell.setParent(this);
            this.cellTable.add(cell);
            this.cacheColumnToCellIndex = null;
            if (this.getTable() != null)
            {
                this.getTable().setNumCells(java.lang.Math.max(this.getTable().getNumCells(), this.cellTable.size()));
                this.getTable().setNumColumns(java.lang.Math.max(this.getTable().getNumColumns(), this.getTrueNumCells()));
            }
        }
        
        // Casts the stored entry. An index outside 0..getNumCells()-1 throws from the list.
        [LineNumberTable((ushort)904), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.obteren.document.element.table.ElementCell getCell(int index)
        {
            return (net.obteren.document.element.table.ElementCell)this.cellTable.get(index);
        }
        
        [Signature("()Ljava/util/ListIterator<Lnet/obteren/document/element/table/ElementCell;>;")]
        [LineNumberTable((ushort)876), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.ListIterator listIterator()
        {
            return this.cellTable.listIterator();
        }
        
        // Matches on reference id rather than on equals, so a copy of a cell that carries a
        // different id is not found. Returns -1 when the cell is absent, whereas
        // getIndex(ElementCell) throws in that case.
        [LineNumberTable(new byte[]
        {
            163, 173, 107, 116, 2, 198
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int cellToInd(net.obteren.document.element.table.ElementCell cell)
        {
            for (int i = 0; i < this.getNumCells(); i++)
            {
                if (this.getCell(i).getReferenceId() == cell.getReferenceId())
                    return i;
            }
            return - 1;
        }
        
        public virtual net.obteren.document.element.table.ElementRowProps getProps()
        {
            return this.props;
        }
        
        // Returns the stored index from setRowIndex, which is -1 until it is set.
        // getCalculatedRowIndex finds the actual position by searching the table.
        public virtual int getRowIndex()
        {
            return this.rowIndex;
        }
        
        // Sums the horizontal merge counts, which gives the number of columns the cells cover. The
        // before and after padding columns are not included. Merge counts 2, 1 and 3 give 6.
        [LineNumberTable(new byte[]
        {
            163, 113, 98, 112, 47, 134
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getTrueNumCells()
        {
            int s = 0;
            for (int i = 0; i < this.cellTable.size(); i++)
            {
                s = s + this.getCell(i).getNumHorzMerge();
            }
            return s;
        }
        
        // Returns the padding twips before and after plus each cell's width. With 100 twips
        // before, 0 after and cells of 1440 and 2880, the result is 4420. take uses this to reset
        // the row width after moving cells.
        [LineNumberTable(new byte[]
        {
            163, 158, 120, 112, 52, 134
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int calcRowWidth()
        {
            int w = this.props.getTwipsBefore() + this.props.getTwipsAfter();
            for (int i = 0; i < this.cellTable.size(); i++)
            {
                w = w + this.getCell(i).getProps().getWidthTwips();
            }
            return w;
        }
        
        // Returns the widest bottom border along the row's lower edge. Where two borders meet,
        // only the one that is displayed counts: this row's bottom border or the top border of the
        // row below. The result is cached in maxBottomBorderWidth, and calcRect adds it to the row
        // height.
        [LineNumberTable(new byte[]
        {
            164, 95, 105, 167, 110, 98, 99, 255, 
            8, 75, 98, 98, 127, 8, 184, 131, 
            105, 194, 137, 111, 139, 106, 117, 139, 189, 
            106, 101
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getMaxBottomBorderWidth()
        {
            // A value of -1 means not yet computed. ctor, clearCache and copy mode 0 set it back
            // to -1.
            if (this.maxBottomBorderWidth != - 1)
                return this.maxBottomBorderWidth;
            // Type 15 is the code that calcRect casts to ElementTable. The row below is used only
            // when there is a table ancestor and this row is not the table's last row by rowIndex.
            net.obteren.document.element.table.ElementTable table = (net.obteren.document.element.table.ElementTable)this.getParentOfType(15);
            net.obteren.document.element.table.ElementRow row = null;
            if (table != null)
                row = this.rowIndex < (table.getNumRows() - 1)?this.getTable().getRow(this.rowIndex + 1):null;
            int maxMyWidth = 0;
            // Tracks the true column where the current cell starts, counted from 0. It is advanced
            // by each cell's merge count and then mapped into the row below with that row's
            // getIndex.
            int firstInTableCell = 0;
            for (java.util.Iterator i = this.cellTable.iterator(); i.hasNext(); )
            {
                net.obteren.document.element.table.ElementCell myCell = (net.obteren.document.element.table.ElementCell)i.next();
                int myCellWidth = myCell.getProps().getCalculatedBorder().getBottom().getTrueWidthTwips();
                if (row == null)
                    maxMyWidth = java.lang.Math.max(maxMyWidth, myCellWidth);
                else 
                {
                    int cellIndex = row.getIndex(firstInTableCell);
                    // When no cell of the row below covers this column, because getIndex returned
                    // -1 or a value past the end, this cell's own bottom width counts.
                    if (cellIndex < 0 || row.getNumCells() <= cellIndex)
                        maxMyWidth = java.lang.Math.max(maxMyWidth, myCellWidth);
                    else 
                    {
                        net.obteren.document.element.table.ElementCell otherCell = row.getCell(cellIndex);
                        // Asks whether this cell's bottom border wins over the other cell's top
                        // border. If it does, this cell's width is used; otherwise the other
                        // cell's top width is used.
                        if (myCell.isDisplayedBorder("bottom", otherCell, "top"))
                            maxMyWidth = java.lang.Math.max(maxMyWidth, myCellWidth);
                        else
                            maxMyWidth = java.lang.Math.max(maxMyWidth, otherCell.getProps().getCalculatedBorder().getTop().getTrueWidthTwips());
                    }
                    firstInTableCell += myCell.getNumHorzMerge();
                }
            }
            // Stores the result and returns it in one step, so later calls return early through
            // the cache.
            return this.maxBottomBorderWidth = maxMyWidth;
        }
        
        // After the base reset, the rectangle is zeroed so that calcRect starts from an empty
        // rectangle.
        [LineNumberTable(new byte[]
        {
            160, 159, 102, 109
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void  resetLayout()
        {
            base.resetLayout();
            this.rect.zero();
        }
        
        // The iterator runs over the live list, so removing through it removes cells from the row
        // without clearing the column cache.
        [Signature("()Ljava/util/Iterator<Lnet/obteren/document/element/table/ElementCell;>;")]
        [LineNumberTable((ushort)894), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.Iterator getCellTableIterator()
        {
            return this.cellTable.iterator();
        }
        
        // Finds this row's actual position in its table by comparing reference ids. It throws
        // IllegalArgumentException when the row is not among the table's rows. getTable must not
        // return null here.
        [LineNumberTable(new byte[]
        {
            161, 52, 103, 107, 104, 110, 226, 61, 
            230, 69
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getCalculatedRowIndex()
        {
            net.obteren.document.element.table.ElementTable table = this.getTable();
            for (int i = 0; i < table.getNumRows(); i++)
            {
                net.obteren.document.element.table.ElementRow row = table.getRow(i);
                if (row.getReferenceId() == this.getReferenceId())
                    return i;
            }
            throw new java.lang.IllegalArgumentException("Could not find row in table");
        }
        
        // Casts the parent. A parent that is not an ElementTable throws InvalidCastException, and
        // a null parent gives null, which addCell and deleteCells check for.
        [LineNumberTable((ushort)331), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.obteren.document.element.table.ElementTable getTable()
        {
            return (net.obteren.document.element.table.ElementTable)this.getParent();
        }
        
        // Sets the defaults shared by the public constructors. The cell list is created separately
        // by each caller.
        [LineNumberTable(new byte[]
        {
            87, 108, 135, 107, 135, 103, 103, 107, 
            103, 114, 103, 103, 103
        }), MethodImpl(MethodImplOptions.NoInlining)]
        private void  ctor()
        {
            this.props = new net.obteren.document.element.table.ElementRowProps(this);
            // -1 marks that no row index has been assigned yet.
            this.rowIndex = - 1;
            // Starts at the largest int. recalculateMinMaxSourceY gives these values a meaning
            // later.
            this.maxSourceY = 2147483647;
            this.duplicatedHeader = false;
            this.breakWithin = false;
            this.pageBreak = 0;
            this.rect = new net.obteren.document.element.RectangleInt();
            this.hidden = false;
            // -1 in both caches makes the first getMax…BorderWidth call compute the value.
            this.maxTopBorderWidth = this.maxBottomBorderWidth = - 1;
            this.foreachRow = false;
            this.forceJaggedRowBehavior = false;
            this.forceDelete = false;
        }
        
        // The shallow copy that duplicate builds on. props, cellTable and cacheColumnToCellIndex
        // are the same objects as src's. Only rect gets its own copy. Until duplicate replaces
        // them, changing the cell list or props of either row changes the other row too.
        [LineNumberTable(new byte[]
        {
            47, 105, 108, 108, 108, 108, 140, 108, 
            108, 108, 113, 108, 108, 108, 108, 108, 
            108, 108
        }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal ElementRow(net.obteren.document.element.table.ElementRow src) : base(src)
        {
            this.props = src.props;
            this.rowIndex = src.rowIndex;
            this.minSourceY = src.minSourceY;
            this.maxSourceY = src.maxSourceY;
            this.duplicatedHeader = src.duplicatedHeader;
            this.breakWithin = src.breakWithin;
            this.pageBreak = src.pageBreak;
            // The same list object is used here, not a copy. duplicate always assigns a new list,
            // or throws.
            this.cellTable = src.cellTable;
            this.rect = new net.obteren.document.element.RectangleInt(src.rect);
            this.hidden = src.hidden;
            this.maxTopBorderWidth = src.maxTopBorderWidth;
            this.maxBottomBorderWidth = src.maxBottomBorderWidth;
            this.cacheColumnToCellIndex = src.cacheColumnToCellIndex;
            this.foreachRow = src.foreachRow;
            this.forceJaggedRowBehavior = src.forceJaggedRowBehavior;
            this.forceDelete = src.forceDelete;
        }
        
        // Maps a true column to a cell position. With cellsBefore 1 and merge counts 2, 1 and 3,
        // column 4 becomes 3, then 1 after the first cell and 0 after the second, so the result is
        // 2. Column 5 ends at -2 inside the third cell, so it gives 2. Column 0 gives -1, and
        // column 10 runs past the cells and gives 3, which equals getNumCells().
        [LineNumberTable(new byte[]
        {
            163, 70, 98, 111, 100, 105, 105, 150, 
            100, 100
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getIndex(int column)
        {
            int i = 0;
            // Removes the padding columns so that 0 means the first real cell.
            column = column - this.getProps().getCellsBefore();
            while (column > 0)
            {
                // Returns getNumCells() as an out-of-range marker. Callers test for it with ind >=
                // getNumCells().
                if (i >= this.getNumCells())
                    return this.getNumCells();
                column = column - this.getCell(i++).getNumHorzMerge();
            }
            // A negative remainder means the column falls inside the last cell subtracted, which
            // is at i - 1.
            if (column < 0)
                return i - 1;
            return i;
        }
        
        // Removes len cells starting at ind. Each removal shifts the later cells left, so the same
        // index is used every time. When len runs past the end, the list throws. Unlike addCell,
        // calcNumColumns recomputes the table's columns, so the count can fall.
        [LineNumberTable(new byte[]
        {
            161, 169, 105, 111, 103, 104, 141
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  deleteCells(int ind, int len)
        {
            while ((len--) > 0)
                this.cellTable.remove(ind);
            this.cacheColumnToCellIndex = null;
            if (this.getTable() != null)
                this.getTable().calcNumColumns();
        }
        
        // Builds a copy whose props and cells are chosen by mode. In each switch, 0 means fresh
        // and empty, and 1 or 3 means copied. props is not assigned for any other copyProps value,
        // and cellTable is not assigned for any other copyCells value. take uses (3, 0) and
        // snapshot uses (3, 1).
        [LineNumberTable(new byte[]
        {
            120, 137, 108, 108, 108, 108, 108, 108, 
            113, 108, 108, 108, 140, 152, 101, 108, 
            114, 194, 119, 108, 108, 172, 155, 127, 9, 
            165, 127, 9, 116, 108, 117, 98, 167
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementRow(net.obteren.document.element.table.ElementRow src, int copyProps, int copyCells) : base(src)
        {
            this.rowIndex = src.rowIndex;
            this.minSourceY = src.minSourceY;
            this.maxSourceY = src.maxSourceY;
            this.duplicatedHeader = src.duplicatedHeader;
            this.breakWithin = src.breakWithin;
            this.pageBreak = src.pageBreak;
            this.rect = new net.obteren.document.element.RectangleInt(src.rect);
            this.hidden = src.hidden;
            this.foreachRow = src.foreachRow;
            this.forceJaggedRowBehavior = src.forceJaggedRowBehavior;
            this.forceDelete = src.forceDelete;
            switch (copyProps)
            {
                
                case 0:
                {
                    global::net.obteren.env.TRAP.trap();
                    this.props = new net.obteren.document.element.table.ElementRowProps(this);
                    this.maxTopBorderWidth = this.maxBottomBorderWidth = - 1;
                    break;
                }
                
                case 1:
                case 3:
                {
                    ElementRowProps.arrs();
                    this.props = new net.obteren.document.element.table.ElementRowProps(this, src.props);
                    // Border and column caches are carried over only when props are copied,
                    // because with fresh props the cached widths would describe other borders.
                    this.maxTopBorderWidth = src.maxTopBorderWidth;
                    this.maxBottomBorderWidth = src.maxBottomBorderWidth;
                    this.cacheColumnToCellIndex = src.cacheColumnToCellIndex;
                    break;
                }
            }
            switch (copyCells)
            {
                
                // Mode 0 gives an empty list, sized in advance to src's cell count when that count
                // is positive.
                case 0:
                {
                    this.cellTable = (src.getNumCells() > 0)?new net.obteren.document.element.table.ElementRow.CellList(src.getNumCells(), this):new net.obteren.document.element.table.ElementRow.CellList(this);
                    break;
                }
                
                case 1:
                case 3:
                {
                    this.cellTable = (src.getNumCells() > 0)?new net.obteren.document.element.table.ElementRow.CellList(src.getNumCells(), this):new net.obteren.document.element.table.ElementRow.CellList(this);
                    for (java.util.Iterator i = src.cellTable.iterator(); i.hasNext(); )
                    {
                        net.obteren.document.element.table.ElementCell c = (net.obteren.document.element.table.ElementCell)i.next();
                        // Each source cell is copied into a new ElementCell, and the list add
                        // parents the copy to this row.
                        this.cellTable.add(new net.obteren.document.element.table.ElementCell(c, true, true, false));
                    }
                    this.cacheColumnToCellIndex = null;
                    break;
                }
            }
        }
        
        // Derives the row rectangle from what its cells contain. The steps are: lay out nested
        // tables, find the highest top and lowest bottom of the contents, add padding, apply the
        // row's height rules, then add border widths and move y by any growth. originalRow,
        // lastOnPageBeforeBreak and isNestedTable change the steps as noted below.
        [LineNumberTable(new byte[]
        {
            158, 213, 135, 115, 127, 0, 110, 110, 
            115, 61, 136, 229, 58, 233, 73, 102, 
            131, 117, 170, 126, 165, 105, 100, 137, 99, 
            127, 2, 110, 223, 10, 105, 113, 171, 105, 
            152, 100, 174, 105, 227, 52, 235, 78, 197, 105, 
            105, 127, 9, 120, 107, 103, 144, 108, 194, 111, 
            163, 229, 9, 235, 123, 114, 114, 109, 111, 117, 
            245, 61, 232, 70, 173, 136, 111, 141, 109, 97, 110, 
            111, 127, 1, 161, 119, 119, 225, 69, 99, 108, 
            207, 127, 1, 115, 159, 14, 220, 104, 116, 123, 119, 
            208, 107, 116
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  calcRect(net.obteren.document.element.table.ElementTable parent, bool originalRow, bool lastOnPageBeforeBreak, bool isNestedTable)
        {
            int origRow = originalRow?1:0;
            int lastOnPage = lastOnPageBeforeBreak?1:0;
            int nested = isNestedTable?1:0;
            
            int i;
            
            // First pass: when originalRow is false, the rows of each table that sits directly in
            // a cell body are laid out first, so that their rectangles are ready for the measuring
            // pass.
            for (i = 0; i < this.cellTable.size(); i++)
            {
                java.util.ListIterator list = this.getCell(i).getBody().listIterator();
                while (list.hasNext())
                {
                    net.obteren.document.element.Element subEl = (net.obteren.document.element.Element)list.next();
                    if (subEl.getType() == 15 && origRow == 0)
                    {
                        for (int j = 0; j < ((net.obteren.document.element.table.ElementTable)subEl).getNumRows(); j++)
                        {
                            ((net.obteren.document.element.table.ElementTable)subEl).getRow(j).calcRect((net.obteren.document.element.table.ElementTable)subEl, originalRow, lastOnPageBeforeBreak, true);
                        }
                    }
                }
            }
            
            // The sentinel top is one below the largest int. If no content sets top or bottom, top
            // stays above bottom and the early-return branch below is taken.
            int top = 2147483646;
            int bottom = 0;
            for (i = 0; i < this.cellTable.size(); i++)
            {
                net.obteren.document.element.table.ElementCell cell = this.getCell(i);
                // Skips the first cell of a vertical merge and its middle children. Only the last
                // cell of a merge is measured, so the merged content counts in the row where the
                // merge ends.
                if (cell.isFirstVertMerged() || cell.isChildVertMerged() && !cell.isLastVertMerged())
                    continue;
                // The last cell of a vertical merge measures its merge parent's body. aChild keeps
                // that content from raising top, because the content starts in an earlier row.
                int aChild = cell.isChildVertMerged()?1:0;
                if (aChild != 0)
                    cell = cell.getVertMergeParent();
                // Set to 0 once content ends this page's part of the row, which stops the scan of
                // the rest of the cell body.
                int rowOnPage = 1;
                java.util.ListIterator list = cell.getBody().listIterator();
                while (list.hasNext() && rowOnPage != 0)
                {
                    net.obteren.document.element.Element subEl = (net.obteren.document.element.Element)list.next();
                    switch (subEl.getType())
                    {
                        
                        // Inner table: the bottoms of its rows widen bottom, their y values lower
                        // top, and a row with a break after it ends the scan.
                        case 15: 
                        {
                            net.obteren.document.element.table.ElementTable anInnerTable = (net.obteren.document.element.table.ElementTable)subEl;
                            for (int j = 0; j < anInnerTable.getNumRows(); j++)
                            {
                                net.obteren.document.element.table.ElementRow rowOn = anInnerTable.getRow(j);
                                net.obteren.document.element.RectangleInt rowRect = rowOn.getRect();
                                bottom = java.lang.Math.max(bottom, rowRect.y + rowRect.height);
                                if (aChild == 0)
                                    top = java.lang.Math.min(top, rowRect.y);
                                if (rowOn.getBreakAfter() != 0)
                                    rowOnPage = 0;
                            }
                            break;
                        }
                        
                        case 1: 
                        {
                            // Any break whose type is not 5 ends the scan of this cell.
                            if (((ElementBreak)subEl).getBreakType() != 5)
                                rowOnPage = 0;
                            break;
                        }
                        
                        case 6: 
                        {
                            ElementPara para = (ElementPara)subEl;
                            net.obteren.document.element.RectangleInt paraRect = para.getRect();
                            // The paragraph's bottom includes spacing before and after. With 120
                            // before, y 1000, height 240 and 80 after, paraBottom is 1440.
                            int paraBottom = para.getProps().getCalculatedSpacing().getBefore().intValue() + paraRect.y + paraRect.height;
                            paraBottom += para.getProps().getCalculatedSpacing().getCalculatedAfter(0, null);
                            bottom = java.lang.Math.max(bottom, paraBottom);
                            // For a vertical-merge child or an original row, top is set to the
                            // row's current y instead of the paragraph's y.
                            if (aChild == 0 && origRow == 0)
                                top = java.lang.Math.min(top, paraRect.y);
                            else
                                top = this.getRect().getY();
                            break;
                        }
                    }
                }
            }
            
            // The padding is the largest of the table's padding and every cell's padding, taken
            // separately for top and bottom.
            int paddingTop = parent.getProps().getCalculatedPadding().getTop();
            int paddingBottom = parent.getProps().getCalculatedPadding().getBottom();
            for (i = 0; i < this.getNumCells(); i++)
            {
                net.obteren.document.element.table.ElementCellProps cp = this.getCell(i).getProps();
                paddingTop = java.lang.Math.max(paddingTop, cp.getCalculatedPadding().getTop());
                paddingBottom = java.lang.Math.max(paddingBottom, cp.getCalculatedPadding().getBottom());
            }
            
            // Kept so that the growth in height can be measured at the end.
            int prevHeight = this.rect.getHeight();
            // No usable content was measured. The bottom is still pushed down if needed, and then
            // the height rule alone decides.
            if (bottom < top)
            {
                if (bottom > this.rect.y)
                    this.rect.setBottom(bottom);
                // A calculated height of 0 leaves the rectangle as set above.
                if (this.props.getCalculatedHeight() == 0)
                    return ;
                // A positive calculated height acts as a minimum. The shortfall is measured
                // against bottom, and the height is raised by it.
                if (this.props.getCalculatedHeight() > 0)
                {
                    if (bottom < this.props.getCalculatedHeight())
                        this.getRect().height += this.props.getCalculatedHeight() - bottom;
                    return ;
                }
                // A negative calculated height gives an exact height plus padding. With -400 and
                // padding 50 + 50, the height becomes 500.
                this.getRect().height = - this.props.getCalculatedHeight();
                this.getRect().height += paddingTop + paddingBottom;
                return ;
            }
            // The last row on a page before a break keeps its y, and only its height is
            // recomputed.
            if (lastOnPage == 0)
                this.rect.y = top;
            this.rect.height = bottom - top;
            // The explicit height applies only to a row that is not split across pages. A positive
            // value is a minimum, and any other value sets the height to its negation.
            if (this.getPreviousPage() == null && this.getNextPage() == null && this.props.getHeight() != null)
            {
                if (this.props.getHeight().intValue() > 0)
                    this.rect.height = java.lang.Math.max(this.rect.height, this.props.getHeight().intValue());
                else
                    this.rect.height = - this.props.getHeight().intValue();
            }
            // The top border takes space above the content, so y moves up by it and the height
            // grows by both borders and both paddings.
            int delta = this.getMaxTopBorderWidth();
            this.rect.y -= delta;
            this.rect.height += delta + this.getMaxBottomBorderWidth();
            this.rect.height += paddingTop + paddingBottom;
            // With a previous height of 300 and a new height of 450, expand is 150 and y moves up
            // by 150. For a nested table row, the shift is applied whatever the sign of expand and
            // whether or not the row is last on its page.
            int expand = this.rect.height - prevHeight;
            if (expand > 0 && lastOnPage == 0 || nested != 0)
                this.rect.y -= expand;
        }
        
        // A nonzero value marks a break after this row. calcRect stops scanning an inner table's
        // rows when it finds one.
        public virtual int getBreakAfter()
        {
            return this.pageBreak;
        }
        
        // Links to the part of this row on the previous page. calcRect and getFullRowIndex's table
        // check use such links to tell whether a row is split across pages.
        public virtual net.obteren.document.element.table.ElementRow getPreviousPage()
        {
            return this.previousPage;
        }
        public virtual net.obteren.document.element.table.ElementRow getNextPage()
        {
            return this.nextPage;
        }
        
        // The counterpart of getMaxBottomBorderWidth for the upper edge. Where two borders meet,
        // it compares with the row above and caches the result in maxTopBorderWidth.
        [LineNumberTable(new byte[]
        {
            164, 39, 105, 167, 110, 98, 99, 255, 
            0, 75, 98, 98, 127, 8, 184, 131, 
            105, 194, 137, 111, 142, 106, 109, 127, 1, 
            121, 159, 0, 169, 106, 101
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getMaxTopBorderWidth()
        {
            if (this.maxTopBorderWidth != - 1)
                return this.maxTopBorderWidth;
            net.obteren.document.element.table.ElementTable table = (net.obteren.document.element.table.ElementTable)this.getParentOfType(15);
            net.obteren.document.element.table.ElementRow row = null;
            // Row 0 has no row above. A table ancestor is required before the row above is looked
            // up.
            if (table != null)
                row = this.rowIndex != 0?this.getTable().getRow(this.rowIndex - 1):null;
            int maxMyWidth = 0;
            int firstInTableCell = 0;
            for (java.util.Iterator i = this.cellTable.iterator(); i.hasNext(); )
            {
                net.obteren.document.element.table.ElementCell myCell = (net.obteren.document.element.table.ElementCell)i.next();
                int myCellWidth = myCell.getProps().getCalculatedBorder().getTop().getTrueWidthTwips();
                if (row == null)
                    maxMyWidth = java.lang.Math.max(maxMyWidth, myCellWidth);
                else 
                {
                    int cellIndex = row.getIndex(firstInTableCell);
                    if (cellIndex < 0 || row.getNumCells() <= cellIndex)
                        maxMyWidth = java.lang.Math.max(maxMyWidth, myCellWidth);
                    else 
                    {
                        net.obteren.document.element.table.ElementCell otherCell = row.getCell(cellIndex);
                        net.obteren.document.element.table.TableStyleProps tStP = table.getProps().getTblStyleProps();
                        // When the row above is row 0 and the table style turns on its first-row
                        // formatting, this cell's own top width is used instead of the border of
                        // the row above.
                        int inFirstRow = (tStP != null && tStP.getFirstRow().booleanValue() && row.getRowIndex() == 0)?1:0;
                        // When the upper cell's bottom border wins over this cell's top border,
                        // the upper cell's bottom width is used; otherwise this cell's top width
                        // is used.
                        if (inFirstRow == 0 && otherCell.isDisplayedBorder("bottom", myCell, "top"))
                            maxMyWidth = java.lang.Math.max(maxMyWidth, otherCell.getProps().getCalculatedBorder().getBottom().getTrueWidthTwips());
                        else
                            maxMyWidth = java.lang.Math.max(maxMyWidth, myCellWidth);
                    }
                    firstInTableCell += myCell.getNumHorzMerge();
                }
            }
            return this.maxTopBorderWidth = maxMyWidth;
        }
        
        // Throws from the list when the row has no cells.
        [LineNumberTable((ushort)975), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.obteren.document.element.table.ElementCell getLastCell()
        {
            return (net.obteren.document.element.table.ElementCell)this.cellTable.get(this.cellTable.size() - 1);
        }
        
        // Debug text indented by 11 spaces plus 15 spaces per level. It contains the identity
        // hash, props, "ColBrk" when breakWithin is set, ",Brk:n" for a nonzero break, the
        // rectangle and the cell count.
        [LineNumberTable(new byte[]
        {
            164, 215, 107, 102, 44, 134, 127, 37, 
            127, 30, 145, 124
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string  toString(int indent)
        {
            java.lang.StringBuffer sb = new java.lang.StringBuffer("           ");
            for (int i = 0; i < indent; i++)
            {
                sb.append("               ");
            }
            sb.append("row:").append(java.lang.System.identityHashCode(this)).append("{").append(this.props.toString()).append((!(this.breakWithin))?"":"ColBrk").append((this.pageBreak == 0)?"":",Brk:" + this.pageBreak).append(",Rect:").append((object)this.rect);
            sb.append(",Cells:").append(this.cellTable.size());
            return sb.toString();
        }
        
        // Returns the props of the paragraph that starts the first cell, looking through marks, a
        // nested table's first row, or a body-holding element. It returns null for a row with no
        // cells or an empty first cell.
        [LineNumberTable(new byte[]
        {
            164, 252, 123, 98, 125, 108, 112, 98, 
            104, 110, 104, 103, 104, 98, 143, 107, 
            121, 109, 114, 98, 105, 111, 101, 162, 130, 
            101
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementParaProps getFirstParaProps()
        {
            if (this.getNumCells() == 0 || this.getCell(0).getBody().size() == 0)
                return null;
            // Only the first element that is not a mark decides the result. After it is checked,
            // the method returns, so a later paragraph in the cell is never reached.
            for (java.util.Iterator i = this.getCell(0).getBody().iterator(); i.hasNext(); )
            {
                net.obteren.document.element.Element el = (net.obteren.document.element.Element)i.next();
                if (el is ElementMark)
                    continue;
                if (el is ElementMarkEnd)
                    continue;
                if (el is ElementPara)
                    return ((ElementPara)el).getProps();
                if (el is net.obteren.document.element.table.ElementTable)
                {
                    net.obteren.document.element.table.ElementTable table = (net.obteren.document.element.table.ElementTable)el;
                    if (table.getNumRows() == 0)
                        return null;
                    return table.getRow(0).getFirstParaProps();
                }
                // Inside a body-holding element, the first sub-element that is not a mark is
                // looked at in the same way: a paragraph gives its props, and anything else gives
                // null.
                if (el is net.obteren.document.element.IElementBody)
                    for (java.util.Iterator i1 = ((net.obteren.document.element.IElementBody)el).getElementBody().iterator(); i1.hasNext(); )
                    {
                        net.obteren.document.element.Element subel = (net.obteren.document.element.Element)i1.next();
                        if (subel is ElementMark)
                            continue;
                        if (subel is ElementMarkEnd)
                            continue;
                        if (subel is ElementPara)
                            return ((ElementPara)subel).getProps();
                        global::net.obteren.env.TRAP.trap();
                        return null;
                    }
                return null;
            }
            // Reached only when every element of the first cell is a mark or a mark end.
            global::net.obteren.env.TRAP.trap();
            return null;
        }
        
        // Starts from the shallow copy and then decides the props and cells by mode, in the same
        // way as the three-argument constructor. One difference: a copyProps value other than 0, 1
        // or 3 leaves newRow sharing this row's props, while an unknown copyBody value throws
        // IllegalArgumentException.
        [LineNumberTable(new byte[]
        {
            160, 110, 103, 155, 108, 114, 194, 119, 
            108, 108, 172, 155, 127, 9, 165, 127, 
            9, 116, 109, 107, 110, 98, 103, 130, 191, 
            6
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.obteren.document.element.table.ElementRow duplicate(int copyProps, int copyBody)
        {
            net.obteren.document.element.table.ElementRow newRow = new net.obteren.document.element.table.ElementRow(this);
            switch (copyProps)
            {
                
                case 0: 
                {
                    newRow.props = new net.obteren.document.element.table.ElementRowProps(newRow);
                    // Fresh props need fresh border-width caches, so both are set to -1.
                    newRow.maxTopBorderWidth = newRow.maxBottomBorderWidth = - 1;
                    break;
                }
                
                case 1: 
                // no break;
                
                case 3:
                {
                    ElementRowProps.arrs();
                    newRow.props = new net.obteren.document.element.table.ElementRowProps(newRow, this.props);
                    newRow.maxTopBorderWidth = this.maxTopBorderWidth;
                    newRow.maxBottomBorderWidth = this.maxBottomBorderWidth;
                    newRow.cacheColumnToCellIndex = this.cacheColumnToCellIndex;
                    break;
                }
            }
            switch (copyBody)
            {
                
                case 0: 
                {
                    // Mode 0 gives the copy an empty list of its own, so it no longer shares this
                    // row's cells.
                    newRow.cellTable = (this.getNumCells() > 0)?new net.obteren.document.element.table.ElementRow.CellList(this.getNumCells(), newRow):new net.obteren.document.element.table.ElementRow.CellList(newRow);
                    break;
                }
                
                case 1: 
                // no break;
                
                case 3: 
                {
                    newRow.cellTable = (this.getNumCells() > 0)?new net.obteren.document.element.table.ElementRow.CellList(this.getNumCells(), newRow):new net.obteren.document.element.table.ElementRow.CellList(newRow);
                    for (java.util.Iterator i = this.cellTable.iterator(); i.hasNext(); )
                    {
                        net.obteren.document.element.table.ElementCell c = (net.obteren.document.element.table.ElementCell)i.next();
                        // Each cell is duplicated with the same props mode and body mode 3. The
                        // list add then parents it to newRow.
                        c = c.duplicate(copyProps, 3);
                        newRow.cellTable.add(c);
                    }
                    this.cacheColumnToCellIndex = null;
                    break;
                }
                
                default: 
                {
                    throw new java.lang.IllegalArgumentException("illegal copy mode " + copyBody);
                }
            }
            return newRow;
        }
        
        // numColumns only sets the list's starting capacity. No cells are created, and a value of
        // 0 or less gives a default list.
        [LineNumberTable(new byte[]
        {
            80, 136, 102, 121
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementRow(int numColumns) : base()
        {
            this.ctor();
            this.cellTable = (numColumns <= 0)?new net.obteren.document.element.table.ElementRow.CellList(this):new net.obteren.document.element.table.ElementRow.CellList(numColumns, this);
        }
        
        // Drops every derived value this class caches: both border widths and the column map. Each
        // is rebuilt on its next use.
        [LineNumberTable(new byte[]
        {
            105, 102, 114, 103
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void  clearCache()
        {
            base.clearCache();
            this.maxTopBorderWidth = this.maxBottomBorderWidth = - 1;
            this.cacheColumnToCellIndex = null;
        }
        
        // Replaces props with a copy of itself. This separates this row from any row that still
        // shares the old props object after the shallow copy constructor.
        [LineNumberTable(new byte[]
        {
            160, 152, 119
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  duplicateProps()
        {
            ElementRowProps.arrs();
            this.props = new net.obteren.document.element.table.ElementRowProps(this, this.props);
        }
        
        // 16 is the row's type code. Its table parent is looked for with code 15.
        public override int getType()
        {
            return 16;
        }

        // The argument is cast to ElementRow, so passing an element of another type throws. null
        // clears the link.
        [LineNumberTable(new byte[]
        {
            160, 190, 108
        })]
        public virtual void setPreviousPage(net.obteren.document.element.Element previous)
        {
            this.previousPage = (net.obteren.document.element.table.ElementRow)previous;
        }

        [LineNumberTable(new byte[]
        {
            160, 210, 108
        })]
        public virtual void setNextPage(net.obteren.document.element.Element next)
        {
            this.nextPage = (net.obteren.document.element.table.ElementRow)next;
        }
        
        // Overwrites this row's state from src. When copyProps is true, values are copied into the
        // existing props object; when it is false, a new props object copied from src replaces it.
        // Cells are deep-copied only when copyCells is true. The border caches, the foreach,
        // jagged and force-delete flags, and the page links are left unchanged.
        [LineNumberTable(new byte[]
        {
            159, 56, 68, 99, 147, 119, 108, 108, 
            108, 108, 108, 108, 172, 177, 102, 127, 
            9, 116, 108, 116, 98, 135
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  assign(net.obteren.document.element.table.ElementRow src, bool copyCells, bool copyProps)
        {
            int cp = copyProps?1:0;
            int cc = copyCells?1:0;
            if (cp != 0)
            {
                this.props.assign(src.props);
            }
            else
            {
                ElementRowProps.arrs();
                this.props = new net.obteren.document.element.table.ElementRowProps(this, src.props);
            }
            this.rowIndex = src.rowIndex;
            this.minSourceY = src.minSourceY;
            this.maxSourceY = src.maxSourceY;
            this.duplicatedHeader = src.duplicatedHeader;
            this.breakWithin = src.breakWithin;
            this.pageBreak = src.pageBreak;
            this.hidden = src.hidden;
            this.rect = new net.obteren.document.element.RectangleInt(src.rect);
            if (cc != 0)
            {
                this.cellTable = (src.getNumCells() > 0)?new net.obteren.document.element.table.ElementRow.CellList(src.getNumCells(), this):new net.obteren.document.element.table.ElementRow.CellList(this);
                for (java.util.Iterator i = src.cellTable.iterator(); i.hasNext(); )
                {
                    net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)i.next();
                    this.cellTable.add(new net.obteren.document.element.table.ElementCell(cell, true, true));
                }
                this.cacheColumnToCellIndex = null;
            }
        }
        
        public virtual int getMinSourceY()
        {
            return this.minSourceY;
        }
        
        public virtual int getMaxSourceY()
        {
            return this.maxSourceY;
        }
        
        // Scans the cells' source points. minSourceY becomes the smallest y and maxSourceY the
        // largest. Cells without a source point are skipped, so with none at all the result is min
        // = largest int and max = 0. Source y values 7, 3 and 9 give 3 and 9.
        [LineNumberTable(new byte[]
        {
            161, 34, 107, 103, 116, 108, 103, 99, 
            119, 151, 98
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  recalculateMinMaxSourceY()
        {
            this.minSourceY = 2147483647;
            this.maxSourceY = 0;
            for (java.util.Iterator i = this.cellTable.iterator(); i.hasNext(); )
            {
                net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)i.next();
                net.obteren.document.element.PointInt sc = cell.getSourceCell();
                if (sc == null)
                    continue;
                this.minSourceY = java.lang.Math.min(this.minSourceY, sc.getY());
                this.maxSourceY = java.lang.Math.max(this.maxSourceY, sc.getY());
            }
        }
        
        // Maps this row's index on a continued page back to its index in the whole table. Header
        // rows keep their index. With 2 headers, a first non-header index of 30 and rowIndex 5,
        // the result is 33. On a table's first page, rowIndex is returned unchanged.
        [LineNumberTable(new byte[]
        {
            161, 69, 103, 104, 167, 103, 137, 199
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getFullRowIndex()
        {
            net.obteren.document.element.table.ElementTable table = this.getTable();
            if (table.getPreviousPage() == null)
                return this.rowIndex;
            int numHeaders = table.getNumHeaderRows();
            if (this.rowIndex < numHeaders)
                return this.rowIndex;
            return table.getFirstNonHeaderRowIndex() + this.rowIndex - numHeaders;
        }

        public virtual void  setRowIndex(int rowIndex)
        {
            this.rowIndex = rowIndex;
        }
        
        public virtual bool isDuplicatedHeader()
        {
            return this.duplicatedHeader;
        }
        
        public virtual void  setDuplicatedHeader(bool duplicatedHeader)
        {
            int d = duplicatedHeader?1:0;
            this.duplicatedHeader = d != 0;
        }

        [HideFromJava]
        protected ElementRow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        public virtual bool isHidden()
        {
            return this.hidden;
        }
        
        public virtual void  setHidden(bool hidden)
        {
            int h = hidden?1:0;
            this.hidden = h != 0;
        }
        
        // The same as addCell, except that the cell is inserted at ind and the cells after it
        // shift right.
        [LineNumberTable(new byte[]
        {
            161, 153, 103, 109, 103, 104, 127, 7, 
            159, 4
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  addCell(int ind, net.obteren.document.element.table.ElementCell cell)
        {
            cell.setParent(this);
            this.cellTable.add(ind, cell);
            this.cacheColumnToCellIndex = null;
            if (this.getTable() != null)
            {
                this.getTable().setNumCells(java.lang.Math.max(this.getTable().getNumCells(), this.cellTable.size()));
                this.getTable().setNumColumns(java.lang.Math.max(this.getTable().getNumColumns(), this.getTrueNumCells()));
            }
        }
        
        // Throws when the row is empty. calcNumColumns then recounts the table's columns from all
        // of its rows.
        [LineNumberTable(new byte[]
        {
            161, 181, 121, 104, 141
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  deleteLastCell()
        {
            this.cellTable.remove(this.cellTable.size() - 1);
            if (this.getTable() != null)
                this.getTable().calcNumColumns();
        }
        
        // Passes the stripping down to each cell. The row holds no such elements itself.
        [LineNumberTable(new byte[]
        {
            161, 191, 116, 114
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void  stripSoftElements()
        {
            for (java.util.Iterator i = this.cellTable.iterator(); i.hasNext(); )
            {
                net.obteren.document.element.table.ElementCell ncell = (net.obteren.document.element.table.ElementCell)i.next();
                ncell.stripSoftElements();
            }
        }
        
        // Removes one true column from the row. A column outside the cells is ignored. A
        // single-column cell is deleted. A merged cell loses one from its merge count and stays in
        // place.
        [LineNumberTable(new byte[]
        {
            161, 202, 104, 109, 129, 104, 105, 138, 
            101, 107, 144
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  removeCellWithShift(int colNum)
        {
            int ind = this.getIndex(colNum);
            if (ind < 0 || this.getNumCells() <= ind)
                return ;
            net.obteren.document.element.table.ElementCell cell = this.getCell(ind);
            if (cell.getNumHorzMerge() == 1)
                this.deleteCells(ind, 1);
            else 
            {
                global::net.obteren.env.TRAP.trap();
                global::net.obteren.env.TRAP.trap(cell.isVertMerged());
                cell.setNumHorzMerge(cell.getNumHorzMerge() - 1);
            }
        }
        
        // Splits off the columns from startColumn to startColumn + numColumns into a new row and
        // returns it, removing those cells from this row. A merged cell that straddles startColumn
        // is split in two first. columnWidths gives the widths used to resize the split cells and
        // the padding. prevRow supplies the vertical-merge parent for a split cell.
        [LineNumberTable(new byte[]
        {
            161, 229, 105, 173, 98, 109, 52, 166, 
            182, 98, 99, 105, 110, 102, 98, 103, 100, 162, 
            140, 104, 105, 107, 113, 137, 137, 110, 106, 
            105, 139, 101, 149, 201, 99, 112, 106, 23, 168, 
            110, 99, 127, 1, 106, 23, 168, 142, 112, 103,
            196, 100, 105, 162, 105, 109, 103, 104, 107, 
            162, 118, 108, 107, 204, 159, 4, 177, 140, 99,
            116, 55, 136, 173, 127, 9, 223, 9, 113, 177, 
            113, 159, 1, 113, 159, 1
        }), MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(IILjava/util/List<Lnet/obteren/document/element/table/ColumnAutoWidth;>;Lnet/obteren/document/element/table/ElementRow;)Lnet/obteren/document/element/table/ElementRow;")]
        public virtual net.obteren.document.element.table.ElementRow take(int startColumn, int numColumns, java.util.List columnWidths, net.obteren.document.element.table.ElementRow prevRow)
        {
            // The new row gets a copy of this row's props and an empty cell list.
            net.obteren.document.element.table.ElementRow newRow = new net.obteren.document.element.table.ElementRow(this, 3, 0);
            // Read right after the props copy, so it holds the row width from before the split.
            // Both rows are scaled against it at the end.
            float oldWidth = (float)newRow.props.getWidthTwips();
            int remWid = 0;
            // The total width of the columns to the right of the range being taken.
            for (int i = startColumn + numColumns; i < columnWidths.size(); i++)
            {
                remWid += ((net.obteren.document.element.table.ColumnAutoWidth)columnWidths.get(i)).getColumnWidth();
            }
            global::net.obteren.env.TRAP.trap(this.getProps().getCellsBefore() != 0);
            int i1 = 0;
            int colOn = startColumn;
            // Walks the cells, subtracting their spans until colOn falls inside a cell. i1 is that
            // cell's position and colOn is the offset within it. Merge counts 2 and 3 with
            // startColumn 3 give i1 = 1 and colOn = 1.
            while (i1 < this.getNumCells())
            {
                int cellCols = this.getCell(i1).getNumHorzMerge();
                if (cellCols <= colOn)
                {
                    colOn -= cellCols;
                    i1++;
                }
                else 
                    break;
            }
            if (i1 < this.getNumCells())
            {
                // The range starts inside a merged cell. That cell keeps colOn columns, and a copy
                // takes the remaining columns and is inserted after it.
                if (colOn > 0)
                {
                    net.obteren.document.element.table.ElementCell origCell = this.getCell(i1);
                    net.obteren.document.element.table.ElementCell newCell = new net.obteren.document.element.table.ElementCell(origCell, false, true);
                    newCell.setNumHorzMerge(origCell.getNumHorzMerge() - colOn);
                    origCell.setNumHorzMerge(colOn);
                    // A split-off vertical-merge child needs a parent in the new row. It uses the
                    // first cell of prevRow, or that cell's own merge parent. Without a usable
                    // prevRow, it uses a new copy of its current parent.
                    if (newCell.isChildVertMerged())
                    {
                        net.obteren.document.element.table.ElementCell prevVMerge;
                        if (prevRow != null && prevRow.getNumCells() > 0)
                        {
                            prevVMerge = prevRow.getCell(0);
                            if (prevVMerge.isChildVertMerged())
                                prevVMerge = prevVMerge.getVertMergeParent();
                        }
                        else
                        {
                            global::net.obteren.env.TRAP.trap();
                            ElementCell.__clinit();
                            prevVMerge = new net.obteren.document.element.table.ElementCell(newCell.getVertMergeParent(), false, true);
                        }
                        newCell.setVertMergeParent(prevVMerge);
                    }
                    // Sums the columnWidths entries from index i1 across origCell's span, skipping
                    // indexes past the end of the list. The next loop sums the entries that follow
                    // for newCell.
                    int widthTwips = 0;
                    for (int i = i1; i < (i1 + origCell.getNumHorzMerge()); i++)
                    {
                        if (columnWidths.size() > i)
                            widthTwips += ((net.obteren.document.element.table.ColumnAutoWidth)columnWidths.get(i)).getColumnWidth();
                    }
                    origCell.getProps().setWidthAndTwips(widthTwips);
                    widthTwips = 0;
                    for (int i = i1 + origCell.getNumHorzMerge(); i < ((i1 + origCell.getNumHorzMerge()) + newCell.getNumHorzMerge()); i++)
                    {
                        if (columnWidths.size() > i)
                            widthTwips += ((net.obteren.document.element.table.ColumnAutoWidth)columnWidths.get(i)).getColumnWidth();
                    }
                    newCell.getProps().setWidthAndTwips(widthTwips);
                    // The new cell is inserted after origCell, and i1 moves on to it, so the move
                    // loop below starts with the split-off part.
                    this.cellTable.add(i1 + 1, newCell);
                    this.cacheColumnToCellIndex = null;
                    ++i1;
                }
                // Moves whole cells into newRow until their spans cover numColumns or the row runs
                // out. numColumns is counted down by each moved span and keeps that value for the
                // test below.
                while (numColumns > 0)
                {
                    if (this.getNumCells() <= i1)
                        break;
                    net.obteren.document.element.table.ElementCell cell = this.getCell(i1);
                    this.cellTable.remove(i1);
                    this.cacheColumnToCellIndex = null;
                    newRow.addCell(cell);
                    numColumns -= cell.getNumHorzMerge();
                }

                global::net.obteren.env.TRAP.trap(this.props.getTwipsBefore() != 0);
                // The split-off row starts with no padding before its cells.
                newRow.props.setTwipsBefore(0);
                // When the range reaches the end of the row, this row loses its trailing padding
                // and the new row keeps the part of it not used by remWid. Otherwise the new row
                // gets no trailing padding.
                if ((startColumn + numColumns) >= this.getTrueNumCells())
                {
                    this.props.setTwipsAfter(0);
                    newRow.props.setTwipsAfter(java.lang.Math.max(0, newRow.props.getTwipsAfter() - remWid));
                }
                else 
                    newRow.props.setTwipsAfter(0);
            }
            else 
            {
                // startColumn lies past every cell, so the new row gets no cells. The columns are
                // moved as trailing padding instead, and this row's padding shrinks by the same
                // amount, never below 0.
                newRow.props.setCellsAfter(numColumns);
                int twips = 0;
                for (int i = startColumn; (i < (startColumn + numColumns) && i < columnWidths.size()); i++)
                {
                    twips += ((net.obteren.document.element.table.ColumnAutoWidth)columnWidths.get(i)).getColumnWidth();
                }
                newRow.props.setTwipsAfter(twips);
                this.props.setTwipsAfter(java.lang.Math.max(0, this.props.getTwipsAfter() - newRow.props.getTwipsAfter()));
                this.props.setCellsAfter(java.lang.Math.max(0, this.props.getCellsAfter() - newRow.props.getCellsAfter()));
            }
            this.props.setWidthAndTwips(this.calcRowWidth());
            newRow.props.setWidthAndTwips(newRow.calcRowWidth());
            // Each rectangle width is scaled by the row's new width over the old width. With an
            // old width of 6000, a new width of 4000 and a rectangle width of 900, the result is
            // 600.
            float converter = (float)(this.props.getWidthTwips() / oldWidth);
            this.rect.width = ByteCodeHelper.f2i(converter * this.rect.width);
            converter = (float)(newRow.props.getWidthTwips() / oldWidth);
            newRow.rect.width = ByteCodeHelper.f2i(converter * newRow.rect.width);
            return newRow;
        }
        
        // Empties the list and the column map. The table's cell and column counts are not changed
        // here.
        [LineNumberTable(new byte[]
        {
            163, 2, 107, 103
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  removeCells()
        {
            this.cellTable.clear();
            this.cacheColumnToCellIndex = null;
        }
        
        // Returns the true column just after the first cellIndex cells, building the map on the
        // first call. With cellsBefore 1 and merge counts 2 and 1, the map is [0, 3, 4], so
        // getColumn(1) is 3. Entry 0 keeps the array's default of 0 and does not include
        // cellsBefore. Index getNumCells() is the end of the last cell.
        [LineNumberTable(new byte[]
        {
            163, 33, 104, 169, 115, 108, 98, 116, 
            108, 105, 233, 61, 230, 70
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getColumn(int cellIndex)
        {
            if (this.cacheColumnToCellIndex != null)
                return this.cacheColumnToCellIndex[cellIndex];
            this.cacheColumnToCellIndex = new int[this.getNumCells() + 1];
            int index = this.getProps().getCellsBefore();
            int i = 1;
            for (java.util.Iterator j = this.cellTable.iterator(); j.hasNext(); ++i)
            {
                net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)j.next();
                index += cell.getNumHorzMerge();
                this.cacheColumnToCellIndex[i] = index;
            }
            return this.cacheColumnToCellIndex[cellIndex];
        }
        
        // Finds a cell's position by reference id. It throws IndexOutOfBoundsException when the
        // cell is absent; cellToInd returns -1 in that case.
        [LineNumberTable(new byte[]
        {
            163, 56, 112, 116, 2, 166
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getIndex(net.obteren.document.element.table.ElementCell cell)
        {
            for (int i = 0; i < this.cellTable.size(); i++)
            {
                if (this.getCell(i).getReferenceId() == cell.getReferenceId())
                    return i;
            }
            throw new java.lang.IndexOutOfBoundsException("cell is not in this row");
        }
        
        // Like getTrueNumCells, but skips cells marked for forced deletion. Together with
        // getNumForceDeleteCells it adds up to getTrueNumCells.
        [LineNumberTable(new byte[]
        {
            163, 127, 98, 112, 104, 104, 130, 233, 
            59, 230, 71
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getTrueNumCellsNoForceDelete()
        {
            int s = 0;
            for (int i = 0; i < this.cellTable.size(); i++)
            {
                net.obteren.document.element.table.ElementCell ecell = this.getCell(i);
                if (ecell.isForceDelete())
                    continue;
                s += ecell.getNumHorzMerge();
            }
            return s;
        }
        
        // Counts the columns spanned by cells marked for forced deletion. A force-deleted cell
        // that spans 2 columns adds 2.
        [LineNumberTable(new byte[]
        {
            163, 143, 98, 112, 104, 104, 233, 61, 
            230, 69
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getNumForceDeleteCells()
        {
            int num = 0;
            for (int i = 0; i < this.cellTable.size(); i++)
            {
                net.obteren.document.element.table.ElementCell ecell = this.getCell(i);
                if (ecell.isForceDelete())
                    num += ecell.getNumHorzMerge();
            }
            return num;
        }
        
        // Returns the cell's horizontal offset in twips, not a column number: the sum of the
        // widths of the cells before it. Widths 1440 and 2880 put the third cell at 4320. Returns
        // -1 when the cell is absent.
        [LineNumberTable(new byte[]
        {
            163, 191, 98, 107, 104, 110, 130, 238, 
            59, 230, 72
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int _cellToCol(net.obteren.document.element.table.ElementCell cell)
        {
            int jcol = 0;
            for (int i = 0; i < this.getNumCells(); i++)
            {
                net.obteren.document.element.table.ElementCell hold = this.getCell(i);
                if (hold.getReferenceId() == cell.getReferenceId())
                    return jcol;
                jcol = jcol + hold.getProps().getWidthTwips();
            }
            return - 1;
        }
        
        // Two rows are equal when their props, break flags, page break, hidden flag and rectangle
        // match. Cells, row index and page links are not compared; cellsAreEqual handles cells.
        [LineNumberTable(new byte[]
        {
            163, 215, 104, 130, 135, 115, 130, 110, 
            130, 110, 130, 110, 130, 115, 194
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj)
        {
            if (!(obj is net.obteren.document.element.table.ElementRow))
                return false;
            net.obteren.document.element.table.ElementRow row = (net.obteren.document.element.table.ElementRow)obj;
            if (!row.props.equals(this.props))
                return false;
            if (row.breakWithin != this.breakWithin)
                return false;
            if (row.pageBreak != this.pageBreak)
                return false;
            if (row.hidden != this.hidden)
                return false;
            if (!row.rect.equals(this.rect))
                return false;
            return true;
        }
        
        // Compares cells by identity, position by position. Rows holding equal but separate cell
        // copies are not equal under this test.
        [LineNumberTable(new byte[]
        {
            163, 250, 110, 130, 112, 112, 2, 198
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool cellsAreEqual(net.obteren.document.element.table.ElementRow row)
        {
            if (row.getNumCells() != this.getNumCells())
                return false;
            for (int i = 0; i < this.cellTable.size(); i++)
                if ((object)this.getCell(i) != (object)row.getCell(i)) // ref equality desired
                    return false;
            return true;
        }
        
        // Combines only props and rect, both of which equals compares, so rows that are equal
        // under equals get the same hash.
        [LineNumberTable((ushort)1151), MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            return this.props.hashCode() ^ this.rect.hashCode();
        }
        
        // Copies the row with its props and copied cells, then replaces the last copied cell with
        // this row's last cell's own snapshot, added through addCell. An empty row gives an empty
        // copy.
        [LineNumberTable(new byte[]
        {
            164, 23, 105, 110, 121, 145, 103
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.obteren.document.element.table.ElementRow snapshot()
        {
            net.obteren.document.element.table.ElementRow newRow = new net.obteren.document.element.table.ElementRow(this, 3, 1);
            if (newRow.cellTable.size() > 0)
            {
                newRow.cellTable.remove(newRow.cellTable.size() - 1);
                newRow.addCell(this.getLastCell().snapshot());
            }
            newRow.cacheColumnToCellIndex = null;
            return newRow;
        }
        
        public virtual bool isBreakWithin()
        {
            return this.breakWithin;
        }
        
        public virtual void  setBreakWithin(bool breakWithin)
        {
            int b = breakWithin?1:0;
            this.breakWithin = b != 0;
        }
        
        public virtual void  setBreakAfter(int brk)
        {
            this.pageBreak = brk;
        }
        
        [LineNumberTable(new byte[]
        {
            164, 195, 120
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void  setDiffAsExplicit(net.obteren.document.element.Element desiredProperties)
        {
            this.getProps().setDiffAsExplicit(((net.obteren.document.element.table.ElementRow)desiredProperties).getProps());
        }
        
        [LineNumberTable((ushort)1342), MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            return this.toString(0);
        }
        
        // Wraps each cell's HTML in a tr element. Props and padding columns are not written.
        [LineNumberTable(new byte[]
        {
            164, 232, 102, 140, 127, 1, 109, 130, 
            108
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string simpleHTML()
        {
            java.lang.StringBuilder b = new java.lang.StringBuilder();
            b.append("<tr>");
            for (java.util.Iterator i = this.cellTable.iterator(); i.hasNext(); )
            {
                net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)i.next();
                b.append(cell.simpleHTML());
            }
            b.append("</tr>");
            return b.toString();
        }
        
        // Keep-with-next holds when the row sets it, or when the first paragraph found by
        // getFirstParaProps sets it. Having no such paragraph counts as false.
        [LineNumberTable(new byte[]
        {
            165, 32, 109, 194, 103, 99, 137
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isFullKeepWithNext()
        {
            if (this.getProps().getCalculatedKeepWithNext())
                return true;
            ElementParaProps pProps = this.getFirstParaProps();
            return (pProps != null && pProps.getCalculatedKeepWithNext());
        }
        
        // Works like isFullKeepWithNext, for keep-together.
        [LineNumberTable(new byte[]
        {
            165, 49, 109, 194, 103, 99, 137
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isFullKeepTogether()
        {
            if (this.getProps().getCalculatedKeepTogether())
                return true;
            ElementParaProps pProps = this.getFirstParaProps();
            return (pProps != null && pProps.getCalculatedKeepTogether());
        }
        
        // Mirrors the row: the cells go into a new list in reverse order, and column indexes are
        // reassigned starting after what used to be the trailing padding. The before and after
        // padding counts and twips are swapped. With cellsAfter 1 and merge counts 2 and 1 after
        // reversal, the column indexes become 1 and 3.
        [LineNumberTable(new byte[]
        {
            165, 66, 103, 127, 9, 109, 56, 134, 
            167, 108, 127, 1, 103, 105, 162, 109, 
            109, 118, 118, 109, 111
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  reverseCells()
        {
            net.obteren.document.element.table.ElementRow.CellList old = this.cellTable;
            this.cellTable = (this.getNumCells() > 0)?new net.obteren.document.element.table.ElementRow.CellList(this.getNumCells(), this):new net.obteren.document.element.table.ElementRow.CellList(this);
            for (int i = old.size() - 1; i >= 0; i--)
            {
                this.cellTable.add((net.obteren.document.element.table.ElementCell)old.get(i));
            }
            this.cacheColumnToCellIndex = null;
            int ci = this.getProps().getCellsAfter();
            for (java.util.Iterator i = this.cellTable.iterator(); i.hasNext(); )
            {
                net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)i.next();
                cell.setColumnIndex(ci);
                ci += cell.getNumHorzMerge();
            }
            int numTmp = this.getProps().getCellsBefore();
            int twipsTmp = this.getProps().getTwipsBefore();
            this.getProps().setCellsBefore(this.getProps().getCellsAfter());
            this.getProps().setTwipsBefore(this.getProps().getTwipsAfter());
            this.getProps().setCellsAfter(numTmp);
            this.getProps().setTwipsAfter(twipsTmp);
        }
        
        // Gives each cell its starting true column, counted from 0 without cellsBefore. The merge
        // count is read before the call, so each later offset uses the span as it was before
        // adjustment.
        [LineNumberTable(new byte[]
        {
            165, 94, 98, 107, 104, 103, 104, 228, 
            60, 230, 70
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  adjustHorizMerge(int[] adjust)
        {
            int i = 0;
            for (int j = 0; j < this.getNumCells(); j++)
            {
                net.obteren.document.element.table.ElementCell cell = this.getCell(j);
                int n = cell.getNumHorzMerge();
                cell.adjustHorizMerge(adjust, i);
                i += n;
            }
        }
        
        // Counts the extra columns that merges add among the cells covering columns 0 to
        // trueColumnIndex-1. Each cell is counted once. With merge counts 3 and 1 and
        // trueColumnIndex 2, both columns map to the first cell, giving 2.
        [LineNumberTable(new byte[]
        {
            165, 109, 100, 162, 98, 102, 102, 104, 
            105, 162, 107, 232, 57, 230, 74
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getNumHorzMergedCellsBeforeIndex(int trueColumnIndex)
        {
            if (trueColumnIndex <= 0)
                return 0;
            int num = 0;
            java.util.HashSet calced = new java.util.HashSet();
            for (int i = 0; i < trueColumnIndex; i++)
            {
                int ind = this.getIndex(i);
                // Columns that fall in padding or past the cells map outside the list and are
                // skipped.
                if (ind < 0 || this.getNumCells() <= ind)
                    continue;
                net.obteren.document.element.table.ElementCell cell = this.getCell(ind);
                if (calced.contains(cell))
                    continue;
                num += cell.getNumHorzMerge() - 1;
                calced.add(cell);
            }
            return num;
        }
        
        // The row is empty only when every cell reports empty under the same blank rule. A row
        // with no cells counts as empty.
        [LineNumberTable(new byte[]
        {
            158, 16, 98, 127, 1, 105, 98, 98
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isEmpty(bool blankIsEmpty)
        {
            int blank = blankIsEmpty?1:0;
            for (java.util.Iterator i = this.cellTable.iterator(); i.hasNext(); )
            {
                net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)i.next();
                if (!cell.isEmpty(blank != 0))
                    return false;
            }
            return true;
        }
        
        public virtual bool isForeachRow()
        {
            return this.foreachRow;
        }
        
        public virtual void  setIsForeeachRow(bool isForeachRow)
        {
            int f = isForeachRow?1:0;
            this.foreachRow = f != 0;
        }
        
        public virtual bool isForceJaggedRowBehavior()
        {
            return this.forceJaggedRowBehavior;
        }
        
        // Turning the flag on registers the row with its table on every such call. Turning it off
        // changes only the flag. Both need a table parent.
        [LineNumberTable(new byte[]
        {
            158, 7, 66, 135, 99, 110
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  setForceJaggedRowBehavior(bool force)
        {
            int fc = force?1:0;
            this.forceJaggedRowBehavior = fc != 0;
            if (fc != 0)
                this.getTable().addJaggedRow(this);
        }
        
        public virtual bool isForceDelete()
        {
            return this.forceDelete;
        }
        
        public virtual void  setForceDelete(bool force)
        {
            int fc = force?1:0;
            this.forceDelete = fc != 0;
        }
        
        // An Element-typed entry point that forwards to the row-typed duplicate.
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable((ushort)33), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
        {
            return this.duplicate(i1, i2);
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable((ushort)33), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.obteren.document.element.Element getNextPageElement()
        {
            return this.getNextPage();
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable((ushort)33), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.obteren.document.element.Element getPreviousPageElement()
        {
            return this.getPreviousPage();
        }

        // The page-break interface gets its Element-typed links through the bridge methods.
        net.obteren.document.element.Element net.obteren.document.element.IElementPageBreak.getPreviousPage()
        {
            return this.getPreviousPageElement();
        }

        net.obteren.document.element.Element net.obteren.document.element.IElementPageBreak.getNextPage()
        {
            return this.getNextPageElement();
        }
        
        public virtual bool hasCells()
        {
            return this.getNumCells() > 0;
        }
        
        public virtual bool hasFormatting()
        {
            return this.getProps().isSet();
        }
        
        // True only for a single cell whose body holds nothing but one break element.
        [LineNumberTable(new byte[]
        {
            165, 212, 125, 123
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isOnlyCellBreak()
        {
            return (this.getNumCells() == 1 && this.getCell(0).getBody().size() == 1 && this.getCell(0).getBody().get(0) is ElementBreak);
        }
        
        public override string queryableName()
        {
            return "rows";
        }
        
        // The table's pending-removal count is raised only on the first call; the flag then blocks
        // further counting.
        [LineNumberTable(new byte[]
        {
            165, 225, 104, 139, 103
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void  markForRemoval()
        {
            if (!this.removePending)
            {
                this.getTable().addRowPending();
            }
            this.removePending = true;
        }
        
        public virtual bool isRemovePending()
        {
            return this.removePending;
        }
        
        // The width is scaled only when its calculated type is 'd'. The rectangle is always
        // scaled, and the height is always replaced by the scaled calculated height.
        [LineNumberTable(new byte[]
        {
            166, 81, 105, 121, 127, 8, 110, 127, 
            5
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void  scale(net.obteren.document.element.ElementSection section, double pct)
        {
            base.scale(section, pct);
            if (this.props.getCalculatedWidth().getType().charValue() == 'd')
            {
                this.props.setWidthAndTwips(net.obteren.document.element.Element.scaleWidth(this.props.getCalculatedWidth().getWidth().intValue(), pct));
            }
            net.obteren.document.element.Element.scaleRect(section, this.rect, pct);
            this.props.setHeight((java.lang.Integer.valueOf(net.obteren.document.element.Element.scaleWidth(this.props.getCalculatedHeight(), pct))));
        }

        [Serializable]
        [Signature("Ljava/util/ArrayList<Lnet/obteren/document/element/table/ElementCell;>;")]
        public partial class CellList : java.util.ArrayList
        {
            /// <summary>
            /// Every add path of CellList sets the added cell's parent to the owning row, so cells
            /// moved between rows follow their new list. This overload inserts at the index and
            /// then sets the parent.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                166, 30, 104, 110
            }), MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void add(int index, net.obteren.document.element.table.ElementCell element)
            {
                base.add(index, element);
                element.setParent(this.parent);
            }
            
            [LineNumberTable(new byte[]
            {
                166, 14, 104, 108
            }), MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool add(net.obteren.document.element.table.ElementCell elementCell)
            {
                bool b1 = base.add(elementCell);
                elementCell.setParent(this.parent);
                return b1;
            }
            
            /// <summary>
            /// parent is the row that every cell added to this list is attached to.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                165, 249, 104, 103
            }), MethodImpl(MethodImplOptions.NoInlining)]
            internal CellList(net.obteren.document.element.table.ElementRow e) : base()
            {
                this.parent = e;
            }
            
            [LineNumberTable(new byte[]
            {
                165, 254, 105, 103
            }), MethodImpl(MethodImplOptions.NoInlining)]
            internal CellList(int i, net.obteren.document.element.table.ElementRow e) : base(i)
            {
                this.parent = e;
            }
            
            [LineNumberTable(new byte[]
            {
                166, 3, 106
            }), MethodImpl(MethodImplOptions.NoInlining)]
            public override void  removeRange(int fromIndex, int toIndex)
            {
                base.removeRange(fromIndex, toIndex);
            }
            
            /// <summary>
            /// Adds all elements, then parents each element of c. c is iterated a second time for
            /// this.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                166, 49, 104, 123, 110
            }), MethodImpl(MethodImplOptions.NoInlining)]
            [Signature("(Ljava/util/Collection<+Lnet/obteren/document/element/table/ElementCell;>;)Z")]
            public override bool addAll(java.util.Collection c)
            {
                bool b1 = base.addAll(c);
                java.util.Iterator iter = c.iterator();
            
                while (iter.hasNext())
                {
                    net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)iter.next();
                    cell.setParent(this.parent);
                }
                return b1;
            }
            
            [LineNumberTable(new byte[]
            {
                166, 72, 105, 123, 110
            }), MethodImpl(MethodImplOptions.NoInlining)]
            [Signature("(ILjava/util/Collection<+Lnet/obteren/document/element/table/ElementCell;>;)Z")]
            public override bool addAll(int index, java.util.Collection c)
            {
                bool b1 = base.addAll(index, c);
                java.util.Iterator iter = c.iterator();
            
                while (iter.hasNext())
                {
                    net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)iter.next();
                    cell.setParent(this.parent);
                }
                return b1;
            }
            
            /// <summary>
            /// The object-typed overloads cast to ElementCell, so adding anything else throws
            /// InvalidCastException before the list changes.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never), LineNumberTable((ushort)1639)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void  add(int i, object obj)
            {
                this.add(i, (net.obteren.document.element.table.ElementCell)obj);
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never), LineNumberTable((ushort)1639)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool add(object obj)
            {
                return this.add((net.obteren.document.element.table.ElementCell)obj);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void beforeSizedList() {}

            [HideFromJava]
            protected CellList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        }
    }
}
