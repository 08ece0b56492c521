/*
 * Handlers for WordML elements, from group shape properties through headers, highlights,
 * hyperlinks, italics, list numbering and image data, each a WordMLControl subclass that the
 * parser calls on the element's open and, where overridden, its close. They read attributes and
 * write into the parser's shared state: the current ParaStatus (char, paragraph, body and header
 * being filled), the current section, the document header and docxFile. The two header handlers
 * save paragraph status, table level and marks, point the body at a fresh PageHeader, switch child
 * controls to the header map, and restore the saved state when the element closes. Hyperlink
 * handlers append an ElementLink or a tag when the element opens and may append an ElementLinkEnd
 * when it closes, so link content sits between the two.
 */
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.tags;

namespace net.obteren.format.wordml {
    /// <summary> A basic Word parser. </summary>
    public partial class WordMLParser {

        /// <summary>
        /// Captures a group shape's property markup as raw XML rather than parsing it into fields.
        /// </summary>
        internal class grpSpPrControl : WordMLControl {

            /// <summary>
            /// Delegates to the private parameterless constructor; the marker argument is not used.
            /// </summary>
            internal grpSpPrControl(SyntheticAccess marker)
                : this() {
            }

            private grpSpPrControl()
                : base(null) {
            }

            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                // The properties object must exist before endElement, which calls getProperties()
                // on the same group shape to store the captured fragment.
                WordMLParser.getGroupShapeOn(parser).setProperties(new net.obteren.document.element.drawing.GroupShapeProperties());
                this.startFragment(parser);
            }

            internal override void endElement(WordMLParser parser, string qName) {
                // completeFragment closes the capture begun by startFragment in startElement, so
                // both calls must pair on the same element.
                WordMLParser.getGroupShapeOn(parser).getProperties().setXml(this.completeFragment(parser));
            }
        }


        /// <summary>
        /// Builds a header inline and attaches it to the current section under a type code when the
        /// element closes.
        /// </summary>
        internal class hdrControl : WordMLParser.WordMLControl {

            internal hdrControl(SyntheticAccess marker)
                : this() {
            }

