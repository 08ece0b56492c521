/*
 * Selects ppt_styleChildrenMap as the parser's process control when a matching element opens. The
 * element's attributes are not read, and its endElement override is empty, so closing the element
 * changes no parser field in this handler.
 */
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lnRefControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lnRefControl()
        {
            // Ensures PptxControl's static hook runs first.
            PptxControl.__clinit();
        }

        [LineNumberTable(2622)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lnRefControl()
        {
        }

        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        [LineNumberTable(new byte[] { 169, 206, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Any attributes on the element are ignored.
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_styleChildrenMap);
        }

        /// <summary>
        /// Declared to throw TinyException and TemplateParseException, but the body is empty.
        /// </summary>
        [Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
        }
    }
}
