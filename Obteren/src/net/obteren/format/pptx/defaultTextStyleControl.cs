/*
 * Captures the default text style element as a fragment. Recording starts at the start tag, where
 * the parser also switches map. At the end tag, the finished fragment's root becomes the
 * presentation's default text style.
 */
using System;
using net.obteren.env;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.env.xml;
using net.obteren.format.pptx;

namespace net.obteren.format.pptx
{
    internal class defaultTextStyleControl : PptxControl
    {
        internal override void startElement(PptxParser parser, String elemName, OfficeMLParserBase.OfficeMLAttributes atts)
        {
            startFragment(parser);
            parser.setProcessControl(PptxParser.ppt_defaultTextStyleMap);
        }

        internal override void endElement(PptxParser parser, String elemName)
        {
            var doc = endFragment(parser);
            parser.presentationOn.setDefaultTextStyle(doc.getRootElement());
        }
    }
}
