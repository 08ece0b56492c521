/*
 * Represents the closing tag of a table as a fixed token: it carries only the tag name "table",
 * handed to the HtmlCloseTag base, and adds no behaviour beyond a static initialiser hook and
 * serialization support.
 */
namespace net.obteren.format.htm.parse {
    using System;
    
    
    [global::System.SerializableAttribute()]
    [global::IKVM.Attributes.SourceFileAttribute("HtmlTokenizer.java")]
    internal class HtmlTableCloseTag : global::net.obteren.format.htm.parse.HtmlCloseTag {
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        public static void __clinit() {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                167,
                234,
                109})]
        public HtmlTableCloseTag() : 
                base("table") {
        }

        [global::IKVM.Attributes.HideFromJavaAttribute()]
        static HtmlTableCloseTag() {
            // Runs the base type's __clinit when this type is first initialised, so whatever that
            // method sets up for the base is in place before this class is used.
            net.obteren.format.htm.parse.HtmlCloseTag.__clinit();
        }
        
        /// <summary>
        /// Deserialization constructor that serialization under SerializableAttribute looks for;
        /// all state is restored by the base constructor.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected HtmlTableCloseTag(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
    }
}
