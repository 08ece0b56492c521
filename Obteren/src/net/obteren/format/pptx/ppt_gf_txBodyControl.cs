/*
 * Captures the XML of a text body while its children are handled through ppt_gf_txBodyMap; when
 * the body lies inside a graphic frame, the captured tree is stored on the current table cell.
 */
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util.xml;


namespace net.obteren.format.pptx {
internal class ppt_gf_txBodyControl : PptxControl {
    
    internal ppt_gf_txBodyControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
        this.startFragment(pptxParser);
        pptxParser.setProcessControl(PptxParser.ppt_gf_txBodyMap);
    }
    
    internal override void endElement(PptxParser pptxParser, string name) {
        TinyDocument tinyDocument = this.endFragment(pptxParser);
        // The check looks for p:graphicFrame anywhere in the element stack; outside a graphic
        // frame the captured fragment is discarded.
        if (pptxParser.pptxElemStack.containsD("p:graphicFrame")) {
            pptxParser.posOn().cellOn.setTxBody(tinyDocument.getRootElement());
        }
    }
}
}
