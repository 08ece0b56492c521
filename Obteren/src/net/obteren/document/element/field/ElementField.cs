/*
 * Builds, holds and measures document fields. The static factory trims the instruction, splits it
 * into options with parseOptions and uses the first option, the command, to choose what to return:
 * a field subclass, a link around the result elements, a symbol character, the bare result
 * elements, or an unknown field. A field keeps its instruction, its command, its result body
 * (which it makes its own parent where it adopts the body), a language and previous/next page
 * links. It measures itself by the first text element in that body, and setResultText can replace
 * that element's text. The nested FieldData carries the running page and section counters that
 * pageBreak and sectionBreak advance during layout, and it is passed to setResult.
 */
namespace net.obteren.document.element.field {

    using System;

    /// <summary>
    /// A WordProcessing field.
    /// </summary>
    [Serializable]
    public abstract class ElementField : Element, net.obteren.document.IElementBody, net.obteren.document.element.IElementPageBreak {

        /// <summary>
        /// Holds the isSimple flag given at construction or read from stored state; isSimple()
        /// returns it and equals compares it.
        /// </summary>
        protected internal bool bbaa;
        /// <summary>
        /// The command, which is the first option parsed from the instruction or is copied from
        /// stored state or from a source field. The parameterless constructor leaves it null, while
        /// isWriteToAllReports and equals call Equals on it.
        /// </summary>
        private String @field = null;
        /// <summary>
        /// The instruction as passed in. The factory trims it before it reaches a constructor, and
        /// the constructors themselves do not trim it.
        /// </summary>
        protected internal string instrText;
        /// <summary>
        /// The field's result elements. The two constructors that take a body adopt the given list
        /// itself rather than a copy, and create an empty list when none is given.
        /// </summary>
        protected internal net.obteren.document.ListBody body;
        /// <summary>
        /// Optional locale that the factory sets on PRINTDATE and unknown fields from its
        /// dateTimeLocale argument; equals compares it, and it may be null.
        /// </summary>
        private net.obteren.document.LangProperty lang;
        /// <summary>
        /// Page links that are only stored, copied and exposed through the get and set methods
        /// shown here; nothing in this class reads them.
        /// </summary>
        private net.obteren.document.element.Element previousPage;
        private net.obteren.document.element.Element nextPage;
        // The run formatting the field was found under (a copy), or null.
        protected internal net.obteren.document.element.ElementChar charField;

        /// <summary>
        /// Returns the same list the field holds, so changes made through it change the field's
        /// result.
        /// </summary>
        public virtual net.obteren.document.ListBody getElementBody() {
            return this.body;
        }

        /// <summary>
        /// Splits on runs of spaces, except inside double quotes; the quote characters themselves
        /// are dropped. For example, REF "my mark" \h gives three options: REF, my mark and \h. An
        /// unclosed quote runs to the end of the string. An empty or all-space command gives an
        /// empty array.
        /// </summary>
        public static System.String[] parseOptions(System.String command) {
            command = command.Trim();
            java.util.ArrayList opts = new java.util.ArrayList();
            int i = 0;
            while (i < command.Length) {
                java.lang.StringBuffer buf = new java.lang.StringBuffer();
                // After the trim and the space skipping below, this character is never a space, so
                // it starts an option; a quote only opens quoting and is not kept.
                bool inquote = command[i] == '\"';
                if(!inquote)
                    buf.append(command[i]);
                i++;
                // While quoting, spaces are kept and do not end the option; a later quote turns
                // quoting off again, and it can also turn it back on inside the same option.
                while (i < command.Length && (inquote || command[i] != ' ')) {
                    char ch = command[i++];
                    if (ch == '\"') {
                        inquote = !inquote;
                    }
                    else {
                        buf.append(ch);
                    }
                }
                // A lone quote with nothing after it, as in A ", leaves the quote open with an
                // empty buffer, so the quote itself becomes the option and the result is A and ".
                if (buf.length() == 0 && inquote)
                    buf.append('\"');
                // A closed empty pair of quotes, "", reaches here with quoting off and adds an
                // empty option.
                opts.add(buf.ToString());
                // Skipping the whole run of spaces means double spaces never produce empty
                // options.
                while (i < command.Length && command[i] == ' ')
                    i++;
            }
            System.String[] sopts = new System.String[opts.size()];
            for (int i2 = 0; i2 < sopts.Length; i2++)
                sopts[i2] = (System.String)opts.get(i2);
            return sopts;
        }

