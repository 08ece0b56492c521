/*
 * Represents the closing marker of a rowExpand block as a specialised forEach end. Construction,
 * level handling and the attribute-based isDeleteRow all come from EndForEachTag, while this class
 * supplies its own name, XML type, closing text and debug string. Its type is among those
 * isEndForEachTag accepts, so code that groups forEach-style ends treats it as one. Copies go
 * through this class's duplicate, so they keep the EndRowExpandTag type, and the Element-typed
 * method forwards to that duplicate.
 */
namespace net.obteren.tags
{
    using global::java.lang;
    using global::java.util;
    
    /// <summary>
    /// Closes a rowExpand block. It inherits forEach end behaviour, including the attribute-based
    /// isDeleteRow.
    /// </summary>
    [global::System.Serializable]
    public class EndRowExpandTag : EndForEachTag
    {
        /// <summary>
        /// This method is empty. Under C# static member rules, invoking it only makes sure that
        /// this class's static constructor has run.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static void __clinit()
        {
        }
        
        /// <summary>
        /// All state is copied through the EndForEachTag copy constructor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            169, 
            105})]
        internal EndRowExpandTag(global::net.obteren.tags.EndRowExpandTag a) : 
                base(a)
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(31)]
        public virtual global::net.obteren.tags.EndRowExpandTag duplicate(int copyProps, int copyBody)
        {
            // This override keeps copies typed as EndRowExpandTag.
            return new EndRowExpandTag(this);
        }
        
        /// <summary>
        /// The EndForEachTag constructor sets the given level after copying the source.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            165, 
            106})]
        public EndRowExpandTag(global::net.obteren.tags.EndRowExpandTag src, int level) : 
                base(src, level)
        {
        }
        
        /// <summary>
        /// Overrides the forEach end name. The value is the label for this node, not template
        /// syntax.
        /// </summary>
        public override string tagNodeName()
        {
            return "End Row Expand";
        }
        
        /// <summary>
        /// Overrides EndForEachTag.getMode with the same -1, so the result does not change for this
        /// subclass.
        /// </summary>
        public override int getMode()
        {
            return -1;
        }
        
        /// <summary>
        /// Reached through the BaseTag override chain. It replaces the parent's forEach closing
        /// text with the rowExpand prefix and END_ROWEXPAND.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(43)]
        protected internal override string toText(bool obfuscatePasswords)
        {
            int dIdx = obfuscatePasswords ? 1 : 0;

            // Passes type 30 to toTagText.
            return toTagText("</wr:rowExpand", BaseTag.END_ROWEXPAND, false, dIdx != 0);
        }
        
        /// <summary>
        /// Uses the same two-argument display helper as the parent, with ":rowExpand]" as the
        /// suffix.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(47)]
        public override string toDisplay(int type)
        {
            return toDisplay(type, ":rowExpand]");
        }
        
        public override int getXmlType()
        {
            // 30 is listed in END_FOREACH_TAG_TYPES, so isEndForEachTag treats this tag as a
            // forEach end.
            return BaseTag.END_ROWEXPAND;
        }
        
        /// <summary>
        /// The level comes from the shared level field that the EndForEachTag constructors set.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(55)]
        public override string toString()
        {
            // Debug form, for example "</wr:rowExpand[4]>" for level 4.
            return new global::java.lang.StringBuilder().append("</wr:rowExpand[").append(level).append("]>").toString();
        }
        
        /// <summary>
        /// This override is needed because this class's duplicate is a new virtual method, not an
        /// override. Without it, the inherited forwarder would reach EndForEachTag.duplicate and
        /// return a plain EndForEachTag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTableAttribute(16)]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            EndRowExpandTag _this = this;
            // Returns the rowExpand copy as an Element.
            return _this.duplicate(i1, i2);
        }
        
        /// <summary>
        /// Calling EndForEachTag.__clinit makes sure, by C# rules, that EndForEachTag's static
        /// constructor has filled END_FOREACH_TAG_TYPES before this class is used.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        static EndRowExpandTag()
        {
            // Calls the parent's static hook before this class is used.
            EndForEachTag.__clinit();
        }
        
        /// <summary>
        /// Deserialization passes straight to the EndForEachTag constructor, and this class adds no
        /// fields of its own.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected EndRowExpandTag(global::System.Runtime.Serialization.SerializationInfo _info, global::System.Runtime.Serialization.StreamingContext _context) : 
                base(_info, _context)
        {
        }
    }
}
