/*
 * Handles the clrMap element. It links the element stack's last element as a child of its first,
 * then records every attribute's qualified name and value in the master colour map.
 */
using System;
using net.obteren.env;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.format.pptx;

namespace net.obteren.format.pptx
{
    internal class clrMapControl : PptxControl
    {
        internal override void startElement(PptxParser parser, String elemName, OfficeMLParserBase.OfficeMLAttributes atts)
        {
            ((XmlElement)parser.pptxElemStack.getFirst()).addChild((XmlElement)parser.pptxElemStack.getLast());
            for (int i = 0; i < atts.getCount(); i++)
            {
                parser.masterClrMap.put(atts.getQName(i), atts.getValue(i));
            }
        }
    }
}
