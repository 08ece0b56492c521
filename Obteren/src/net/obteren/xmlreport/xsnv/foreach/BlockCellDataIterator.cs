namespace net.obteren.xmlreport.xsnv.@foreach
{
    /// <summary>
    /// Walks a rectangular block of cells: from the start cell to the end cell, every row from
    /// the block's first column (where CellDataIterator goes on from column 0 of the next row).
    /// The block is the part of a table that a foreach inside it (or beside another block)
    /// repeats.
    /// </summary>
    public class BlockCellDataIterator : CellDataIterator
    {
        /// <param name="cellData">the cells of the table, by row and column</param>
        /// <param name="rowStart">first row of the block</param>
        /// <param name="columnStart">first column of the block (each row starts here)</param>
        /// <param name="rowEnd">last row of the block (-1 for the last row)</param>
        /// <param name="columnEnd">last column of the block in its last row (-1 for the last cell)</param>
        public BlockCellDataIterator(TableCellData[][] cellData, int rowStart, int columnStart, int rowEnd, int columnEnd)
            : base(cellData, rowStart, columnStart, rowEnd, columnEnd)
        {
        }

        protected internal BlockCellDataIterator(BlockCellDataIterator src) : base(src)
        {
        }

        protected internal override int nextRowStartColumn()
        {
            return firstColumn;
        }

        public override CellDataIterator snapshot()
        {
            return new BlockCellDataIterator(this);
        }
    }
}
