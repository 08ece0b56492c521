/*
 * Handles a text field inside a paragraph. startElement prepares run formatting for the field and,
 * on normal slides, turns a "slidenum" field into a page-number field held in pptxParser.fieldOn.
 * It then stores a Tiny copy of the field element in ndR and routes the children through ppt_pMap.
 * endElement adds any pending field to the paragraph body.
 */
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.field;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util;
using net.obteren.util.xml;
using System;


namespace net.obteren.format.pptx {
internal class ppt_fldControl : PptxControl {
    
    internal ppt_fldControl() {
    }
    
    internal override void startElement(PptxParser pptxParser, string namespaceURI, OfficeMLParserBase.OfficeMLAttributes localAttributes) {
        // Normal slides are always processed here; layouts and masters only when the shape is not
        // a placeholder. For placeholders on layouts or masters, no formatting is set up and no
        // character is created, though the element is still converted below.
        if (pptxParser.slideBaseOn is SlideNormal || ((pptxParser.slideBaseOn is SlideLayout || pptxParser.slideBaseOn is SlideMaster) && !pptxParser.shapeOn.isPlaceholder())) {
            if (pptxParser.slideBaseOn is SlideNormal) {
                string layoutFilename = pptxParser.getRelLayoutOn(pptxParser.slideNormalOn);
                pptxParser.sectOn.getLayoutFilename().setValue(layoutFilename);
                // Only a type of exactly "slidenum" creates a field; any other type, or a missing
                // type attribute, leaves fieldOn as it was.
                if (java.lang.String.instancehelper_equals(localAttributes.getValue("type"), "slidenum")) {
                    pptxParser.fieldOn = new ElementFieldPage(false, "slidenum", null);
                }
            }
            pptxParser.handleListStuff();
            int textSize = pptxParser.getTextSizeForShape();
            pptxParser.posOn().updateLargestFontSizeInPara(textSize);
            pptxParser.setShapeMarginsAndIndents();
            pptxParser.setShapeAlignment();
            pptxParser.textboxOn.getPHIdx().setValue(pptxParser.shapeOn.getPHidx());
            pptxParser.textboxOn.getPHType().setValue(pptxParser.shapeOn.getPHtype());
            // A fresh character element derived from charPara receives this field's run formatting
            // from the child handlers.
            pptxParser.posOn().charOn = new ElementChar(pptxParser.posOn().charPara, true);
        }
        // This runs whatever the slide type: the last element on the stack is converted into the
        // Tiny tree kept in ndR, so later handlers can query the field's run properties.
        net.obteren.util.xml.XmlElement xmlElement1 = (net.obteren.util.xml.XmlElement)pptxParser.pptxElemStack.getLast();
        // The finally block logs the conversion time even when toTiny fails, and the exception
        // still propagates.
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
        pptxParser.setProcessControl(PptxParser.ppt_pMap);
    }
    
    internal override void endElement(PptxParser pptxParser, string name) {
        // Only a recognised slide-number field is emitted; other field types add nothing here.
        // It is emitted once: the next field starts without one.
        if (pptxParser.fieldOn != null) {
            pptxParser.posOn().paraOn.getElementBody().add(pptxParser.posOn().charPara);
            pptxParser.posOn().paraOn.getElementBody().add(pptxParser.fieldOn);
            pptxParser.fieldOn = null;
        }
    }
}
}