        /// <summary>
        /// The base does nothing; the four-argument overload forwards here, so a subclass that
        /// overrides this one receives both kinds of call.
        /// </summary>
        public virtual void setResult(ElementField.FieldData fd, net.obteren.document.element.ElementChar elem, net.obteren.document.Document document) {
        }

        public virtual net.obteren.document.element.ElementChar getCharField() {
            return this.charField;
        }
        /// <summary>
        /// Calls factory with no date/time locale and rethrows any exception as a RuntimeException
        /// that keeps the message and the cause.
        /// </summary>
        public static net.obteren.document.element.Element[] safeFactory(net.obteren.document.DocHeader hdr, net.obteren.document.element.ElementChar prevChar, bool isSimple, System.String ffData, System.String instrText, net.obteren.document.ListBody body) {
            try {
                return net.obteren.document.element.field.ElementField.factory(hdr, prevChar, null, isSimple, ffData, instrText, body);
            }
            catch (System.Exception e) {
                throw new java.lang.RuntimeException(e.Message, e);
            }
        }

        /// <summary>
        /// Returns an array because some commands yield more than one element, and REF or HYPERLINK
        /// without a link yield only the body's elements. The header is read only for KEYWORDS,
        /// SUBJECT, TITLE and the SYMBOL \f option. The body is read unconditionally for
        /// AUTOTEXTLIST, REF and HYPERLINK.
        /// </summary>
        public static net.obteren.document.element.Element[] factory(net.obteren.document.DocHeader hdr, net.obteren.document.element.ElementChar charField, net.obteren.document.LangProperty dateTimeLocale, bool isSimple, System.String ffData, System.String instrText, net.obteren.document.ListBody body) {
            instrText = instrText.Trim();
            System.String[] opts = parseOptions(instrText);
            System.String command = opts[0];
            // A first option that begins with two backslashes, the letters page and a backslash is
            // handled exactly as PAGE from here on.
            if (command.StartsWith("\\\\page\\")) {
                net.obteren.env.TRAP.trap();
                command = "PAGE";
            }

            // An empty body for these page, date and section commands gets a placeholder text of
            // 1, so setResultText and getExtent find a text element to work on. A null body skips
            // this step and is replaced by an empty list in the constructor.
            if (body != null && body.size() == 0) {
                if (command.Equals("NUMPAGES") || command.Equals("PAGE") || command.Equals("PRINTDATE") || command.Equals("PAGEREF") || command.Equals("SECTION") || command.Equals("SECTIONPAGES"))
                    body.add(new net.obteren.document.element.ElementText("1"));
            }

            if (command.Equals("AUTOTEXTLIST")) {
                //look for marks
                bool noMarks = true;
                // Only checks whether any mark or mark end is present; the first one found ends
                // the scan.
                for (java.util.Iterator iter = body.iterator(); iter.hasNext();) {
                    net.obteren.document.element.Element elem = (net.obteren.document.element.Element)iter.next();
                    if (elem is net.obteren.document.element.ElementMark || elem is net.obteren.document.element.ElementMarkEnd) {
                        noMarks = false;
                        break;
                    }
                }
                // if there were mark ends, some of them were written
                // before while others were written after the AUTOTEXTLIST tag
                // we have to move those marks from the body list to preText and 
                // postText lists
                java.util.ArrayList preText = null;
                java.util.ArrayList postText = null;
                // Marks that come before the first non-mark element go to preText, and all later
                // marks go to postText; both kinds are removed from the body. For example, a body
                // of [markEnd A, mark B, text, markEnd C] leaves [text], with preText [A, B] and
                // postText [C].
                if (!noMarks) {
                    //We should move mark ends into preText or postText
                    preText = new java.util.ArrayList();
                    postText = new java.util.ArrayList();
                    //mark starts and mark ends before the marks are written before the
                    // AUTOTEXTLIST tag
                    bool toPreText = true;
                    for (java.util.Iterator iter = body.iterator(); iter.hasNext();) {
                        net.obteren.document.element.Element elem = (net.obteren.document.element.Element)iter.next();
                        // starting mark, ending mark or mark field
                        if (elem is net.obteren.document.element.ElementMark || elem is net.obteren.document.element.ElementMarkEnd) {
                            if (toPreText)
                                preText.add(elem);
                            else
                                postText.add(elem);
                            iter.remove();
                        }
                        else {//a text or any other field/element
                            toPreText = false;
                        }
                    }
                }
                // The tag is built from the body after the marks have been removed from it.
                net.obteren.document.element.field.ElementFieldTag tag = new net.obteren.document.element.field.ElementFieldTag(isSimple, instrText, body);
                // A null tag falls through to a single unknown field that holds the body as it now
                // stands, without the moved marks.
                if (tag.getTag() != null) {
                    // With no marks, preText and postText are still null, so the tag alone is
                    // returned before they are used.
                    if (noMarks)
                        return new net.obteren.document.element.Element[] { tag };

                    // For an opening forEach or case tag, every mark goes after the tag, preText
                    // last. With preText [A] and postText [C], the result is [tag, C, A].
                    if (tag.getTag().StartsWith("<wr:forEach") || tag.getTag().StartsWith("<wr:case")) {
                        //for, case - preText must go before the body text
                        postText.addAll(preText);
                        preText.clear();
                    }
                    else if (tag.getTag().StartsWith("</wr:")) {
                        //note that <wr:case test="last-of-type()"> is different tag - we need to write postText before the tag
                        //!for, case! - postText must go after the body text
                        preText.addAll(postText);
                        postText.clear();
                    }
                    java.util.ArrayList retElems = new java.util.ArrayList();
                    retElems.addAll(preText);
                    retElems.add(tag);
                    retElems.addAll(postText);
                    return (net.obteren.document.element.Element[])retElems.toArray(new net.obteren.document.element.Element[retElems.size()]);
                }
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldUnknown(isSimple, instrText, body) };
            }
            // The three form fields also receive the form data and the run formatting.
            if (command.Equals("FORMCHECKBOX")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldFormCheckBox(ffData, charField, instrText, body) };
            }
            if (command.Equals("FORMDROPDOWN")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldFormDropDown(ffData, charField, instrText, body) };
            }
            if (command.Equals("FORMTEXT")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldFormText(ffData, charField, instrText, body) };
            }
            if (command.Equals("INDEX")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldIndex(isSimple, instrText, body) };
            }
            // KEYWORDS becomes a keywords field only when the header has non-empty keywords;
            // otherwise none of the later checks match and it ends as an unknown field. SUBJECT
            // and TITLE below work the same way.
            if (command.Equals("KEYWORDS") && hdr.getKeywords()!=null && hdr.getKeywords().Length != 0 ) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldKeywords(isSimple, charField, instrText, body, hdr.getKeywords()) };
            }
            if (command.Equals("NUMPAGES")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldNumPages(isSimple, instrText, body) };
            }
            if (command.Equals("PAGE")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldPage(isSimple, instrText, body) };
            }
            if (command.Equals("PAGEREF")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldPageRef(isSimple, instrText, body) };
            }
            // Only PRINTDATE, among the specific fields, is given the date/time locale.
            if (command.Equals("PRINTDATE")) {
                ElementFieldPrintDate e = new net.obteren.document.element.field.ElementFieldPrintDate(isSimple, instrText, body);
                e.setLang(dateTimeLocale);
                return new net.obteren.document.element.Element[] { e };
            }
            if (command.Equals("SECTION")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldSectionNum(isSimple, instrText, body) };
            }
            if (command.Equals("SECTIONPAGES")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldSectionNumPages(isSimple, instrText, body) };
            }
            if (command.Equals("SUBJECT") && hdr.getSubject() != null && hdr.getSubject().Length != 0) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldSubject(isSimple, charField, instrText, body, hdr.getSubject()) };
            }
            // Unlike TITLE and SUBJECT, PRINT always gets its field and is passed null for the
            // text value.
            if (command.Equals("PRINT")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldPrint(isSimple, charField, instrText, body, null) };
            }
            if (command.Equals("TITLE") && hdr.getTitle() != null && hdr.getTitle().Length != 0) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldTitle(isSimple, charField, instrText, body, hdr.getTitle()) };
            }
            if (command.Equals("TOC")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldTOC(isSimple, instrText, body) };
            }
            if (command.Equals("XE")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldIndexEntry(isSimple, instrText, body) };
            }
            if (command.Equals("STYLEREF")) {
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.field.ElementFieldStyleRef(isSimple, charField, instrText, body) };
            }
            // REF and HYPERLINK produce no field object. If a link can be built from the
            // instruction, the body is wrapped between the link and a link end, so a two-element
            // body gives four elements. Otherwise the body's elements are returned on their own.
            if (command.Equals("REF") || command.Equals("HYPERLINK")) {
                net.obteren.document.element.ElementLink link = net.obteren.document.element.ElementLink.factory(instrText);
                if (link == null) {
                    //return the text just like Word
                    net.obteren.document.element.Element[] retElems = new net.obteren.document.element.Element[body.size()];
                    for (int i = 0; i < body.size(); i++) {
                        retElems[i] = (net.obteren.document.element.Element)body.get(i);
                    }
                    return retElems;
                }
                net.obteren.document.element.Element[] retElems1 = new net.obteren.document.element.Element[body.size() + 2];
                retElems1[0] = link;
                for (int i = 0; i < body.size(); i++) {
                    retElems1[i + 1] = (net.obteren.document.element.Element)body.get(i);
                }
                retElems1[retElems1.Length - 1] = new net.obteren.document.element.ElementLinkEnd();
                return retElems1;
            }
            // SYMBOL is replaced by plain text holding the character, preceded by a changed copy
            // of the run formatting when the font or size differs. \f takes the next option as a
            // font name looked up in the header; an unknown font is ignored. \* skips the next
            // option. Any other option is read as the character code, and the last such code wins.
            if (command.Equals("SYMBOL")) {
                net.obteren.document.element.ElementChar newChar = null;
                int ch = 0;
                for (int i = 1; i < opts.Length; i++) {
                    if (opts[i].Equals("\\f")) {
                        net.obteren.document.FontAttributes fontAttr = hdr.getFont(opts[i + 1]);
                        if (fontAttr != null) {
                            if (newChar == null)
                                newChar = new net.obteren.document.element.ElementChar(charField);
                            newChar.setFont(fontAttr.getName(), null, null, null, null, null, null, null, null);
                        }
                        i++;
                    }
                    else if (opts[i].Equals("\\s")) {
                        // The size option is doubled and rounded, so 10.3 gives 20.6 + 0.49 =
                        // 21.09, which becomes 21. A non-null run formatting is needed for the
                        // comparison on the next line.
                        int size = (int)(java.lang.Float.parseFloat(opts[i + 1]) * 2f + 0.49);
                        if (size != charField.getCalculatedFontSize()) {
                            if (newChar == null)
                                newChar = new net.obteren.document.element.ElementChar(charField);
                            newChar.setFontSize(java.lang.Integer.valueOf(size));
                        }
                        i++;
                    }
                    else if (opts[i].Equals("\\*")) {
                        //ignore
                        i++;
                    }
                    else {
                        // A non-numeric option throws from parseInt; safeFactory turns this into a
                        // RuntimeException. The cast keeps the low 16 bits, so 65601 becomes 65.
                        ch = (char)java.lang.Integer.parseInt(opts[i]);
                    }
                }
                // Without a character code, or with code 0, no element is produced at all.
                if (ch == 0) {
                    net.obteren.env.TRAP.trap();
                    return new net.obteren.document.element.Element[0];
                }
                if (newChar != null)
                    return new net.obteren.document.element.Element[] { newChar, new net.obteren.document.element.ElementText(System.Convert.ToChar(ch).ToString()) };
                return new net.obteren.document.element.Element[] { new net.obteren.document.element.ElementText(System.Convert.ToChar(ch).ToString()) };
            }
            // Any command not matched above ends here, with the locale attached.
            net.obteren.document.element.field.ElementFieldUnknown eu = new net.obteren.document.element.field.ElementFieldUnknown(isSimple, instrText, body);
            eu.setLang(dateTimeLocale);
            return new net.obteren.document.element.Element[] { eu };
        }
        public virtual void setLang(net.obteren.document.LangProperty lang) {
            this.lang = lang;
        }

        /// <summary>
        /// Parses the instruction again to get the command, so a null or empty instruction cannot
        /// be used here. The given body is adopted, not copied, and made to point to this field as
        /// its parent.
        /// </summary>
        protected internal ElementField(bool isSimple, net.obteren.document.element.ElementChar charField, System.String instrText,
                                        net.obteren.document.ListBody body) {

            String[] s = parseOptions(instrText);
            @field = s[0];

            this.bbaa = isSimple;
            // The copy protects the field from later changes to the caller's run formatting.
            this.charField = charField != null ? new net.obteren.document.element.ElementChar(charField) : null;
            this.instrText = instrText;
            if (body == null)
                this.body = new net.obteren.document.ListBody(this);
            else {
                this.body = body;
                this.body.setParent(this);
            }
        }

        /// <summary>
        /// An empty field: no instruction and an empty body.
        /// </summary>
        protected internal ElementField() {
            this.body = new net.obteren.document.ListBody(this);
        }

        /// <summary>
        /// Builds a field from its stored state. A field stored without a body gets an empty one;
        /// the field is always made the parent of its body.
        /// </summary>
        protected internal ElementField(net.obteren.document.atweb.ElementFieldFields fields)
            : base(fields) {
            // The stored flag may be null, in which case bbaa keeps its default of false.
            if (fields.isSimple != null)
                this.bbaa = fields.isSimple.booleanValue();
            @field = fields.@field;
            instrText = fields.instrText;
            lang = fields.lang;
            previousPage = fields.previousPage;
            nextPage = fields.nextPage;
            if (fields.body == null)
                this.body = new net.obteren.document.ListBody(this);
            else {
                this.body = fields.body;
                this.body.setParent(this);
            }
        }

        /// <summary>
        /// Deserialization only passes the data to the base constructor; this constructor sets none
        /// of this class's own fields.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        protected ElementField(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) {
        }

        /// <summary>
        /// Unlike the main constructor, this one shares the source's run formatting object rather
        /// than copying it. The body is produced by copyBody, using the given copy mode and this
        /// field as the new owner.
        /// </summary>
        protected internal ElementField(ElementField src, int copyMode)
            : base(src) {
            bbaa = src.bbaa;
            @field = src.@field;
            instrText = src.instrText;
            charField = src.charField;
            lang = src.lang;
            previousPage = src.previousPage;
            nextPage = src.nextPage;
            body = net.obteren.document.element.Element.copyBody(this, src.body, copyMode);
        }
        /// <summary>
        /// The end element is created with a reference back to this field.
        /// </summary>
        public virtual net.obteren.document.element.Element createElementEnd() {
            return new net.obteren.document.element.field.ElementFieldEnd(this);
        }
        public virtual bool isWriteToDocx() {
            return true;
        }
        /// <summary>
        /// Returns false for exactly 13 commands, matched case-sensitively, so a lower-case print
        /// still returns true.
        /// </summary>
        public virtual bool isWriteToAllReports() {
            if (@field.Equals("ADVANCE") || @field.Equals("COMPARE") || @field.Equals("DOCVARIABLE") || @field.Equals("EQ") || @field.Equals("GOTOBUTTON") || 
                @field.Equals("IF") || @field.Equals("LINK") || @field.Equals("MACROBUTTON") || @field.Equals("PRINT") || @field.Equals("RD") || @field.Equals("TA") || 
                @field.Equals("TC") || @field.Equals("TOA"))
                return false;
            return true;
        }

        public virtual bool isSimple() {
            return bbaa;
        }

        public virtual System.String getField() {
            return @field;
        }

        public virtual System.String getInstrText() {
            return instrText;
        }

        /// <summary>
        /// The field's rectangle on a line is the rectangle of its result body.
        /// </summary>
        public virtual RectangleInt getRect(net.obteren.document.element.ElementLine lineOn) {
            return body.calcRectangle(lineOn, 0, false);
        }

        public virtual net.obteren.document.LangProperty getLang() {
            return lang;
        }

        public virtual void setResult(ElementField.FieldData fd, net.obteren.document.element.ElementChar elem, net.obteren.document.Document document, net.obteren.document.element.Element endElement) {
            setResult(fd, elem, document);
        }

        /// <summary>
        /// The base reports every field as not dynamic; only subclasses can change this.
        /// </summary>
        public virtual bool isDynamic() {
            return false;
        }

        public override int getType() {
            return TYPE_FIELD;
        }

        public virtual net.obteren.document.element.Element getPreviousPage() {
            return previousPage;
        }

        public virtual void setPreviousPage(net.obteren.document.element.Element previous) {
            previousPage = previous;
        }
        public virtual net.obteren.document.element.Element getNextPage() {
            return nextPage;
        }

        public virtual void setNextPage(net.obteren.document.element.Element next) {
            nextPage = next;
        }

        /**
         * If the field has a text element it returns its rectangle.
         * Otherwise returns null
         * @return the rectangle representation of the field
         * @throws IOException
         * @throws OutputLimitationException
         */
        public virtual RectangleInt getExtent(net.obteren.document.element.ElementLine line) {
            net.obteren.document.element.ElementText textElement = null;
            // Only the first text element that the iterator yields decides the result; a body with
            // no text gives null.
            net.obteren.document.DocIterator di = new net.obteren.document.DocIterator(body);
            while (di.hasNext()) {
                net.obteren.document.element.Element elm = di.next();
                if (elm is net.obteren.document.element.ElementText) {
                    textElement = (net.obteren.document.element.ElementText)elm;
                    int y,h;
                    // With a line, the box spans the line's full height and starts half the
                    // leading above the ascent. With y 1000, ascent 200, descent 50 and leading
                    // 40, the top is 1000 − 200 − 20 = 780 and the height is 200 + 50 + 40 = 290.
                    if(line!=null) {
                        y = textElement.getYPos()-line.getLineAscent()-(line.getLeading()/2);
                        h = line.getLineAscent()+line.getDescent()+line.getLeading();
                    }
                    else if (charField != null) {
                        net.obteren.env.TRAP.trap();
                        h = charField.getCalculatedFontSize() * 20;
                        y = textElement.getYPos() - h;
                    }
                    else {
                        net.obteren.env.TRAP.trap();
                        h = 12 * 20;
                        y = textElement.getYPos() - h;
                    }

                    return new RectangleInt(textElement.getXPos(), y, textElement.getWidth(), h);
                }
            }
            return null;
        }
        public virtual net.obteren.document.element.ElementChar getCharFormatting() {
            return this.getCharField();
        }

        /// <summary>
        /// Text elements add their text as it is, tags add their XML-encoded text, and every other
        /// element adds nothing.
        /// </summary>
        public virtual System.String getAllText() {
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();

            net.obteren.document.DocIterator di = new net.obteren.document.DocIterator(body);
            while (di.hasNext()) {
                net.obteren.document.element.Element elm = di.next();
                if (elm is net.obteren.document.element.ElementText)
                    retVal.Append(((net.obteren.document.element.ElementText)elm).getText());
                else if (elm is net.obteren.tags.BaseTag) // tags are added as their encoded text
                    retVal.Append(net.obteren.util.XmlParser.encode(((net.obteren.tags.BaseTag)elm).safeToText(), true));
            }
            return retVal.ToString();
        }

        /// <summary>
        /// Wraps a single element in a new body and treats the command as the instruction; any
        /// exception becomes a RuntimeException, as in the other safeFactory.
        /// </summary>
        public static net.obteren.document.element.Element[] safeFactory(net.obteren.document.DocHeader hdr, net.obteren.document.element.ElementChar prevChar, bool isSimple, System.String command,
                                                               net.obteren.document.element.Element elem) {
            net.obteren.document.ListBody body = new net.obteren.document.ListBody();
            body.add(elem);
            return net.obteren.document.element.field.ElementField.safeFactory(hdr, prevChar, isSimple, null, command, body);
        }

        /// <summary>
        /// Same as the overload above, but exceptions pass through unchanged; no date/time locale
        /// is given.
        /// </summary>
        public static net.obteren.document.element.Element[] factory(net.obteren.document.DocHeader hdr, net.obteren.document.element.ElementChar prevChar, bool isSimple, System.String command,
                                                               net.obteren.document.element.Element elem) {
            net.obteren.document.ListBody body = new net.obteren.document.ListBody();
            body.add(elem);
            return net.obteren.document.element.field.ElementField.factory(hdr, prevChar, null, isSimple, null, command, body);
        }

        /// <summary>
        /// Compares the instruction, the flag, the command and the locale, but compares only the
        /// sizes of the bodies and not their contents; the base class is not consulted. Two fields
        /// with the same instruction whose one-element bodies hold different texts are therefore
        /// equal.
        /// </summary>
        public override bool equals(System.Object obj) {
            if (!(obj is ElementField)) return false;
            ElementField ef = (ElementField)obj;
            if (!ef.instrText.Equals(instrText)) return false;
            if (ef.bbaa != bbaa) return false;
            if (!ef.@field.Equals(this.@field)) return false;
            // Either both locales are null or neither is; only then are they compared by value.
            if ((ef.lang == null ? 1 : 0) != (lang == null ? 1 : 0)) return false;
            if (lang != null && !ef.lang.equals(lang)) return false;
            if (ef.body.size() != body.size()) return false;
            return true;
        }

        /// <summary>
        /// Combines the base hash with the instruction's hash and the body's hash by exclusive-or.
        /// </summary>
        public override int hashCode() {
            return base.hashCode() ^ java.lang.String.instancehelper_hashCode(instrText) ^ body.hashCode();
        }

        /// <summary>
        /// Gives text such as refId:5 command:PAGE PAGE[e1, e2, ], with every element followed by a
        /// comma and a space, including the last one.
        /// </summary>
        public override System.String toString() {
            System.Text.StringBuilder buf = new System.Text.StringBuilder("refId:" + getReferenceId() + " command:" + @field + ' ' + instrText + "[");
            for (java.util.Iterator iter = body.iterator(); iter.hasNext();) {
                net.obteren.document.element.Element e = (net.obteren.document.element.Element)iter.next();
                buf.Append(e).Append(", ");
            }
            return buf + "]";
        }

        protected internal virtual void setResultText(System.String result) {
            net.obteren.document.element.ElementText elem = null;
            // Only the first text element in the body is updated; all other elements are left as
            // they are.
            net.obteren.document.DocIterator di = new net.obteren.document.DocIterator(body);
            while (di.hasNext()) {
                net.obteren.document.element.Element temp = di.next();
                if (temp is net.obteren.document.element.ElementText) {
                    elem = (net.obteren.document.element.ElementText)temp;
                    break;
                }
            }
            // A body with no text element, or a result equal to the current text, leaves the field
            // unchanged.
            if (elem == null)
                return;

            if (result.Equals(elem.getText()))
                return;

            // An empty old text leaves the width as it is. The width is only ever widened,
            // never narrowed. For example, a 2-character result "12" replacing a 1-character text
            // gives 2.0, which doubles the width.
            float percent = elem.getText().Length == 0 ? 1f : (float) result.Length/elem.getText().Length;
            elem.setText(result);
            if (percent > 1)
                //got longer size - stretch the control to fit the text
                elem.setWidth((int) (elem.getWidth() * percent));
        }

        /// <summary>
        /// The name under which fields are grouped for queries.
        /// </summary>
        public override System.String queryableName() {
            return "fields";
        }

        /// <summary>
        /// Running position used while resolving page and section fields. Start it from the
        /// document header, then call pageBreak for each new page and sectionBreak for each new
        /// section, in document order.
        /// </summary>
        public class FieldData : java.lang.Object {
            /// <summary>
            /// Counts every page from 1 and is never reset.
            /// </summary>
            private int docPageOn;
            /// <summary>
            /// The page number shown within the current section; it starts at the section's start
            /// number and continues across sections that do not restart numbering.
            /// </summary>
            private int sectionPageOn;
            private int sectionStartPage;
            /// <summary>
            /// True while on the first page of a section; while it is true, the content-written
            /// flag is cleared.
            /// </summary>
            private bool sectionFirstPage;
            private net.obteren.document.DocHeader docHdr;
            private net.obteren.document.element.ElementSection section;
            private int sectionOn;
            private java.util.Date now;
            /// <summary>
            /// Written only through its setter and cleared at each section start; nothing in this
            /// class reads it.
            /// </summary>
            private bool contentWrittenOutInSection = false;

            /// <summary>
            /// The header must have a section with a start number; both section counters begin at
            /// that number, and the first page counts as a section's first page.
            /// </summary>
            public FieldData(net.obteren.document.DocHeader docHdr) {
                now = new java.util.Date();
                docPageOn = 1;
                sectionStartPage = docHdr.getSection().getPageStartNum().getValue();
                sectionPageOn = sectionStartPage;
                sectionFirstPage = true;
                this.docHdr = docHdr;
                section = docHdr.getSection();
                sectionOn = 1;
                now = docHdr.getNow();
                contentWrittenOutInSection = false;
            }

            /// <summary>
            /// Copies every counter. The header, the section and the Date object are shared with
            /// the source, not duplicated.
            /// </summary>
            public FieldData(ElementField.FieldData src) {
                now = new java.util.Date();
                docPageOn = src.docPageOn;
                sectionPageOn = src.sectionPageOn;
                sectionStartPage = src.sectionStartPage;
                sectionFirstPage = src.sectionFirstPage;
                docHdr = src.docHdr;
                section = src.section;
                sectionOn = src.sectionOn;
                now = src.now;
                contentWrittenOutInSection = src.contentWrittenOutInSection;
            }

            /// <summary>
            /// Advances both page counters. The page stays a section first page only when forced or
            /// while the section page has not passed the start number. For example, sectionBreak
            /// with restart, start 1 and startPage −1 sets the section page to 0, so the next break
            /// gives 1, which is not greater than 1, and keeps the first-page state.
            /// </summary>
            public virtual void pageBreak(bool forceSectionStart) {
                docPageOn++;
                sectionPageOn++;
                sectionFirstPage = !(!forceSectionStart && sectionPageOn > sectionStartPage);
                if (sectionFirstPage)
                    contentWrittenOutInSection = false;
            }

            /// <summary>
            /// Numbering restarts only when the new section asks for it, at its start number plus
            /// startPage. The section count, the first-page flag and the content flag change on
            /// every call.
            /// </summary>
            public virtual void sectionBreak(net.obteren.document.element.ElementSection section, int startPage) {
                if (section.getPageRestart().getValue()) {
                    sectionStartPage = section.getPageStartNum().getValue();
                    sectionPageOn = sectionStartPage + startPage;
                }
                this.section = section;
                sectionOn++;
                sectionFirstPage = true;
                contentWrittenOutInSection = false;
            }

            public virtual int getDocPageOn() {
                return docPageOn;
            }

            public virtual int getSectionPageOn() {
                return sectionPageOn;
            }

            public virtual bool isSectionFirstPage() {
                return sectionFirstPage;
            }

            public virtual net.obteren.document.DocHeader getDocHdr() {
                return docHdr;
            }

            public virtual net.obteren.document.element.ElementSection getSection() {
                return section;
            }

            public virtual int getSectionOn() {
                return sectionOn;
            }

            public virtual java.util.Date getNow() {
                    return now;
            }

            public virtual void setNow(java.util.Date now) {
                this.now = now;
            }

            /// <summary>
            /// Steps the section page back by one, which changes what the next pageBreak compares
            /// against the start number.
            /// </summary>
            public virtual void decreaseSectionPageOn() {
                this.sectionPageOn -= 1;
            }

            public virtual void setContentWrittenOutInSection(bool value) {
                this.contentWrittenOutInSection = value;
            }

            public virtual bool isContentWrittenOutInSection() {
                return contentWrittenOutInSection;
            }
        }

    }
}
