/*
 * Records the duoTone element as a fragment between its start and end tags, then switches the
 * control map once the fragment closes.
 */
using System;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.format.pptx;

namespace net.obteren.format.pptx
{
    internal class duoToneControl : PptxControl
    {
        internal override void startElement(PptxParser parser, String elemName, OfficeMLParserBase.OfficeMLAttributes atts)
        {
            startFragment(parser);
        }

        internal override void endElement(PptxParser parser, String elemName)
        {
            var doc = endFragment(parser);
            var tmpDT = doc.getRootElement();
            parser.setProcessControl(PptxParser.ppt_duoToneMap);

            // Only a duotone inside a background fill style list is kept. It is attached to the
            // theme's last background fill style with just ndDuotone set, so its colour elements
            // and colours stay unset.
            if (parser.pptxElemStack.containsD("a:bgFillStyleLst"))
            {
                BgFillStyle bgFillStyle = parser.themeOn.getBgFillStyleLast();
                bgFillStyle.duotone = new Duotone();
                bgFillStyle.duotone.ndDuotone = tmpDT;
            }
        }
    }
}
