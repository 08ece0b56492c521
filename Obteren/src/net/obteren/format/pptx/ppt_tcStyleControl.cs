/*
 * When a tcStyle element opens, the parser's active handler map becomes ppt_tcStyleMap, so the
 * element's children are dispatched to the handlers registered in that map. Only startElement is
 * overridden.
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
    /// Switches the parser to the table-cell style handler map for this element's children.
    /// </summary>
    internal class ppt_tcStyleControl : PptxControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(1709)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_tcStyleControl()
        {
        }

        [LineNumberTable(new byte[]
		{
			166, 61, 109
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(PptxParser pp, string ln, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            pp.setProcessControl(PptxParser.ppt_tcStyleMap);
        }

        /// <summary>
        /// The static constructor runs the base control's class initialiser before this class is
        /// used.
        /// </summary>
        [HideFromJava]
        static ppt_tcStyleControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
