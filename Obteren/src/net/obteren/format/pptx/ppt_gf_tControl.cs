/*
 * Emits a run's text into the current body. addText picks the run's Latin font, or the default
 * text style's Latin font, and applies it to the character, then handles the fill. It adds the
 * character followed by the text, or by tagOn while a link tag is open, with an optional hyperlink
 * start before and a link end after.
 */
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env.xml;
using net.obteren.util.xml;
using System;


namespace net.obteren.format.pptx {
internal class ppt_gf_tControl : PptxControl {
    
    internal ppt_gf_tControl() {
    }
    
    internal override void addText(PptxParser pptxParser, string qName, string text) {
        // The font comes from the run's a:rPr/a:latin; when either is missing, the presentation's
        // level-one default Latin font is used.
        TinyElement tinyElement = (TinyElement)pptxParser.ndR.selectSingleNode(PptxControl.pptxNamespaces, "./a:rPr");
        TinyElement tinyElement1 = null;
        if (tinyElement != null) {
            tinyElement1 = (TinyElement)tinyElement.selectSingleNode(PptxControl.pptxNamespaces, "./a:latin");
        }
        if (tinyElement1 == null) {
            tinyElement1 = pptxParser.presentationOn.get_defaultTextStyle_lvl1pPr_font("latin");
        }
        string fontName = pptxParser.getOrCreateFont(tinyElement1);
        // The same font name is written into each of the four regions 0 to 3, and a FontProperty
        // is created first if the character has none.
        for (int i = 0; i < 4; i++) {
            if (pptxParser.posOn().charOn.getFont() == null) {
                pptxParser.posOn().charOn.setFont(new FontProperty());
            }
            pptxParser.posOn().charOn.setFont(pptxParser.posOn().charOn.getFont().dupUpdateFontByRegion(i, fontName));
        }
        pptxParser.solidfillProcessing();
        // Inside a link tag, text starting with "[" resets onSpellErr to 0, so the tagOn branch
        // below handles it unless the flag becomes positive.
        if (java.lang.String.instancehelper_startsWith(text, "[") && pptxParser.onLinkTag) {
            pptxParser.onSpellErr = 0;
        }
        if (!pptxParser.onLinkTag) {
            pptxParser.posOn().paraOn.getProps().getBulletRunProps().assign(pptxParser.posOn().charOn);
            pptxParser.posOn().bodyOn.add(pptxParser.posOn().charOn);
            // The character just added to the body is replaced by a copy, so formatting set later
            // on charOn does not change the character already emitted.
            pptxParser.posOn().charOn = new ElementChar(pptxParser.posOn().charOn, true);
            if (pptxParser.regularHyperlinkOn != null) {
                pptxParser.posOn().bodyOn.add(pptxParser.regularHyperlinkOn);
            }
            pptxParser.posOn().bodyOn.add(new ElementText(text));
        }
        else if (pptxParser.onSpellErr > 0) {
            pptxParser.onLinkTag = false;
        }
        else {
            // Inside a link tag the emitted text is tagOn, not the incoming text, and it is
            // skipped when the body already ends with that same text.
            if (pptxParser.posOn().bodyOn.getLast() is ElementText && java.lang.String.instancehelper_equals(pptxParser.tagOn, ((ElementText)pptxParser.posOn().bodyOn.getLast()).getText())) {
                return;
            }
            pptxParser.posOn().bodyOn.add(pptxParser.posOn().charOn);
            pptxParser.posOn().charOn = new ElementChar(pptxParser.posOn().charOn, true);
            if (pptxParser.regularHyperlinkOn != null) {
                pptxParser.posOn().bodyOn.add(pptxParser.regularHyperlinkOn);
            }
            pptxParser.posOn().bodyOn.add(new ElementText(pptxParser.tagOn));
        }
        // An open hyperlink ends right after this piece of text and is cleared, so each hyperlink
        // covers a single text addition.
        if (pptxParser.regularHyperlinkOn != null) {
            pptxParser.regularHyperlinkOn = null;
            pptxParser.posOn().bodyOn.add(new ElementLinkEnd());
        }
    }
}
}
