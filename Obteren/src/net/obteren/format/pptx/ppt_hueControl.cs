/*
 * Declares ppt_hueControl, a PptxControl whose startElement override has an empty body, so a
 * matching element is accepted while its name and attributes go unread; no endElement override is
 * declared here.
 */
using IKVM.Attributes;
using java.lang;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFile("PptxControl.java")]
    internal class ppt_hueControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_hueControl()
        {
            // Runs the base class's static hook before any member of this type is used.
            PptxControl.__clinit();
        }

        [LineNumberTable(3710)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_hueControl()
        {
        }

        /// <summary>
        /// Reads nothing from the parser or attributes and changes no parser state.
        /// </summary>
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
        }
    }
}
