/*
 * Switches the parser to ppt_lnMap when a matching element opens. Its endElement override is
 * empty, so the close tag produces no border or line settings here; any effect depends on the
 * handlers reached through that map.
 */
using IKVM.Attributes;
using net.obteren.format;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lnControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lnControl()
        {
            // Runs the base class's static hook before this type is used.
            PptxControl.__clinit();
        }

        [LineNumberTable(4090)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lnControl()
        {
        }

        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        [LineNumberTable(new byte[] { 175, 138, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // The element's attributes are not read here; only the process control changes.
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_lnMap);
        }

        /// <summary>
        /// Empty: closing the element leaves parser state as the children left it.
        /// </summary>
        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
        }
    }
}
