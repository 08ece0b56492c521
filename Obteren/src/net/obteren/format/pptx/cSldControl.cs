/*
 * On the cSld start tag, prepares the output body for a normal slide and then switches the parser
 * to the cSld control map.
 */
using System;
using net.obteren.env;
using net.obteren.util.xml;
using net.obteren.format;
using net.obteren.format.pptx;
using net.obteren.xmlreport;
using net.obteren.document.element;

namespace net.obteren.format.pptx
{
    internal class cSldControl : PptxControl
    {
        internal override void startElement(PptxParser parser, String elemName, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Only normal slides get a new paragraph and character. For other slide kinds, only
            // the control map changes.
            if (parser.slideBaseOn is SlideNormal)
            {
                var posOn = parser.posOn();
                posOn.bodyOn.add(new ElementPara());
                posOn.bodyOn.add(new ElementChar());

                var layoutOn = parser.presentationOn.getLayout(parser.getRelLayoutOn(parser.slideNormalOn));
                var masterOn = parser.presentationOn.getMaster(layoutOn.getMasterName());
                // For PDF and printer output, the master's static content is added before the
                // layout's, so layout content follows master content in the body.
                if ((parser.proc is ProcessPdf) || (parser.proc is ProcessPrinter))
                {
                    foreach (Element ele in masterOn.getStaticContentBody())
                    {
                        posOn.bodyOn.add(ele);
                    }

                    foreach (Element ele in layoutOn.getStaticContentBody())
                    {
                        posOn.bodyOn.add(ele);
                    }
                }
            }
            parser.setProcessControl(PptxParser.ppt_cSldMap);
        }

    }
}
