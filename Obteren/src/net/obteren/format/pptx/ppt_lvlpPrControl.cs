/*
 * Selects ppt_lvlpPrMap as the parser's process control when a matching element opens. The
 * element's attributes are not read, and endElement has an empty body, so any paragraph settings
 * come from the handlers reached through that map.
 */
using IKVM.Attributes;
using net.obteren.format;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lvlpPrControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lvlpPrControl()
        {
            // Triggers PptxControl's static setup before this subclass is used.
            PptxControl.__clinit();
        }

        [LineNumberTable(2715)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lvlpPrControl()
        {
        }

        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        [LineNumberTable(new byte[] { 170, 43, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Only the process control changes; the element's attributes are ignored.
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_lvlpPrMap);
        }

        /// <summary>
        /// Empty close handler; closing the element leaves parser state as the children left it.
        /// </summary>
        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
        }
    }
}
