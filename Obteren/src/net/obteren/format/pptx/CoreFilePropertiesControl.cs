/*
 * Handles the start of the core properties element: it runs the shared base handling first and
 * then switches the parser to the core properties control map.
 */
using System;
using net.obteren.env;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.format.pptx;

namespace net.obteren.format.pptx
{
    internal class CoreFilePropertiesControl : PptxControl
    {
        internal override void startElement(PptxParser parser, String elemName, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            base.startElement(parser, elemName, attributes);
            parser.setProcessControl(PptxParser.corePropertiesMap);
        }
    }
}
