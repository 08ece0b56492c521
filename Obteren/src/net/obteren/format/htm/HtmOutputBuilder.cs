/*
 * Turns a parsed Document into HTML that styles text with inline font, center and bgcolor markup
 * instead of CSS, so the constructor asserts that the process's CSS type is CSS_NO. The base
 * builder drives the output and calls these overrides for the head, the body attributes, the
 * container, each table cell, each character run and each paragraph. They share the open-tag stack
 * through pushTag and popStack, along with the noFont, prevPara and emptyPara fields. buildPara
 * closes the previous paragraph's font, list or paragraph tags before opening the next one, and
 * buildChar opens a new font tag whenever formatting changes.
 */
using IKVM.Attributes;
using java.io;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.xmlreport;

namespace net.obteren.format.htm {
    public class HtmOutputBuilder : BaseOutputBuilder {
        /// <summary>
        /// True when the current paragraph has no font tag open yet, which makes the next buildChar
        /// write one. It starts true and buildPara sets it back to true for every paragraph.
        /// </summary>
        private bool noFont;

        [LineNumberTable(new byte[] {11, 235, 48, 231, 81, 113, 104})]
        public HtmOutputBuilder(Document document, OutputStream file, ProcessHtml process) : base(document, file, process) {
            this.noFont = true;
            net.obteren.util.AssertException._assert(process.getCssType() == ProcessHtmlAPI.CSS_NO);
        }

        [LineNumberTable(new byte[] {18, 103, 168, 109, 119, 115, 169})]
        protected internal override void buildHeadEnd(StringBuilder bldr) {
            base.buildHeadEnd(bldr);
            // The page header is written only for a full document with headers and footers
            // enabled; otherwise only the base head end is written.
            if (!this.fullDoc || !this.getProcess().getHeadersFooters()) {
                return;
            }
            PageHeader header = this.doc.getHeader().getSection().getHeader(0);
            // Renders the body of header 0 from the document header's section through a new
            // OutputDirector that writes back into this builder.
            new OutputDirector(header.getBody(), this, null).buildNoEof(true);
        }

        [LineNumberTable(new byte[] {32, 136, 114, 127, 43, 172})]
        protected internal override void buildBodyAttributes(StringBuilder bldr) {
            if (!this.fullDoc || this.doc.getHeader().getBackground() == null) {
                return;
            }
            // The background is resolved against the document theme, and its RGB value goes after
            // a literal '#'.
            bldr.append(" bgcolor=\"#").append(this.doc.getHeader().getBackground().getRgbBackground(this.doc.getHeader().getTheme()).getValue());
            bldr.append('"');
        }

        [LineNumberTable(new byte[] {44, 118, 63, 30, 166})]
        protected internal override void buildContainerStart(StringBuilder bldr) {
            // Sets a base font of size 2, whose face is the font named by the ASCII slot of the
            // document's default character properties.
            bldr.append("<basefont size=\"2\" face=\"").append(this.doc.getHeader().getFont(this.doc.getHeader().getCharProps().getFullyPopulatedFont().getAscii()).getName()).append("\">\r\n");
        }

