/*
 * Declares the end marker for an ElementFootnotesDoc, with alias imports for Element and
 * ElementPsuedoEnd. The end holds the document element it closes in doc and returns it from
 * getStartElement, so code walking the elements can pair the end with its start. The copy
 * constructor and duplicate both give a new end that refers to the same document element, and
 * getType reports a fixed integer code.
 */
using System;
using Serializable = System.SerializableAttribute;

namespace net.obteren.document.element.word
{
    using Element = net.obteren.document.element.Element;
    using ElementPsuedoEnd = net.obteren.document.element.ElementPsuedoEnd;

    [@Serializable]
    public class ElementFootnotesDocEnd : ElementPsuedoEnd
    {

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 165, 104, 103 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnotesDocEnd(ElementFootnotesDoc doc)
        {
            // The end only records its start element; no other state is set here.
            this.doc = doc;
        }


        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 175, 105, 108 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnotesDocEnd(ElementFootnotesDocEnd src) : base(src)
        {
            doc = src.doc;
        }


        [global::IKVM.Attributes.LineNumberTable(46)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ElementFootnotesDocEnd duplicate(int copyProps, int copyBody)
        {
            // copyProps and copyBody do not affect the copy, since the start reference is the only
            // state this class sets.
            return new ElementFootnotesDocEnd(this);
        }


        public override Element getStartElement()
        {
            return doc;
        }


        public override int getType()
        {
            return 52;
        }



        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Public)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(19)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Hidden from editor browsing; it forwards both arguments to duplicate and returns the
            // copy typed as Element.
            return duplicate(i1, i2);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected ElementFootnotesDocEnd(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) : base(p0, p1)
        {
        }

    }
}
