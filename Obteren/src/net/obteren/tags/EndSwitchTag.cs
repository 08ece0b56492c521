/*
 * Models the closing marker of a switch block. It is built from an attribute map and a nesting
 * level, checks for a self-closed form, and renders itself as closing text, display text or a
 * debug string. A self-closed end throws TagException with code 12 unless ignoreErrors is true, in
 * which case a normal tag is built. The level is written before that check, so the exception sees
 * it. Copies come through duplicate, which wraps the internal copy constructor, and the
 * Element-typed method forwards to duplicate for generic element code.
 */
namespace net.obteren.tags
{
    using global::java.lang;
    using global::java.util;
    
    /// <summary>
    /// Closes a switch block. A self-closed form is tolerated only when errors are ignored.
    /// </summary>
    [global::System.Serializable]
    public class EndSwitchTag : BaseTag
    {
        /// <summary>
        /// This method is empty. By C# static member rules, calling it only makes sure that the
        /// static constructor has run.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static void __clinit()
        {
        }
        
        /// <summary>
        /// Worked cases: selfContained true with ignoreErrors false throws. True with true, or
        /// false with either value, returns a tag at nestLevel.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            133, 
            133, 
            108, 
            103, 
            102, 
            110})]
        public EndSwitchTag(global::java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors) : 
                base(map, BaseTag.END_SWITCH, 0)
        {
            // Flags are converted to ints; 0 means false.
            int dIdx = selfContained ? 1 : 0;

            int dIdx0 = ignoreErrors ? 1 : 0;

            EndSwitchTag _this = this;

            // The level is set before any throw, so the exception carries it.
            this.level = nestLevel;

            // Throws only when the tag is self-closed and errors are not ignored.
            if ((dIdx != 0) && (dIdx0 == 0))
            {
                int dIdx1 = 12;

                EndSwitchTag this1 = this;

                global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
                // Error code 12, the same as for the other end tags.
                throw new TagException(dIdx1, this1);
            }

            return;
        }
        
        /// <summary>
        /// duplicate uses this copy constructor. The class has no fields of its own, so all state,
        /// including the level, comes from the BaseTag copy constructor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            2, 
            105})]
        internal EndSwitchTag(global::net.obteren.tags.EndSwitchTag a) : 
                base(a)
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(64)]
        public virtual global::net.obteren.tags.EndSwitchTag duplicate(int copyProps, int copyBody)
        {
            // Both arguments are ignored; the copy is taken from the base copy constructor.
            return new EndSwitchTag(this);
        }
        
        /// <summary>
        /// Takes an EndIfTag as the source and copies it through the BaseTag copy constructor. The
        /// level argument then replaces the copied level.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            187, 
            105, 
            101, 
            103})]
        public EndSwitchTag(global::net.obteren.tags.EndIfTag src, int level) : 
                base(src)
        {
            EndSwitchTag _this = this;

            global::net.obteren.env.TRAP.trap();
            // The given level replaces the copied one.
            this.level = level;

            return;
        }
        
        /// <summary>
        /// This is the label for the node, separate from the closing text that toText builds.
        /// </summary>
        public override string tagNodeName()
        {
            return "End Switch";
        }
        
        /// <summary>
        /// It is declared virtual, not override, so this -1 begins a new method chain here rather
        /// than replacing one in BaseTag.
        /// </summary>
        public virtual int getMode()
        {
            return -1;
        }
        
        /// <summary>
        /// Passes the switch prefix, END_SWITCH and a false flag to the inherited toTagText helper.
        /// The password flag is forwarded unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(90)]
        protected internal override string toText(bool obfuscatePasswords)
        {
            int dIdx = obfuscatePasswords ? 1 : 0;

            // Produces the closing switch text through toTagText.
            return toTagText("</wr:switch", BaseTag.END_SWITCH, false, dIdx != 0);
        }
        
        /// <summary>
        /// Delegates to the two-argument toDisplay overload with ":switch]" as the suffix for this
        /// tag kind.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(100)]
        public override string toDisplay(int type)
        {
            return toDisplay(type, ":switch]");
        }
        
        public override int getXmlType()
        {
            // Must match the type 22 given to the base constructor.
            return BaseTag.END_SWITCH;
        }
        
        /// <summary>
        /// Reads the level field set by the constructors. For a self-closed tag built with
        /// ignoreErrors true, the level is still nestLevel.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(119)]
        public override string toString()
        {
            // Debug form, for example "</wr:switch[2]>" for level 2.
            return new global::java.lang.StringBuilder().append("</wr:switch[").append(level).append("]>").toString();
        }
        
        /// <summary>
        /// This is a bridge with an Element return type. duplicate ignores its arguments, so i1 and
        /// i2 have no effect on the copy.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTableAttribute(25)]
        public virtual global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            EndSwitchTag _this = this;
            // Returns the switch copy as an Element for generic callers.
            return _this.duplicate(i1, i2);
        }
        
        /// <summary>
        /// Triggers BaseTag's static hook before any EndSwitchTag member is used.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        static EndSwitchTag()
        {
            BaseTag.__clinit();
        }
        
        /// <summary>
        /// This is the deserialization constructor. The class declares no fields, so the base
        /// restores all state.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected EndSwitchTag(global::System.Runtime.Serialization.SerializationInfo _info, global::System.Runtime.Serialization.StreamingContext _context) : 
                base(_info, _context)
        {
        }
    }
}
