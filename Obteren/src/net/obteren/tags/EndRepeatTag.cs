/*
 * Represents the closing tag of a repeat block as a subclass of EndForEachTag, reusing its level
 * handling and copy path. It changes the XML type to END_REPEAT, the markup prefix to
 * "</wr:repeat", the display suffix to ":repeat]", the node name and the debug string. isDeleteRow
 * returns false whatever the attributes hold. The class's only constructors copy an existing
 * EndRepeatTag, and because END_REPEAT is one of the types that EndForEachTag.isEndForEachTag
 * accepts, code that uses that helper treats this tag as a forEach end.
 */
namespace net.obteren.tags
{
    using global::java.lang;
    using global::java.util;
    
    [global::System.Serializable]
    public class EndRepeatTag : EndForEachTag
    {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static void __clinit()
        {
        }
        
        /// <summary>
        /// Resolves to EndForEachTag's internal copy constructor, so all copying happens in the
        /// base classes.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            172, 
            105})]
        internal EndRepeatTag(global::net.obteren.tags.EndRepeatTag a) : 
                base(a)
        {
        }
        
        /// <summary>
        /// Hides the base duplicate with a version that returns EndRepeatTag, so a copy made
        /// through this type keeps the repeat behaviour.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(34)]
        public virtual global::net.obteren.tags.EndRepeatTag duplicate(int copyProps, int copyBody)
        {
            return new EndRepeatTag(this);
        }
        
        /// <summary>
        /// Forwards both arguments to EndForEachTag(src, level), which calls TRAP.trap() and then
        /// sets level to the given value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            168, 
            106})]
        public EndRepeatTag(global::net.obteren.tags.EndRepeatTag src, int level) : 
                base(src, level)
        {
        }
        
        public override string tagNodeName()
        {
            return "End Repeat";
        }
        
        public override int getMode()
        {
            return -1;
        }
        
        /// <summary>
        /// Writes the closing markup with the "&lt;/wr:repeat" prefix and END_REPEAT in place of
        /// the forEach values, and passes the boolean through unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(46)]
        protected internal override string toText(bool obfuscatePasswords)
        {
            int dIdx = obfuscatePasswords ? 1 : 0;

            return toTagText("</wr:repeat", BaseTag.END_REPEAT, false, dIdx != 0);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(50)]
        public override string toDisplay(int type)
        {
            return toDisplay(type, ":repeat]");
        }
        
        public override int getXmlType()
        {
            return BaseTag.END_REPEAT;
        }
        
        /// <summary>
        /// Debug form only: a tag at level 2 gives "&lt;/wr:repeat[2]&gt;".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(58)]
        public override string toString()
        {
            return new global::java.lang.StringBuilder().append("</wr:repeat[").append(level).append("]>").toString();
        }
        
        /// <summary>
        /// Ignores the PROP_DELETE_ROW attribute that the base method reads, so a repeat end never
        /// reports a deleted row.
        /// </summary>
        public override bool isDeleteRow()
        {
            return false;
        }
        
        /// <summary>
        /// Overrides the bridge so that copying through an Element reference yields an EndRepeatTag
        /// built by this class's duplicate, not an EndForEachTag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTableAttribute(19)]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            EndRepeatTag _this = this;
            return _this.duplicate(i1, i2);
        }
        
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        static EndRepeatTag()
        {
            // Calling this static method makes the runtime run EndForEachTag's static constructor
            // first, so END_FOREACH_TAG_TYPES is filled before EndRepeatTag is used.
            EndForEachTag.__clinit();
        }
        
        /// <summary>
        /// Serialization constructor; the base chain restores the state from info and context.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected EndRepeatTag(global::System.Runtime.Serialization.SerializationInfo _info, global::System.Runtime.Serialization.StreamingContext _context) : 
                base(_info, _context)
        {
        }
    }
}
