/*
 * Holds a table area as four public, mutable start and end row and column fields, and can report
 * whether the area is a single cell.
 */
namespace net.obteren.report.data.logic {
    using System; 

    using global::java.lang;
    using global::IKVM.Attributes;

    public class LogicBounds : global::java.lang.Object {
        public static int OUTSIDE_OF_TABLE = -1;
        public int startRow;
        public int startCol;
        public int endRow;
        public int endCol;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 164, 104, 103, 103, 103, 104 })]
        public LogicBounds(int startRow, int startCol, int endRow, int endCol)
        {
            this.startRow = startRow;
            this.startCol = startCol;
            this.endRow = endRow;
            this.endCol = endCol;
        }

        public virtual bool isSameCell()
        {
            // True only when start and end coincide in both row and column. For example, (3,2,3,2)
            // is a single cell and (3,2,3,5) is not.
            return (((this.startRow == this.endRow) && (this.startCol == this.endCol)) ? true : false);
        }
    }

}
