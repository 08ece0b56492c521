/*
 * Opens and closes a table row while a graphic frame's table is being parsed. startElement records
 * the row twice: once in the graphic data's last table, and once as a new ElementRow added to the
 * current table with its height taken from the h attribute. It then switches to the row control
 * map. endElement attaches the captured row fragment to that last table's last row and clears
 * rowOn, so start and end must pair around one row.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util;
using net.obteren.util.xml;
using ikvm.runtime;

namespace net.obteren.format.pptx
{

    #line hidden

    internal class ppt_trControl : PptxControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(1169)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_trControl()
        {
        }

        [ThrowsAttribute(new string[]
		{
			"net.obteren.format.TemplateParseException"
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			164, 33, 135, 127, 0, 144, 123, 108, 103, 104,
			155, 109
		})]
        internal override void startElement(PptxParser pp, string ln, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Fragment capture starts first so the row's whole XML is available to endElement; the
            // cast requires the current shape to be a GraphicFrame.
            startFragment(pp);
            ((GraphicFrame)pp.shapeOn).getGraphic().getGraphicData().getLastTable().addRow();
            pp.posOn().rowOn = new ElementRow();
            pp.posOn().tableOn.addRow(pp.posOn().rowOn);
            // The h attribute must be present and be a whole number of EMU, since Integer.parseInt
            // throws on a missing or non-numeric value; the figure is converted to twips before it
            // is stored as the row height.
            string value = (string)attributes.getValue("h");
            int heightEmu = Integer.parseInt(value);
            int heightTwips = global::net.obteren.util.Convert.emuToTwips((float)heightEmu);
            pp.posOn().rowOn.getProps().setHeight(Integer.valueOf(heightTwips));
            pp.setProcessControl(PptxParser.ppt_trMap);
        }

        [ThrowsAttribute(new string[]
		{
			"net.obteren.format.TemplateParseException"
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			164, 48, 104, 159, 6, 108
		})]
        internal override void endElement(PptxParser pp, string ln)
        {
            // The fragment goes to the last row of the last table, which is the row added in
            // startElement as long as no other row was added in between.
            TinyDocument tinyDocument = endFragment(pp);
            ((GraphicFrame)pp.shapeOn).getGraphic().getGraphicData().getLastTable().getLastRow().setContentDoc(tinyDocument);
            pp.posOn().rowOn = null;
        }

        [HideFromJava]
        static ppt_trControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
