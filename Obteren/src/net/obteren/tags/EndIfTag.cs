/*
 * Models the closing tag of an if block, as a BaseTag with XML type END_IF and a nesting level
 * kept in the inherited level field. Unlike the forEach end tag, its map constructor throws
 * TagException code 12 for the self-contained form only when ignoreErrors is false. Copies are
 * made through the copy constructors, which duplicate and the Element-typed bridge method reach.
 * It renders as markup through toTagText with the "</wr:if" prefix, as display text with the
 * ":if]" suffix, and as a debug string that shows the level. isDeleteRow reads the PROP_DELETE_ROW
 * attribute against a fixed set of words.
 */
namespace net.obteren.tags
{
    using global::java.lang;
    using global::java.util;
    
    [global::System.Serializable]
    public class EndIfTag : BaseTag
    {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static void __clinit()
        {
        }
        
        /// <summary>
        /// Returns true only when the PROP_DELETE_ROW attribute is exactly "true", "1", "on" or
        /// "yes". Matching is case-sensitive, so "On" gives false.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            7, 
            108})]
        public virtual bool isDeleteRow()
        {
            string s = this.getAttribute(PROP_DELETE_ROW);
            return (s.Equals("true") || s.Equals("1") || s.Equals("on") || s.Equals("yes"));
        }
        
        /// <summary>
        /// Passes the map to the base with type END_IF and 0, then stores nestLevel. With
        /// selfContained true and ignoreErrors false it throws TagException code 12. With both true
        /// it raises no error and returns a usable tag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            133, 
            165, 
            107, 
            103, 
            102, 
            110})]
        public EndIfTag(global::java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors) : 
                base(map, BaseTag.END_IF, 0)
        {
            int dIdx = selfContained ? 1 : 0;

            int dIdx0 = ignoreErrors ? 1 : 0;

            EndIfTag _this = this;

            this.level = nestLevel;

            // Trace: selfContained=true and ignoreErrors=false give dIdx=1 and dIdx0=0, so the
            // condition holds and the exception is thrown; ignoreErrors=true makes dIdx0=1 and
            // skips it.
            if ((dIdx != 0) && (dIdx0 == 0))
            {
                int dIdx1 = 12;

                EndIfTag this1 = this;

                global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
                throw new TagException(dIdx1, this1);
            }

            return;
        }
        
        /// <summary>
        /// Copies only through the base copy constructor, and duplicate builds every copy with it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            3, 
            105})]
        internal EndIfTag(global::net.obteren.tags.EndIfTag a) : 
                base(a)
        {
        }
        
        /// <summary>
        /// Always uses the one-argument copy constructor, so the two int arguments have no effect
        /// on the copy.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(70)]
        public virtual global::net.obteren.tags.EndIfTag duplicate(int copyProps, int copyBody)
        {
            return new EndIfTag(this);
        }
        
        /// <summary>
        /// Copies the base state, calls TRAP.trap(), and then overwrites level with the argument,
        /// so the copy can sit at a different nesting depth than the source.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 
            188, 
            105, 
            101, 
            103})]
        public EndIfTag(global::net.obteren.tags.EndIfTag src, int level) : 
                base(src)
        {
            EndIfTag _this = this;

            global::net.obteren.env.TRAP.trap();
            this.level = level;

            return;
        }
        
        public override string tagNodeName()
        {
            return "End If";
        }
        
        /// <summary>
        /// Returns the constant -1 no matter what the tag holds.
        /// </summary>
        public virtual int getMode()
        {
            return -1;
        }
        
        /// <summary>
        /// Produces the closing markup from the "&lt;/wr:if" prefix and END_IF. The boolean goes to
        /// toTagText with the same value it came in with, and the third argument is fixed at false.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute("net.obteren.tags.TagException")]
        [global::IKVM.Attributes.LineNumberTableAttribute(96)]
        protected internal override string toText(bool obfuscatePasswords)
        {
            int dIdx = obfuscatePasswords ? 1 : 0;

            return toTagText("</wr:if", BaseTag.END_IF, false, dIdx != 0);
        }
        
        /// <summary>
        /// Passes the display type through unchanged with the ":if]" suffix to the base
        /// two-argument toDisplay.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(106)]
        public override string toDisplay(int type)
        {
            return toDisplay(type, ":if]");
        }
        
        public override int getXmlType()
        {
            return BaseTag.END_IF;
        }
        
        /// <summary>
        /// Debug text that shows the nesting level: a tag at level 0 gives "&lt;/wr:if[0]&gt;".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(125)]
        public override string toString()
        {
            return new global::java.lang.StringBuilder().append("</wr:if[").append(level).append("]>").toString();
        }
        
        /// <summary>
        /// Exposes duplicate under the Element return type so generic element code can copy this
        /// tag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTableAttribute(25)]
        public virtual global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            EndIfTag _this = this;
            return _this.duplicate(i1, i2);
        }
        
        /// <summary>
        /// Invokes BaseTag.__clinit before any EndIfTag static use, giving the runtime the chance
        /// to run BaseTag's static setup first.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        static EndIfTag()
        {
            BaseTag.__clinit();
        }
        
        /// <summary>
        /// Serialization constructor; the base restores all state from info and context.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected EndIfTag(global::System.Runtime.Serialization.SerializationInfo _info, global::System.Runtime.Serialization.StreamingContext _context) : 
                base(_info, _context)
        {
        }
    }
}
