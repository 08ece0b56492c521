using System;
using IKVM.Runtime;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.pptx;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.xmlreport.layout;
using ArrayList = java.util.ArrayList;
using Arrays = java.util.Arrays;
using Element = net.obteren.document.element.Element;
using HashMap = java.util.HashMap;
using Iterator = java.util.Iterator;
using List = java.util.List;
using ListIterator = java.util.ListIterator;
using Map = java.util.Map;

namespace net.obteren.document.element.table
{
    /// Represents a Table in a document.  When the engine encounters a Table in the
    /// template it duplicates this object.  This contains a Table
    /// (net.obteren.xmlreport.Table), which is the parsed data from the template.  It then
    /// passes this to a {@link net.obteren.xmlreport.layout.LayoutEngine} to put the contained
    /// translated the output location (described by the {@link net.obteren.xmlreport.structure.PageStructure
    /// }) taking line width and page break requirements into account.
    [Serializable]
    public partial class ElementTable : ElementAbsPosition, IElementPageBreak, ICachePropParent
    {
        internal global::java.util.List columnAutoWidths;
        internal int level;
        internal bool needsFix;
        internal int numHeaderRows;
        internal global::net.obteren.env.xml.TinyElement nvGraphicFramePr;
        internal global::net.obteren.document.element.table.ElementTableProps props;
        internal bool rowsReversed;
        internal int slideBreakNumber;
        internal global::net.obteren.format.pptx.ShapeTree spTree;
        internal global::net.obteren.env.xml.TinyElement tableProps;
        // The rows, and the widest row's cell count and true (unmerged) column count.
        internal RowList rowTable;
        internal int numCells;
        internal int numColumns;
        // This table's piece on the page before and after when it is split across pages.
        internal ElementTable previousPage;
        internal ElementTable nextPage;
        internal bool tableSplit;
        // The index in the whole table of this piece's first row that is not a header row.
        internal int firstNonHeaderRowIndex;
        internal int numRowsPending;
        // The widest border per column (Integer column to Integer twips), once calculated.
        internal Map borderWidthsCache;
        // Rows with fewer cells than the table is wide (Integer row index to ElementRow).
        internal Map jaggedRows;
        // The <tblGrid> element the table was read with.
        internal global::net.obteren.env.xml.TinyElement tableGrid;
        internal ForEachTag foreachTag;
        internal bool hasColumnExpansion;
        internal bool hasBlockExpansion;
        internal bool hasContentLogicTag;
        internal bool createdFromAdjustment;
        internal bool cacheValuesSaved;

        private static int ADD_TWIPS;


        #region methods
        /// Returns the last row in the table.
        /// @return row
        public virtual ElementRow getLastRow()
        {
            int size = rowTable.size();
            return size > 0 ? (ElementRow)rowTable.get(size - 1) : null;
        }

        /// Returns the requested row.
        /// @param index The row of interest
        /// @return row
        public virtual ElementRow getRow(int index)
        {
            return (ElementRow)rowTable.get(index);
        }

        /// Number of cells in one (the widest, if not all the same) row in the table.
        /// @return number of cells
        public virtual int getNumCells()
        {
            return numCells;
        }

        /// Gets the autowidth associated with the specified column (not including cells before or after).
        /// @param column index of the column.
        /// @return autowidth string.
        public virtual ColumnAutoWidth getColumnAutoWidth(int column)
        {
            return (ColumnAutoWidth)columnAutoWidths.get(column);
        }

        /// Number of rows in the table.
        /// @return number of rows
        public virtual int getNumRows()
        {
            return rowTable.size();
        }

        /// Empty constructor.
        public ElementTable()
			:base()
        {
			
			numRowsPending = 0;
			slideBreakNumber = -1;
			createdFromAdjustment = false;
			needsFix = false;
            props = new ElementTableProps(this);
            level = 1;
            numHeaderRows = 0;
            numColumns = 0;
            rowTable = new RowList(this);
            columnAutoWidths = new ArrayList();
            borderWidthsCache = new HashMap();
            rowsReversed = false;
            tableProps = null;
            nvGraphicFramePr = null;
            spTree = null;
            foreachTag = null;
            hasColumnExpansion = false;
            hasBlockExpansion = false;
            jaggedRows = new HashMap();
            numColumns = 0;
            numCells = 0;
            cacheValuesSaved = false;
        }

        /// Sets the row index and cell index on each of the rows and cells.
        public virtual void setRowCellIndexes()
        {
            // Column indexes start after cells-before and grow by each cell's horizontal span. For
            // example, with cells-before 1 and spans 2 and 1, the indexes are 1 and 3.
            for (int i = 0; i < getNumRows(); i++)
            {
                ElementRow row = getRow(i);
                row.setRowIndex(i);
                int column = row.getProps().getCellsBefore();
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    ElementCell cell = row.getCell(c);
                    cell.setColumnIndex(column);
                    column = column + cell.getNumHorzMerge();
                }
            }
        }

        /// Add the specified row object to the table.
        /// @param row The row to add
        public virtual void addRow(ElementRow row)
        {
            // The index is set before the add, so it equals the new position. numCells and
            // numColumns only ever grow here, so removals need calcNumColumns.
            row.setRowIndex(rowTable.size());
            rowTable.add(row);
            row.setParent(this);
            numCells = java.lang.Math.max(numCells, row.getNumCells());
            numColumns = java.lang.Math.max(numColumns, row.getTrueNumCells());
        }

        /// {@inheritDoc}
        public virtual Iterator iterator()
        {
            return rowTable.iterator();
        }

        /// Gets the associated properties object.
        /// @return property object.
        public virtual ElementTableProps getProps()
        {
            return props;
        }

        /// Returns true if this object is equal to the passed in object.  Since reference id is meant
        /// to be a system wide unique id, this does not check them, but does
        /// check references of parent, child, sibling, etc.
        /// @param obj The object to compare (must implement Object)
        /// @return True if equal
        public override bool equals(object obj)
        {
            // Rows and cells are not compared. Column widths are compared by count only.
            if (obj is ElementTable == false)
            {
                return false;
            }
            if (base.equals(obj) == false)
            {
                return false;
            }
            
            ElementTable _cast = (ElementTable) obj;
            if (_cast.props.equals(props) == false)
            {
                return false;
            }
            if (_cast.slideBreakNumber != slideBreakNumber)
            {
                return false;
            }
            if (_cast.level != level)
            {
                return false;
            }
            if (_cast.numHeaderRows != numHeaderRows)
            {
                return false;
            }
            if (_cast.columnAutoWidths.size() != columnAutoWidths.size())
            {
                return false;
            }
            return true;
        }

        /// Add rows to the table; contents are added, table is not.
        /// @param table the table to add rows from
        public virtual void addRows(ElementTable table)
        {
            for (int row = 0; row < table.getNumRows(); row++)
            {
                addRow(table.getRow(row));
            }
        }

        /// Fixes any errors (usually caused by multiple optimizations) in the vertical merge rows, cells.
        public virtual void fixVertMerge()
        {
            Map parentVertMergeCells = new HashMap();
            Map parentVertMergeFinalCells = new HashMap();
            for (int i = 0; i < getNumRows(); i++)
            {
                ElementRow row = getRow(i);
                for (int k = 0; k < row.getNumCells(); k++)
                {
                    ElementCell c = row.getCell(k);
                    c.setFirstCell(k == 0);
                    c.setLastCell(k == row.getNumCells() - 1);
                    if (c.isFirstVertMerged())
                    {
                        // parent
                        parentVertMergeCells.put(java.lang.Integer.valueOf(c.getReferenceId()), c);
                    }
                    // A child whose parent was not seen earlier in this table (for example,
                    // because the parent's row was split away) becomes a standalone cell. It takes
                    // the parent's width span and a copy of the parent's first paragraph and
                    // character formatting, so it keeps the look of the merge.
                    if (c.isChildVertMerged() && parentVertMergeCells.get(java.lang.Integer.valueOf(c.getVertMergeParent().getReferenceId())) == null)
                    {
                        ElementCell p = c.getVertMergeParent();
                        c.setNotVertMerged();
                        c.setNumHorzMerge(p.getNumHorzMerge());
                        ElementPara para = null;
                        ElementChar ch = null;
                        // The element type codes are matched as they stand. A missing or
                        // non-matching first element falls back to new default elements.
                        if (!p.getBody().isEmpty() && p.getBody().getFirst().getType() == TYPE_PARA)
                        {
                            para = (ElementPara)p.getBody().getFirst();
                            if (para.getElementBody().getFirst().getType() == TYPE_CHAR)
                            {
                                ch = (ElementChar)para.getElementBody().getFirst();
                            }
                        }
                        para = para == null ? new ElementPara() : para.duplicate(1, 0);
                        ch = ch == null ? new ElementChar() : ch.duplicate(1, 0);
                        para.getElementBody().add(ch);
                        c.addBody(para);
                    }
                    // Counts are rebuilt from scratch: a parent starts at 1 and each child seen
                    // adds 1. This relies on parents appearing in an earlier row than their
                    // children.
                    if (c.isFirstVertMerged())
                    {
                        c.setNumVertMerged(1);
                    }
                    else if (c.isChildVertMerged())
                    {
                        ElementCell p = c.getVertMergeParent();
                        p.setNumVertMerged(p.getNumVertMerged() + 1);
                        // The map keeps only the last child per parent, so once the loop ends it
                        // points at the bottom cell of each merge.
                        parentVertMergeFinalCells.put(java.lang.Integer.valueOf(p.getReferenceId()), c);
                        c.setLastVertMerged(false);
                    }
                }
            }

            // and we need to go through the cells one more time and update all these...
            {
                Iterator iter = parentVertMergeCells.values().iterator();
                while (iter.hasNext()) 
                {
                    ElementCell cell = (ElementCell)iter.next();
                    // A parent with no remaining children is no longer treated as a merge.
                    if (cell.getNumVertMerged() < 2)
                    {
                        cell.setNotVertMerged();
                    }
                }
                parentVertMergeCells.clear();
                iter = parentVertMergeFinalCells.values().iterator();
                while (iter.hasNext()) 
                {
                    ElementCell cell = (ElementCell)iter.next();
                    cell.setLastVertMerged(true);
                }
                parentVertMergeFinalCells.clear();
            }
        }

        /// Returns true if this is an empty table containing no data.
        /// @return true if empty
        public virtual bool isEmpty()
        {
            if (rowTable.isEmpty())
            {
                return true;
            }
            if (rowTable.size() == 1)
            {
                ElementRow row = (ElementRow)rowTable.get(0);
                return row.isEmpty(true);
            }
            return false;
        }

        /// Number of columns found in one (the widest, if not all the same) row in the table.
        /// @return number of columns
        public virtual int getNumColumnAutoWidths()
        {
            return columnAutoWidths.size();
        }

        /// Find row index for the passed in row.
        /// @param row The row of interest
        public virtual int rowToInd(ElementRow row)
        {
            for (int i = 0; i < rowTable.size(); i++)
            {
                ElementRow rRow = getRow(i);
                if (rRow.getReferenceId() == row.getReferenceId())
                {
                    return i;
                }
            }
            TRAP.trap();
            return -1;
        }

        /// Gets the rectangle surrounding the specified cell (its the r rows cell).
        /// @param rowIndex Row index.
        /// @param cellIndex Cell index.
        /// @param cellArea level of area requested
        /// @return Cell rectangle.
        public virtual RectangleInt getCellRect(int rowIndex, int cellIndex, ElementTable.RECT_AREA cellArea)
        {
            // Each level cuts the rectangle further: the row's spacing area, then cell spacing,
            // then borders, then padding. Each RECT_AREA value returns at its own stage.
            RectangleInt cellRect = getRowRect(rowIndex, cellArea);
            ElementRow row = getRow(rowIndex);
            cellRect.x = row.getRect().x;
            ElementCell cell = row.getCell(cellIndex);
            int column = row.getProps().getCellsBefore();
            for (int i = 0; i < cellIndex; i++)
            {
                ElementCell c = row.getCell(i);
                for (int j = 0; j < c.getNumHorzMerge(); j++)
                {
                    // Widths are summed over every column the earlier cells span. Columns past the
                    // end use the last column's width. Note that the index only advances when it
                    // is not the last one.
                    cellRect.x += column + 1 < columnAutoWidths.size() ? ((ColumnAutoWidth)columnAutoWidths.get(column ++)).getColumnWidth() : ((ColumnAutoWidth)columnAutoWidths.get(columnAutoWidths.size() - 1)).getColumnWidth();
                }
            }
            cellRect.width = 0;
            for (int i = 0; i < cell.getNumHorzMerge(); i++)
            {
                if (column < columnAutoWidths.size())
                {
                    cellRect.width += ((ColumnAutoWidth)columnAutoWidths.get(column ++)).getColumnWidth();
                }
            }
            int numRows = getNumRows();
            // A parent cell's rectangle reaches down to the bottom of its last merged row, as long
            // as that row exists.
            if (cell.isFirstVertMerged() && rowIndex + cell.getNumVertMerged() <= numRows)
            {
                ElementRow lastRow = getRow(rowIndex + cell.getNumVertMerged() - 1);
                if (lastRow.getRect().getBottom() > cellRect.getBottom())
                {
                    cellRect.setBottom(lastRow.getRect().getBottom());
                }
            }
            if (cellArea == RECT_AREA.SPACING)
                return cellRect;
            int cellSpacing = getProps().getCalculatedCellSpacing();
            if (cellSpacing > 0)
            {
                // Outer cells also give up the table border and a second spacing. Inner edges give
                // up a single spacing.
                int adjToLeft = cellIndex != 0 ? cellSpacing : cellSpacing * 2 + getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
                cellRect.setLeft(cellRect.x + adjToLeft);
                int adjToRight = cellIndex != row.getNumCells() - 1 ? cellSpacing : cellSpacing * 2 + getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
                cellRect.setRight(cellRect.getRight() - adjToRight);
            }
            if (cellArea == RECT_AREA.BORDER)
                return cellRect;
            // shorten the rect to the thickness of the border
            cellRect.setTop(cellRect.y - row.getMaxTopBorderWidth());
            if (rowIndex == getNumRows() - 1)
            {
                cellRect.setBottom(cellRect.getBottom() + row.getMaxBottomBorderWidth());
            }

            // adjust by the border width.  We just use the cell border width.  This should be
            // closer to reality than using the table or row border widths, but may cause
            // uneven borders in the table.  But cells in tables don't really have borders
            // (maybe soon they will have PowerPoint interior lines?)
            BorderProperty border = cell.getProps().getCalculatedBorder();
            // Each cell keeps half of each side border, but its full top border, and its bottom
            // border only on the last row.
            cellRect.setLeft(cellRect.x + border.getLeft().getTrueWidthTwips() / 2);
            cellRect.setRight(cellRect.getRight() - border.getRight().getTrueWidthTwips() / 2);
            cellRect.setTop(cellRect.y + border.getTop().getTrueWidthTwips());
            if (rowIndex == getNumRows() - 1)
            {
                cellRect.setBottom(cellRect.getBottom() - border.getBottom().getTrueWidthTwips());
            }
            if (cellArea == RECT_AREA.PADDING)
                return cellRect;
            cellRect.setLeft(cellRect.x + cell.getProps().getCalculatedPadding().getLeft());
            cellRect.setRight(cellRect.getRight() - cell.getProps().getCalculatedPadding().getRight());
            // we do not adjust top because the paddingis factored into the textHeight and places
            // the text in the cell in the correct place.
            return cellRect;
        }

