/*
 * Declares ppt_lumOffControl, a PptxControl with an empty startElement override: a matching
 * element is accepted, its val and other attributes go unread, and parser.colorOn stays as it was.
 */
using IKVM.Attributes;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lumOffControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lumOffControl()
        {
            // Runs the base class's static hook ahead of this type.
            PptxControl.__clinit();
        }

        [LineNumberTable(3752)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lumOffControl()
        {
        }

        /// <summary>
        /// Nothing is read and no state changes.
        /// </summary>
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
        }
    }
}
