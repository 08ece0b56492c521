/*
 * Captures a list-style element as a detached XML fragment and attaches it to the current text
 * box. startElement opens a fragment and selects ppt_lstStyleMap. endElement closes the fragment
 * and passes its root element to TextBox.setLstStyle when parser.shapeOn is a TextBox.
 */
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lstStyleControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lstStyleControl()
        {
            // Runs PptxControl's static hook before this type is used.
            PptxControl.__clinit();
        }

        [LineNumberTable(2684)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lstStyleControl()
        {
        }

        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        [LineNumberTable(new byte[] { 170, 12, 103, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Must come before endFragment in endElement.
            startFragment(parser);
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_lstStyleMap);
        }

        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        [LineNumberTable(new byte[] { 170, 17, 104, 167, 109, 147 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
            // The root element of the returned document is handed on as a whole rather than being
            // turned into properties here.
            TinyDocument tinyDocument = endFragment(parser);
            TinyElement rootElement = tinyDocument.getRootElement();
            // When the current shape is null or is not a TextBox, the fragment is built but then
            // dropped without being stored.
            if (parser.shapeOn is TextBox)
            {
                ((TextBox)parser.shapeOn).setLstStyle(rootElement);
            }
        }
    }
}
