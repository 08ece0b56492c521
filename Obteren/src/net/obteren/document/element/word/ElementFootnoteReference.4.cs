/*
 * Shows a footnote reference that carries an integer id and a BoolProperty named customMarkFollow.
 * getText resolves the id through findDocHeader to an ElementFootnote and returns its marker. Two
 * references are equal when they have the same runtime type, the same customMarkFollow value and
 * the same id. hashCode combines those same two values.
 */
using System;
using Serializable = System.SerializableAttribute;

namespace net.obteren.document.element.word
{
    using ElementDisplay = net.obteren.document.element.ElementDisplay;

    [@Serializable]
    public class ElementFootnoteReference : ElementDisplay
    {
        public virtual int getId()
        {
            return this.id;
        }


        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 185, 233, 46, 235, 83, 115, 108 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteReference(ElementFootnoteReference src, int copyBody) : base(src)
        {
            // Each copy gets its own BoolProperty filled from the source's by assign, instead of
            // sharing the source's property object.
            customMarkFollow = new net.obteren.document.BoolProperty();
            // The second argument, 47, is the same value getType returns for this class.
            customMarkFollow.assign(src.customMarkFollow, 47);
            id = src.id;
        }


        [global::IKVM.Attributes.LineNumberTable(57)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ElementFootnoteReference duplicate(int copyProps, int copyBody)
        {
            // Returns a new reference made by the copy constructor, with its own customMarkFollow
            // object and the same id.
            return new ElementFootnoteReference(this, copyBody);
        }


        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 175, 232, 56, 235, 73, 103 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteReference(int refId)
        {
            // A new reference starts with a fresh BoolProperty, so getCustomMarkFollow, equals and
            // hashCode always have an object to read.
            customMarkFollow = new net.obteren.document.BoolProperty();
            id = refId;
        }


        [global::IKVM.Attributes.LineNumberTable(new byte[] { 15, 114 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override System.String getText()
        {
            // The id is resolved on each call, and getMarker is called without a null check, so
            // the header must return a footnote for this id.
            ElementFootnote footnote = findDocHeader().getFootnote(id);
            return footnote.getMarker();
        }


        public virtual net.obteren.document.BoolProperty getCustomMarkFollow()
        {
            return this.customMarkFollow;
        }


        public virtual void setId(int id)
        {
            this.id = id;
        }


        public override System.String queryableName()
        {
            return "footnotereference";
        }


        public override int getType()
        {
            return 47;
        }


        [global::IKVM.Attributes.LineNumberTable(new byte[] { 62, 102, 147, 135, 122, 144 })]
        public override bool equals(System.Object o)
        {
            if (this == o)
                return true;
            // Null, or an object of any other runtime type (subclasses included), is unequal.
            if (o == null || !ReferenceEquals(GetType(), o.GetType()))
                return false;

            ElementFootnoteReference that = (ElementFootnoteReference) o;

            // Only the flag value and the id are compared; inherited state plays no part.
            if (customMarkFollow.getValue() != that.customMarkFollow.getValue())
                return false;
            if (id != that.id)
                return false;

            return true;
        }


        [global::IKVM.Attributes.LineNumberTable(124)]
        public override int hashCode()
        {
            // The flag adds 31 when true and 0 when false, then the id is added. Flag true with id
            // 3 gives 34, and flag false with id 3 gives 3. Equal references always get equal
            // hashes, since both methods read the same two values.
            int result = (customMarkFollow.getValue() ? 31 : 0);
            result = result + id;
            return result;
        }



        /// <summary>
        /// Forwards i1 as copyProps and i2 as copyBody to duplicate.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Public)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(23)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected ElementFootnoteReference(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) : base(p0, p1)
        {
        }

    }
}
