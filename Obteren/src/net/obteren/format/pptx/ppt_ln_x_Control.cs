/*
 * Selects ppt_ln_x_Map as the parser's process control when a matching element opens. startElement
 * reads no attributes, and no endElement override is declared, so this handler does nothing when
 * the element closes.
 */
using IKVM.Attributes;
using net.obteren.format;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_ln_x_Control : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_ln_x_Control()
        {
            // Runs the base class's static hook before this type's members are used.
            PptxControl.__clinit();
        }

        [LineNumberTable(1310)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_ln_x_Control()
        {
        }

        [LineNumberTable(new byte[] { 164, 174, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Only the process control changes here.
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_ln_x_Map);
        }
    }
}
