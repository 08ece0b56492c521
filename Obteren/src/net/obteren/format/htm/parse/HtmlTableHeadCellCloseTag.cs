/*
 * Represents the closing tag of a table header cell as a kind of table-cell close tag, so code
 * that works on HtmlTableCellCloseTag also accepts it. It differs from its base only in always
 * passing the name "th".
 */
namespace net.obteren.format.htm.parse {
    using System;
    
    
    [global::System.SerializableAttribute()]
    [global::IKVM.Attributes.SourceFileAttribute("HtmlTokenizer.java")]
    internal class HtmlTableHeadCellCloseTag : global::net.obteren.format.htm.parse.HtmlTableCellCloseTag {
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        public static void __clinit() {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(2243)]
        public HtmlTableHeadCellCloseTag() : 
                base("th") {
        }

        [global::IKVM.Attributes.HideFromJavaAttribute()]
        static HtmlTableHeadCellCloseTag() {
            // Runs the table-cell close tag's __clinit when this type is first initialised, so
            // that base's static setup happens first.
            net.obteren.format.htm.parse.HtmlTableCellCloseTag.__clinit();
        }
        
        /// <summary>
        /// Deserialization constructor; it adds no fields of its own, so the base restores all
        /// state.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected HtmlTableHeadCellCloseTag(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
    }
}
