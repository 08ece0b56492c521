/*
 * Marks where a table cell ends in a document's element sequence and points back to the cell that
 * starts it. An end marker can be built from its cell, copied from another end marker, or filled
 * from a fields object. Copies share the same cell reference. Any two cell ends compare equal,
 * while their text form tells cells apart.
 */
using System;
using net.obteren.document;
using java.lang;
using net.obteren.document.atweb;
using System.Runtime.Serialization;

namespace net.obteren.document.element.table
{
    [Serializable]
    public class ElementCellEnd : net.obteren.document.element.ElementPsuedoEnd
    {
        /// <summary>
        /// The start cell this marker closes, also returned by getStartElement.
        /// </summary>
        internal ElementCell cell;

        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 186, 105, 108 })]
        public ElementCellEnd(ElementCellEnd src)
            : base(src)
        {
            // Only the reference is copied, so both markers point at the same cell object.
            this.cell = src.cell;
        }

        [IKVM.Attributes.LineNumberTable(57)]
        public virtual ElementCellEnd duplicate(int copyProps, int copyBody)
        {
            // Both copy flags are ignored, so the result always shares this marker's cell.
            return new ElementCellEnd(this);
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 176, 104, 103 })]
        public ElementCellEnd(ElementCell cellOn)
        {
            this.cell = cellOn;
        }

        public virtual ElementCell getCell()
        {
            return this.cell;
        }

        public override Element getStartElement()
        {
            return cell;
        }

        [IKVM.Attributes.LineNumberTable(89)]
        public override bool equals(object obj)
        {
            // Equality ignores the cell: ends of different cells are equal, and null or other
            // types are not.
            return obj is ElementCellEnd;
        }

        public override int getType()
        {
            return TYPE_CELL_END;
        }

        [IKVM.Attributes.LineNumberTable(107)]
        public override string toString()
        {
            // The cell's identity hash lets markers for distinct cells print differently even
            // though they compare equal.
            return new java.lang.StringBuilder().append("ElementCellEnd:").append(java.lang.System.identityHashCode(cell)).toString();
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 61, 105, 116 })]
        public ElementCellEnd(ElementCellEndFields fields)
            : base(fields)
        {
            // A null fields.cell is skipped, leaving cell as the base constructor left it.
            if (fields.cell != null)
                this.cell = fields.cell;
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(25)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Passes both ints to duplicate, which ignores them.
            return this.duplicate(i1, i2);
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementCellEnd(SerializationInfo a, StreamingContext b)
            : base(a, b)
        {
        }
    }
}
