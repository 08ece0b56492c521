/*
 * On the clrMapOvr start tag, switches the parser to that element's control map, which handles its
 * children.
 */
using System;
using net.obteren.env;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.format.pptx;

namespace net.obteren.format.pptx
{
    internal class clrMapOvrControl : PptxControl
    {
        internal override void startElement(PptxParser parser, String elemName, OfficeMLParserBase.OfficeMLAttributes atts)
        {
            parser.setProcessControl(PptxParser.ppt_clrMapOvrMap);
        }
    }
}
