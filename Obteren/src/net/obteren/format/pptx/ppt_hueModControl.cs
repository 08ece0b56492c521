/*
 * Declares ppt_hueModControl, a PptxControl whose startElement override is empty, so a matching
 * element is accepted and both its name and its attributes are ignored, leaving the parser state
 * unchanged.
 */
using IKVM.Attributes;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_hueModControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_hueModControl()
        {
            // Triggers PptxControl's static hook first so the base type is set up before this one.
            PptxControl.__clinit();
        }

        [LineNumberTable(3715)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_hueModControl()
        {
        }

        /// <summary>
        /// Empty body: neither the val attribute nor any other attribute is read here.
        /// </summary>
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
        }
    }
}
