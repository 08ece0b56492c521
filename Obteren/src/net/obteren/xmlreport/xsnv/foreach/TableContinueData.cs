/*
 * Holds the state needed to carry on processing a table: a cell iterator that marks where
 * processing ends and a document iterator for the current cell body. It also keeps a destination
 * row and column and two extra fields, switchTagWithCells and forceExitTag.
 */
using net.obteren.document;
using net.obteren.tags;

namespace net.obteren.xmlreport.xsnv.@foreach
{
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;

    public class TableContinueData : global::java.lang.Object
    {
        // When does processing end?
        public CellDataIterator endForEachCellDataIterator;
        // Keeps track of where to go next
        public DocIterator cellDocIterator;
        public int destRow;
        public int destColumn;
        public bool switchTagWithCells;
        public BaseTag forceExitTag;

        [LineNumberTable(new byte[] { 159, 160, 104, 103, 103, 103, 104, 103 })]
        public TableContinueData(CellDataIterator endForEachCellDataIterator, DocIterator cellDocIterator, int destRow, int destColumn)
        {
            this.endForEachCellDataIterator = endForEachCellDataIterator;
            this.cellDocIterator = cellDocIterator;
            this.destRow = destRow;
            this.destColumn = destColumn;
            // Starts with no forced exit tag; switchTagWithCells keeps its default false.
            forceExitTag = null;
        }
    }
}
