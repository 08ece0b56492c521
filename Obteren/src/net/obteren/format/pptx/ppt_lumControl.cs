/*
 * Declares ppt_lumControl, a PptxControl whose startElement override is empty, so a matching
 * element is accepted while its attributes are left unread and the parser's current colour is left
 * unchanged.
 */
using IKVM.Attributes;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lumControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lumControl()
        {
            // Triggers the base class's static hook first.
            PptxControl.__clinit();
        }

        [LineNumberTable(3735)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lumControl()
        {
        }

        /// <summary>
        /// No attribute is read and no parser field is changed.
        /// </summary>
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
        }
    }
}
