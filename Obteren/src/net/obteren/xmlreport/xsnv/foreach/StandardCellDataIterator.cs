/*
 * Walks a jagged two-dimensional TableCellData array in row-major order, from a start cell to an
 * end cell; the bounds and position fields come from the CellDataIterator base. The code treats
 * row and column both being -1 as not started, and the first next() jumps to the start cell. After
 * the last column of a row, iteration continues at column 0 of the next row, not at the start
 * column. snapshot creates a second iterator at the same position.
 */
namespace net.obteren.xmlreport.xsnv.@foreach {
    public class StandardCellDataIterator : net.obteren.xmlreport.xsnv.@foreach.CellDataIterator {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 153, 105 })]
        public StandardCellDataIterator(net.obteren.xmlreport.xsnv.@foreach.TableCellData[][] cellData)
            : base(cellData) {
        }

        /// <summary>
        /// Both the start cell and the end cell are returned by next, so the bounds are inclusive.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 149, 111 })]
        public StandardCellDataIterator(net.obteren.xmlreport.xsnv.@foreach.TableCellData[][] cellData, int rowStart, int columnStart, int rowEnd, int columnEnd)
            : base(cellData, rowStart, columnStart, rowEnd, columnEnd) {
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 172, 114, 108, 108, 181, 127, 5, 139, 120, 110, 103, 213, 110 })]
        public override net.obteren.xmlreport.xsnv.@foreach.TableCellData next() {
            // Example: for a 2-by-3 array with start (0,1) and end (1,1), successive calls return
            // (0,1), (0,2), (1,0) and (1,1). After that hasNext is false and next throws
            // NoSuchElementException.
            if (row == -1 && column == -1) {
                row = rowStart;
                column = columnStart;
                return cellData[row][column];
            }

            if (!hasNext() || (row == rowEnd && column == columnEnd)) {
                throw new global::java.util.NoSuchElementException();
            }

            // Row length is read from each row, so rows of different lengths are each walked to
            // their own last column before moving on.
            if (column == cellData[row].Length - 1) {
                row++;
                column = 0;
                return cellData[row][column];
            }

            column++;
            return cellData[row][column];
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 157, 114, 130, 124, 130, 120, 113, 162 })]
        public override bool hasNext() {
            if (row == -1 && column == -1) {
                return true;
            }

            // Iteration stops at the end cell, even when more cells follow in the array.
            if (row == rowEnd && column == columnEnd) {
                return false;
            }

            // It also stops at the last cell of the array's final row, even if the end bounds lie
            // further on.
            if (column == cellData[row].Length - 1 && row == cellData.Length - 1) {
                return false;
            }

            return true;
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(51)]
        public override void remove() {
            // Cells cannot be removed through this iterator.
            throw new global::java.lang.UnsupportedOperationException();
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 5, 127, 5, 108, 108 })]
        public override net.obteren.xmlreport.xsnv.@foreach.CellDataIterator snapshot() {
            net.obteren.xmlreport.xsnv.@foreach.StandardCellDataIterator standardCellDataIterator = new net.obteren.xmlreport.xsnv.@foreach.StandardCellDataIterator(cellData, rowStart, columnStart, rowEnd, columnEnd);
            // Only the position is copied onto the new object, so advancing either iterator
            // afterwards does not move the other. A snapshot taken before the first next() holds
            // -1 and -1 and therefore also starts at the start cell.
            standardCellDataIterator.row = row;
            standardCellDataIterator.column = column;
            return standardCellDataIterator;
        }
    }
}
