/*
 * Represents the opening tag of a table header cell as a kind of table-cell open tag, so code that
 * handles HtmlTableCellOpenTag also takes it. It pins the tag name to "th" and forwards its single
 * string argument to that base unchanged.
 */
namespace net.obteren.format.htm.parse {
    using System;
    
    
    [global::System.SerializableAttribute()]
    [global::IKVM.Attributes.SourceFileAttribute("HtmlTokenizer.java")]
    internal class HtmlTableHeadCellOpenTag : global::net.obteren.format.htm.parse.HtmlTableCellOpenTag {
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        public static void __clinit() {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(2239)]
        public HtmlTableHeadCellOpenTag(string param) : 
                base("th", param) {
        }

        [global::IKVM.Attributes.HideFromJavaAttribute()]
        static HtmlTableHeadCellOpenTag() {
            // Runs the table-cell open tag's __clinit when this type is first initialised, ahead
            // of any use of this class.
            net.obteren.format.htm.parse.HtmlTableCellOpenTag.__clinit();
        }
        
        /// <summary>
        /// Deserialization constructor; all state is restored by the base constructor.
        /// </summary>
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        protected HtmlTableHeadCellOpenTag(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
    }
}
