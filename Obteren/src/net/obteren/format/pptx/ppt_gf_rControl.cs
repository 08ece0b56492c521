/*
 * Handles a run of text in a paragraph. startElement records the slide's layout file on the
 * current section for normal slides, creates a character element derived from the paragraph's base
 * character, stores a Tiny copy of the run in ndR and routes children through ppt_gf_rMap.
 * endElement sets a default font size when the run has no properties, copies alignment and indents
 * from the paragraph's a:pPr, if any, onto the current paragraph, and returns to ppt_gf_pMap.
 */
using net.obteren.env.xml;
using net.obteren.util;
using net.obteren.util.xml;
using System;


namespace net.obteren.format.pptx {
internal class ppt_gf_rControl : PptxControl {
    
    internal ppt_gf_rControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
        if (pptxParser.slideBaseOn is SlideNormal) {
            string layoutFilename = pptxParser.getRelLayoutOn(pptxParser.slideNormalOn);
            pptxParser.sectOn.getLayoutFilename().setValue(layoutFilename);
        }
        // Each run starts from a copy of charPara, so formatting set on one run does not carry
        // over to the next.
        pptxParser.posOn().charOn = new net.obteren.document.element.ElementChar(pptxParser.posOn().charPara, true);
        net.obteren.util.xml.XmlElement xmlElement1 = (net.obteren.util.xml.XmlElement)pptxParser.pptxElemStack.getLast();
        double startDate = Environment.TickCount;
        try {
            pptxParser.ndR = xmlElement1.toTiny();
        }
        catch (TinyException ex) {
            throw;
        }
        finally {
            if (TransformerLog.isActive())
                TransformerLog.logSubspan("TinyConv", 0, 7, startDate);
        }
        pptxParser.setProcessControl(PptxParser.ppt_gf_rMap);
    }
    
    internal override void endElement(PptxParser pptxParser, string name) {
        pptxParser.onLinkTag = false;
        pptxParser.handleListStuff_table();
        // Without an a:rPr child, the size comes from the presentation's level-one default text
        // style.
        if (pptxParser.ndR.selectSingleNode(PptxControl.pptxNamespaces, "./a:rPr") == null) {
            pptxParser.posOn().setCharOnFontSize(java.lang.Integer.valueOf(pptxParser.presentationOn.get_defaultTextStyle_lvl1pPr_defaultFontSize()));
        }
        // Paragraph properties are read from ndP, the paragraph's Tiny tree; when it has no a:pPr,
        // alignment and indents are left unchanged.
        TinyElement tinyElement = (TinyElement)pptxParser.ndP.selectSingleNode(PptxControl.pptxNamespaces, "./a:pPr");
        if (tinyElement != null) {
            string algn = tinyElement.getAttribute("algn");
            if (algn == null) {
                algn = "left";
            }
            // Only the first letter of algn is kept: "ctr" gives 'c', and a missing attribute
            // gives "left" and so 'l'.
            int firstLetter = java.lang.String.instancehelper_charAt(algn, 0);
            pptxParser.posOn().paraOn.getProps().setAlignment(new net.obteren.document.HorzAlignProperty((char)firstLetter));
            java.lang.Integer right = null;
            string attribute = tinyElement.getAttribute("marR");
            if (attribute != null) {
                right = java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(attribute));
            }
            string marL = tinyElement.getAttribute("marL");
            string indent = tinyElement.getAttribute("indent");
            // Left indent falls back to the default text style's level-one marL, first-line indent
            // falls back to 0, and right indent stays null when marR is absent; every value is
            // converted from EMU to twips.
            int left = (marL == null ? net.obteren.util.Convert.emuToTwips(pptxParser.presentationOn.get_defaultTextStyle_lvl1pPr_marL()) : net.obteren.util.Convert.emuToTwips(marL));
            int firstLine = (indent == null ? net.obteren.util.Convert.emuToTwips(0f) : net.obteren.util.Convert.emuToTwips(indent));
            net.obteren.document.element.ElementParaProps props = pptxParser.posOn().paraOn.getProps();
            props.setIndent(new net.obteren.document.IndentProperty(java.lang.Integer.valueOf(left), right, java.lang.Integer.valueOf(firstLine), null));
        }
        // Control returns to the paragraph map so that the next sibling run or field is dispatched
        // there.
        pptxParser.setProcessControl(PptxParser.ppt_gf_pMap);
    }
}
}
