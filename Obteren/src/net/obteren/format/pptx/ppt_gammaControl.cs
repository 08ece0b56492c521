/*
 * Accepts a gamma element and ignores it: nothing is recorded and the control map is not changed.
 */
using net.obteren.env.xml;
using net.obteren.util.xml;


namespace net.obteren.format.pptx {
internal class ppt_gammaControl : PptxControl {
    
    internal ppt_gammaControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
    }
}
}
