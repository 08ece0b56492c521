/*
 * Turns the fillRect element's attributes into a rectangle and sets it as the current picture's
 * stretch. When no picture is current, the element is ignored.
 */
using System;
using net.obteren.env;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.format.pptx;
using net.obteren.document.element;

namespace net.obteren.format.pptx
{
    internal class fillRectControl : PptxControl
    {
        internal override void startElement(PptxParser parser, String elemName, OfficeMLParserBase.OfficeMLAttributes atts)
        {
            if (parser.pictOn != null)
            {
                parser.pictOn.setStretch(new ElementPict.ElementStretch(PptxParser.readRect(parser.pictOn, atts)));
            }
        }
    }
}
