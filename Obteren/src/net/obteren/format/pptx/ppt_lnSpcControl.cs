/*
 * Switches the parser to ppt_spcNEXTMap when a matching element opens. startElement reads no
 * attributes, and no endElement override is declared here, so the close tag falls through to
 * whatever PptxControl provides.
 */
using IKVM.Attributes;
using net.obteren.format;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lnSpcControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lnSpcControl()
        {
            // Runs the base class's static hook before this subclass is used.
            PptxControl.__clinit();
        }

        [LineNumberTable(2845)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lnSpcControl()
        {
        }

        [LineNumberTable(new byte[] { 170, 173, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Only the process control changes; the element's own attributes are not read.
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_spcNEXTMap);
        }
    }
}
