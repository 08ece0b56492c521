/*
 * Builds the table style for the last row: startElement places a new TableStyle named "lastRow" in
 * parser.tableStyleOn and selects ppt_firstLastColRowMap, and endElement records that object in
 * parser.tableStylesOn under "lastRow". Child handlers modify parser.tableStyleOn in between.
 */
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lastRowControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lastRowControl()
        {
            PptxControl.__clinit();
        }

        [LineNumberTable(1679)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lastRowControl()
        {
        }

        [LineNumberTable(new byte[] { 166, 31, 118, 112, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Creates a fresh style based on "Normal", replacing any style the parser was holding,
            // so settings from other parts don't leak in.
            parser.tableStyleOn = new TableStyle(parser.doc, "Normal");
            parser.tableStyleOn.setName("lastRow");
            // Uses the same process control map as the lastCol handler, so both parts are read the
            // same way.
            parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_firstLastColRowMap);
        }

        [Throws(new string[] { "net.obteren.env.xml.TinyException" })]
        [LineNumberTable(new byte[] { 166, 37, 120 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
            // Files the finished style by key; a repeated lastRow element overwrites the earlier
            // entry.
            parser.tableStylesOn.setTableStyle("lastRow", parser.tableStyleOn);
        }
    }
}