        [LineNumberTable(new byte[] {58, 104, 129, 144, 107, 121, 159, 37, 159, 33, 125, 191, 23, 105, 191, 17, 105, 159, 17, 108, 159, 12, 108, 130, 108, 130, 172, 140, 107, 113, 135, 118, 108, 107, 145})]
        public override void buildCell(ElementCell elem) {
            // A cell that has a vertical merge parent is covered by that parent's rowspan, so it
            // writes no td at all.
            if (elem.getVertMergeParent() != null) {
                return;
            }
            this.@out.write("\r\n");
            StringBuffer stringBuffer1 = new StringBuffer("<td ");
            if (elem.getProps().getCalculatedWidth().getType().charValue() == 'p') {
                // A percentage width is divided by 50, so a stored value of 5000 becomes
                // width="100%" and 2500 becomes "50%".
                stringBuffer1.append("width=\"").append(elem.getProps().getCalculatedWidth().getWidth().intValue() / 50).append("%\" ");
            } else {
                stringBuffer1.append("width=\"").append(HtmlFontSizeConverters.TwipsToPixels(elem.getProps().getWidthTwips(), this.screenDPI)).append("\" ");
            }
            // The row height in twips is converted to pixels at screenDPI, and the attribute is
            // left out when the result is 0.
            if (HtmlFontSizeConverters.TwipsToPixels(this.rowOn.getProps().getCalculatedHeight(), this.screenDPI) != 0) {
                stringBuffer1.append("height=\"").append(HtmlFontSizeConverters.TwipsToPixels(this.rowOn.getProps().getCalculatedHeight(), this.screenDPI)).append("\" ");
            }
            if (elem.getNumHorzMerge() != 1) {
                stringBuffer1.append(" colspan=\"").append(elem.getNumHorzMerge()).append('"');
            }
            if (elem.getNumVertMerged() > 0) {
                stringBuffer1.append(" rowspan=\"").append(elem.getNumVertMerged()).append('"');
            }
            // Only 'b', 'c' and 't' write a value, so any other alignment leaves an empty
            // valign="" attribute.
            stringBuffer1.append(" valign=\"");
            switch (elem.getProps().getCalculatedVerticalAlignment().getValue()) {
                case 'b':
                    stringBuffer1.append("bottom");
                    break;
                case 'c':
                    stringBuffer1.append("middle");
                    break;
                case 't':
                    stringBuffer1.append("top");
                    break;
            }
            stringBuffer1.append("\">");
            this.pushTag(BaseOutputBuilder.CELL_TAG);
            this.@out.write(stringBuffer1.toString());
            this.emptyPara = true;
            // When tag writing is on and the depth is 1, later output is redirected into an
            // in-memory StringWriter, and the real writer is saved in mainOut.
            if (this.proc.getWriteTags() == 0 || this.getDepth() != 1) {
                return;
            }
            this.mainOut = this.@out;
            this.cellOut = new StringWriter();
            this.@out = new BufferedWriter(cellOut);
        }

        [LineNumberTable(new byte[] {115, 167, 127, 31, 159, 9, 104, 139, 98, 127, 23, 63, 15, 133, 104, 159, 50, 112, 107, 99, 103, 199, 105})]
        public override void buildChar(ElementChar elem) {
            this.buildCharBefore(elem);
            // A new font tag is needed when none is open in this paragraph, or when the font face,
            // size, foreground or background differs from charState.
            if (this.noFont || !elem.getFullyPopulatedFont().getAscii().Equals(this.charState.getFullyPopulatedFont().getAscii()) || elem.getCalculatedFontSize() != this.charState.getCalculatedFontSize() || elem.getForeColor() != this.charState.getForeColor() || elem.getBackground() != this.charState.getBackground()) {
                // When a font is already open, the result of popStack(5, false) is kept and pushed
                // back after the new font tag, so it stays above that tag on the stack.
                ListWrapper listWrapper = !this.noFont ? this.popStack(5, false) : null;
                this.@out.write("<font size=\"" + this.getHtmlFontSize(elem.getCalculatedFontSize()) + "\" face=\"" + this.doc.getHeader().getFont(elem.getFullyPopulatedFont().getAscii()).getName() + "\" color=\"");
                if (elem.getForeColor() != null) {
                    this.@out.write("#" + elem.getForeColor().getRgbColor(this.doc.getHeader().getTheme(), null).getValue() + "\">");
                } else {
                    // A null foreground color is written as black.
                    this.@out.write("#000000\">");
                }
                this.pushTag(BaseOutputBuilder.FONT_TAG);
                if (listWrapper != null) {
                    this.pushStack(listWrapper);
                }
                // Once a font tag is open, later runs only write a new one when their formatting
                // changes.
                this.noFont = false;
            }
            this.buildCharAfter(elem);
        }

