/*
 * Marks the end of a table in the element sequence and keeps a reference back to the ElementTable
 * that began it, which both getTable and getStartElement return. Copies made by the copy
 * constructor or by duplicate hold that same table reference rather than a new table. Equality
 * ignores the table entirely, so any two ElementTableEnd instances compare equal.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using org.apache.commons.lang3.builder;

namespace net.obteren.document.element.table
{
    [Serializable]
    public partial class ElementTableEnd : net.obteren.document.element.ElementPsuedoEnd
    {
        /// <summary>
        /// The start element this end pairs with; it stays null when the fields constructor
        /// receives no table.
        /// </summary>
        internal net.obteren.document.element.table.ElementTable table;

        [LineNumberTable(new byte[]
        {
            159, 178, 104,
            103
        })]
        public ElementTableEnd(net.obteren.document.element.table.ElementTable tableOn)
        {
            table = tableOn;
        }

        [LineNumberTable(new byte[]
        {
            159, 188, 105,
            108
        })]
        public ElementTableEnd(net.obteren.document.element.table.ElementTableEnd src) : base(src)
        {
            table = src.table;
        }

        [LineNumberTable(59)]
        public virtual net.obteren.document.element.table.ElementTableEnd duplicate(int copyProps, int copyBody)
        {
            // Both copy arguments are ignored, and the result holds the same table as this end
            // through the copy constructor.
            return new net.obteren.document.element.table.ElementTableEnd(this);
        }

        public virtual net.obteren.document.element.table.ElementTable getTable()
        {
            return table;
        }

        public override net.obteren.document.element.Element getStartElement()
        {
            return table;
        }

        [LineNumberTable(91)]
        public override bool equals(object obj)
        {
            // Only the runtime type is tested, so two ends belonging to different tables are still
            // equal.
            return obj is net.obteren.document.element.table.ElementTableEnd;
        }

        public override int getType()
        {
            return TYPE_TABLE_END;
        }

        [LineNumberTable(new byte[]
        {
            56, 113,
            101
        })]
        public override string toString()
        {
            // ToStringBuilder appends the table under the name "table", so the output also
            // contains the table's own toString text.
            return new ToStringBuilder(this)
                .append(nameof(table), table)
                .toString();
        }

        [LineNumberTable(new byte[]
        {
            62, 105, 116
        })]
        public ElementTableEnd(net.obteren.document.atweb.ElementTableEndFields fields) : base(
            fields)
        {
            // A table is assigned only when fields supplies one; otherwise the field keeps its
            // default of null.
            if (fields.table != null)
            {
                table = fields.table;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(27)]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Returns duplicate's result typed as Element, so callers holding an Element get the
            // same copy.
            return duplicate(i1, i2);
        }

        [HideFromJava]
        protected ElementTableEnd(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) :
            base(a, b)
        {
        }
    }
}
