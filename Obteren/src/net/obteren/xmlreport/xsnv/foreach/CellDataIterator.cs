/*
 * Walks a jagged grid of TableCellData row by row, from a start cell to an end cell, as a Java
 * Iterator. The position lives in the public row/column fields. Both start at -1 to mean "before
 * the first cell", and the first next() jumps straight to the start cell. The walk ends on the end
 * row at the first cell whose trueColumn equals the end cell's trueColumn, or at the grid's last
 * cell. When a row runs out, the walk wraps to the column given by nextRowStartColumn. snapshot()
 * and reset() copy or rewind the position without touching the bounds.
 */
namespace net.obteren.xmlreport.xsnv.@foreach
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;
    using Consumer = java.util.function.Consumer;
    using Iterator = java.util.Iterator;

    [Signature("Ljava/lang/Object;Ljava/util/Iterator<Lnet/obteren/xmlreport/xsnv/foreach/TableCellData;>;")]
    public class CellDataIterator : global::java.lang.Object, Iterator
    {
        internal TableCellData[][] cells;
        internal int firstRow;
        internal int lastRow;
        internal int firstColumn;
        internal int lastColumn;
        /// <summary>
        /// trueColumn of the end cell; end detection compares against this rather than lastColumn,
        /// so on lastRow the first cell carrying this trueColumn stops the walk.
        /// </summary>
        internal int lastTrueColumn;
        internal int firstTrueColumn;
        /// <summary>
        /// Row and column of the cell last returned by next(); -1/-1 means nothing has been
        /// returned yet.
        /// </summary>
        public int row;
        public int column;

        [LineNumberTable(new byte[] { 159, 167, 152 })]
        public CellDataIterator(TableCellData[][] cellData) : this(cellData, 0, 0, cellData.Length - 1, cellData[-1 + cellData.Length].Length - 1)
        {
        }

        [LineNumberTable(new byte[] { 159, 173, 104, 135, 103, 135, 115, 186, 112, 140, 112, 140, 114 })]
        public CellDataIterator(TableCellData[][] cellData, int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            cells = cellData;
            firstRow = rowStart;
            firstColumn = columnStart;
            // A negative end means "up to the end": rowEnd -1 on a 4-row grid gives lastRow 3, and
            // columnEnd -1 then picks the last cell of row 3.
            lastRow = ((rowEnd < 0) ? -1 + cellData.Length : rowEnd);
            lastColumn = ((columnEnd < 0) ? cellData[lastRow].Length - 1 : columnEnd);
            // The start and end cells must be non-null, because their trueColumn is read here.
            TableCellData tableCellData = cellData[firstRow][firstColumn];
            firstTrueColumn = tableCellData.trueColumn;
            TableCellData tableCellData2 = cellData[lastRow][lastColumn];
            lastTrueColumn = tableCellData2.trueColumn;
            row = (column = -1);
        }

        [LineNumberTable(new byte[] { 24, 114, 130, 149, 124, 130, 127, 10, 130 })]
        public virtual bool hasNext()
        {
            if (row == -1 && column == -1)
            {
                return true;
            }
            // Reading the current cell is only valid here because the -1/-1 case has already
            // returned.
            TableCellData tableCellData = cells[row][column];
            if (row == lastRow && tableCellData.trueColumn == lastTrueColumn)
            {
                return false;
            }
            // Stops at the grid's last cell even if the end cell's trueColumn was never met.
            if (row == -1 + cells.Length && column == -1 + cells[row].Length)
            {
                return false;
            }
            return true;
        }

        [LineNumberTable(136)]
        public virtual bool isEndOfRow()
        {
            // Compares against the current row's own length, not lastColumn; calling it before the
            // first next() indexes row -1 and throws.
            return column == -1 + cells[row].Length;
        }

        [LineNumberTable(61)]
        public virtual TableCellData current()
        {
            return cells[row][column];
        }

        [LineNumberTable(new byte[] { 42, 104, 139, 114, 108, 108, 181, 110, 118, 110, 140 })]
        public virtual TableCellData next()
        {
            if (!hasNext())
            {
                throw new global::java.util.NoSuchElementException();
            }
            if (row == -1 && column == -1)
            {
                // The first call sets row and column to the start cell and returns it, without
                // stepping.
                return cells[row = firstRow][column = firstColumn];
            }
            column = column + 1;
            // Example: in a 3-cell row, column 2 becomes 3, which equals the length, so the walk
            // moves to the next row at nextRowStartColumn(); hasNext's end checks keep row from
            // passing the grid.
            if (column == cells[row].Length)
            {
                row = row + 1;
                column = nextRowStartColumn();
            }
            return cells[row][column];
        }

        [LineNumberTable(129)]
        public virtual CellDataIterator snapshot()
        {
            // The copy resumes from this iterator's current cell but moves on its own, over the
            // same cells array.
            return new CellDataIterator(this);
        }

        [LineNumberTable(new byte[] { 17, 114 })]
        public virtual void reset()
        {
            // Rewinds to before the start cell; the bounds stay as they are.
            column = (row = -1);
        }

        protected internal virtual int nextRowStartColumn()
        {
            // Column where every row after the first begins when the walk wraps; returning 0 means
            // later rows start at their first cell, not at firstColumn.
            return 0;
        }

        [LineNumberTable(new byte[] { 3, 127, 7, 108, 108 })]
        protected internal CellDataIterator(CellDataIterator src) : this(src.cells, src.firstRow, src.firstColumn, src.lastRow, src.lastColumn)
        {
            row = src.row;
            column = src.column;
        }

        [LineNumberTable(123)]
        public virtual void remove()
        {
            throw new global::java.lang.UnsupportedOperationException();
        }

        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(6)]
        public virtual object nextObject()
        {
            // Untyped bridge so the Java Iterator contract returns the typed next().
            return next();
        }

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual void forEachRemaining(Consumer action)
        {
            // Delegates to the Java Iterator default, which keeps calling hasNext()/next() on this
            // object.
            Iterator.__DefaultMethods.forEachRemaining(this, action);
        }

        object Iterator.next()
        {
            return nextObject();
        }

        // Properties
        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public TableCellData[][] cellData
        {
            // Every property below only exposes a field; the setters are private.
            [HideFromJava]
            get { return cells; }
            [HideFromJava]
            private set { cells = value; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public int rowStart
        {
            [HideFromJava]
            get { return firstRow; }
            [HideFromJava]
            private set { firstRow = value; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public int rowEnd
        {
            [HideFromJava]
            get { return lastRow; }
            [HideFromJava]
            private set { lastRow = value; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public int columnEnd
        {
            [HideFromJava]
            get { return lastColumn; }
            [HideFromJava]
            private set { lastColumn = value; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public int columnStart
        {
            [HideFromJava]
            get { return firstColumn; }
            [HideFromJava]
            private set { firstColumn = value; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public int trueColumnEnd
        {
            [HideFromJava]
            get { return lastTrueColumn; }
            [HideFromJava]
            private set { lastTrueColumn = value; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public int trueColumnStart
        {
            [HideFromJava]
            get { return firstTrueColumn; }
            [HideFromJava]
            private set { firstTrueColumn = value; }
        }
    }
}
