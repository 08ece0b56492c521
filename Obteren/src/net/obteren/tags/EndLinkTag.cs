/*
 * Models the closing marker of a link block. It is built from an attribute map and a nesting
 * level, it refuses a self-closed form, and it turns itself back into closing text, display text
 * or a debug string. Copies come from duplicate, which wraps the internal copy constructor, or
 * from the constructor that takes a level and replaces the copied one. The Element-returning
 * method forwards to duplicate, so code that handles plain elements still receives an EndLinkTag.
 */
namespace net.obteren.tags
{
    using global::java.lang;
    using global::java.util;
    
    /// <summary>
    /// Closes a link block. A self-closed end is always rejected, even when errors are ignored.
    /// </summary>
    [global::System.Serializable]
    public class EndLinkTag : BaseTag
    {
        /// <summary>
        /// This method has no body. Under C# rules for static members, calling it only makes sure
        /// that the static constructor below has run, and that constructor runs BaseTag.__clinit.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static void __clinit()
        {
        }
        
        /// <summary>
        /// The base receives the map with END_LINK as the type and 0 as the third argument. Only
        /// the self-closed flag decides whether construction fails.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            133, 
            130, 
            107, 
            103, 
            99, 
            110})]
        public EndLinkTag(global::java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors) : 
                base(map, BaseTag.END_LINK, 0)
        {
            int dIdx = selfContained ? 1 : 0;

            EndLinkTag _this = this;

            // The level is stored before the check, so the tag handed to TagException already
            // carries its nesting level.
            this.level = nestLevel;

            // ignoreErrors is not consulted here, so a self-closed link end always throws.
            if (dIdx != 0)
            {
                int dIdx0 = 12;

                EndLinkTag this1 = this;

                global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
                // Error code 12, shared by all rejected self-closed end tags.
                throw new TagException(dIdx0, this1);
            }

            return;
        }
        
        /// <summary>
        /// duplicate uses this copy constructor. All state, including the level, comes from the
        /// BaseTag copy constructor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            2, 
            105})]
        internal EndLinkTag(global::net.obteren.tags.EndLinkTag a) : 
                base(a)
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(64)]
        public virtual global::net.obteren.tags.EndLinkTag duplicate(int copyProps, int copyBody)
        {
            // Ignores both arguments and returns a full copy.
            return new EndLinkTag(this);
        }
        
        /// <summary>
        /// This copies src like the internal copy constructor and then applies the new level. For
        /// example, level 3 on a copy of a level 1 tag gives a level 3 tag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            187, 
            105, 
            101, 
            103})]
        public EndLinkTag(global::net.obteren.tags.EndLinkTag src, int level) : 
                base(src)
        {
            EndLinkTag _this = this;

            global::net.obteren.env.TRAP.trap();
            // The new level replaces the one copied from src.
            this.level = level;

            return;
        }
        
        /// <summary>
        /// This is the readable name of the node, separate from the closing text that toText
        /// builds.
        /// </summary>
        public override string tagNodeName()
        {
            return "End Link";
        }
        
        /// <summary>
        /// It is declared virtual rather than override, so this -1 starts a new method here instead
        /// of replacing one from BaseTag.
        /// </summary>
        public virtual int getMode()
        {
            return -1;
        }
        
        /// <summary>
        /// Builds the end marker text by passing the link prefix, END_LINK and a false flag to the
        /// inherited toTagText helper.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(90)]
        protected internal override string toText(bool obfuscatePasswords)
        {
            int dIdx = obfuscatePasswords ? 1 : 0;

            // Closing link text comes from toTagText with type 4.
            return toTagText("</wr:link", BaseTag.END_LINK, false, dIdx != 0);
        }
        
        /// <summary>
        /// Delegates to the two-argument toDisplay overload and supplies ":link]" as the closing
        /// suffix for this tag kind.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(100)]
        public override string toDisplay(int type)
        {
            return toDisplay(type, ":link]");
        }
        
        public override int getXmlType()
        {
            // Must match the type 4 passed to the base constructor.
            return BaseTag.END_LINK;
        }
        
        /// <summary>
        /// Unlike the bracketed debug form of the if, switch and forEach ends, this one puts a
        /// space before the level and uses no brackets.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(119)]
        public override string toString()
        {
            // Debug form, for example "</wr:link 2>" for level 2.
            return new global::java.lang.StringBuilder().append("</wr:link ").append(level).append(">").toString();
        }
        
        /// <summary>
        /// This is a public bridge with an Element return type. The arguments pass through
        /// unchanged, and duplicate ignores them.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTableAttribute(25)]
        public virtual global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            EndLinkTag _this = this;
            // Returns the typed duplicate as an Element.
            return _this.duplicate(i1, i2);
        }
        
        /// <summary>
        /// Triggers BaseTag's static hook before any EndLinkTag member is used.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        static EndLinkTag()
        {
            BaseTag.__clinit();
        }
        
        /// <summary>
        /// This is the deserialization constructor. The class declares no fields, so the base
        /// restores everything.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected EndLinkTag(global::System.Runtime.Serialization.SerializationInfo _info, global::System.Runtime.Serialization.StreamingContext _context) : 
                base(_info, _context)
        {
        }
    }
}