        [LineNumberTable(new byte[] {160, 89, 104, 161, 235, 71, 104, 169, 117, 105, 208, 98, 115, 127, 20, 110, 113, 103, 127, 13, 99, 105, 146, 106, 144, 100, 101, 194, 106, 150, 208, 144, 127, 43, 119, 112, 240, 70, 127, 18, 102, 159, 51, 112, 130, 112, 130, 112, 130, 112, 130, 176, 107, 141, 112, 107, 139, 162, 140, 167, 116, 112, 171, 103, 103})]
        public override void buildPara(ElementPara elem, ElementChar nextChar) {
            // A paragraph with zero line height writes nothing and does not become prevPara, so
            // the next paragraph closes the one before it.
            if (elem.getLineHeight() == 0) {
                return;
            }
            if (this.prevPara != null) {
                // Closes the previous paragraph's font tags before its list or paragraph tags.
                if (!this.noFont) {
                    this.popStack(5, true);
                }
                if (this.prevPara.getProps().getCalculatedListIndex() != null) {
                    this.popStack(7, false);
                    this.@out.write("</li>");
                    // The value -1 means every nesting level of the previous list gets closed.
                    int keptLevel = -1;
                    // When the new paragraph is in the same list, levels at or below its own level
                    // stay open. For example, going from level 2 to level 0 closes levels 2 and 1.
                    if (elem.getProps().isList() && this.prevPara.getProps().getCalculatedListIndex() != null && this.prevPara.getProps().getCalculatedListIndex().getIndex() == elem.getProps().getCalculatedListIndex().getIndex()) {
                        keptLevel = elem.getProps().getCalculatedListLevel();
                    }
                    for (int index = this.prevPara.getProps().getCalculatedListLevel(); index > keptLevel; --index) {
                        // Each level being closed is checked on its own to pick the matching
                        // closing tag, </ol> for numbered levels and </ul> for bulleted ones.
                        if (this.doc.getHeader().getSubListByIndex(this.prevPara.getProps().getCalculatedListIndex().getIndex(), index).isNumbers()) {
                            this.popStack(8, false);
                            this.@out.write("</ol>");
                        } else {
                            this.popStack(17, false);
                            this.@out.write("</ul>");
                        }
                    }
                } else {
                    this.popStack(9, false);
                    this.@out.write(this.paraTag.startTag);
                }
                this.@out.write("\r\n");
            }
            if (elem.getProps().getCalculatedListIndex() != null) {
                // Only the same list at the same level continues with a bare <li>. Any other case
                // opens a new list, including a return to a shallower level, and a jump of several
                // levels deeper opens just one list.
                if (this.prevPara != null && this.prevPara.getProps().getCalculatedListIndex() != null && (this.prevPara.getProps().getCalculatedListIndex().getIndex() == elem.getProps().getCalculatedListIndex().getIndex() && this.prevPara.getProps().getCalculatedListLevel() == elem.getProps().getCalculatedListLevel())) {
                    this.@out.write("<li>");
                    this.pushTag(BaseOutputBuilder.LIST_ITEM_TAG);
                } else if (this.doc.getHeader().getSubListByIndex(elem.getProps().getCalculatedListIndex().getIndex(), elem.getProps().getCalculatedListLevel()).isNumbers()) {
                    // Number format values 4, 5, 7 and 8 select list types a, i, A and I. Every
                    // other value writes a plain <ol>.
                    switch (this.doc.getHeader().getSubListByIndex(elem.getProps().getCalculatedListIndex().getIndex(), elem.getProps().getCalculatedListLevel()).getNumFmt().getValue()) {
                        case 4:
                            this.@out.write("<ol TYPE=\"a\"><li>");
                            break;
                        case 5:
                            this.@out.write("<ol TYPE=\"i\"><li>");
                            break;
                        case 7:
                            this.@out.write("<ol TYPE=\"A\"><li>");
                            break;
                        case 8:
                            this.@out.write("<ol TYPE=\"I\"><li>");
                            break;
                        default:
                            this.@out.write("<ol><li>");
                            break;
                    }
                    // The list tag and the item tag are both pushed, so the next paragraph's
                    // closing pass can pop them.
                    this.pushTag(BaseOutputBuilder.ORDERED_LIST_TAG);
                    this.pushTag(BaseOutputBuilder.LIST_ITEM_TAG);
                } else {
                    this.@out.write("<ul><li>");
                    this.pushTag(BaseOutputBuilder.UNORDERED_LIST_TAG);
                    this.pushTag(BaseOutputBuilder.LIST_ITEM_TAG);
                }
            } else {
                // A paragraph outside any list pushes paraTag, which is popped again by
                // popStack(9, false) when the next paragraph starts.
                this.pushTag(this.paraTag);
            }
            this.noFont = true;
            // Only centered alignment gets markup here; other alignments write no tag.
            if (elem.getProps().getCalculatedAlignment().getValue() == 'c') {
                this.@out.write("<center>");
                this.pushTag(BaseOutputBuilder.CENTER_TAG);
            }
            // Remembers this paragraph so the next buildPara call knows which list, level or
            // paragraph tags it must close.
            this.prevPara = elem;
            this.emptyPara = true;
        }
    }
}
