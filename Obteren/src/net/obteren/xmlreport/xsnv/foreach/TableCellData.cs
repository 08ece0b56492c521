using net.obteren.document;
using net.obteren.document.element.table;

namespace net.obteren.xmlreport.xsnv.@foreach
{
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;

    public partial class TableCellData : global::java.lang.Object
    {
        /// <summary>The cell of the table (null for a place no cell fills).</summary>
        public ElementCell cell;
        public ListBody body;
        public int row;
        public int column;
        // column it will be in after foreach processing (b/c one cell might have split into many columns)
        public int trueColumn;
        // True if the data within the body field has been parsed/dumped
        public bool alreadyProcessed;
        public bool ignoredCell;

        [LineNumberTable(new byte[] {
            159, 157, 104, 103, 103, 103, 104, 99, 142, 136, 
            103
        })]
        public TableCellData(ElementCell cell, ListBody body, int row, int column) : base()
        {
            this.cell = cell;
            this.body = body;
            this.row = row;
            this.column = column;
            if (cell != null)
            {
                // Cells taken from the table use their own column index; others fall back to the
                // array column.
                trueColumn = cell.getColumnIndex();
            }
            else
            {
                trueColumn = column;
            }
            alreadyProcessed = false;
        }
    }
}
