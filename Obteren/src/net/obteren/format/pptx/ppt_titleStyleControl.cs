/*
 * When the title style element opens, dispatch moves to ppt_titleStyleMap, whose handlers process
 * the nested elements. The empty end override leaves the parser state as those children left it.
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
    /// Routes the children of the title style section to the title style handlers. The end handler
    /// does nothing.
    /// </summary>
    internal class ppt_titleStyleControl : PptxControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(2740)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_titleStyleControl()
        {
        }

        [LineNumberTable(new byte[]
		{
			170, 68, 109
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(PptxParser pp, string ln, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            pp.setProcessControl(PptxParser.ppt_titleStyleMap);
        }

        /// <summary>
        /// With an empty override, no end-of-element step from the base control runs for this
        /// element.
        /// </summary>
        internal override void endElement(PptxParser pp, string ln)
        {
        }

        /// <summary>
        /// This static constructor runs the base control's class initialiser first.
        /// </summary>
        [HideFromJava]
        static ppt_titleStyleControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
