/*
 * Passes the chart element's attributes and the current picture to the chart parser and makes its
 * result the parser's current picture.
 */
using System;
using net.obteren.env;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.format.pptx;

namespace net.obteren.format.pptx
{
    internal class chartControl : PptxControl
    {
        internal override void startElement(PptxParser parser, String elemName, OfficeMLParserBase.OfficeMLAttributes atts)
        {
            parser.pictOn = parser.chartParser.parseChart(parser.pictOn, atts);
        }
    }
}
