/*
 * Switches the parser to ppt_gdLstMap so that the children of a guide list are dispatched through
 * it.
 */
using net.obteren.env.xml;
using net.obteren.util.xml;


namespace net.obteren.format.pptx {
internal class ppt_gdLstControl : PptxControl {
    
    internal ppt_gdLstControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
        pptxParser.setProcessControl(PptxParser.ppt_gdLstMap);
    }
}
}
