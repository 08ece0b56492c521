/*
 * Builds the table style for a first-column section: startElement creates a style based on
 * "Normal", names it "firstCol" and keeps it in tableStyleOn while the child elements fill it
 * through ppt_firstLastColRowMap.
 */
namespace net.obteren.format.pptx {
internal class ppt_firstColControl : PptxControl {
    
    internal ppt_firstColControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
        pptxParser.tableStyleOn = new net.obteren.document.TableStyle(pptxParser.doc, "Normal");
        pptxParser.tableStyleOn.setName("firstCol");
        pptxParser.setProcessControl(PptxParser.ppt_firstLastColRowMap);
    }
    
    internal override void endElement(PptxParser pptxParser, string name) {
        // The finished style is stored in tableStylesOn under "firstCol"; a later first-column
        // element replaces it under the same key.
        pptxParser.tableStylesOn.setTableStyle("firstCol", pptxParser.tableStyleOn);
    }
}
}