        /// Gets the min to max width possibilities for the table  (min=0 &amp;amp; max=0 if the table is not fixed width).
        /// @return min to max width possibilites, index 0=min, 1=max
        public virtual int[] getMinMax()
        {
            int[] minMax = new int[2];
            minMax[0] = minMax[1] = 0;
            Iterator iter = columnAutoWidths.iterator();
            while (iter.hasNext())
			{
				ColumnAutoWidth colAuto = (ColumnAutoWidth) iter.next();
                minMax[0] += colAuto.getMinWidth();
                minMax[1] += colAuto.getMaxWidth();
            }
            return minMax;
        }

        /// Creates a simple html version of our data (for use in simple rendevoux).
        /// @return HTML
        public virtual string simpleHTML()
        {
            java.lang.StringBuilder html = new java.lang.StringBuilder();
            html.append("<table border='1'>");
            Iterator iter = rowTable.iterator();
            while (iter.hasNext())
            {
                ElementRow row = (ElementRow)iter.next();
                html.append(row.simpleHTML());
            }
            html.append("</table>");
            return html.toString();
        }

        /// The table that we are a continuation of when we are split across sub-pages.<p>
        /// It would be a destructor if it was possible to have one.
        /// @return The previous sub-page table
        public virtual ElementTable getPreviousPage()
        {
            return previousPage;
        }

        /// Number of rows which are header rows. 0 if no header rows.
        /// @return number of header rows.
        public virtual int getNumHeaderRows()
        {
            return numHeaderRows;
        }

        /// Index of the first row that is not part of the header. Zero to numRows-1.
        /// @return index of first row that is not part of the header.
        public virtual int getFirstNonHeaderRowIndex()
        {
            return firstNonHeaderRowIndex;
        }

        public virtual void setNumCells(int numCells)
        {
            this.numCells = numCells;
        }

        /// Actual number of columns found in the widest row if not all rows the same, not including cells before and after (such as month day, a month day etc.)
        /// @return number of columns
        public virtual int getNumColumns()
        {
            return numColumns;
        }

        public virtual void setNumColumns(int numColumns)
        {
            this.numColumns = numColumns;
        }

        /// Calculate the number of cells in the widest row and the number of columns (# including cells before and cells after).
        public virtual void calcNumColumns()
        {
            int cells = 0;
            int columns = 0;
            int numRows = getNumRows();
            for (int i = 0; i < numRows; i++)
            {
                ElementRow row = getRow(i);
                int numCells = row.getNumCells();
                int numColumns = row.getTrueNumCells();
                cells = java.lang.Math.max(cells, numCells);
                columns = java.lang.Math.max(columns, numColumns);
            }
            this.numColumns = columns;
            this.numCells = cells;
        }

        /// Remember row as a "jagged" row (ie. number of cells in the row is different from the
        /// overall width of the table - ie. table has 8 columnd and row has 7 cells).
        /// @param row Row to add
        public virtual void addJaggedRow(ElementRow row)
        {
            jaggedRows.put(java.lang.Integer.valueOf(row.getRowIndex()), row);
        }

        /// Add 1 to the number of rows in the pending copy (if any).
        public virtual void addRowPending()
        {
            numRowsPending++;
        }

        /// Makes a deep copy of the passed in list of <ColumnAutoWidth>
        /// objects.
        /// @param a List of ColumnAutoWidth.
        /// @return new List of ColumnAutoWidth that is a deep copy of the passed in list.
        private List deepCopy(List a)
        {
            List b = new ArrayList(a.size());
            Iterator iter = a.iterator();
            while (iter.hasNext())
			{
                ColumnAutoWidth colWidth = (ColumnAutoWidth) iter.next();
                b.add(new ColumnAutoWidth(colWidth));
            }
            return b;
        }

        /// assign all our rows to (new) rows in the passes in table.
        private void assignRows(ElementTable t)
        {
            // Rows are rebuilt as new copies. Vertical-merge links in the copies would otherwise
            // still point at the source's cells, so parents are re-linked by matching reference
            // ids.
            rowTable = new RowList(t.rowTable.size(), this);
            Map parentVertMergeCells = new HashMap();
            Iterator iter = t.rowTable.iterator();
            while (iter.hasNext())
            {
                ElementRow row = (ElementRow)iter.next();
                rowTable.add(new ElementRow(row, 3, 3));
                ((ElementRow)rowTable.get(rowTable.size() - 1)).setRowIndex(rowTable.size() - 1);
                for (int k = 0; k < row.getNumCells(); k++)
                {
                    if (row.getCell(k).isFirstVertMerged())
                    {
                        parentVertMergeCells.put(java.lang.Integer.valueOf(row.getCell(k).getReferenceId()), getLastRow().getCell(k));
                    }
                }
            }
            if (parentVertMergeCells.size() > 0)
            {
                for (int i = 0; i < getNumRows(); i++)
                {
                    ElementRow row = getRow(i);
                    for (int k = 0; k < row.getNumCells(); k++)
                    {
                        ElementCell c = row.getCell(k);
                        if (c.isChildVertMerged())
                        {
                            // A child is matched to its parent by the same row and cell position
                            // in the source table. This assumes the source and copy have an
                            // identical shape.
                            c.setVertMergeParent((ElementCell)parentVertMergeCells.get(java.lang.Integer.valueOf(t.getRow(i).getCell(k).getVertMergeParent().getReferenceId())));
                        }
                    }
                }
            }
            clearCache();
        }

        /// Copy constructor.
        /// @param src The table to copy.
        /// @param copyProps How to copy the properties.
        /// @param copyRows How to copy the rows.
        /// @param copyStartAt Row to start copying at.
        public ElementTable(ElementTable src, int copyProps, int copyRows, int copyStartAt)
            : base(src)
        {
            numRowsPending = 0;
            slideBreakNumber = -1;
            createdFromAdjustment = false;
            needsFix = false;
            level = src.level;
            numHeaderRows = src.numHeaderRows;
            rowsReversed = src.rowsReversed;
            tableProps = src.tableProps;
            tableGrid = src.tableGrid;
            nvGraphicFramePr = src.nvGraphicFramePr;
            spTree = src.spTree;
            slideBreakNumber = src.slideBreakNumber;
            columnAutoWidths = deepCopy(src.columnAutoWidths);
            borderWidthsCache = new HashMap(src.borderWidthsCache);
            foreachTag = src.foreachTag;
            jaggedRows = src.jaggedRows;
            cacheValuesSaved = src.cacheValuesSaved;
            // A copyProps value of 0 gives fresh default props. Values 1 and 3 copy the source
            // props. Any other value leaves props unset.
            switch (copyProps)
            {
                case 0:
                    TRAP.trap();
                    props = new ElementTableProps(this);
                    break;
                case 1:
                case 3:
                    props = new ElementTableProps(this, src.props);
                    break;
            }
            // A copyRows value of 0 gives an empty list, 1 shares the source rows from
            // copyStartAt, and 3 deep copies them with merges re-linked. Any other value leaves
            // rowTable unset.
            switch (copyRows)
            {
                case 0:
                    rowTable = new RowList(src.rowTable.size(), this);
                    numColumns = 0;
                    numCells = 0;
                    break;
                case 1:
                    rowTable = new RowList(src, copyStartAt);
                    numCells = src.numCells;
                    numColumns = src.numColumns;
                    break;
                case 3:
                    assignRows(src);
                    numCells = src.numCells;
                    numColumns = src.numColumns;
                    break;
            }
        }

        /// Insert the specified row object into the table.
        /// @param index Where to insert the row.
        /// @param row The row to add
        public virtual void addRow(int index, ElementRow row)
        {
            // Every row from the insert point on is renumbered.
            rowTable.add(index, row);
            for (int i = index; i < rowTable.size(); i++)
            {
                ((ElementRow)rowTable.get(i)).setRowIndex(i);
            }
            numCells = java.lang.Math.max(numCells, row.getNumCells());
            numColumns = java.lang.Math.max(numColumns, row.getTrueNumCells());
        }

        /// Sets the row index on each of the rows.
        public virtual void updateRowIndexes()
        {
            for (int i = 0; i < rowTable.size(); i++)
            {
                ((ElementRow)rowTable.get(i)).setRowIndex(i);
            }
        }

        /// Get the maximum border width for every cell in the column.
        /// @param column The column of interest.
        /// @return maximum border width.
        public virtual int getMaxVerticalBorderWidth(int column)
        {
            // Results are cached per column. The cache is only cleared through clearCache, and a
            // copy carries the source's cache along, so border changes made afterwards need a
            // cache clear to show up.
            if (borderWidthsCache.containsKey(java.lang.Integer.valueOf(column)))
            {
                return ((java.lang.Integer)borderWidthsCache.get(java.lang.Integer.valueOf(column))).intValue();
            }
            int maxWidth = 0;
            BorderProperty lastLeftBorder = null;
            BorderProperty lastRightBorder = null;
            bool first = true;
            Iterator iter = rowTable.iterator();
            while (iter.hasNext())
            {
                ElementRow row = (ElementRow)iter.next();
                // Rows that do not reach the column reset the "same border as previous row"
                // tracking, so the next row is always measured.
                if (column < row.getProps().getCellsBefore() || column > row.getNumCells())
                {
                    lastRightBorder = null;
                    lastLeftBorder = null;
                }
                else if (row.getNumCells() == 0)
                {
                    lastRightBorder = null;
                    lastLeftBorder = null;
                }
                else
                {
                    int index = row.getIndex(column);
                    if (index > row.getNumCells())
                    {
                        lastRightBorder = null;
                        lastLeftBorder = null;
                    }
                    else if (index == row.getNumCells())
                    {
                        ElementCell cell = row.getLastCell();
                        // Consecutive rows whose relevant border object is the same instance are
                        // skipped, since they would give the same width. This compares references,
                        // not values.
                        if (!first && cell.getProps().getBorder() == lastRightBorder)
                        {
                            continue;
                        }
                        first = false;
                        lastRightBorder = cell.getProps().getBorder();
                        maxWidth = java.lang.Math.max(maxWidth, cell.getProps().getCalculatedBorder().getRight().getTrueWidthTwips());
                    }
                    else if (index == 0)
                    {
                        ElementCell cell = row.getCell(0);
                        if (!first && cell.getProps().getBorder() == lastLeftBorder)
                        {
                            continue;
                        }
                        first = false;
                        lastLeftBorder = cell.getProps().getBorder();
                        maxWidth = java.lang.Math.max(maxWidth, cell.getProps().getCalculatedBorder().getLeft().getTrueWidthTwips());
                    }
                    else
                    {
                        ElementCell leftCell = row.getCell(index - 1);
                        ElementCell rightCell = row.getCell(index);
                        if (!first && leftCell.getProps().getBorder() == lastLeftBorder && rightCell.getProps().getBorder() == lastRightBorder)
                        {
                            continue;
                        }
                        first = false;
                        lastLeftBorder = leftCell.getProps().getBorder();
                        lastRightBorder = rightCell.getProps().getBorder();
                        // For a boundary between two cells, only the border that isDisplayedBorder
                        // says is shown counts toward the width.
                        if (leftCell.isDisplayedBorder("right", rightCell, "left"))
                        {
                            maxWidth = java.lang.Math.max(maxWidth, leftCell.getProps().getCalculatedBorder().getRight().getTrueWidthTwips());
                        }
                        else
                        {
                            maxWidth = java.lang.Math.max(maxWidth, rightCell.getProps().getCalculatedBorder().getLeft().getTrueWidthTwips());
                        }
                    }
                }
            }
            borderWidthsCache.put(java.lang.Integer.valueOf(column), java.lang.Integer.valueOf(maxWidth));
            return maxWidth;
        }

