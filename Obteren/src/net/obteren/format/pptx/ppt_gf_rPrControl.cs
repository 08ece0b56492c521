/*
 * Captures a run-properties element and applies it. startElement starts fragment capture and
 * routes children through ppt_rPrMap. endElement appends the captured a:rPr to the run's Tiny tree
 * ndR. When the stack's last element is a:r, it also copies bold, italic, strike-through and size
 * onto the current character. A spelling-error flag is noted in every case.
 */
using net.obteren.document.element;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util.xml;


namespace net.obteren.format.pptx {
internal class ppt_gf_rPrControl : PptxControl {
    
    internal ppt_gf_rPrControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
        this.startFragment(pptxParser);
        pptxParser.setProcessControl(PptxParser.ppt_rPrMap);
    }
    
    internal override void endElement(PptxParser pptxParser, string name) {
        TinyDocument tinyDocument = this.endFragment(pptxParser);
        TinyElement rootElement = tinyDocument.getRootElement();
        // Appending to ndR lets later queries for ./a:rPr, such as the run handler's default-size
        // check and the text handler's font lookup, find these properties.
        pptxParser.ndR.addElement(rootElement);
        string tagName = ((net.obteren.util.xml.XmlElement)pptxParser.pptxElemStack.getLast()).getTagName();
        // All character formatting below applies only when the last element on the stack is a:r;
        // in any other case only the err check runs.
        if (java.lang.String.instancehelper_equals(tagName, "a:r")) {
            if (pptxParser.posOn().charOn != null) {
                pptxParser.posOn().charOn.setRPr(rootElement);
            }
            if (rootElement.containsAttribute("b") && java.lang.String.instancehelper_equals(rootElement.getAttribute("b"), "1")) {
                pptxParser.posOn().charOn.setBold(ToggleProp.ON);
            }
            if (rootElement.containsAttribute("i") && java.lang.String.instancehelper_equals(rootElement.getAttribute("i"), "1")) {
                pptxParser.posOn().charOn.setItalic(ToggleProp.ON);
            }
            if (rootElement.containsAttribute("strike")) {
                string attribute = rootElement.getAttribute("strike");
                // A strike value of "sngStrike" maps to 1, "dblStrike" to 2, and any other value,
                // such as "noStrike", to 0.
                int strikeType = 0;
                if (java.lang.String.instancehelper_equals(attribute, "sngStrike")) {
                    strikeType = 1;
                }
                else if (java.lang.String.instancehelper_equals(attribute, "dblStrike")) {
                    strikeType = 2;
                }
                pptxParser.posOn().charOn.setStrikeThrough(java.lang.Integer.valueOf(strikeType));
            }
            if (rootElement.containsAttribute("sz")) {
                // The sz value is parsed as an integer and passed on unscaled, so sz="1800" gives
                // 1800; a non-numeric value makes parseInt throw.
                int fontSize = java.lang.Integer.parseInt(rootElement.getAttribute("sz"));
                pptxParser.posOn().setCharOnFontSize(java.lang.Integer.valueOf(fontSize));
            }
            else {
                java.lang.Integer defaultFontSize = java.lang.Integer.valueOf(pptxParser.presentationOn.get_defaultTextStyle_lvl1pPr_defaultFontSize());
                pptxParser.posOn().setCharOnFontSize(defaultFontSize);
            }
        }
        // Only err="1" sets onSpellErr to -1; any other value leaves the flag unchanged.
        string err = rootElement.getAttribute("err");
        if (err != null && java.lang.String.instancehelper_equals(err, "1")) {
            pptxParser.onSpellErr = -1;
        }
    }
}
}
