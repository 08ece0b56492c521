/*
 * Declares ppt_hueOffControl, a PptxControl with an empty startElement override: the element is
 * taken in, its attributes are not read, and the parser's colour and other state stay as they
 * were.
 */
using IKVM.Attributes;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_hueOffControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_hueOffControl()
        {
            // Calls the base class's static hook so PptxControl is initialised ahead of this
            // subclass.
            PptxControl.__clinit();
        }

        [LineNumberTable(3720)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_hueOffControl()
        {
        }

        /// <summary>
        /// No attribute is read and no parser field is written.
        /// </summary>
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
        }
    }
}
