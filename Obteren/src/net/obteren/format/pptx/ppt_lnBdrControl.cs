/*
 * Turns a line element inside a table style into a cell border. startElement opens a fragment and
 * selects ppt_lnMap; endElement closes the fragment and reads its root's w and cmpd attributes. It
 * then sets parser.borderOn and overrides the border on parser.tableStyleOn's cell properties with
 * the style, width and parser.colorOn. parser.onLn is true only while endElement runs.
 */
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.format.pptx;
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lnBdrControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lnBdrControl()
        {
            // Runs PptxControl's static hook ahead of this type.
            PptxControl.__clinit();
        }

        [LineNumberTable(1805)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lnBdrControl()
        {
        }

        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        [LineNumberTable(new byte[] { 166, 157, 135, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Must come before endElement's endFragment, which returns the TinyDocument for the
            // element.
            startFragment(parser);
            // Selects ppt_lnMap as the process control for the element's children.
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_lnMap);
        }

        [Throws(new string[] { "net.obteren.format.TemplateParseException" })]
        [LineNumberTable(new byte[] { 166, 163, 104, 135, 167, 140, 99, 137, 167, 109, 99, 103, 110, 101, 110, 101, 110, 101, 110, 101, 110, 163, 115, 127, 32, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
            // The root element of the returned document supplies the w and cmpd attributes read
            // below.
            TinyDocument tinyDocument = endFragment(parser);
            TinyElement rootElement = tinyDocument.getRootElement();
            // Set while the border is built and cleared at the end.
            parser.onLn = true;
            System.String value_;
            // A missing w falls back to one twip in EMUs; a present value is parsed as an integer,
            // and a non-numeric value makes parseInt throw.
            int width = (value_ = rootElement.getAttribute("w")) == null ? net.obteren.util.Convert.twipsToEmu(1) : java.lang.Integer.parseInt(value_);
            System.String value = rootElement.getAttribute("cmpd");
            // Stays 0 when cmpd is missing or has any value not listed below; for example,
            // cmpd="dbl" gives 3 and cmpd="sng" gives 1.
            int style = 0;
            if (value != null)
            {
                // The values dbl, thickThin and thinThick all map to the same style code, 3, so
                // these variants are not told apart.
                if (java.lang.String.instancehelper_equals(value, "dbl"))
                {
                    style = 3;
                }
                else if (java.lang.String.instancehelper_equals(value, "sng"))
                {
                    style = 1;
                }
                else if (java.lang.String.instancehelper_equals(value, "thickThin"))
                {
                    style = 3;
                }
                else if (java.lang.String.instancehelper_equals(value, "thinThick"))
                {
                    style = 3;
                }
                else if (java.lang.String.instancehelper_equals(value, "tri"))
                {
                    // Any other value, including one that differs only in letter case, leaves
                    // style at 0 because the comparisons are exact.
                    style = 8;
                }
            }
            // Uses BLACK rather than parser.colorOn, unlike the cell border below, and keeps the
            // width in EMUs.
            parser.borderOn = Border.fromEmus(style, width, ColorProperty.BLACK);
            // Starts from the cell properties' calculated border and overrides style, width
            // converted from EMUs to twips, and colour; null is passed for the first override
            // argument. For example, w="12700" cmpd="tri" passes style 8 and emuToTwips(12700).
            parser.tableStyleOn.getCellProps().setBorder(parser.tableStyleOn.getCellProps().getCalculatedBorder().dupWithOverrides(null, java.lang.Integer.valueOf(style), java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(width)), parser.colorOn));
            // Cleared only after both borders have been set.
            parser.onLn = false;
        }
    }
}
