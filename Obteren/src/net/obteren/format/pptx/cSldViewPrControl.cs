/*
 * Switches the parser to the cSldViewPr control map at the start tag. It overrides endElement with
 * an empty body, so the end tag performs no action here.
 */
using System;
using net.obteren.env;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.format.pptx;

namespace net.obteren.format.pptx
{
    internal class cSldViewPrControl : PptxControl
    {
        internal override void startElement(PptxParser parser, String elemName, OfficeMLParserBase.OfficeMLAttributes atts)
        {
            parser.setProcessControl(PptxParser.ppt_cSldViewPrMap);
        }
        internal override void endElement(PptxParser parser, String elemName)
        {
        }
    }
}
