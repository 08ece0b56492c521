/*
 * Declares ppt_latinControl, a PptxControl whose startElement override is empty, so a matching
 * element is accepted while its name and attributes, including any typeface value, are left
 * unread.
 */
using IKVM.Attributes;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_latinControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_latinControl()
        {
            // Runs PptxControl's static hook so the base class is initialised first.
            PptxControl.__clinit();
        }

        [LineNumberTable(2851)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_latinControl()
        {
        }

        /// <summary>
        /// No attribute is read and the parser state stays the same.
        /// </summary>
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
        }
    }
}