            private hdrControl()
                : base(null) {
            }

            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                // Saving paragraph status, table level and marks first lets endElement return the
                // body exactly as it was before the header.
                WordMLParser.saveParaStatus(parser);
                WordMLParser.saveTableLevel(parser);
                WordMLParser.saveMarks(parser);
                // Open marks from the body are cleared so they do not leak into the header; the
                // saved copy comes back in endElement.
                parser.marksOn.clear();
                string value = attrs.getValue("w:type");
                // "first" gives 1 whether or not pages face; without facing pages every other
                // value gives 0; with facing pages "even" gives 3, "odd" 2 and anything else 0.
                // Example: facing pages and w:type="odd" gives 2, while the same value without
                // facing pages gives 0.
                if ("first".Equals(value)) {
                    WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(parser), 1);
                } else if (!parser.getDocument().getHeader().isFacingPages()) {
                    WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(parser), 0);
                } else if ("even".Equals(value)) {
                    WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(parser), 3);
                } else if ("odd".Equals(value)) {
                    WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(parser), 2);
                } else {
                    WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(parser), 0);
                }
                WordMLParser.ParaStatus.setHeader(WordMLParser.getParaStatus(parser), new PageHeader(null));
                // Redirecting bodyOn to the new header's body makes paragraphs parsed until the
                // close land in the header, not the main text.
                WordMLParser.ParaStatus.setBodyOn(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.getHeader(WordMLParser.getParaStatus(parser)).getBody());
                WordMLParser.ParaStatus.setMode(WordMLParser.getParaStatus(parser), 1);
                // Child elements are now dispatched through the header map until the status is
                // restored.
                WordMLParser.setChildControls(parser, WordMLParser.getHdrMap());
            }

            internal override void endElement(WordMLParser parser, string qName) {
                // The header and its type are read before restoreParaStatus, since restoring
                // replaces the status object that holds them.
                WordMLParser.getCurrentSection(parser).setHeader(WordMLParser.ParaStatus.getHdrType(WordMLParser.getParaStatus(parser)), WordMLParser.ParaStatus.getHeader(WordMLParser.getParaStatus(parser)));
                WordMLParser.restoreParaStatus(parser);
                WordMLParser.restoreMarks(parser);
                WordMLParser.restoreTableLevel(parser);
            }
        }


        /// <summary>
        /// Builds a header from a separate header part and registers it with docxFile instead of
        /// assigning it to a section; headerReferenceControl later fetches headers from the same
        /// docxFile by relationship id.
        /// </summary>
        internal class HeaderControl : WordMLParser.WordMLControl {

            internal HeaderControl(SyntheticAccess marker)
                : this() {
            }

            internal HeaderControl()
                : base(null) {
            }

            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                // Unlike hdrControl, this calls the base handlers first, and it sets no header
                // type.
                base.startElement(parser, qName, attrs);
                WordMLParser.saveParaStatus(parser);
                WordMLParser.saveTableLevel(parser);
                WordMLParser.saveMarks(parser);
                parser.marksOn.clear();
                WordMLParser.ParaStatus.setHeader(WordMLParser.getParaStatus(parser), new PageHeader(null));
                WordMLParser.ParaStatus.setBodyOn(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.getHeader(WordMLParser.getParaStatus(parser)).getBody());
                WordMLParser.ParaStatus.setMode(WordMLParser.getParaStatus(parser), 1);
                // The header is registered before its content is parsed; the same object keeps
                // filling through bodyOn until endElement.
                parser.docxFile.addHeader(WordMLParser.ParaStatus.getHeader(WordMLParser.getParaStatus(parser)));
                WordMLParser.setChildControls(parser, WordMLParser.getHdrMap());
            }

            internal override void endElement(WordMLParser parser, string qName) {
                base.endElement(parser, qName);
                // Restores in the order marks, table level, paragraph status, the reverse of the
                // saves in startElement.
                WordMLParser.restoreMarks(parser);
                WordMLParser.restoreTableLevel(parser);
                WordMLParser.restoreParaStatus(parser);
            }
        }


        /// <summary>
        /// Attaches an already parsed header to the current section, selected by the r:id
        /// attribute.
        /// </summary>
        internal class headerReferenceControl : WordMLParser.WordMLControl {

            internal headerReferenceControl(SyntheticAccess marker)
                : this() {
            }

            private headerReferenceControl()
                : base(null) {
            }

            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                // Default is 0 without facing pages and 2 with them. Unlike hdrControl, "even"
                // gives 3 and "odd" gives 2 even without facing pages. Example: no facing pages
                // and "even" gives 3 here but 0 in hdrControl.
                int headerType = (!parser.getDocument().getHeader().isFacingPages()) ? 0 : 2;
                string value = attrs.getValue("w:type");
                if ("first".Equals(value)) {
                    headerType = 1;
                }
                else if ("even".Equals(value)) {
                    headerType = 3;
                }
                else if ("odd".Equals(value)) {
                    headerType = 2;
                }
                else if (!parser.getDocument().getHeader().isFacingPages()) {
                    headerType = 0;
                }
                else {
                    // Reached only with facing pages and a value other than first, even or odd;
                    // the type stays 2, and trap receives true for anything but "default".
                    net.obteren.env.TRAP.trap(!"default".Equals(value));
                }
                string relId = attrs.getValue("r:id");
                // Without r:id no header is attached and the computed type is discarded.
                if (relId != null) {
                    PageHeader header = parser.docxFile.getHeader(relId);
                    // The parent is set before assignment so the header points back at the section
                    // it now belongs to.
                    header.setParent(WordMLParser.getCurrentSection(parser));
                    WordMLParser.getCurrentSection(parser).setHeader(headerType, header);
                }
            }
        }


        internal class highlightControl : WordMLParser.WordMLControl {

            internal highlightControl(SyntheticAccess marker)
                : this() {
            }

            private highlightControl()
                : base(null) {
            }

            /// <summary>
            /// A missing w:val leaves the current character highlight unchanged; a present value is
            /// resolved through RgbProperty.HIGHLIGHT_MAP.
            /// </summary>
            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                string value = attrs.getValue("w:val");
                if (value != null) {
                    ElementChar elementChar = WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser));
                    elementChar.setHighlight(new RgbProperty(value, RgbProperty.HIGHLIGHT_MAP));
                }
            }
        }


        internal class hlinkControl : WordMLParser.WordMLControl {

            internal hlinkControl(SyntheticAccess marker)
                : this() {
            }

            private hlinkControl()
                : base(null) {
            }

            /// <summary>
            /// A non-empty w:dest wins and gives a type 0 link; otherwise a non-empty w:bookmark
            /// gives a type 1 link. With neither, the assertion fires and, if execution continues,
            /// a fallback type 0 link is added so the end marker still has a start.
            /// </summary>
            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                string value = attrs.getValue("w:dest");
                string bookmark = attrs.getValue("w:bookmark");
                ElementLink e;
                if (value != null && value.Length > 0) {
                    e = new ElementLink(value, 0);
                }
                else if (bookmark != null && bookmark.Length > 0) {
                    e = new ElementLink(attrs.getValue("w:bookmark"), 1);
                }
                else {
                    net.obteren.util.AssertException._assert(false);
                    e = new ElementLink("http://localhost", 0);
                }
                WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(e);
            }

            internal override void endElement(WordMLParser parser, string qName) {
                // The end marker is added unconditionally, unlike hyperlinkControl which checks
                // the body first.
                WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(new ElementLinkEnd());
            }
        }


        /// <summary>
        /// Overrides neither handler, so its elements get WordMLControl's base behaviour; only a
        /// private constructor is declared.
        /// </summary>
        internal class hslClrControl : WordMLParser.WordMLControl {

            private hslClrControl()
                : base(null) {
            }
        }



        internal class hyperlinkControl : WordMLParser.WordMLControl {

            internal hyperlinkControl(SyntheticAccess marker)
                : this() {
            }

            private hyperlinkControl()
                : base(null) {
            }

            /// <summary>
            /// A w:anchor without "wrdp:" becomes a type 1 link; one containing it becomes a tag
            /// instead; with no anchor, the r:id relationship target is used, falling back to "#".
            /// </summary>
            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                ElementLink elementLink = null;
                string value = attrs.getValue("w:anchor");
                if (value != null) {
                    if (!(value.Contains("wrdp:"))) {
                        elementLink = new ElementLink(value, 1);
                    } else {
                        // The anchor is URL-decoded and then HTML-decoded before the text after
                        // "wrdp:" is taken as the tag source.
                        string str = StringEscapeUtils.urlDecode(value);
                        str = StringEscapeUtils.HtmlDecode(str);
                        str = str.Substring(str.IndexOf("wrdp:") + 5);
                        if (str.StartsWith("\"")) {
                            if (str.EndsWith("\"")) {
                                // Quoted at both ends: drop the first and last character. Example:
                                // "\"abc\"" (length 5) gives Substring(1, 3) = "abc".
                                str = str.Substring(1, str.Length - 1 - 1);
                            } else {
                                // Opening quote but no closing one as last character: drop the
                                // first character and the last two. Example: "\"abc\"x" (length 6)
                                // gives Substring(1, 3) = "abc".
                                str = str.Substring(1, str.Length - 2 - 1);
                            }
                        }
                        BaseTag tag = BaseTag.factory(str, 0, false);
                        // onLinkTag stays true until endElement clears it, and the early return
                        // means no ElementLink is added for this element.
                        parser.onLinkTag = true;
                        WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(tag);
                        return;
                    }
                    // An anchor of four or more characters whose first four characters are in the
                    // getTocRelatedBookmarkIndicators set gets its full value recorded in getTocHyperLinksInUse. Shorter anchors are never
                    // recorded.
                    int isTocLink = 0;
                    if (value.Length >= 4) {
                        string key = value.Substring(0, 4);
                        isTocLink = ((!WordMLParser.getTocRelatedBookmarkIndicators(parser).contains(key)) ? 0 : 1);
                    }
                    if (isTocLink != 0) {
                        WordMLParser.getTocHyperLinksInUse(parser).add(value);
                    }
                } else {
                    value = attrs.getValue("r:id");
                    if (value != null) {
                        // A relationship id without a target leaves elementLink null, so the "#"
                        // fallback below applies.
                        string target = parser.docxFile.getPartRelationship(value).getTarget();
                        if (target != null) {
                            elementLink = new ElementLink(target, value);
                        }
                    }
                    if (elementLink == null) {
                        elementLink = new ElementLink("#", 0);
                    }
                }
                // Anchor links, including those recorded as TOC links, are added here as well.
                WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(elementLink);
            }

            internal override void endElement(WordMLParser parser, string qName) {
                // The end marker is added only when the current body holds an element of type 12,
                // so a tag-only hyperlink gets no ElementLinkEnd; onLinkTag is cleared in every
                // case.
                if (WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).containsElementType(12)) {
                    WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(new ElementLinkEnd());
                }
                parser.onLinkTag = false;
            }
        }



        internal class hyphenationZone : WordMLParser.WordMLControl {

            internal hyphenationZone(SyntheticAccess marker)
                : this() {
            }

            internal hyphenationZone()
                : base(null) {
            }

            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                string value = attrs.getValue("w:val");
                // int.Parse throws when w:val is missing or not numeric; the value is stored
                // unscaled in the document header's hyphenation zone.
                parser.doc.getHeader().getHyphenateZone().setValue(int.Parse(value));
            }
        }


        internal class iControl : WordMLParser.WordMLControl {

            internal iControl(SyntheticAccess marker)
                : this() {
            }

            private iControl()
                : base(null) {
            }

            /// <summary>
            /// A missing w:val turns italic on through the shared ON value. Only "off", "0" and "false"
            /// turn it off, and any other value turns it on.
            /// </summary>
            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                string value = attrs.getValue("w:val");
                if (value != null) {
                    ElementChar elementChar = WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser));
                    elementChar.setItalic(new ToggleProp(!"off".Equals(value) && !"0".Equals(value) && !"false".Equals(value)));
                } else {
                    WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setItalic(ToggleProp.ON);
                }
            }
        }


        internal class icsControl : WordMLParser.WordMLControl {

            internal icsControl(SyntheticAccess marker)
                : this() {
            }

            private icsControl()
                : base(null) {
            }

            /// <summary>
            /// Same rule as italic, written to the complex-script italic: "false", "0" and "off"
            /// turn it off, other values such as "1" turn it on, and a missing w:val gives
            /// ToggleProp.ON.
            /// </summary>
            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                string value = attrs.getValue("w:val");
                if (value != null) {
                    ElementChar elementChar = WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser));
                    elementChar.setItalicCs(new ToggleProp(!"off".Equals(value) && !"0".Equals(value) && !"false".Equals(value)));
                } else {
                    WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setItalicCs(ToggleProp.ON);
                }
            }
        }


        internal class ilfoControl : WordMLParser.WordMLControl {

            internal ilfoControl(SyntheticAccess marker)
                : this() {
            }

            private ilfoControl()
                : base(null) {
            }

            /// <summary>
            /// w:val is required, and int.Parse throws when it is missing or not numeric. Zero
            /// marks the paragraph explicitly as not in a list. A nonzero value missing from the
            /// getListIlfoMap map leaves the list index unchanged.
            /// </summary>
            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                int ilfo = int.Parse(attrs.getValue("w:val"));
                if (0 == ilfo) {
                    WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setListIndex(new ListIndexProperty(true));
                } else {
                    Integer listIndex = (Integer)WordMLParser.getListIlfoMap(parser).get(Integer.valueOf(ilfo));
                    if (listIndex != null) {
                        ElementParaProps props = WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps();
                        props.setListIndex(new ListIndexProperty(listIndex.intValue()));
                    }
                }
            }
        }





        internal class ilstControl : WordMLParser.WordMLControl {

            internal ilstControl(SyntheticAccess marker)
                : this() {
            }

            private ilstControl()
                : base(null) {
            }

            /// <summary>
            /// The mapped id must exist. A value missing from the getListIdMap map yields null, and
            /// intValue then throws.
            /// </summary>
            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                // int.Parse throws on a missing or non-numeric w:val before the map lookup runs.
                int ilst = int.Parse(attrs.getValue("w:val"));
                Integer listId = (Integer)WordMLParser.getListIdMap(parser).get(Integer.valueOf(ilst));
                // The id is written to the parser's current list index object, not to paragraph
                // properties directly.
                WordMLParser.getListIndexOn(parser).setId(listId.intValue());
            }
        }


        internal class ilvlControl : WordMLParser.WordMLControl {

            internal ilvlControl(SyntheticAccess marker)
                : this() {
            }

            private ilvlControl()
                : base(null) {
            }

            internal override void startElement(WordMLParser parser, string qName, OfficeMLParserBase.OfficeMLAttributes attrs) {
                // The level is parsed and stored as given, with no range check; "3" becomes level
                // 3, and a missing or non-numeric value throws.
                WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setListLevel(Integer.valueOf(int.Parse(attrs.getValue("w:val"))));
            }
        }


        internal partial class imagedataControl : WordMLParser.WordMLControl {

            /// <summary>
            /// Delegates to the private parameterless constructor; the marker argument is not used.
            /// </summary>
            internal imagedataControl(SyntheticAccess marker)
                : this() {
            }

            private imagedataControl()
                : base(null) {
            }
        }

    }
}
