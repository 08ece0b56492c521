/*
 * Declares the end counterpart of ElementPermStart, a subclass of ElementPerm that adds no fields
 * of its own. Both ordinary constructors pass their argument straight to ElementPerm, which holds
 * the location and any copied state. duplicate builds its copy through the copy constructor, and
 * getType reports a fixed integer code for the end element.
 */
using System;
using Serializable = System.SerializableAttribute;

namespace net.obteren.document.element.word
{
    [@Serializable]
    public class ElementPermEnd : ElementPerm
    {
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 105 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementPermEnd(ElementPermEnd src) : base(src)
        {
        }


        [global::IKVM.Attributes.LineNumberTable(33)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ElementPermEnd duplicate(int copyProps, int copyBody)
        {
            // The copy is made the same way whatever copyProps and copyBody are, because this
            // class declares no state and ElementPerm's copy constructor handles the rest.
            return new ElementPermEnd(this);
        }


        /// <summary>
        /// location is handed to ElementPerm unchanged; this class stores nothing extra.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 155, 105 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementPermEnd(int location) : base(location)
        {
        }


        public override int getType()
        {
            return 54;
        }



        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Public)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(6)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Returns duplicate's result typed as Element so the copy can be taken through the
            // base type.
            return duplicate(i1, i2);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected ElementPermEnd(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) : base(p0, p1)
        {
        }

    }
}
