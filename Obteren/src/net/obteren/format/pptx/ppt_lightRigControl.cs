/*
 * Switches the parser's process control when a matching element opens: startElement selects
 * ppt_lightRigMap and reads no attributes, and no endElement override is declared here.
 */
using IKVM.Attributes;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lightRigControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lightRigControl()
        {
            // Runs the base class's static hook before this type is used.
            PptxControl.__clinit();
        }

        [LineNumberTable(3849)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lightRigControl()
        {
        }

        [LineNumberTable(new byte[] { 174, 153, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // The element's own attributes are ignored; only the process control changes, to
            // ppt_lightRigMap.
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_lightRigMap);
        }
    }
}
