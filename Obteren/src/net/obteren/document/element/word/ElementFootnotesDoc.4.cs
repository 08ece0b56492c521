/*
 * A footnotes-start marker element with no fields of its own. Its constructors defer to the base
 * Element, and getType reports the fixed code 51. Copies are made through the copy constructor,
 * reached from duplicate or from the base-typed override that forwards to it.
 */
using System;
using Serializable = System.SerializableAttribute;

namespace net.obteren.document.element.word
{
    using Element = net.obteren.document.element.Element;

    /// <summary>
    /// Start element of a document's footnotes part. Its end marker is ElementFootnotesDocEnd,
    /// which reports 52.
    /// </summary>
    [@Serializable]
    public class ElementFootnotesDoc : Element
    {

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 165, 104 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnotesDoc()
        {
        }


        /// <summary>
        /// All copying is left to the base constructor because this class adds no state; duplicate
        /// depends on this.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 174, 105 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnotesDoc(ElementFootnotesDoc src) : base(src)
        {
        }


        [global::IKVM.Attributes.LineNumberTable(44)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ElementFootnotesDoc duplicate(int copyProps, int copyBody)
        {
            // copyProps and copyBody are ignored, so every duplicate is made the same way.
            return new ElementFootnotesDoc(this);
        }


        /// <summary>
        /// The code is a fixed literal, so every instance reports 51 whatever it contains.
        /// </summary>
        public override int getType()
        {
            return 51;
        }



        /// <summary>
        /// Overriding __nc300ce21ddeb9bdf232e1829 from Element lets a caller holding only an
        /// Element reference reach the typed duplicate and get an ElementFootnotesDoc back.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Public)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(18)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards both arguments unchanged to duplicate.
            return duplicate(i1, i2);
        }

        /// <summary>
        /// Used by .NET serialization; there is no state here to restore, so both arguments go to
        /// the base constructor.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected ElementFootnotesDoc(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) : base(p0, p1)
        {
        }

    }
}
