/*
 * Marks the end of a footnote block by keeping a reference to its ElementFootnoteBlock and handing
 * it back through getStartElement, so the end can be paired with its start.
 * ElementFootnoteBlock.createElementEnd makes one with a reference to that block, and copies share
 * the same reference.
 */
using System;
using Serializable = System.SerializableAttribute;

namespace net.obteren.document.element.word
{
    using Element = net.obteren.document.element.Element;
    using ElementPsuedoEnd = net.obteren.document.element.ElementPsuedoEnd;

    [@Serializable]
    public class ElementFootnoteBlockEnd : ElementPsuedoEnd
    {

        /// <summary>
        /// No base constructor is named, so the base's parameterless one runs before the block is
        /// stored; a null block is stored as given.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 165, 104, 103 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteBlockEnd(ElementFootnoteBlock block)
        {
            this.block = block;
        }


        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 175, 105, 108 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteBlockEnd(ElementFootnoteBlockEnd src) : base(src)
        {
            // The copy shares the source's block reference rather than copying the block, so both
            // markers return the same start element.
            block = src.block;
        }


        /// <summary>
        /// Returns a new marker made by the copy constructor, so it points at the same block as
        /// this one.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(46)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ElementFootnoteBlockEnd duplicate(int copyProps, int copyBody)
        {
            return new ElementFootnoteBlockEnd(this);
        }


        public override Element getStartElement()
        {
            return this.block;
        }


        /// <summary>
        /// Fixed type value 57, while the matching ElementFootnoteBlock reports 56.
        /// </summary>
        public override int getType()
        {
            return 57;
        }



        /// <summary>
        /// Forwards i1 as copyProps and i2 as copyBody to duplicate.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Public)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(19)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        /// <summary>
        /// Serialization constructor that adds nothing beyond the base constructor.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected ElementFootnoteBlockEnd(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) : base(p0, p1)
        {
        }

    }
}