        /// Gets the rectangle surrounding the specified row.
        /// @param rowIndex Row index.
        /// @param cellArea level of area requested
        /// @return Row rectangle.
        public virtual RectangleInt getRowRect(int rowIndex, ElementTable.RECT_AREA cellArea)
        {
            ElementRow row = getRow(rowIndex);
            RectangleInt rowRect = new RectangleInt(row.getRect());
            if (cellArea == RECT_AREA.SPACING)
                return rowRect;
            int cellSpacing = getProps().getCalculatedCellSpacing();
            if (cellSpacing > 0)
            {
                int adjToLeft = cellSpacing * 2 + getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
                rowRect.setLeft(rowRect.x + adjToLeft);
                int adjToRight = cellSpacing * 2 + getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
                rowRect.setRight(rowRect.getRight() - adjToRight);
                // The first and last rows give up double spacing at the top or bottom, while inner
                // rows give up one.
                rowRect.setTop(rowRect.y + (rowIndex != 0 ? cellSpacing : cellSpacing * 2));
                rowRect.setBottom(rowRect.getBottom() - (rowIndex != getNumRows() - 1 ? cellSpacing : cellSpacing * 2));
            }
            if (cellArea == RECT_AREA.BORDER)
                return rowRect;
            // Half of the widest vertical border at the row's first and last edge is removed.
            rowRect.setLeft(rowRect.x + getMaxVerticalBorderWidth(row.getProps().getCellsBefore()) / 2);
            rowRect.setRight(rowRect.getRight() - getMaxVerticalBorderWidth(getNumColumnAutoWidths() - row.getProps().getCellsBefore()) / 2);
            rowRect.setTop(rowRect.y + row.getMaxTopBorderWidth());
            if (rowIndex == getNumRows() - 1)
            {
                rowRect.setBottom(rowRect.getBottom() - row.getMaxBottomBorderWidth());
            }
            if (cellArea == RECT_AREA.PADDING)
                return rowRect;
            int padTop = 0;
            int padBottom = 0;
            for (int c = 0; c < row.getNumCells(); c++)
            {
                EdgeProperty padding = row.getCell(c).getProps().getCalculatedPadding();
                padTop = java.lang.Math.max(padTop, padding.getTop());
                padBottom = java.lang.Math.max(padBottom, padding.getBottom());
            }
            // Vertical padding is the largest in the row. Horizontal padding comes from the first
            // and last cell only. An empty row would throw here.
            rowRect.setLeft(rowRect.x + row.getCell(0).getProps().getCalculatedPadding().getLeft());
            rowRect.setRight(rowRect.getRight() - row.getLastCell().getProps().getCalculatedPadding().getRight());
            rowRect.setTop(rowRect.y + padTop);
            rowRect.setBottom(rowRect.getBottom() - padBottom);
            return rowRect;
        }

        /// The table that continues us when we are split across sub-pages.
        /// @return The next sub-page table
        public virtual ElementTable getNextPage()
        {
            return nextPage;
        }

        /// Number of rows in the table, not counting repeated header rows on continuation pages.
        /// @return number of true rows
        public virtual int getNumTrueRows()
        {
            if (getPreviousPage() == null)
            {
                return getNumRows();
            }
            // Continuation pages repeat the header rows, so those rows are not counted.
            return getNumRows() - getNumHeaderRows();
        }

        /// Set the row list and update the row indexes.
        /// @param rows The new row list.
        private void setRowTable(RowList rows)
        {
            rowTable = rows;
            updateRowIndexes();
        }

