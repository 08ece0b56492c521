/*
 * Builds the table style for a first-row section: startElement creates a style based on "Normal",
 * names it "firstRow" and keeps it in tableStyleOn while the child elements fill it through
 * ppt_firstLastColRowMap.
 */
namespace net.obteren.format.pptx {
internal class ppt_firstRowControl : PptxControl {
    
    internal ppt_firstRowControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
        pptxParser.tableStyleOn = new net.obteren.document.TableStyle(pptxParser.doc, "Normal");
        pptxParser.tableStyleOn.setName("firstRow");
        pptxParser.setProcessControl(PptxParser.ppt_firstLastColRowMap);
    }
    
    internal override void endElement(PptxParser pptxParser, string name) {
        // The finished style is stored in tableStylesOn under "firstRow"; a later first-row
        // element replaces it under the same key.
        pptxParser.tableStylesOn.setTableStyle("firstRow", pptxParser.tableStyleOn);
    }
}
}
