/*
 * Table-cell text style elements are handled by switching dispatch. When the element opens, the
 * parser takes ppt_tcTxStyleMap as its handler map, and the nested tags are handled by the entries
 * in that map. Only startElement is overridden.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.format;
using net.obteren.util.xml;
using ikvm.runtime;

namespace net.obteren.format.pptx
{
    #line hidden

    /// <summary>
    /// Switches the parser to the table-cell text style handler map for this element's children.
    /// </summary>
    internal class ppt_tcTxStyleControl : PptxControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(1703)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_tcTxStyleControl()
        {
        }

        [LineNumberTable(new byte[]
		{
			166, 55, 109
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(PptxParser pp, string ln, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            pp.setProcessControl(PptxParser.ppt_tcTxStyleMap);
        }

        /// <summary>
        /// This static constructor runs the base control's class initialiser first.
        /// </summary>
        [HideFromJava]
        static ppt_tcTxStyleControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
