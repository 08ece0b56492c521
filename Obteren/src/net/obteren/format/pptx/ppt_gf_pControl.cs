/*
 * Handles a paragraph in a text body. startElement opens a paragraph element and its base
 * character formatting, adds the paragraph to the current body, starts capturing the paragraph's
 * XML and routes children through ppt_gf_pMap. endElement takes the captured fragment as ndP and
 * gives an empty paragraph one empty run. It then resets the per-paragraph state, performs a
 * pending section break and returns control to the text-body map when the parent is a:txBody.
 */
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util;
using net.obteren.util.xml;
using System;


namespace net.obteren.format.pptx {
internal class ppt_gf_pControl : PptxControl {
    
    internal ppt_gf_pControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
        this.startFragment(pptxParser);
        pptxParser.posOn().paraOn = new ElementPara();
        // When the header has this default style, the paragraph and its base character both start
        // from it; otherwise only a fallback font size is set.
        net.obteren.document.ParaStyle paraStyle = pptxParser.doc.getHeader().getDefStyle(1);
        if (paraStyle != null) {
            pptxParser.posOn().paraOn.getProps().assign(paraStyle.getParaProps());
        }
        pptxParser.posOn().bodyOn.add(pptxParser.posOn().paraOn);
        pptxParser.posOn().charPara = new ElementChar();
        if (paraStyle != null) {
            pptxParser.posOn().charPara.assign(paraStyle.getRunProps());
        }
        else {
            net.obteren.env.TRAP.trap(pptxParser.posOn().charPara.getCalculatedFontSize() != 20);
            // Fallback size used when no default style exists; the value is passed unscaled.
            pptxParser.posOn().charPara.setFontSize(java.lang.Integer.valueOf(20));
        }
        // The largest font size seen is tracked per paragraph, so it is cleared before any run of
        // this paragraph is handled.
        pptxParser.posOn().resetLargestFontSizeInPara();
        double startDate = Environment.TickCount;
        try {
            // While the paragraph is open, ndP holds a fresh empty a:p element in the "a"
            // namespace; endElement replaces it with the captured fragment's root.
            pptxParser.ndP = TinyElement.fromTagName("a:p", "xmlns:a", (string)PptxControl.pptxNamespaces.get("a"));
        }
        catch (TinyException ex) {
            throw;
        }
        finally {
            if (TransformerLog.isActive())
                TransformerLog.logSubspan("TinyConv", 0, 8, startDate);
        }
        pptxParser.setProcessControl(PptxParser.ppt_gf_pMap);
    }
    
    internal override void endElement(PptxParser pptxParser, string name) {
        TinyDocument tinyDocument = this.endFragment(pptxParser);
        // The captured XML becomes the paragraph's Tiny tree, replacing the empty element created
        // at start.
        pptxParser.ndP = tinyDocument.getRootElement();
        // A paragraph with no a:r child gets an empty run in the XML and an empty character and
        // text in the body, so even blank paragraphs carry a run.
        if (pptxParser.ndP.selectSingleNode(PptxControl.pptxNamespaces, "./a:r") == null) {
            TinyElement tinyElement = pptxParser.ndP.addElement(PptxControl.pptxNamespaces, "a:r");
            TinyElement tinyElement1 = tinyElement.addElement(PptxControl.pptxNamespaces, "a:t");
            tinyElement1.setText("");
            pptxParser.posOn().bodyOn.add(new ElementChar());
            ElementText elementText = new ElementText("");
            pptxParser.posOn().bodyOn.add(elementText);
        }
        pptxParser.ndP = null;
        // The paragraph is collapsed before paraOn is cleared, because the flag is set through
        // paraOn.
        if (pptxParser.doSectBreak) {
            pptxParser.posOn().paraOn.setCollapsed(true);
        }
        pptxParser.posOn().paraOn = null;
        PptxParser.DocPos posOn = pptxParser.posOn();
        PptxParser.DocPos posOn1 = pptxParser.posOn();
        posOn1.charOn = null;
        posOn.charPara = null;
        // A pending break opens a new section after the collapsed paragraph, adds it to the body,
        // becomes sectOn, and clears the flag so it happens only once.
        if (pptxParser.doSectBreak) {
            pptxParser.sectOn = new ElementSection(pptxParser.doc.getHeader());
            pptxParser.posOn().bodyOn.add(pptxParser.sectOn);
            pptxParser.doSectBreak = false;
        }
        // The parent element decides the next map: under a:txBody control returns to
        // ppt_gf_txBodyMap; otherwise the current map stays in place.
        string tagName = pptxParser.pptxElemStack.getSecondLast().getTagName();
        if (java.lang.String.instancehelper_equals(tagName, "a:txBody")) {
            pptxParser.setProcessControl(PptxParser.ppt_gf_txBodyMap);
        }
    }
}
}
