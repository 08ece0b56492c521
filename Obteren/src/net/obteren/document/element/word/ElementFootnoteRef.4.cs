/*
 * Shows a reference to a footnote by integer id. The element stores only the id. getText looks up
 * the ElementFootnote with that id through findDocHeader on each call and returns its marker.
 * Because the marker itself is not stored, the text follows whichever footnote the header returns
 * for the id, and setId re-points the reference.
 */
using System;
using Serializable = System.SerializableAttribute;

namespace net.obteren.document.element.word
{
    using ElementDisplay = net.obteren.document.element.ElementDisplay;

    [@Serializable]
    public class ElementFootnoteRef : ElementDisplay
    {
        public virtual void setId(int id)
        {
            this.id = id;
        }


        /// <summary>
        /// Copies only the id after base(src); the footnote is not copied, just the number that
        /// finds it.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 178, 105, 108 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteRef(ElementFootnoteRef src) : base(src)
        {
            id = src.id;
        }


        /// <summary>
        /// Returns a new reference made by the copy constructor, pointing at the same footnote id.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(49)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ElementFootnoteRef duplicate(int copyProps, int copyBody)
        {
            return new ElementFootnoteRef(this);
        }


        /// <summary>
        /// The base's parameterless constructor runs, then the id is stored without being checked
        /// against the header.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 168, 104, 103 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ElementFootnoteRef(int id)
        {
            this.id = id;
        }

        public virtual int getId()
        {
            return this.id;
        }


        [global::IKVM.Attributes.LineNumberTable(new byte[] { 23, 114 })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override System.String getText()
        {
            // The lookup happens on every call. getMarker is called on the result with no null
            // check, so getFootnote must return a footnote for this id. For example, id 3 yields
            // the marker of the footnote the header holds for 3.
            ElementFootnote footnote = findDocHeader().getFootnote(this.id);
            return footnote.getMarker();
        }


        public override System.String queryableName()
        {
            return "footnoteref";
        }


        public override int getType()
        {
            return 49;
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

        [global::IKVM.Attributes.HideFromJava]
        protected ElementFootnoteRef(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) : base(p0, p1)
        {
        }

    }
}
