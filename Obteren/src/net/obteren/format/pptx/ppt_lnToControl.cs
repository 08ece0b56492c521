/*
 * Selects ppt_pathChildrenMap when a matching element opens. The element's attributes are not
 * read, and endElement has an empty body, so any effect comes from the handlers reached through
 * that map.
 */
using IKVM.Attributes;
using net.obteren.format;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lnToControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lnToControl()
        {
            // Triggers PptxControl's static setup ahead of this type.
            PptxControl.__clinit();
        }

        [LineNumberTable(4055)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lnToControl()
        {
        }

        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        [LineNumberTable(new byte[] { 175, 103, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // The attributes passed in are ignored; only the process control changes.
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_pathChildrenMap);
        }

        /// <summary>
        /// Nothing happens on close; parser state stays as the children left it.
        /// </summary>
        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
        }
    }
}
