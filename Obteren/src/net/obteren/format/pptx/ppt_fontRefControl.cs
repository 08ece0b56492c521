/*
 * Passes the children of a font reference to the ppt_styleChildrenMap handlers; closing the
 * element does nothing.
 */
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util.xml;


namespace net.obteren.format.pptx {
internal class ppt_fontRefControl : PptxControl {
    
    internal ppt_fontRefControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
        pptxParser.setProcessControl(PptxParser.ppt_styleChildrenMap);
    }
    
    internal override void endElement(PptxParser pptxParser, string name) {
    }
}
}
