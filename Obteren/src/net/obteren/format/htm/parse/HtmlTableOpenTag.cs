/*
 * Represents the opening tag of a table and filters what may be nested in it. The constructor
 * fixes the name "table" and forwards its string argument to HtmlOpenTag. The addElement override
 * drops text elements, so only non-text children, such as row tags, reach the base's addElement.
 * The rest of the file is static-initialiser and serialization plumbing.
 */
namespace net.obteren.format.htm.parse {
    using System;
    
    
    [global::System.SerializableAttribute()]
    [global::IKVM.Attributes.SourceFileAttribute("HtmlTokenizer.java")]
    internal class HtmlTableOpenTag : global::net.obteren.format.htm.parse.HtmlOpenTag {
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        public static void __clinit() {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                167,
                221,
                110})]
        public HtmlTableOpenTag(string param) : 
                base("table", param) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                167,
                225,
                104,
                97,
                105})]
        public override void addElement(net.obteren.format.htm.parse.HtmlElement param) {
            // The is test also matches subclasses of HtmlTextElement; a null param fails it and
            // falls through to base.addElement.
            if (param is net.obteren.format.htm.parse.HtmlTextElement) {
                // Returns without storing the element anywhere, so the text is lost for this
                // table.
                return;
            }
            base.addElement(param);
        }

        [global::IKVM.Attributes.HideFromJavaAttribute()]
        static HtmlTableOpenTag() {
            // Runs HtmlOpenTag's __clinit when this type is first initialised, so the base's
            // static setup comes first.
            net.obteren.format.htm.parse.HtmlOpenTag.__clinit();
        }
        
        /// <summary>
        /// Deserialization constructor; all state is restored by the base constructor.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected HtmlTableOpenTag(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
    }
}
