/*
 * Models a footnote container whose content is a ListBody owned by the element and exposed through
 * getElementBody. A new block starts with an empty ListBody given this element. Copies build their
 * body with copyBody, passing the new element as owner. createElementEnd pairs the block with an
 * ElementFootnoteBlockEnd that points back to it, and getType, queryableName and isDynamic return
 * fixed values.
 */
using System;
using Serializable = System.SerializableAttribute;

namespace net.obteren.document.element.word
{
    using TRAP = net.obteren.env.TRAP;

    [@Serializable]
    public class ElementFootnoteBlock : Element, IElementBody
    {
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 181, 105, 101, 115 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteBlock(ElementFootnoteBlock src) : base(src)
        {
            TRAP.trap();
            // The body is built from src.body with a fixed 0 as the copyBody argument; duplicate
            // then replaces it using its own caller's value.
            body = copyBody(this, src.body, 0);
        }

        /// <summary>
        /// Copies through the copy constructor, then rebuilds the copy's body from this.body with
        /// the given copyBody value, so that argument decides the body of the result.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 3, 101, 103, 115 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ElementFootnoteBlock duplicate(int copyProps, int copyBody)
        {
            TRAP.trap();
            ElementFootnoteBlock doc = new ElementFootnoteBlock(this);
            doc.body = Element.copyBody(doc, this.body, copyBody);
            return doc;
        }

        /// <summary>
        /// The body starts as a new ListBody given this element, so getElementBody has a body to
        /// return from construction on.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 171, 104, 108 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteBlock() : base()
        {
            body = new ListBody(this);
        }


        public override int getType()
        {
            return 56;
        }


        public virtual ListBody getElementBody()
        {
            return this.body;
        }


        public override System.String queryableName()
        {
            return "footnotes";
        }


        /// <summary>
        /// Each call makes a new end marker whose getStartElement returns this block.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(87)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Element createElementEnd()
        {
            return new net.obteren.document.element.word.ElementFootnoteBlockEnd(this);
        }


        public virtual bool isDynamic()
        {
            return false;
        }



        /// <summary>
        /// Forwards i1 as copyProps and i2 as copyBody, so a caller holding only an Element still
        /// gets a footnote-block copy.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Public)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(21)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        /// <summary>
        /// Serialization constructor that adds nothing to what the base constructor does.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected ElementFootnoteBlock(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) : base(p0, p1)
        {
        }

    }
}
