/*
 * Models the closing tag of a forEach block, as a BaseTag with XML type END_FOREACH and a nesting
 * level held in the inherited level field. Building it from a parsed attribute map rejects the
 * self-contained form by throwing TagException with code 12. Copies come from the copy
 * constructors, reached through duplicate and the Element-typed bridge method. The tag renders
 * three ways: as markup through toTagText with the "</wr:forEach" prefix, as display text through
 * the base toDisplay with a ":forEach]" suffix, and as a debug string that shows the level. The
 * static isEndForEachTag helper also counts the repeat, row-expand and column-expand closing types
 * as forEach ends.
 */
namespace net.obteren.tags
{
    using global::java.lang;
    using global::java.util;
    
    [global::System.Serializable]
    public partial class EndForEachTag : BaseTag
    {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static void __clinit()
        {
        }
        
        /// <summary>
        /// Reads the PROP_DELETE_ROW attribute and returns true only for exactly "true", "1", "on"
        /// or "yes". The comparison is case-sensitive, so "TRUE" or "Yes" gives false, as does any
        /// other value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            79, 
            108})]
        public virtual bool isDeleteRow()
        {
            string s = this.getAttribute(PROP_DELETE_ROW);
            return (s.Equals("true") || s.Equals("1") || s.Equals("on") || s.Equals("yes"));
        }
        
        /// <summary>
        /// Passes the map to the base with type END_FOREACH and a third argument of 0, then stores
        /// nestLevel. When selfContained is true it throws TagException with code 12, naming this
        /// tag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            132, 
            66, 
            107, 
            103, 
            99, 
            110})]
        public EndForEachTag(global::java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors) : 
                base(map, BaseTag.END_FOREACH, 0)
        {
            int dIdx = selfContained ? 1 : 0;

            EndForEachTag _this = this;

            // The level is set before the check, so a thrown TagException carries a tag whose
            // level is already filled in.
            this.level = nestLevel;

            if (dIdx != 0)
            {
                int dIdx0 = 12;

                EndForEachTag this1 = this;

                global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
                throw new TagException(dIdx0, this1);
            }

            return;
        }
        
        /// <summary>
        /// Copies entirely through the base copy constructor and adds no state of its own;
        /// duplicate relies on it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            4, 
            105})]
        internal EndForEachTag(global::net.obteren.tags.EndForEachTag a) : 
                base(a)
        {
        }
        
        /// <summary>
        /// Builds the copy with the one-argument copy constructor, so copyProps and copyBody do not
        /// change the result.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(66)]
        public virtual global::net.obteren.tags.EndForEachTag duplicate(int copyProps, int copyBody)
        {
            return new EndForEachTag(this);
        }
        
        /// <summary>
        /// Copies the base state, calls TRAP.trap(), and then sets level to the given value, so the
        /// copy sits at that nesting depth rather than at the source's depth.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            189, 
            105, 
            101, 
            103})]
        public EndForEachTag(global::net.obteren.tags.EndForEachTag src, int level) : 
                base(src)
        {
            EndForEachTag _this = this;

            global::net.obteren.env.TRAP.trap();
            this.level = level;

            return;
        }
        
        public override string tagNodeName()
        {
            return "End ForEach";
        }
        
        /// <summary>
        /// Always returns -1, and EndRepeatTag overrides it with the same value.
        /// </summary>
        public virtual int getMode()
        {
            return -1;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(92)]
        protected internal override string toText(bool obfuscatePasswords)
        {
            int dIdx = obfuscatePasswords ? 1 : 0;

            // The closing form of the tag is produced by toTagText from the prefix and END_FOREACH. The
            // flag is passed through unchanged.
            return toTagText("</wr:forEach", BaseTag.END_FOREACH, false, dIdx != 0);
        }
        
        /// <summary>
        /// Hands the display type on unchanged to the base two-argument overload, which receives
        /// ":forEach]" as the suffix.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(102)]
        public override string toDisplay(int type)
        {
            return toDisplay(type, ":forEach]");
        }
        
        public override int getXmlType()
        {
            return BaseTag.END_FOREACH;
        }
        
        /// <summary>
        /// Debug form only, with the level in brackets: a tag at level 3 gives
        /// "&lt;/wr:forEach[3]&gt;".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(121)]
        public override string toString()
        {
            return new global::java.lang.StringBuilder().append("</wr:forEach[").append(level).append("]>").toString();
        }
        
        /// <summary>
        /// Matches four closing types: END_FOREACH, END_REPEAT, END_ROWEXPAND and END_COLUMNEXPAND.
        /// An EndRepeatTag's type therefore passes, while END_IF and every other code give false.
        /// </summary>
        public static bool isEndForEachTag(int xmlTagType)
        {
            return ((xmlTagType == BaseTag.END_FOREACH) || (xmlTagType == BaseTag.END_REPEAT) || (xmlTagType == BaseTag.END_ROWEXPAND) || (xmlTagType == BaseTag.END_COLUMNEXPAND));
        }
        
        /// <summary>
        /// Returns the result of duplicate under the Element return type, so code that holds only
        /// an Element can still copy the tag. EndRepeatTag overrides this method so that its copies
        /// keep their own class.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTableAttribute(25)]
        public virtual global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            EndForEachTag _this = this;
            return _this.duplicate(i1, i2);
        }
        
        /// <summary>
        /// A public, writable static array that is filled once in the static constructor with four
        /// literal type codes.
        /// </summary>
        public static int[] END_FOREACH_TAG_TYPES;

        [global::IKVM.Attributes.LineNumberTableAttribute(133)]
        static EndForEachTag()
        {
            BaseTag.__clinit();
            // Calling BaseTag.__clinit first gives the runtime the chance to run any static
            // initialization in BaseTag before this array is assigned.
            global::net.obteren.tags.EndForEachTag.END_FOREACH_TAG_TYPES = new int[] {
                    2, 
                    28, 
                    30, 
                    32};
        }
        
        /// <summary>
        /// Serialization constructor; it hands the info and context to the base and restores
        /// nothing of its own.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected EndForEachTag(global::System.Runtime.Serialization.SerializationInfo _info, global::System.Runtime.Serialization.StreamingContext _context) : 
                base(_info, _context)
        {
        }
    }
}
