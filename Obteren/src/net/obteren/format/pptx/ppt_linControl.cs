/*
 * Declares ppt_linControl, a PptxControl with an empty startElement override: the element is
 * accepted, its attributes are not read, and parser fields such as the current colour are left as
 * they were.
 */
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_linControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_linControl()
        {
            // Triggers PptxControl's static setup before this subclass runs.
            PptxControl.__clinit();
        }

        [LineNumberTable(3999)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_linControl()
        {
        }

        /// <summary>
        /// Ignores the element entirely.
        /// </summary>
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
        }
    }
}
