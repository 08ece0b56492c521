/*
 * Records where a ForEach or EndForEach tag sits in a table: its row index, its cell index within
 * that row, and the tag itself. It can also hold the cell's column index in actualColumnIndex. Tag
 * pairing compares colOn and the tag's level.
 */
using net.obteren.tags;

namespace net.obteren.xmlreport.xsnv.@foreach
{
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;

    public class IterPos : global::java.lang.Object
    {
        // row/col where the forEach tag is/is where the tag ends
        public int rowOn;
        public int colOn;
        // where does this row start
        public int actualColumnIndex;
        // tag instance.
        public BaseTag tag;

        /// <summary>
        /// Only valid on positions built for a ForEachTag; an end-tag position fails the cast.
        /// </summary>
        [LineNumberTable(33)]
        public virtual ForEachTag getForEachTag()
        {
            return (ForEachTag)tag;
        }

        [LineNumberTable(new byte[] { 159, 155, 104, 103, 103, 103 })]
        public IterPos(int rowOn, int colOn, BaseTag tag)
        {
            this.rowOn = rowOn;
            this.colOn = colOn;
            this.tag = tag;
        }

        [LineNumberTable(new byte[] { 159, 161, 104, 103, 103, 103, 104 })]
        public IterPos(int rowOn, int colOn, BaseTag tag, int actualColumnIndex)
        {
            this.rowOn = rowOn;
            this.colOn = colOn;
            this.tag = tag;
            this.actualColumnIndex = actualColumnIndex;
        }

        /// <summary>
        /// Copies the row, cell index and tag only; actualColumnIndex keeps its default 0.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 168, 104, 108, 108, 108 })]
        public IterPos(IterPos src)
        {
            rowOn = src.rowOn;
            colOn = src.colOn;
            tag = src.tag;
        }
    }
}
