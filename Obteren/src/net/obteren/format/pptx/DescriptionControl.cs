/*
 * Appends each text callback of the description element to the document header's description, so
 * text split across several callbacks is joined in order.
 */
using System;
using net.obteren.env;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.format.pptx;

namespace net.obteren.format.pptx
{
    internal class DescriptionControl : PptxControl
    {
        internal override void addText(PptxParser parser, String elemName,
            String text)
        {
            parser.doc.getHeader().setDescription(parser.doc.getHeader().getDescription() + text);
        }
    }
}
