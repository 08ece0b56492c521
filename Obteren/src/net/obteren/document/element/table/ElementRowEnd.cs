/*
 * Marks the end of a table row in a document's element sequence and holds a reference back to the
 * row element that the end belongs to. Instances are built from a row, from another end, from an
 * atweb fields object, or during deserialization. Copying shares the row reference rather than
 * copying the row.
 */
namespace net.obteren.document.element.table
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using atweb = net.obteren.document.atweb;
    using IKVM.Attributes;
    using java.lang;

    [Serializable]
    public partial class ElementRowEnd : ElementPsuedoEnd
    {
        /// <summary>
        /// Shared with the row rather than owned, so every copy points at the same row object.
        /// </summary>
        internal ElementRow row;

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 
            159, 186, 105, 108
         })]
        public ElementRowEnd(ElementRowEnd src) : base(src)
        {
            // Copies only the reference; later changes to the row are seen through both ends.
            this.row = src.row;
        }

        [LineNumberTable(0x39), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementRowEnd duplicate(int copyProps, int copyBody)
        {
            // Both flags are ignored, so every call yields the same shallow copy.
            return new ElementRowEnd(this);
        }

        [LineNumberTable(new byte[] { 
            159, 0xb0, 104, 0x67
         }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementRowEnd(ElementRow rowOn)
        {
            this.row = rowOn;
        }

        public virtual ElementRow getRow()
        {
            return this.row;
        }

        /// <summary>
        /// The row doubles as the start element, which pairs this end with the row it closes.
        /// </summary>
        public override Element getStartElement()
        {
            return this.row;
        }

        [LineNumberTable(0x59)]
        public override bool equals(object obj)
        {
            // Any two row ends compare equal, whichever rows they belong to.
            return (obj is ElementRowEnd);
        }

        public override int getType()
        {
            return TYPE_ROW_END;
        }

        [LineNumberTable(0x6b), MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // The row's identity hash lets ends of different rows be told apart in output, even
            // though equals treats them as equal.
            return new StringBuilder().append("ElementRowEnd:").append(java.lang.System.identityHashCode(this.row)).toString();
        }

        [LineNumberTable(new byte[] { 
            61, 0x69, 0x74
         }), MethodImpl(MethodImplOptions.NoInlining)]
        public ElementRowEnd(atweb.ElementRowEndFields fields) : base(fields)
        {
            // A null row in the fields leaves this field at its default, null.
            if (fields.row != null)
            {
                this.row = fields.row;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x19), Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public), EditorBrowsable(EditorBrowsableState.Never)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards to duplicate so callers typed as Element get a row end back.
            return this.duplicate(i1, i2);
        }

        [HideFromJava]
        protected ElementRowEnd(SerializationInfo a, StreamingContext b) : base(a, b)
        {
        }
    }
}