        /// Calculates the column widths from the cell widths of every row.
        /// @param textHandler Used to measure text.
        /// @param textWidth Width available for the table.
        private void calculateColumnWidths(ITextMetricsHandler textHandler, int textWidth)
        {
            if (getNumRows() == 0)
            {
                return;
            }
            int cellSpacing = getProps().getCalculatedCellSpacing();
            bool spacingInCellWidths;
            if (cellSpacing != 0)
            {
                ElementRow topRow = getRow(0);
                int cellTotal = 0;
                for (int c = 0; c < topRow.getNumCells(); c++)
                {
                    ElementCell cell = topRow.getCell(c);
                    cellTotal += cell.getProps().getWidthTwips();
                }
                // Cell spacing counts as included in the cell widths when the top row's cell
                // widths add up to the table width within 2 twips per cell.
                spacingInCellWidths = java.lang.Math.abs(getProps().getWidthTwips() - cellTotal) < topRow.getNumCells() * 2;
            }
            else
            {
                spacingInCellWidths = true;
            }

            float pctScale = 1f;
            int numRows = getNumRows();
            for (int r = 0; r < numRows; r++)
            {
                ElementRow row = getRow(r);
                int pctTotal = 0;
                int fixedTotal = 0;
                bool autoFit = props.isCalculatedAutoFit();
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    ElementCell cell = row.getCell(c);
                    if (!cell.getProps().width.isSet())
                    {
                        fixedTotal += cell.getProps().getWidthTwips();
                    }
                    else
                    {
                        switch (cell.getProps().getCalculatedWidth().getType().charValue())
                        {
                            case 'a':
                                autoFit = true;
                                break;
                            case 'd':
                                fixedTotal += cell.getProps().width.getWidth().intValue();
                                break;
                            case 'p':
                                pctTotal += cell.getProps().width.getWidth().intValue();
                                break;
                        }
                    }
                }
                if (textWidth != 0 && !autoFit && pctTotal != 0)
                {
                    // When the row's percentages do not match the room left after fixed cells, a
                    // scale factor is computed. For example, with textWidth 10000, fixed 2000 and
                    // pctTotal 3000, the expected total is 5000 * 8000 / 10000 = 4000, so pctScale
                    // = 40,000,000 / 30,000,000 ≈ 1.33. pctScale keeps the value from the last row
                    // that set it.
                    if (pctTotal != 5000 * (textWidth - fixedTotal) / textWidth)
                    {
                        pctScale = 5000 * (textWidth - fixedTotal) / (float)(textWidth * pctTotal);
                    }
                }

                float remainder = 0f;
                int column = row.getProps().getCellsBefore();
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    ElementCell cell = row.getCell(c);
                    // A column index past the end falls back to the last column instead of
                    // throwing.
                    ColumnAutoWidth colWidth = column >= columnAutoWidths.size() ? (ColumnAutoWidth)columnAutoWidths.get(columnAutoWidths.size() - 1) : (ColumnAutoWidth)columnAutoWidths.get(column);
                    char widthType = cell.getProps().getCalculatedWidth().getType() == null ? 'd' : cell.getProps().getCalculatedWidth().getType().charValue();
                    int[] minMax = getFullWidthMinMax(textHandler, cellSpacing, column, cell);
                    int width = 0;
                    int minWidth = minMax[0];
                    int maxWidth = minMax[1];
                    if (cell.getNumHorzMerge() == 1)
                    {
                        colWidth.setMinWidth(java.lang.Math.max(colWidth.getMinWidth(), minWidth));
                        colWidth.setMaxWidth(java.lang.Math.max(colWidth.getMaxWidth(), maxWidth));
                    }
                    switch (widthType)
                    {
                        case 'a':
                            break;
                        case 'p':
                            if (pctScale > 1f)
                            {
                                // The percent scale carries a fractional remainder from one cell
                                // to the next so rounding does not drift across the row. Note that
                                // remainder keeps the residue of scaled modulo 5000, not a
                                // fraction of a twip.
                                float scaled = pctScale * (cell.getProps().getCalculatedWidth().getWidth().intValue() * textWidth) + remainder;
                                width = ByteCodeHelper.f2i(scaled / 5000f);
                                remainder = scaled % 5000f;
                            }
                            else
                            {
                                width = ByteCodeHelper.f2i(cell.getProps().getCalculatedWidth().getWidth().intValue() * textWidth / 5000f);
                            }
                            colWidth.setPercentWidth(java.lang.Math.max(colWidth.getPercentWidth(), cell.getProps().getCalculatedWidth().getWidth().intValue()));
                            break;
                        case 'd':
                            width = cell.getProps().getCalculatedWidth().getWidth().intValue();
                            if (cellSpacing != 0)
                            {
                                if (!spacingInCellWidths)
                                {
                                    width += 2 * cellSpacing;
                                }
                                if (column == 0)
                                {
                                    width += cellSpacing + getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
                                }
                                if (column + cell.getNumHorzMerge() >= columnAutoWidths.size())
                                {
                                    width += cellSpacing + getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
                                }
                            }
                            break;
                        default:
                            throw new java.lang.IllegalArgumentException("cell uses unknown width units: " + cell.getProps().getCalculatedWidth().getType());
                    }

                    // Merged cells normally do not set a single column's type or width, because
                    // their width spans several columns. Excel templates are the exception.
                    if (cell.getNumHorzMerge() == 1 || findDocHeader().isExcelTemplate())
                    {
                        // An auto cell in a column that already has a fixed or percent width
                        // widens that column's min and max to the known width. This stops the auto
                        // pass from shrinking it below that width.
                        if (widthType == 'a' && (colWidth.getWidthType() == 'p' || colWidth.getWidthType() == 'd'))
                        {
                            colWidth.setMinWidth(java.lang.Math.max(colWidth.getMinWidth(), colWidth.getColumnWidth()));
                            colWidth.setMaxWidth(java.lang.Math.max(colWidth.getMaxWidth(), colWidth.getColumnWidth()));
                        }
                        // The column type only ever moves up the rank order n < u < p < d < a. A
                        // cell can raise its column's type but never lower it. For example, a 'd'
                        // cell followed by a 'p' cell leaves the column at 'd'.
                        if ("nupda".IndexOf(widthType) > "nupda".IndexOf(colWidth.getWidthType()))
                        {
                            colWidth.setWidthType(widthType);
                        }
                        if (widthType == 'p' || widthType == 'd')
                        {
                            colWidth.setColumnWidth(java.lang.Math.max(width, colWidth.getColumnWidth()));
                        }
                    }
                    // A merged cell's measurement is kept per span count on its first column. Only
                    // the first cell seen for a given span is stored. apportionMergeOnlyCells
                    // reads these entries later.
                    if (cell.isHorzMerged() && (minWidth > 0 || width > 0))
                    {
                        if (!colWidth.horizMerge.containsKey(java.lang.Integer.valueOf(cell.getNumHorzMerge())))
                        {
                            ColumnAutoWidth mergeWidth = new ColumnAutoWidth(minWidth, maxWidth, colWidth.getWidthType());
                            mergeWidth.setColumnWidth(width);
                            colWidth.horizMerge.put(java.lang.Integer.valueOf(cell.getNumHorzMerge()), mergeWidth);
                        }
                    }
                    column += cell.getNumHorzMerge();
                }
            }

            // Shrinking below only runs when some row scaled percentages down (pctScale < 1).
            // Otherwise the widths found so far stand.
            if (pctScale >= 1f)
            {
                return;
            }
            int minTotal = 0;
            Iterator iter = columnAutoWidths.iterator();
            while (iter.hasNext())
            {
                ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                minTotal += colWidth.getMinWidth();
            }
            // If the minimum widths do not fit, percent columns are set proportionally to their
            // minimums. For example, textWidth 8000 with minTotal 10000 gives a ratio of 0.8.
            if (minTotal > textWidth)
            {
                double ratio = textWidth / (double)minTotal;
                iter = columnAutoWidths.iterator();
                while (iter.hasNext())
                {
                    ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                    if (colWidth.getWidthType() == 'p')
                    {
                        colWidth.setColumnWidth(ByteCodeHelper.d2i(colWidth.getMinWidth() * ratio));
                    }
                }
                return;
            }
            iter = columnAutoWidths.iterator();
            while (iter.hasNext())
            {
                ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                if (colWidth.getWidthType() == 'p')
                {
                    colWidth.setColumnWidth(colWidth.getMinWidth());
                }
            }
            // Leftover width is handed out in first-row order to percent cells that are below
            // their target, until it is used up. Earlier cells are filled first.
            int remaining = textWidth - minTotal;
            ElementRow firstRow = getRow(0);
            for (int c = 0; c < firstRow.getNumCells(); c++)
            {
                ElementCell cell = firstRow.getCell(c);
                if (cell.getProps().getCalculatedWidth().getType().charValue() != 'p')
                {
                    TRAP.trap();
                    continue;
                }
                int currentWidth = 0;
                int startCol = firstRow.getColumn(c);
                for (int col = startCol; col < startCol + cell.getNumHorzMerge(); col++)
                {
                    currentWidth += ((ColumnAutoWidth)columnAutoWidths.get(col)).getColumnWidth();
                }
                int desiredWidth = cell.getProps().getCalculatedWidth().getWidth().intValue() * textWidth / 5000;
                int add = desiredWidth - currentWidth;
                if (add <= 0)
                {
                    continue;
                }
                add = java.lang.Math.min(add, remaining);
                ((ColumnAutoWidth)columnAutoWidths.get(startCol)).setColumnWidth(((ColumnAutoWidth)columnAutoWidths.get(startCol)).getColumnWidth() + add);
                remaining -= add;
                if (remaining <= 0)
                {
                    break;
                }
            }
        }

        /// Assigns widths to columns that only get a width from horizontally merged cells.
        private void apportionMergeOnlyCells()
        {
            if (gotAllWidths())
            {
                return;
            }
            // Pass 1: a merge whose columns have exactly one width-less column gives that column
            // the merged width minus the others. Any auto column, or two unknown columns, means
            // the merge is skipped. Note that this pass stops before span = size, while the last
            // pass below includes it.
            for (int span = 2; span < columnAutoWidths.size(); span++)
            {
                for (int start = 0; start < columnAutoWidths.size() - span; start++)
                {
                    ColumnAutoWidth merged = (ColumnAutoWidth)((ColumnAutoWidth)columnAutoWidths.get(start)).horizMerge.get(java.lang.Integer.valueOf(span));
                    if (merged == null)
                    {
                        continue;
                    }
                    int widthTotal = 0;
                    int minTotal = 0;
                    int maxTotal = 0;
                    ColumnAutoWidth unknown = null;
                    bool ok = true;
                    for (int i = start; i < start + span; i++)
                    {
                        ColumnAutoWidth col = (ColumnAutoWidth)columnAutoWidths.get(i);
                        if (col.getWidthType() == 'a')
                        {
                            ok = false;
                            break;
                        }
                        if (col.getMaxWidth() != 0 || col.getColumnWidth() != 0)
                        {
                            widthTotal += col.getColumnWidth();
                            minTotal += col.getMinWidth();
                            maxTotal += col.getMaxWidth();
                        }
                        else if (unknown == null)
                        {
                            unknown = col;
                        }
                        else
                        {
                            ok = false;
                            break;
                        }
                    }
                    if (ok && unknown != null)
                    {
                        unknown.setColumnWidth(java.lang.Math.max(0, merged.getColumnWidth() - widthTotal));
                        unknown.setMinWidth(java.lang.Math.max(0, merged.getMinWidth() - minTotal));
                        unknown.setMaxWidth(java.lang.Math.max(0, merged.getMaxWidth() - maxTotal));
                    }
                }
            }
            // Each later pass runs only while some column still has zero width. The order is: grid
            // columns, first merge entry, any merge covering the column, then spreading over auto
            // columns.
            if (gotAllWidths())
            {
                return;
            }

            // Grid column widths fill only non-auto columns still at zero. Indexes beyond either
            // list are ignored.
            if (getProps().getGridCols() != null)
            {
                for (int i = 0; i < columnAutoWidths.size() && i < getProps().getGridCols().size(); i++)
                {
                    ColumnAutoWidth col = (ColumnAutoWidth)columnAutoWidths.get(i);
                    if (col.getColumnWidth() == 0 && col.getWidthType() != 'a')
                    {
                        col.setColumnWidth(((java.lang.Integer)getProps().getGridCols().get(i)).intValue());
                    }
                }
            }
            if (gotAllWidths())
            {
                return;
            }

            for (int i = 0; i < columnAutoWidths.size(); i++)
            {
                ColumnAutoWidth col = (ColumnAutoWidth)columnAutoWidths.get(i);
                if (col.getMaxWidth() == 0 && col.getWidthType() != 'a')
                {
                    java.util.Map.Entry entry = col.horizMerge.firstEntry();
                    if (entry != null)
                    {
                        setMergeColWidth(columnAutoWidths, i, ((java.lang.Integer)entry.getKey()).intValue(), (ColumnAutoWidth)entry.getValue());
                    }
                }
            }
            if (gotAllWidths())
            {
                return;
            }

            for (int i = 0; i < columnAutoWidths.size(); i++)
            {
                Iterator iter = ((ColumnAutoWidth)columnAutoWidths.get(i)).horizMerge.entrySet().iterator();
                while (iter.hasNext())
                {
                    java.util.Map.Entry entry = (java.util.Map.Entry)iter.next();
                    for (int j = i + 1; j < i + ((java.lang.Integer)entry.getKey()).intValue(); j++)
                    {
                        ColumnAutoWidth col = (ColumnAutoWidth)columnAutoWidths.get(j);
                        if (col.getWidthType() != 'a' && col.getMaxWidth() == 0)
                        {
                            setMergeColWidth(columnAutoWidths, i, ((java.lang.Integer)entry.getKey()).intValue(), (ColumnAutoWidth)entry.getValue());
                        }
                    }
                }
            }
            if (gotAllWidths())
            {
                return;
            }

            // The last pass splits a merged cell's excess min and max evenly over its auto
            // columns. Integer division drops the rest. For example, 1000 extra over 3 auto
            // columns adds 333 to each.
            for (int span = 2; span <= columnAutoWidths.size(); span++)
            {
                for (int start = 0; start < columnAutoWidths.size() - span + 1; start++)
                {
                    ColumnAutoWidth merged = (ColumnAutoWidth)((ColumnAutoWidth)columnAutoWidths.get(start)).horizMerge.get(java.lang.Integer.valueOf(span));
                    if (merged == null)
                    {
                        continue;
                    }
                    int minTotal = 0;
                    int maxTotal = 0;
                    int numAuto = 0;
                    for (int i = start; i < start + span; i++)
                    {
                        ColumnAutoWidth col = (ColumnAutoWidth)columnAutoWidths.get(i);
                        if (col.getWidthType() == 'a')
                        {
                            numAuto++;
                        }
                        minTotal += col.getMinWidth();
                        maxTotal += col.getMaxWidth();
                    }
                    if (numAuto == 0)
                    {
                        continue;
                    }
                    int addMin = 0;
                    if (minTotal < merged.getMinWidth())
                    {
                        addMin = (merged.getMinWidth() - minTotal) / numAuto;
                    }
                    int addMax = 0;
                    if (maxTotal < merged.getMaxWidth())
                    {
                        addMax = (merged.getMaxWidth() - maxTotal) / numAuto;
                    }
                    if (addMin != 0 || addMax != 0)
                    {
                        for (int i = start; i < start + span; i++)
                        {
                            ColumnAutoWidth col = (ColumnAutoWidth)columnAutoWidths.get(i);
                            if (col.getWidthType() == 'a')
                            {
                                col.setMinWidth(col.getMinWidth() + addMin);
                                col.setMaxWidth(col.getMaxWidth() + addMax);
                            }
                        }
                    }
                }
            }
        }

        /// Adds a column boundary at the passed in position, splitting an existing column if needed.
        /// @param colList List of Integer column widths.
        /// @param twipsPos Position of the column boundary.
        private void addCol(ArrayList colList, int twipsPos)
        {
            int total = 0;
            for (int c = 0; c < colList.size(); c++)
            {
                int prevTotal = total;
                total += ((java.lang.Integer)colList.get(c)).intValue();
                // A boundary that already exists leaves the list as it is. A boundary inside a
                // column splits it in two. For example, [1000,2000] with a boundary at 1500
                // becomes [1000,500,1500].
                if (total == twipsPos)
                {
                    return;
                }
                if (total > twipsPos)
                {
                    colList.set(c, java.lang.Integer.valueOf(twipsPos - prevTotal));
                    colList.add(c + 1, java.lang.Integer.valueOf(total - twipsPos));
                    return;
                }
            }
            // A boundary past the end appends a column for the gap.
            colList.add(java.lang.Integer.valueOf(twipsPos - total));
        }

        /// Builds a list of what cells are in each column. This will match
        /// ElementRow.getColumn if all the rows are the same with 1 cell per row; but will
        /// be different (more columns) if any contain more than 1 cell.
        /// @param rowStart Row to start calculation at.
        /// @param rowEnd Row to go to (not inclusive).
        /// @return ArrayList of Integer giving the number of cells in each column.
        private ArrayList calcCellArray(int rowStart, int rowEnd)
        {
            // The resulting columns are the union of every row's cell edges measured in twips. A
            // row with no cells adds no edges.
            ArrayList colList = new ArrayList();
            for (int r = rowStart; r < rowEnd; r++)
            {
                ElementRow row = getRow(r);
                if (row.getNumCells() == 0)
                {
                    continue;
                }
                if (row.getProps().getTwipsBefore() > 0)
                {
                    addCol(colList, row.getProps().getTwipsBefore());
                }
                int twipsPos = row.getProps().getTwipsBefore();
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    ElementCell cell = row.getCell(c);
                    twipsPos += cell.getProps().getWidthTwips();
                    addCol(colList, twipsPos);
                }
            }
            return colList;
        }

        /// Gets the min and max width of a cell including its padding, borders and spacing.
        /// @param textHandler Used to measure text.
        /// @param cellSpacing The table cell spacing.
        /// @param column Column the cell starts in.
        /// @param cell The cell.
        /// @return index 0=min, 1=max
        private int[] getFullWidthMinMax(ITextMetricsHandler textHandler, int cellSpacing, int column, ElementCell cell)
        {
            int[] minMax = cell.getWidthMinMax(textHandler);
            EdgeProperty padding = cell.getProps().getCalculatedPadding();
            int extra = padding.getLeft() + padding.getRight();
            BorderProperty border = cell.getProps().getCalculatedBorder();
            // Without cell spacing, a cell owns half of each shared vertical border line. With
            // spacing, it carries its own borders and spacing on both sides, plus the table border
            // and extra spacing at the outer edges.
            if (cellSpacing == 0)
            {
                extra += getMaxVerticalBorderWidth(column) / 2;
                extra += getMaxVerticalBorderWidth(column + 1) / 2;
            }
            else
            {
                extra += cellSpacing + border.getLeft().getTrueWidthTwips() + border.getRight().getTrueWidthTwips() + cellSpacing;
                if (column == 0)
                {
                    extra += cellSpacing + getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
                }
                if (column + cell.getNumHorzMerge() >= columnAutoWidths.size())
                {
                    extra += cellSpacing + getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
                }
            }
            minMax[0] += extra;
            minMax[1] += extra;
            return minMax;
        }

        /// True if every column has a width.
        private bool gotAllWidths()
        {
            Iterator iter = columnAutoWidths.iterator();
            while (iter.hasNext())
            {
                ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                if (colWidth.getColumnWidth() == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// Splits the width of a merged cell over the columns in it that have no width yet.
        /// @param cols List of ColumnAutoWidth.
        /// @param start First column of the merge.
        /// @param span Number of columns merged.
        /// @param merged The width of the merged cell.
        private void setMergeColWidth(List cols, int start, int span, ColumnAutoWidth merged)
        {
            int remaining = merged.getColumnWidth();
            int numUnset = 0;
            for (int i = start; i < start + span; i++)
            {
                ColumnAutoWidth col = (ColumnAutoWidth)cols.get(i);
                if (col.getWidthType() == 'a')
                {
                }
                else if (col.getColumnWidth() == 0)
                {
                    numUnset++;
                }
                else
                {
                    remaining -= col.getColumnWidth();
                }
            }
            // If nothing is unset, or the known columns already use the whole merged width,
            // nothing is changed.
            if (numUnset == 0 || remaining == 0)
            {
                return;
            }
            // The rest of the merged width is shared evenly, and the remainder of the integer
            // division is lost. For example, 1000 over 3 unset columns gives each 333. Auto
            // columns neither take a share nor reduce the remainder.
            int each = remaining / numUnset;
            for (int i = start; i < start + span; i++)
            {
                ColumnAutoWidth col = (ColumnAutoWidth)cols.get(i);
                if (col.getWidthType() != 'a' && col.getColumnWidth() == 0)
                {
                    col.setColumnWidth(each);
                }
            }
        }

        /// Makes cells under a vertical merge line up with the merge parent.
        private void checkForConflictingMerges()
        {
            for (int r = 0; r < getNumRows(); r++)
            {
                ElementRow row = getRow(r);
                int column = row.getProps().getCellsBefore();
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    ElementCell cell = row.getCell(c);
                    if (cell.isFirstVertMerged())
                    {
                        // A child cell that overlaps the parent's column from the left is cut back
                        // to end there. A child that starts at the parent's column is forced to
                        // the parent's span, so a vertical merge stays rectangular.
                        int endRow = java.lang.Math.min(getNumRows(), r + cell.getNumVertMerged());
                        for (int childRowIndex = r + 1; childRowIndex < endRow; childRowIndex++)
                        {
                            ElementRow childRow = getRow(childRowIndex);
                            int childColumn = childRow.getProps().getCellsBefore();
                            for (int cc = 0; cc < childRow.getNumCells(); cc++)
                            {
                                ElementCell child = childRow.getCell(cc);
                                if (childColumn < column)
                                {
                                    if (childColumn + child.getNumHorzMerge() > column)
                                    {
                                        TRAP.trap();
                                        child.setNumHorzMerge(column - childColumn);
                                    }
                                    childColumn += child.getNumHorzMerge();
                                }
                                else
                                {
                                    if (childColumn == column && child.getNumHorzMerge() != cell.getNumHorzMerge())
                                    {
                                        TRAP.trap();
                                        child.setNumHorzMerge(cell.getNumHorzMerge());
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    column += cell.getNumHorzMerge();
                }
            }
        }

        /// Delete rows from the table.
        /// @param ind First row to delete.
        /// @param len Number of rows to delete.
        public virtual void deleteRows(int ind, int len)
        {
            // The same index is removed repeatedly because later rows shift down into it. Counts
            // are then recomputed, since they may shrink.
            while (len-- > 0)
            {
                rowTable.remove(ind);
            }
            updateRowIndexes();
            calcNumColumns();
        }

        /// Records the vertical merge parents in a row that is being removed and reduces the merge counts.
        /// @param row The row being removed.
        /// @param removedParents List of removed parent cells.
        private void trackVertMergeParentCells(ElementRow row, List removedParents)
        {
            Iterator iter = row.getCellTableIterator();
            while (iter.hasNext())
            {
                ElementCell cell = (ElementCell)iter.next();
                if (cell.isFirstVertMerged())
                {
                    removedParents.add(cell);
                    // Removing a parent's row counts as losing one merged row. The parent is
                    // remembered so a surviving child can take over its role.
                    cell.setNumVertMerged(cell.getNumVertMerged() - 1);
                }
                else if (cell.isChildVertMerged())
                {
                    cell.getVertMergeParent().setNumVertMerged(cell.getVertMergeParent().getNumVertMerged() - 1);
                }
            }
        }

        /// Makes the first remaining child of each removed merge parent the new parent.
        /// @param rows The remaining rows.
        /// @param removedParents List of removed parent cells.
        /// @param newParents Map of removed parent to new parent.
        private void updateVertMergeRemainingCells(RowList rows, List removedParents, Map newParents)
        {
            Iterator rowIter = rows.iterator();
            while (rowIter.hasNext())
            {
                ElementRow row = (ElementRow)rowIter.next();
                Iterator cellIter = row.getCellTableIterator();
                while (cellIter.hasNext())
                {
                    ElementCell cell = (ElementCell)cellIter.next();
                    ElementCell parent = cell.getVertMergeParent();
                    if (parent != null && removedParents.contains(parent))
                    {
                        // The first surviving child of a removed parent becomes the new parent and
                        // takes the remaining count. Later children are re-pointed to it. The map
                        // key is the old parent's identity.
                        if (!newParents.containsKey(parent))
                        {
                            cell.setVertMergeParent(null);
                            cell.setNumVertMerged(parent.getNumVertMerged());
                            newParents.put(parent, cell);
                        }
                        else
                        {
                            cell.setVertMergeParent((ElementCell)newParents.get(parent));
                        }
                    }
                }
            }
        }

        /// Number of columns in the table, including cells before and after.
        /// @return number of columns
        public virtual int getTrueNumColumns()
        {
            if (columnAutoWidths != null && columnAutoWidths.size() > 0)
            {
                TRAP.trap();
                return columnAutoWidths.size();
            }
            if (getProps().getGridCols() != null && getProps().getGridCols().size() > 0)
            {
                return getProps().getGridCols().size();
            }
            // Without measured columns or a grid, only the first 8 rows are checked.
            int numRows = java.lang.Math.min(8, getNumRows());
            int maxColumns = 0;
            for (int r = 0; r < numRows; r++)
            {
                ElementRow row = getRow(r);
                int rowColumns = row.getTrueNumCells() + row.getProps().getCellsBefore() + row.getProps().getCellsAfter();
                maxColumns = java.lang.Math.max(maxColumns, rowColumns);
            }
            return maxColumns;
        }

        /// The widths of all columns.
        /// @return List of ColumnAutoWidth.
        public virtual List getColumnAutoWidths()
        {
            return columnAutoWidths;
        }

        /// Creates a copy of this table.
        /// @param copyProps How to copy the properties.
        /// @param copyBody How to copy the rows.
        /// @return the copy.
        public virtual ElementTable duplicate(int copyProps, int copyBody)
        {
            return new ElementTable(this, copyProps, copyBody, 0);
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
        public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
        	return duplicate(i1, i2);
        }

        public virtual int getNumRowsPending()
        {
            return numRowsPending;
        }

        public override int getType()
        {
            return TYPE_TABLE;
        }

        public virtual void setPreviousPage(Element previous)
        {
            previousPage = (ElementTable)previous;
        }

        public virtual void setNextPage(Element next)
        {
            nextPage = (ElementTable)next;
        }

        public virtual int getSlideBreakNumber()
        {
            return slideBreakNumber;
        }

        public virtual void setSlideBreakNumber(int i)
        {
            slideBreakNumber = i;
        }

        public override int getWidth()
        {
            return getProps().getWidthTwips();
        }

        public override int getHeight()
        {
            ElementRow lastRow = getLastRow();
            if (lastRow != null)
            {
                // Height runs from the top of the first row to the bottom of the last, so it
                // includes every row in between.
                return lastRow.getRect().getBottom() - getRow(0).getRect().y;
            }
            return 0;
        }

        public override RectangleInt getRect()
        {
            if (rowTable.isEmpty())
            {
                return new RectangleInt(0, 0, 0, 0);
            }
            ElementRow firstRow = getRow(0);
            return new RectangleInt(firstRow.getRect().x, firstRow.getRect().y, getProps().getWidthTwips(), getLastRow().getRect().getBottom() - firstRow.getRect().y);
        }

        /// Copy the values of the passed in table to this one.
        /// @param src The table to copy from.
        /// @param copyRows True to copy the rows too.
        public virtual void assign(ElementTable src, bool copyRows)
        {
            base.assign(src);
            props.assign(src.props);
            level = src.level;
            numHeaderRows = src.numHeaderRows;
            rowsReversed = src.rowsReversed;
            tableProps = src.tableProps;
            tableGrid = src.tableGrid;
            nvGraphicFramePr = src.nvGraphicFramePr;
            spTree = src.spTree;
            columnAutoWidths = deepCopy(src.columnAutoWidths);
            borderWidthsCache = new HashMap(src.borderWidthsCache);
            foreachTag = src.foreachTag;
            jaggedRows = src.jaggedRows;
            if (copyRows)
            {
                assignRows(src);
            }
            clearCache();
        }

        public virtual int getPadLeft()
        {
            return props.getCalculatedPadding().getLeft();
        }

        public virtual int getPadTop()
        {
            return props.getCalculatedPadding().getTop();
        }

        public virtual int getPadRight()
        {
            return props.getCalculatedPadding().getRight();
        }

        public virtual int getPadBottom()
        {
            return props.getCalculatedPadding().getBottom();
        }

        /// Insert the rows of the passed in table into this table.
        /// @param rowStart Where to insert the rows.
        /// @param table the table to add rows from
        public virtual void insertRows(int rowStart, ElementTable table)
        {
            for (int row = 0; row < table.getNumRows(); row++)
            {
                addRow(rowStart++, table.getRow(row));
            }
        }

        /// Removes the last row in the table.
        /// @return the removed row
        public virtual ElementRow removeLastRow()
        {
            // An empty table throws here. Counts are recomputed because the removed row may have
            // been the widest.
            ElementRow row = (ElementRow)rowTable.remove(rowTable.size() - 1);
            calcNumColumns();
            return row;
        }

        public virtual void setLevel(int nestLevel)
        {
            level = nestLevel;
        }

        public virtual int getLevel()
        {
            return level;
        }

        /// Counts the header rows at the start of the table.
        public virtual void calculateNumHeaderRows()
        {
            numHeaderRows = 0;
            // Header rows count only from the top. The first non-header row ends the count, even
            // if header rows appear later.
            while (numHeaderRows < getNumRows())
            {
                ElementRow row = getRow(numHeaderRows);
                if (!row.getProps().isCalculatedHeader())
                {
                    break;
                }
                numHeaderRows++;
            }
        }

        /// Number of columns in the widest row, not counting cells that will be force deleted.
        /// @return number of columns
        public virtual int getNumColumnsNoForceDeleteCells()
        {
            int columns = 0;
            int numRows = getNumRows();
            for (int i = 0; i < numRows; i++)
            {
                ElementRow row = getRow(i);
                int numColumns = row.getTrueNumCellsNoForceDelete();
                columns = java.lang.Math.max(columns, numColumns);
            }
            return columns;
        }

        public virtual ListIterator listIterator()
        {
            return rowTable.listIterator();
        }

        public virtual ListIterator listIterator(int index)
        {
            return rowTable.listIterator(index);
        }

        /// Returns the requested row counting across all sub-pages of the table, skipping repeated header rows.
        /// @param index The row of interest
        /// @return row
        public virtual ElementRow getTrueRow(int index)
        {
            ElementTable table = this;
            while (table.getPreviousPage() != null)
            {
                table = table.getPreviousPage();
            }
            // This walks from the first page, subtracting each page's true row count until the
            // index falls inside a page. On continuation pages, the index is then shifted past the
            // repeated header rows.
            while (table.getNextPage() != null && index >= table.getNumTrueRows())
            {
                index -= table.getNumTrueRows();
                table = table.getNextPage();
            }
            if (index >= table.getNumTrueRows())
            {
                throw new java.lang.IndexOutOfBoundsException("Requested row " + index + ", max row = " + table.getNumTrueRows());
            }
            if (table.getPreviousPage() != null)
            {
                index += table.getNumHeaderRows();
            }
            return (ElementRow)table.rowTable.get(index);
        }

        public virtual bool hasRows()
        {
            return !rowTable.isEmpty();
        }

        /// True if every cell in the column is empty.
        /// @param column The column of interest.
        /// @param blankIsEmpty True if blank text counts as empty.
        /// @return true if empty
        public virtual bool isEmptyColumn(int column, bool blankIsEmpty)
        {
            for (int i = 0; i < rowTable.size(); i++)
            {
                ElementRow row = getRow(i);
                ElementCell cell = row.getTrueCell(column);
                if (cell != null && !cell.isEmpty(blankIsEmpty))
                {
                    return false;
                }
                TRAP.trap();
            }
            return true;
        }

        /// Delete columns from every row.
        /// @param column First column to delete.
        /// @param numColumns Number of columns to delete.
        public virtual void deleteColumns(int column, int numColumns)
        {
            TRAP.trap();
            for (int i = 0; i < rowTable.size(); i++)
            {
                ElementRow row = getRow(i);
                int start = row.getIndex(column);
                // At least one cell is deleted per row, even when both column positions map to the
                // same cell.
                int end = row.getIndex(column + numColumns);
                row.deleteCells(start, java.lang.Math.max(1, end - start));
            }
        }

        /// Moves rows from this table to the destination table.
        /// @param destTable The table to move the rows to.
        /// @param startIndex First row to move.
        /// @param endIndex Row after the last row to move.
        public virtual void moveRows(ElementTable destTable, int startIndex, int endIndex)
        {
            // The remaining list is built before rowTable is cut, because subList is a view of
            // rowTable.
            RowList remaining = new RowList(rowTable.subList(0, startIndex), this);
            if (endIndex < rowTable.size())
            {
                TRAP.trap();
                remaining.addAll(rowTable.subList(endIndex, rowTable.size()));
            }
            RowList moved = rowTable;
            // The rows before startIndex are removed from the old list, which then goes to
            // destTable. Note that the rows from endIndex onward are not removed from the moved
            // list here.
            rowTable.removeRange(0, startIndex);
            moved.setParent(destTable);
            setRowTable(remaining);
            destTable.setRowTable(moved);
            updateRowIndexes();
            destTable.updateRowIndexes();
        }

        /// Find the row containing the passed in cell.
        /// @param cell The cell of interest.
        /// @return row index
        public virtual int getRowContainingCell(ElementCell cell)
        {
            for (int r = 0; r < rowTable.size(); r++)
            {
                ElementRow row = getRow(r);
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    if (row.getCell(c).getReferenceId() == cell.getReferenceId())
                    {
                        return r;
                    }
                }
            }
            throw new java.lang.ArrayIndexOutOfBoundsException("could not find requested cell in table");
        }

        /// True if a row in this table contains the passed in cell.
        /// @param cell The cell of interest.
        public virtual bool tableContainsRowWithVertMergeCell(ElementCell cell)
        {
            for (int r = 0; r < rowTable.size(); r++)
            {
                ElementRow row = getRow(r);
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    if (row.getCell(c).getReferenceId() == cell.getReferenceId())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// Find the row containing the passed in cell.
        /// @param cell The cell of interest.
        /// @return row index or -1 if not found
        public virtual int tryGetRowContainingCell(ElementCell cell)
        {
            for (int r = 0; r < rowTable.size(); r++)
            {
                ElementRow row = getRow(r);
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    if (row.getCell(c).getReferenceId() == cell.getReferenceId())
                    {
                        return r;
                    }
                }
            }
            return -1;
        }

        public override void stripSoftElements()
        {
            Iterator iter = rowTable.iterator();
            while (iter.hasNext())
            {
                ElementRow row = (ElementRow)iter.next();
                row.stripSoftElements();
            }
        }

        /// Calculates the min and max width of every column.
        /// @param textHandler Used to measure text.
        /// @param forcedWidths True to use the cell widths as they are.
        /// @param textWidth Width available for the table.
        /// @param charOn Character properties used to measure text.
        public virtual void calculateMinMax(ITextMetricsHandler textHandler, bool forcedWidths, int textWidth, ElementChar charOn)
        {
            int numRows = getNumRows();
            if (numRows == 0)
            {
                return;
            }
            char widthType = getProps().isCalculatedAutoFit() || !getProps().width.isSet() ? 'a' : getProps().width.getType().charValue();
            switch (widthType)
            {
                case 'a':
                    break;
                case 'd':
                    if (getProps().getCalculatedWidth().getWidth().intValue() > 0)
                    {
                        textWidth = getProps().getCalculatedWidth().getWidth().intValue();
                    }
                    break;
                case 'p':
                    textWidth = getProps().getCalculatedWidth().getWidth().intValue() * textWidth / 5000;
                    // With a percentage table width, only the first row is measured. For example,
                    // a width of 2500 with textWidth 10000 gives 2500 * 10000 / 5000 = 5000.
                    numRows = 1;
                    break;
                default:
                    throw new java.lang.RuntimeException("cell uses unknown width units: " + getProps().getCalculatedWidth().getType());
            }

            // The column list is rebuilt from scratch on every call. Each column starts at zero
            // with type 'n', the lowest rank in the "nupda" ordering used by
            // calculateColumnWidths.
            columnAutoWidths.clear();
            int maxColumns = 0;
            for (int r = 0; r < numRows; r++)
            {
                ElementRow row = getRow(r);
                int rowColumns = row.getProps().getCellsBefore() + row.getProps().getCellsAfter();
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    rowColumns += row.getCell(c).getNumHorzMerge();
                }
                maxColumns = java.lang.Math.max(maxColumns, rowColumns);
            }
            for (int i = 0; i < maxColumns; i++)
            {
                columnAutoWidths.add(new ColumnAutoWidth(0, 0, 'n'));
            }
            for (int r = 0; r < numRows; r++)
            {
                ElementRow row = getRow(r);
                int rowColumns = row.getProps().getCellsBefore() + row.getProps().getCellsAfter();
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    rowColumns += row.getCell(c).getNumHorzMerge();
                }
                // Short rows are padded with extra cells-after until every row spans maxColumns.
                // This keeps later per-column indexing in range. duplicateProps runs first so the
                // change lands on this row's own props object. For example, with maxColumns 5 and
                // a row spanning 3, cells-after rises by 2.
                if (rowColumns < maxColumns)
                {
                    row.duplicateProps();
                    row.getProps().setCellsAfter(row.getProps().getCellsAfter() + (maxColumns - rowColumns));
                }
            }

            // In forced mode every single-span cell pins its column's width, min and max to one
            // value and marks the column 'd'. Merged cells are not measured in this mode at all.
            if (forcedWidths)
            {
                for (int r = 0; r < numRows; r++)
                {
                    ElementRow row = getRow(r);
                    if (row.isHidden())
                    {
                        continue;
                    }
                    int column = row.getProps().getCellsBefore();
                    for (int c = 0; c < row.getNumCells(); c++)
                    {
                        ElementCell cell = row.getCell(c);
                        if (cell.getNumHorzMerge() == 1)
                        {
                            ColumnAutoWidth colWidth = (ColumnAutoWidth)columnAutoWidths.get(column);
                            int width = java.lang.Math.max(cell.getProps().getWidthTwips(), colWidth.getColumnWidth());
                            if (width > 0)
                            {
                                colWidth.setColumnWidth(width);
                                colWidth.setMinWidth(width);
                                colWidth.setMaxWidth(width);
                            }
                            else if (cell.isEmpty(false))
                            {
                                colWidth.setColumnWidth(0);
                                colWidth.setMinWidth(0);
                                colWidth.setMaxWidth(0);
                            }
                            else
                            {
                                int[] minMax = textHandler.calculateWidth(charOn, cell.getText());
                                colWidth.setColumnWidth(minMax[1]);
                                colWidth.setMinWidth(minMax[0]);
                                colWidth.setMaxWidth(minMax[1]);
                            }
                            colWidth.setWidthType('d');
                        }
                        column += cell.getNumHorzMerge();
                    }
                }
            }
            else
            {
                calculateColumnWidths(textHandler, textWidth);
                apportionMergeOnlyCells();
            }

            // The per-span merge widths are only scratch data for the width passes, so they are
            // cleared before returning.
            Iterator iter = columnAutoWidths.iterator();
            while (iter.hasNext())
            {
                ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                colWidth.horizMerge.clear();
            }
        }

        /// Sets the horizontal merge count of every cell from the cell widths.
        public virtual void fixHorzMerge()
        {
            ArrayList colList = calcCellArray(0, getNumRows());
            for (int r = 0; r < getNumRows(); r++)
            {
                ElementRow row = getRow(r);
                if (row.getNumCells() == 0)
                {
                    continue;
                }
                int colIndex = 0;
                int twipsBefore = row.getProps().getTwipsBefore();
                // Columns are consumed until the row's leading offset is covered, so the first
                // cell starts at the next boundary.
                while (twipsBefore > 0 && colIndex < colList.size())
                {
                    twipsBefore -= ((java.lang.Integer)colList.get(colIndex)).intValue();
                    colIndex++;
                }
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    ElementCell cell = row.getCell(c);
                    int numMerge = 0;
                    int width = 0;
                    // A cell spans as many grid columns as it takes to reach its own width. If the
                    // grid runs out, it takes what remains. A count of zero leaves the old merge
                    // value in place.
                    while (width < cell.getProps().getWidthTwips() && colIndex < colList.size())
                    {
                        width += ((java.lang.Integer)colList.get(colIndex)).intValue();
                        colIndex++;
                        numMerge++;
                    }
                    if (numMerge > 0)
                    {
                        cell.setNumHorzMerge(numMerge);
                    }
                }
            }
        }

        /// Calculates the width of the table, its columns, rows and cells.
        /// @param textWidth Width available for the table.
        /// @param maxWidth Maximum width allowed.
        public virtual void calculateWidthTwips(int textWidth, int maxWidth)
        {
            bool autoWidth = false;
            // An unset table width is treated as auto.
            char widthType = getProps().width.isSet() ? getProps().getCalculatedWidth().getType().charValue() : 'a';
            switch (widthType)
            {
                case 'a':
                    autoWidth = true;
                    break;
                case 'd':
                    if (getProps().getCalculatedWidth().getWidth().intValue() > 0)
                    {
                        textWidth = getProps().getCalculatedWidth().getWidth().intValue();
                    }
                    else
                    {
                        autoWidth = true;
                    }
                    break;
                case 'p':
                    if (getProps().getCalculatedWidth().getWidth().intValue() > 0)
                    {
                        textWidth = getProps().getCalculatedWidth().getWidth().intValue() * textWidth / 5000;
                    }
                    else
                    {
                        autoWidth = true;
                    }
                    TRAP.trap(autoWidth);
                    break;
                default:
                    throw new java.lang.RuntimeException("cell uses unknown width units: " + getProps().getCalculatedWidth().getType());
            }
            // The available width never exceeds maxWidth.
            textWidth = java.lang.Math.min(textWidth, maxWidth);
            // With no rows or no measured columns, the table just takes the available width.
            if (getNumRows() == 0 || columnAutoWidths.size() == 0)
            {
                getProps().setWidthTwips(textWidth);
                return;
            }

            int total = 0;
            Iterator iter = columnAutoWidths.iterator();
            while (iter.hasNext())
            {
                ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                int width;
                switch (colWidth.getWidthType())
                {
                    case 'a':
                        width = colWidth.getMaxWidth();
                        break;
                    case 'p':
                        width = !autoWidth ? colWidth.getColumnWidth() : colWidth.getMaxWidth();
                        break;
                    default:
                        width = colWidth.getColumnWidth();
                        break;
                }
                // Under auto-fit, a column never contributes less than its minimum to the total.
                if (getProps().isCalculatedAutoFit())
                {
                    total += java.lang.Math.max(width, colWidth.getMinWidth());
                }
                else
                {
                    total += width;
                }
            }

            if (autoWidth)
            {
                // An auto-width table never grows past its content total. Percent columns are then
                // rescaled against that width, for example a percent width of 2500 with width 6000
                // gives 3000.
                textWidth = java.lang.Math.min(total, textWidth);
                iter = columnAutoWidths.iterator();
                while (iter.hasNext())
                {
                    ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                    switch (colWidth.getWidthType())
                    {
                        case 'a':
                            colWidth.setColumnWidth(colWidth.getMaxWidth());
                            break;
                        case 'p':
                            colWidth.setColumnWidth(colWidth.getPercentWidth() * textWidth / 5000);
                            break;
                    }
                }
            }

            if (total < textWidth)
            {
                // Spare width is spread in proportion to each column's current width. For example,
                // total 8000 and width 10000 give a ratio of 0.25, so a 2000 column becomes 2500.
                float ratio = (textWidth - total) / (float)total;
                iter = columnAutoWidths.iterator();
                while (iter.hasNext())
                {
                    ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                    int width = colWidth.getWidthType() != 'a' ? java.lang.Math.max(colWidth.getColumnWidth(), colWidth.getMinWidth()) : colWidth.getMaxWidth();
                    colWidth.setColumnWidth(width + ByteCodeHelper.f2i(ratio * width));
                }
            }
            else if (total > textWidth)
            {
                // An overflow is shrunk proportionally. For example, total 12000 and width 10000
                // give a ratio of about 0.833.
                float ratio = textWidth / (float)total;
                iter = columnAutoWidths.iterator();
                while (iter.hasNext())
                {
                    ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                    int width = colWidth.getWidthType() != 'a' ? colWidth.getColumnWidth() : colWidth.getMaxWidth();
                    colWidth.setColumnWidth(ByteCodeHelper.f2i(width * ratio));
                }
            }

            if (getProps().isCalculatedAutoFit())
            {
                int minFitTotal = 0;
                int maxFitTotal = 0;
                int minTotal = 0;
                int stretchTotal = 0;
                iter = columnAutoWidths.iterator();
                while (iter.hasNext())
                {
                    ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                    minTotal += colWidth.getMinWidth();
                    if (colWidth.getWidthType() == 'a')
                    {
                        minFitTotal += colWidth.getMinWidth();
                        maxFitTotal += colWidth.getMaxWidth();
                        stretchTotal += colWidth.getMaxWidth() - colWidth.getMinWidth();
                    }
                    else
                    {
                        minFitTotal += java.lang.Math.max(colWidth.getColumnWidth(), colWidth.getMinWidth());
                        maxFitTotal += java.lang.Math.max(colWidth.getColumnWidth(), colWidth.getMaxWidth());
                        stretchTotal += colWidth.getMaxWidth() - colWidth.getMinWidth();
                    }
                }
                // Auto-fit cases, in order: minimums don't fit, so scale the minimums; fitted
                // minimums don't fit, so share the gap; no stretch, so keep natural widths; exact
                // fit; partial stretch of auto columns; auto width, so the table takes its natural
                // sum; otherwise scale everything to the width.
                if (minTotal > textWidth)
                {
                    // When even the minimums overflow, the table may grow up to maxWidth. Only if
                    // the minimums exceed maxWidth does it clamp back to textWidth.
                    int newWidth = java.lang.Math.min(minTotal, maxWidth);
                    if (minTotal > maxWidth)
                    {
                        newWidth = java.lang.Math.min(newWidth, textWidth);
                    }
                    textWidth = newWidth;
                    float ratio = textWidth / (float)minTotal;
                    iter = columnAutoWidths.iterator();
                    while (iter.hasNext())
                    {
                        ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                        colWidth.setColumnWidth(ByteCodeHelper.f2i(ratio * colWidth.getMinWidth()));
                    }
                }
                else if (minFitTotal > textWidth)
                {
                    // This divides by the gap between fitted and plain minimums. A zero range is
                    // not possible here, because minFitTotal > textWidth >= minTotal.
                    int range = minFitTotal - minTotal;
                    int available = textWidth - minTotal;
                    float ratio = available / (float)range;
                    iter = columnAutoWidths.iterator();
                    while (iter.hasNext())
                    {
                        ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                        int extra = colWidth.getWidthType() != 'a' ? java.lang.Math.max(colWidth.getColumnWidth(), colWidth.getMinWidth()) : colWidth.getMinWidth();
                        extra -= colWidth.getMinWidth();
                        colWidth.setColumnWidth(colWidth.getMinWidth() + ByteCodeHelper.f2i(extra * ratio));
                    }
                }
                else if (stretchTotal == 0)
                {
                    iter = columnAutoWidths.iterator();
                    while (iter.hasNext())
                    {
                        ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                        int width = colWidth.getWidthType() != 'a' ? java.lang.Math.max(colWidth.getColumnWidth(), colWidth.getMinWidth()) : colWidth.getMaxWidth();
                        colWidth.setColumnWidth(width);
                    }
                }
                else if (maxFitTotal == textWidth)
                {
                    iter = columnAutoWidths.iterator();
                    while (iter.hasNext())
                    {
                        ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                        int width = colWidth.getWidthType() != 'a' ? java.lang.Math.max(colWidth.getColumnWidth(), colWidth.getMinWidth()) : colWidth.getMaxWidth();
                        colWidth.setColumnWidth(width);
                    }
                }
                else if (maxFitTotal > textWidth)
                {
                    // Auto columns stretch from min toward max by the same fraction. For example,
                    // minFit 6000, width 8000 and stretch 4000 give 0.5, so each auto column gets
                    // half its stretch.
                    float ratio = (textWidth - minFitTotal) / (float)stretchTotal;
                    iter = columnAutoWidths.iterator();
                    while (iter.hasNext())
                    {
                        ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                        int width;
                        if (colWidth.getWidthType() == 'a')
                        {
                            width = colWidth.getMinWidth() + ByteCodeHelper.f2i((colWidth.getMaxWidth() - colWidth.getMinWidth()) * ratio);
                        }
                        else
                        {
                            width = java.lang.Math.max(colWidth.getColumnWidth(), colWidth.getMinWidth());
                        }
                        colWidth.setColumnWidth(width);
                    }
                }
                else if (!getProps().width.isSet() || getProps().getCalculatedWidth().getType().charValue() == 'a')
                {
                    // textWidth becomes the natural sum of the columns, so the final pass below
                    // sees no difference and leaves them alone.
                    textWidth = 0;
                    iter = columnAutoWidths.iterator();
                    while (iter.hasNext())
                    {
                        ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                        int width = colWidth.getWidthType() != 'a' ? java.lang.Math.max(colWidth.getColumnWidth(), colWidth.getMinWidth()) : colWidth.getMaxWidth();
                        colWidth.setColumnWidth(width);
                        textWidth += width;
                    }
                }
                else
                {
                    float ratio = textWidth / (float)maxFitTotal;
                    iter = columnAutoWidths.iterator();
                    while (iter.hasNext())
                    {
                        ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                        int width = colWidth.getWidthType() != 'a' ? java.lang.Math.max(colWidth.getColumnWidth(), colWidth.getMinWidth()) : colWidth.getMaxWidth();
                        colWidth.setColumnWidth(ByteCodeHelper.f2i(width * ratio));
                    }
                }
            }

            total = 0;
            iter = columnAutoWidths.iterator();
            while (iter.hasNext())
            {
                ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                total += colWidth.getColumnWidth();
            }
            // Final normalization: scale every column to the target and give the rounding
            // remainder to the last column, so the widths add up exactly to textWidth. Note that a
            // total of zero would divide by zero here.
            if (total != textWidth)
            {
                float ratio = textWidth / (float)total;
                total = 0;
                iter = columnAutoWidths.iterator();
                while (iter.hasNext())
                {
                    ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                    colWidth.setColumnWidth(ByteCodeHelper.f2i(colWidth.getColumnWidth() * ratio));
                    total += colWidth.getColumnWidth();
                }
                int diff = textWidth - total;
                if (diff != 0)
                {
                    ColumnAutoWidth last = (ColumnAutoWidth)columnAutoWidths.get(columnAutoWidths.size() - 1);
                    last.setColumnWidth(last.getColumnWidth() + diff);
                }
            }
            getProps().setWidthAndTwips(textWidth);

            int cellSpacing = getProps().getCalculatedCellSpacing();
            for (int r = 0; r < getNumRows(); r++)
            {
                ElementRow row = getRow(r);
                int twipsBefore = 0;
                for (int i = 0; i < row.getProps().getCellsBefore(); i++)
                {
                    twipsBefore += ((ColumnAutoWidth)columnAutoWidths.get(i)).getColumnWidth();
                }
                // A row's leading and trailing offsets are the widths of its cells-before and
                // cells-after columns. The row width is whatever lies between them.
                row.getProps().setTwipsBefore(twipsBefore);
                int twipsAfter = 0;
                for (int i = columnAutoWidths.size() - row.getProps().getCellsAfter(); i < columnAutoWidths.size(); i++)
                {
                    twipsAfter += ((ColumnAutoWidth)columnAutoWidths.get(i)).getColumnWidth();
                }
                row.getProps().setTwipsAfter(twipsAfter);
                row.getProps().setWidthTwips(textWidth - twipsBefore - twipsAfter);
                int column = row.getProps().getCellsBefore();
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    ElementCell cell = row.getCell(c);
                    int cellWidth = 0;
                    for (int i = column; i < column + cell.getNumHorzMerge(); i++)
                    {
                        cellWidth += i >= columnAutoWidths.size() ? ((ColumnAutoWidth)columnAutoWidths.get(columnAutoWidths.size() - 1)).getColumnWidth() : ((ColumnAutoWidth)columnAutoWidths.get(i)).getColumnWidth();
                    }
                    // With cell spacing, the outer cells give up the spacing plus the table
                    // border. This is the reverse of what the width calculation added for the
                    // first and last column.
                    if (cellSpacing > 0)
                    {
                        if (column == 0)
                        {
                            cellWidth -= cellSpacing + getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
                        }
                        if (column + cell.getNumHorzMerge() >= columnAutoWidths.size())
                        {
                            cellWidth -= cellSpacing + getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
                        }
                    }
                    cell.getProps().setWidthAndTwips(cellWidth);
                    column += cell.getNumHorzMerge();
                }
            }
            // This runs last so the widths set above use the merge counts as they were. Only merge
            // counts are adjusted afterwards, not widths.
            checkForConflictingMerges();
        }

        /// Adds the single row of the passed in table to this table, joining vertical merges.
        /// @param table A table with one row.
        /// @return true
        public virtual bool mergeRows(ElementTable table)
        {
            table.getRow(0);
            AssertException._assert(table.getNumRows() == 1);
            addRow(table.getRow(0));
            ElementRow row = getLastRow();
            int twipsPos = row.getProps().getTwipsBefore();
            for (int c = 0; c < row.getNumCells(); c++)
            {
                ElementCell cell = row.getCell(c);
                if (cell.isLastVertMerged())
                {
                    // For a merge continuation, this finds the previous row's cell that covers
                    // this cell's left edge, measured in twips.
                    ElementRow prevRow = getRow(getNumRows() - 2);
                    int prevPos = prevRow.getProps().getTwipsBefore();
                    for (int p = 0; p < prevRow.getNumCells(); p++)
                    {
                        ElementCell prevCell = prevRow.getCell(p);
                        prevPos += prevCell.getProps().getWidthTwips();
                        if (prevPos > twipsPos)
                        {
                            // A previous cell that is a parent (count > 0) becomes a two-row
                            // merge. Otherwise the previous cell was the bottom of a merge: that
                            // merge is extended and this cell becomes its new bottom child.
                            if (prevCell.getNumVertMerged() > 0)
                            {
                                prevCell.setNumVertMerged(2);
                                cell.setVertMergeParent(prevCell);
                            }
                            else
                            {
                                AssertException._assert(prevCell.isLastVertMerged());
                                AssertException._assert(prevCell.getVertMergeParent() != null);
                                prevCell.setLastVertMerged(false);
                                prevCell.getVertMergeParent().setNumVertMerged(prevCell.getVertMergeParent().getNumVertMerged() + 1);
                                cell.setVertMergeParent(prevCell.getVertMergeParent());
                            }
                            // A child shares the width object of the cell above it so its column
                            // stays the same.
                            cell.getProps().width = prevCell.getProps().width;
                            break;
                        }
                    }
                }
                twipsPos += cell.getProps().getWidthTwips();
            }
            return true;
        }

        /// Moves rows out of this table into a new table.
        /// @param startRow First row to take.
        /// @param numRows Number of rows to take.
        /// @return new table holding the rows.
        public virtual ElementTable takeRows(int startRow, int numRows)
        {
            // The new table shares copied props but starts with no rows. The rows themselves are
            // moved, not copied, and are then deleted from this table.
            ElementTable table = new ElementTable(this, 3, 0, 0);
            for (int r = startRow; r < startRow + numRows; r++)
            {
                table.rowTable.add(getRow(r));
            }
            table.updateRowIndexes();
            deleteRows(startRow, numRows);
            return table;
        }

        /// The cell spacing above a row.
        /// @param isFirstOrLast True if the first or last row.
        /// @return spacing
        public virtual int topCellSpacing(bool isFirstOrLast)
        {
            int cellSpacing = getProps().getCalculatedCellSpacing();
            return isFirstOrLast ? 2 * cellSpacing : cellSpacing;
        }

        /// Moves columns out of this table into a new table.
        /// @param startColumn First column to take.
        /// @param numColumns Number of columns to take.
        /// @return new table holding the columns.
        public virtual ElementTable takeColumns(int startColumn, int numColumns)
        {
            ElementTable table = new ElementTable(this, 3, 0, 0);
            ElementRow prevRow = null;
            for (int r = 0; r < getNumRows(); r++)
            {
                // take receives the previous taken row, so merges that cross rows can be resolved.
                // The column widths are then moved out of this table into the new one.
                ElementRow row = getRow(r).take(startColumn, numColumns, columnAutoWidths, prevRow);
                table.addRow(row);
                prevRow = row;
            }
            table.setRowCellIndexes();
            table.columnAutoWidths.clear();
            for (int c = startColumn; c < startColumn + numColumns; c++)
            {
                table.columnAutoWidths.add(columnAutoWidths.remove(startColumn));
            }
            ElementTableProps takenProps = props.take(startColumn, numColumns);
            table.props.assign(takenProps);
            return table;
        }

        /// Deletes hidden rows and columns and those outside the print range.
        /// @param rowStart First row to hide.
        /// @param numRows Number of rows to hide.
        /// @param colStart First column to hide.
        /// @param numCols Number of columns to hide.
        /// @param colWidths The column grid.
        /// @param printRange The print range, or null.
        public virtual void deleteHiddenRowsAndColumns(int rowStart, int numRows, int colStart, int numCols, net.obteren.document.element.excel.TableGrid colWidths, ExcelReference.Range printRange)
        {
            for (int r = rowStart; r < java.lang.Math.min(rowStart + numRows, getNumRows()); r++)
            {
                getRow(r).setHidden(true);
            }
            if (printRange != null)
            {
                for (int r = 0; r < java.lang.Math.min(printRange.getStart().getY().getDimen(), getNumRows()); r++)
                {
                    getRow(r).setHidden(true);
                }
                for (int r = printRange.getEnd().getY().getDimen() + 1; r < getNumRows(); r++)
                {
                    getRow(r).setHidden(true);
                }
            }

            List removedParents = new ArrayList();
            int rowIndex = 0;
            bool rowsRemoved = false;
            Iterator iter = rowTable.iterator();
            while (iter.hasNext())
            {
                ElementRow row = (ElementRow)iter.next();
                if (row.isHidden())
                {
                    iter.remove();
                    rowsRemoved = true;
                    if (getProps().getHeaderRowIndices() != null)
                    {
                        // The header range indices move up when a hidden row lies before them. If
                        // the range becomes empty, it is dropped.
                        if (getProps().getHeaderRowIndices()[0] > rowIndex)
                        {
                            getProps().getHeaderRowIndices()[0]--;
                        }
                        if (getProps().getHeaderRowIndices()[1] >= rowIndex)
                        {
                            getProps().getHeaderRowIndices()[1]--;
                        }
                        if (getProps().getHeaderRowIndices()[1] < getProps().getHeaderRowIndices()[0])
                        {
                            TRAP.trap();
                            getProps().setHeaderRowIndices(null);
                        }
                    }
                    trackVertMergeParentCells(row, removedParents);
                }
                else
                {
                    rowIndex++;
                }
            }
            if (rowsRemoved)
            {
                updateRowIndexes();
            }
            if (removedParents.size() > 0)
            {
                Map newParents = new HashMap();
                updateVertMergeRemainingCells(rowTable, removedParents, newParents);
            }

            TRAP.trap(colWidths == null);
            // Without a column grid, the hidden array's length comes from colStart + numCols. Grid
            // columns are 1-based, which is why the index is m - 1.
            bool[] hidden = new bool[colWidths == null ? colStart + numCols : colWidths.getRightmostColumn()];
            if (colWidths != null)
            {
                for (int c = 0; c < colWidths.getRightmostColumn(); c++)
                {
                    Column column = colWidths.getColumn(c);
                    if (column != null && column.isHidden())
                    {
                        for (int m = column.getMin(); m <= column.getMax(); m++)
                        {
                            hidden[m - 1] = true;
                        }
                    }
                }
            }
            for (int c = colStart; c < colStart + numCols; c++)
            {
                hidden[c] = true;
            }
            if (printRange != null)
            {
                for (int c = 0; c < printRange.getStart().getX().getDimen(); c++)
                {
                    hidden[c] = true;
                }
                for (int c = printRange.getEnd().getX().getDimen() + 1; c < hidden.Length; c++)
                {
                    hidden[c] = true;
                }
            }
            bool anyHidden = false;
            for (int c = 0; c < hidden.Length; c++)
            {
                if (hidden[c])
                {
                    anyHidden = true;
                    break;
                }
            }
            if (!anyHidden)
            {
                return;
            }

            Iterator rowIter = rowTable.iterator();
            while (rowIter.hasNext())
            {
                ElementRow row = (ElementRow)rowIter.next();
                // Cells are removed from right to left so the lower column indexes still point at
                // the same cells.
                for (int c = hidden.Length - 1; c >= 0; c--)
                {
                    if (hidden[c])
                    {
                        row.removeCellWithShift(c);
                    }
                }
            }
            for (int c = 0; colWidths != null && c < colWidths.getRightmostColumn(); c++)
            {
                if (hidden[c])
                {
                    colWidths.deleteColumn(c);
                    props.deleteColumn(c);
                }
            }
        }

        public virtual void setAllCacheValues()
        {
            getProps().setAllCalculatedValues();
        }

        public virtual void saveCacheValues()
        {
            getProps().saveCacheValues();
            cacheValuesSaved = true;
        }

        public virtual bool isCacheValuesSaved()
        {
            return cacheValuesSaved;
        }

        /// Returns a hash code for this table.
        /// @return hash code
        public override int hashCode()
        {
            // This combines the same fields that equals compares, so equal tables get equal hash
            // codes.
            return (11 * props.hashCode() + 13 * (slideBreakNumber + level * 4 + numHeaderRows * 8 + 16 * columnAutoWidths.size())) + base.hashCode();
        }

        /// {@inheritDoc}
        public virtual ElementTable snapshot(int rowInd)
        {
            // The snapshot copies rows starting at rowInd. The row at rowInd is then replaced by
            // that row's own snapshot.
            ElementTable clone = new ElementTable(this, 1, 1, rowInd);
            if (rowInd >= 0 && clone.rowTable.size() > rowInd)
            {
                clone.rowTable.set(rowInd, getRow(rowInd).snapshot());
            }
            return clone;
        }

        /// Reverse the order of the cells within each row.
        public virtual void reverseCells()
        {
            for (int i = 0; i < rowTable.size(); i++)
            {
                getRow(i).reverseCells();
            }
            java.util.Collections.reverse(columnAutoWidths);
            // Each call flips the flag, so calling this twice restores the original order.
            rowsReversed = rowsReversed ? false : true;
        }

        /// Set the associated "tblPr" XML element.
        /// @param element The tbl <tblPr> XML element
        public virtual void setTblPr(TinyElement tblPr)
        {
            tableProps = tblPr;
        }

        /// Return the associated "tblPr" XML element.
        /// @return The tbl <tblPr> XML element
        public virtual TinyElement getTblPr()
        {
            return tableProps;
        }

        /// Set the associated "tblGrid" XML element.
        /// @param element The tbl <tblGrid> XML element
        public virtual void setTblGrid(TinyElement tblGrid)
        {
            tableGrid = tblGrid;
        }

        /// Return the associated "tblGrid" XML element.
        /// @return The tbl <tblGrid> XML element
        public virtual TinyElement getTblGrid()
        {
            return tableGrid;
        }

        /// Set the associated "nvGraphicFramePr" XML element.
        /// @param element The tbl <nvGraphicFramePr> XML element
        public virtual void setNvGraphicFramePr(TinyElement nonVis)
        {
            nvGraphicFramePr = nonVis;
        }

        /// Return the associated "nvGraphicFramePr" XML element.
        /// @return The tbl <nvGraphicFramePr> XML element
        public virtual TinyElement getNvGraphicFramePr()
        {
            return nvGraphicFramePr;
        }

        /// Set the associated "spTree" XML element.
        /// @param element The tbl <spTree> XML element
        public virtual void setSpTree(ShapeTree _spTree)
        {
            spTree = _spTree;
        }

        /// Return the associated "spTree" XML element.
        /// @return The tbl <spTree> XML element
        public virtual ShapeTree getSpTree()
        {
            return spTree;
        }

        /// Return true if the rows are forwards or false if reversed.
        /// @return True if elements are forwards.
        public virtual bool isRowsReversed()
        {
            return rowsReversed;
        }

        /// True if table is part of a split table (when breaking tables up into pages).
        /// @param True if table is part of a split table.
        public virtual bool isTableSplit()
        {
            return tableSplit;
        }

        /// Set a flag saying that the table is part of a split table.
        /// @param split true or false.
        public virtual void setTableSplit(bool split)
        {
            tableSplit = split;
        }

        /// Copy any properties in desiredProperties that are not in "this" to this with the
        /// "use as explicit" flag set.
        /// @param desiredProperties other Element whose properties to add
        public override void setDiffAsExplicit(Element desiredProperties)
        {
            getProps().setDiffAsExplicit(((ElementTable)desiredProperties).getProps());
        }

        /// Return true if tag used to create this element was a foreach tag or false if tag was a show tag.
        /// @param foreachTag True if tag used to create this element was a foreach tag.
        public virtual ForEachTag getForeachTag()
        {
            return foreachTag;
        }

        /// Return true if tag used to create this element was a foreach tag or false if tag was a show tag.
        /// @param foreachTag True if tag used to create this element was a foreach tag.
        public virtual void setForeachTag(ForEachTag tag)
        {
            foreachTag = tag;
        }

        /// True if we reached XEX (outputInclusiveSource()) but were in an
        /// XExstillIfContains tag one or more tag levels into the table.
        /// @return True if contained XExstillIfContains tag in this level of table.
        public virtual bool containedColumnExpansion()
        {
            return hasColumnExpansion;
        }

        /// True if we reached XEX (outputInclusiveSource()) but were in an XExstillIfContains tag one or more tag levels into the table.
        /// @param containedColumnExpansion True if contained XExstillIfContains tag in this level of table.
        public virtual void setContainedColumnExpansion(bool containedColumnExpansion)
        {
            hasColumnExpansion = containedColumnExpansion;
        }

        /// True if we reached XEX (outputInclusiveSource()) but were in an
        /// XExstillIfContains tag one or more tag levels into the table.
        /// @return True if contained XExstillIfContains tag in this level of table.
        public virtual bool containedBlockExpansion()
        {
            return hasBlockExpansion;
        }

        /// True if we reached XEX (outputInclusiveSource()) but were in an
        /// XExstillIfContains tag one or more tag levels into the table.
        /// @param containedBlockExpansion True if contained XExstillIfContains tag in this level of table.
        public virtual void setContainedBlockExpansion(bool containedBlockExpansion)
        {
            hasBlockExpansion = containedBlockExpansion;
        }

        /// True if we reached XEX (outputInclusiveSource()) but were in an
        /// XExstillIfContains tag one or more tag levels into the table.
        /// @return True if contained XExstillIfContains tag in this level of table.
        public virtual bool containedContentLogicTag()
        {
            return hasContentLogicTag;
        }

        /// True if we reached XEX (outputInclusiveSource()) but were in an XExstillIfContains tag one or more tag levels int the table.
        /// @param containedContentLogicTag True if contained XExstillIfContains tag in this level of table.
        public virtual void setContainedContentLogicTag(bool containedContentLogicTag)
        {
            hasContentLogicTag = containedContentLogicTag;
        }

        /// Return the map of rows in the table that are "jagged" or is "null" if the map does not exist yet.
        /// @return jaggedRows map of row index (int) to ElementRow.
        public virtual Map getJaggedRows()
        {
            return jaggedRows;
        }

        /// Check all rows in the table.  If row has fewer cells then the table is wide, remember it as a "jagged" row.
        public virtual void determineAndSetJaggedRows()
        {
            Iterator iter = rowTable.iterator();
            while (iter.hasNext())
            {
                ElementRow row = (ElementRow)iter.next();
                if (row.getTrueNumCells() < getTrueNumColumns())
                {
                    addJaggedRow(row);
                }
            }
        }

        /// True if table is a result of adjustment when rows/columns don't upate (not original).
        /// @return True or false.
        public virtual bool isCreatedFromAdjustment()
        {
            return createdFromAdjustment;
        }

        /// Sets createFromAdjustment flag.
        /// @param createdFromAdjustment
        public virtual void setCreatedFromAdjustment(bool createdFromAdjustment)
        {
            this.createdFromAdjustment = createdFromAdjustment;
        }

        /// Normalizes the table based on contents. Specifically it sets the parent and number of vertmerge cells. It assumes no <cell>s are empty. <para>
        /// This should be called anytime the table is generate or modified other than in the GenerateTree.
        public virtual void normalize()
        {
            // make sure widths are set.
            int gridWidth;
            if (getProps().width.isSet() && getProps().getCalculatedWidth().getType().charValue() == 'd' && getProps().getCalculatedWidth().getWidth().intValue() != 0)
            {
                gridWidth = getProps().getCalculatedWidth().getWidth().intValue();
                getProps().setWidthTwips(gridWidth);
            }
            else
            {
                gridWidth = 0;
                // Without a fixed width in 'd' units, the width comes from the grid. Note that the
                // grid total is computed but not stored.
                Iterator iter = getProps().getGridCols().iterator();
                while (iter.hasNext())
				{
					java.lang.Integer col = (java.lang.Integer) iter.next();
                    gridWidth += col.intValue();
                }
            }
            int numCols = getProps().getGridCols().size();
            for (int j = 0; j < getNumRows(); j++)
            {
                ElementRow row = getRow(j);
                // The column count is the larger of the grid size and the widest row, including
                // cells-before and cells-after, so the merge arrays cannot be too short.
                int rowColNum = row.getProps().getCellsBefore() + row.getProps().getCellsAfter();
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    ElementCell cell = row.getCell(c);
                    rowColNum += cell.getNumHorzMerge();
                    if (cell.getProps().getCalculatedWidth().getType().charValue() == 'd')
                    {
                        cell.getProps().setWidthTwips(cell.getProps().getCalculatedWidth().getWidth().intValue());
                    }
                }
                numCols = java.lang.Math.max(numCols, rowColNum);
            }

            // create an array for each column that has the first merged cell in that column (single cells or merged parent).
            ElementCell[] mergeCell = new ElementCell[numCols];
            Arrays.fill(mergeCell, null);
            ElementCell[] lastMergeCell = new ElementCell[numCols];
            Arrays.fill(lastMergeCell, null);

            // go through each row.
            for (int r = 0; r < getNumRows(); r++)
            {
                ElementRow row = getRow(r);
                bool lastRow = r == getNumRows() - 1;
                int col = 0;
                for (int c = 0; c < row.getNumCells(); c++)
                {
                    ElementCell cell = row.getCell(c);
                    // A cell in a column with an open merge either continues it (count -1 marks a
                    // child) or closes it. When closing, a parent with no children is reset to 0,
                    // and otherwise the last child is marked as the bottom.
                    if (mergeCell[col] != null)
                    {
                        if (cell.getNumVertMerged() == -1)
                        {
                            // we are a child merged cell.
                            cell.setVertMergeParent(mergeCell[col]);
                            cell.setNumVertMerged(0);
                            lastMergeCell[col] = cell;
                            mergeCell[col].setNumVertMerged(mergeCell[col].getNumVertMerged() + 1);
                        }
                        else
                        {
                            // this branch is first cell in row (header row)
                            if (mergeCell[col] == lastMergeCell[col])
                            {
                                // parent is first cell; has no children
                                mergeCell[col].setNumVertMerged(0);
                            }
                            else
                            {
                                // parent is first cell, no longer has children (in the middle of the merge, that row ended)
                                lastMergeCell[col].setLastVertMerged(true);
                            }
                            mergeCell[col] = null;
                            lastMergeCell[col] = null;
                        }
                    }
                    // A count of 1 opens a merge in this column, except on the last row, where no
                    // child can follow.
                    if (cell.getNumVertMerged() == 1)
                    {
                        // we have the start of a vert merge but what we thought was a parent merge is really just a single merge.
                        if (lastRow)
                        {
                            cell.setNumVertMerged(0);
                        }
                        else
                        {
                            ElementCell tempCell = cell;
                            mergeCell[col] = lastMergeCell[col] = tempCell;
                        }
                    }
                    // The next column comes from the row's column map plus this cell's span. The
                    // loop starts at column 0, so any cells-before are not counted.
                    col = row.getColumn(c) + cell.getNumHorzMerge();
                }
            }
            // this is first cell in row (header row), doesn't hit the above code
            ElementCell[] lastCells = lastMergeCell;
            int numLastCells = lastCells.Length;
            for (int i = 0; i < numLastCells; i++)
            {
                ElementCell c = lastCells[i];
                if (c != null)
                {
                    c.setLastVertMerged(true);
                }
            }
            setRowCellIndexes();
        }

        /// Recalculates the  values in every row in this table (such as minSourceY, et al).
        public virtual void recalculateMinMaxSourceY()
        {
            Iterator iter = rowTable.iterator();
            while (iter.hasNext())
            {
                ElementRow row = (ElementRow)iter.next();
                row.recalculateMinMaxSourceY();
            }
        }

        /// Calculates and returns the first and last rows <RowReferences> that have plugs between 
        /// the specified rows (between minSourceRow and maxSourceRow).
        /// @param minSourceRow The row the first RowReference has to be not (not inclusive)
        /// @param maxSourceRow The row the last RowReference has to be less then (not inclusive)
        /// @return int[2] with the first and last rows (or [0]=int.MAX_VAL, [1]=0 if no rows).
        public virtual int[] getMinMaxSourceRows(int minSourceRow, int maxSourceRow)
        {
            int[] minMaxSourceRows = new int[2];
            minMaxSourceRows[0] = int.MaxValue;
            minMaxSourceRows[1] = 0;
            int row = 0;
            Iterator iterator = rowTable.iterator();
            while (iterator.hasNext())
            {
                ElementRow r = (ElementRow)iterator.next();
                // A row matches if either its min or max source position lies inside the inclusive
                // range. If no row matches, the result stays int.MaxValue and 0.
                if (minSourceRow <= r.getMinSourceY() && r.getMinSourceY() <= maxSourceRow || minSourceRow <= r.getMaxSourceY() && r.getMaxSourceY() <= maxSourceRow)
                {
                    minMaxSourceRows[0] = java.lang.Math.min(minMaxSourceRows[0], row);
                    minMaxSourceRows[1] = java.lang.Math.max(minMaxSourceRows[1], row);
                }
                row++;
            }
            return minMaxSourceRows;
        }

        /// Updates the firstNonHeaderRowIndex.
        /// Must be called whenever numRows and/or numHeaderRows are updated
        public virtual void updateFirstNonHeaderRowIndex()
        {
            if (previousPage == null)
            {
                // Shouldn't happen, but return 0 just to be safe.
                TRAP.trap();
                firstNonHeaderRowIndex = 0;
                return;
            }
            firstNonHeaderRowIndex = previousPage.firstNonHeaderRowIndex + previousPage.getNumRows();
            if (previousPage.previousPage != null)
            {
                firstNonHeaderRowIndex -= previousPage.getNumHeaderRows();
            }
        }

        /// Deletes any trailing rows from the table that do not have a cell because the translator will not put a blank
        /// placeholder row in for them.
        /// @param trimAgressively If true we "trim" rows with no cells but formatting (borders) if the following
        /// rows have no cells or formatting.
        public virtual void trimTrailingRows(bool trimAgressively)
        {
            int r = getNumRows() - 1;
            // Rows are removed from the end until a row with cells is found. Unless trimming
            // aggressively, a formatted empty row also stops it.
            while (r >= 0)
            {
                ElementRow row = getRow(r);
                if (row.hasCells())
                {
                    break;
                }
                if (!trimAgressively && row.hasFormatting())
                {
                    break;
                }
                deleteRows(r, 1);
                r--;
            }
        }

        /// Returns the name used to query elements of this type.
        /// @return queryable name
        public override string queryableName()
        {
            return "tables";
        }

        /// Returns debug information about this class to help with debugging.
        /// @return debugging information about this class
        public override string toString()
        {
            return "ElementTable{props=" + props + ", level=" + level + ", numHeaderRows=" + numHeaderRows + ", columnAutoWidths=" + columnAutoWidths + '}';
        }

        /// Writes out a representation of the table to the console.
        public virtual void printTable()
        {
            java.lang.System.@out.println("TABLE START");
            int outputWidth = 20;
            Iterator iterator = rowTable.iterator();
            while (iterator.hasNext())
            {
                ElementRow row = (ElementRow)iterator.next();
                java.lang.System.@out.print(row.getRowIndex() + "|");
                for (int ci = 0; ci < row.getNumCells(); ci++)
                {
                    ElementCell cell = row.getCell(ci);
                    string s = "";
                    if (cell.isFirstVertMerged())
                    {
                        s = "PARENT " + cell.getReferenceId() + " has " + cell.getNumVertMerged();
                    }
                    else if (cell.isChildVertMerged())
                    {
                        s = cell.getReferenceId() + "CHILD" + cell.getVertMergeParent().getReferenceId();
                    }
                    java.lang.System.@out.print(s);
                    for (int j = 0; j < cell.getNumHorzMerge(); j++)
                    {
                        int width = outputWidth;
                        if (j == 0)
                        {
                            width = width - (s.Length + 1);
                        }
                        for (int i = 0; i < width; i++)
                        {
                            java.lang.System.@out.print(" ");
                        }
                    }
                    java.lang.System.@out.print("|");
                }
                java.lang.System.@out.println();
            }
        }

        /// Scales every object in this element by the scale factor.
        /// @param section section this element is inside
        /// @param pct pct (1.0-&gt;100%) of scaling that is occurring
        public override void scale(ElementSection section, double pct)
        {
            base.scale(section, pct);
            if (getNumRows() == 0)
            {
                return;
            }
            Iterator iter = getColumnAutoWidths().iterator();
            while (iter.hasNext())
            {
                ColumnAutoWidth colWidth = (ColumnAutoWidth)iter.next();
                colWidth.scale(pct);
            }
        }
        #endregion

        static ElementTable()
        {
            ADD_TWIPS = 60;
        }

        Element IElementPageBreak.getPreviousPage()
        {
            return getPreviousPage();
        }

        Element IElementPageBreak.getNextPage()
        {
            return getNextPage();
        }

        /// The level of the cell area requested for a rectangle.
        [Serializable]
        public sealed class RECT_AREA : java.lang.Enum
        {
            public static readonly RECT_AREA SPACING = new RECT_AREA("SPACING", 0);
            public static readonly RECT_AREA BORDER = new RECT_AREA("BORDER", 1);
            public static readonly RECT_AREA PADDING = new RECT_AREA("PADDING", 2);
            public static readonly RECT_AREA TEXT = new RECT_AREA("TEXT", 3);

            private static readonly RECT_AREA[] allValues = new RECT_AREA[] { SPACING, BORDER, PADDING, TEXT };

            private RECT_AREA(string name, int ordinal)
                : base(name, ordinal)
            {
            }

            public static RECT_AREA[] values()
            {
                return (RECT_AREA[])allValues.Clone();
            }

            public static RECT_AREA valueOf(string name)
            {
                return (RECT_AREA)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<RECT_AREA>.Value, name);
            }
        }

        /// The list of rows in a table.
        [Serializable]
        public class RowList : SparseArrayList
        {
            // The table a sparse list reads the rows it has not filled from.
            private ElementTable copyFromTable;

            internal RowList(List rows, ElementTable table)
                : base(rows, table)
            {
            }

            internal RowList(ElementTable src, int startAt)
                : base(src.rowTable, startAt)
            {
                copyFromTable = src;
            }

            internal RowList(int capacity, ElementTable table)
                : base(capacity, table)
            {
            }

            internal RowList(ElementTable table)
                : base(table)
            {
            }
        }
    }
}
