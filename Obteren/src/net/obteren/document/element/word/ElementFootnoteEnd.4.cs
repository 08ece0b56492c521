/*
 * Marks the end of a footnote by keeping the ElementFootnote it closes and returning it from both
 * getFootnote and getStartElement. Copies share that footnote reference rather than copying the
 * footnote. equals treats every ElementFootnoteEnd as equal to every other, whatever footnote each
 * holds, and toString returns a fixed label.
 */
using System;
using Serializable = System.SerializableAttribute;

namespace net.obteren.document.element.word
{
    using Element = net.obteren.document.element.Element;
    using ElementPsuedoEnd = net.obteren.document.element.ElementPsuedoEnd;

    [@Serializable]
    public partial class ElementFootnoteEnd : ElementPsuedoEnd
    {

        /// <summary>
        /// The base's parameterless constructor runs first, then the footnote is stored as given,
        /// null included.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 173, 104, 103 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteEnd(ElementFootnote footnote)
        {
            this.footnote = footnote;
        }


        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 183, 105, 108 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteEnd(ElementFootnoteEnd src) : base(src)
        {
            // Shares the source's footnote reference, so the copy ends the same footnote.
            footnote = src.footnote;
        }


        /// <summary>
        /// Returns a new end made by the copy constructor, tied to the same footnote.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(54)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ElementFootnoteEnd duplicate(int copyProps, int copyBody)
        {
            return new ElementFootnoteEnd(this);
        }


        /// <summary>
        /// Equality is by type alone: the footnote is not compared, so ends of two different
        /// footnotes are equal, and an instance of a subclass also passes the is test.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(68)]
        public override bool equals(System.Object obj)
        {
            return (obj is ElementFootnoteEnd);
        }


        public virtual ElementFootnote getFootnote()
        {
            return this.footnote;
        }


        /// <summary>
        /// Returns the same reference as getFootnote, typed as Element.
        /// </summary>
        public override Element getStartElement()
        {
            return this.footnote;
        }


        public override int getType()
        {
            return 50;
        }


        public override System.String toString()
        {
            return "footnoteEnd";
        }



        /// <summary>
        /// Forwards i1 as copyProps and i2 as copyBody to duplicate.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Public)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(22)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        /// <summary>
        /// Serialization constructor that adds nothing beyond the base constructor.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected ElementFootnoteEnd(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) : base(p0, p1)
        {
        }

    }
}
