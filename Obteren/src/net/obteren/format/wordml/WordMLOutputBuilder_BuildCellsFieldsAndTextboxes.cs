/*
 * Writes WordprocessingML markup for row ends, table cells, fields, line breaks, textboxes,
 * page/column breaks and worksheets as the builder receives each element's start and end calls.
 * The methods share a handful of fields: paraElem is the paragraph that runs go into, blockElem
 * holds the open cells, stack holds the elements to return to after simple fields and textboxes,
 * and fieldIgnoreDepth and psuedoFormDepth count open fields. Start and end calls must pair up:
 * buildCellEnd removes what buildCell added, buildFieldEnd pops what buildField pushed or undoes
 * its counter, and buildTextboxEnd pops the body element and restores the state that buildTextbox
 * saved.
 */
using System;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util.xml;
using net.obteren.document;
using System.Collections.Generic;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.excel;
using net.obteren.document.element.@field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.util;

namespace net.obteren.format.wordml
{
    /// <summary> Serializes Word/Open-XML XML to the WordML file building it through a series of event calls.
    ///  </summary>
    public partial class WordMLOutputBuilder
    {

        /// <exception cref="TinyException">java.io.IOException, OutputLimitationException, TinyException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildRowEnd(ElementRowEnd elem)
        {
            // With no story info there are no shifted elements to flush, so the row end writes
            // nothing.
            if (storyInfoOn == null)
                return;

            // The loop walks the shifted elements. Each ElementPermEnd is written as a w:permEnd
            // on the table element itself rather than inside a cell. Any other element type is
            // passed to TRAP.trap and stays in the list.
            var it = storyInfoOn.listShiftedElements.iterator();
            while (it.hasNext())
            {
                var e = it.next();
                if (e is document.element.word.ElementPermEnd)
                {
                    var e2 = (document.element.word.ElementPermEnd)e;

                    // The w:id attribute is written only when the id is set, so an unset id gives
                    // a bare w:permEnd.
                    var p = ((TablePosition)getObject()).getTable().addElement("w:permEnd");
                    if (e2.getId().isSet())
                        p.addAttribute("w:id", e2.getId().getValue());
                    // The element is removed through the iterator, which keeps the walk valid and
                    // stops a later row end from writing the same permEnd again.
                    it.remove();
                }
                else
                    TRAP.trap();
            }
        }


        /// <exception cref="TinyException">java.io.IOException, TinyException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildCell(ElementCell elem)
        {
            paraElem = null;			// next built para must be a new element

            // The new cell's element is appended to blockElem. buildCellEnd removes the last
            // entry, so nested cells unwind in reverse order.
            ITinyWriteElement cellProps = ((TablePosition)getObject()).addCell();
            blockElem.add(cellProps);

            // Children of w:tcPr are added in the order the WordprocessingML schema gives for cell
            // properties: width, gridSpan, vMerge, borders, then shading, margins and direction.
            ITinyWriteElement props = cellProps.addElement("w:tcPr");
            // The width defaults come from the cell properties of the table's style. When docHdr
            // finds no style, a fresh ElementCellProps built from that null style is used instead.
            ParaStyle style = docHdr.getStyle(getTable().getProps().getStyleOrDefault());
            var style2 = (style == null) ? new net.obteren.document.element.table.ElementCellProps(style) : ((TableStyle)style).getCellProps();
			buildStyleCellWidth(props, style2, elem.getProps(), false);
			string elemName = "w:vMerge";
            // gridSpan carries the horizontal merge count. For example, a cell merged across three
            // grid columns gets w:val="3".
            if (elem.isHorzMerged())
                props.addElement("w:gridSpan").addAttribute("w:val", global::System.Convert.ToString(elem.getNumHorzMerge()));

            // In a vertical merge the top cell gets "restart" and each cell below it gets
            // "continue". A cell that is not vertically merged gets no vMerge at all.
            if (elem.isFirstVertMerged())
                props.addElement(elemName).addAttribute("w:val", "restart");
            else if (elem.isChildVertMerged())
                props.addElement(elemName).addAttribute("w:val", "continue");

			buildStyleCellBorders(props, elem.getProps());
			buildStyleCellBkgndPadDir(props, elem.getProps());
        }

        /// <exception cref="TinyException">java.io.IOException, TinyException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildCellEnd(ElementCellEnd elem)
        {
						var tp = (TablePosition) getObject();
						// isHasParaInCell is false when nothing inside the cell produced a
						// paragraph.
						if (!tp.isHasParaInCell())
							tp.getCell().addElement("w:p");		// no para in cell, so put an empty one in so "w:tc" not empty (Ct_tc)
						
            // This removes the cell element that buildCell appended, keeping blockElem balanced
            // across cells.
            blockElem.remove(blockElem.size() - 1);
            paraElem = null;			// next built para must be a new element
        }



        /// <exception cref="TinyException">java.io.IOException, OutputLimitationException, TinyException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildField(ElementField elem)
        {
            // An unwritten field writes nothing at all. buildFieldEnd sees the positive counter,
            // decrements it and returns, so no end record is emitted for that field.
            if (!elem.isWriteToDocx())
            {		// if we are not writing this field out (PRIVATE, Info, save tags, etc)...
                ++fieldIgnoreDepth;
                return;
            }

            // After this block paraElem is always non-null, so every branch below can add runs to
            // it directly.
            if (paraElem == null)		// if no current para, appending text in the middle of a para?
            {
                if (paraElem == null)			// make sure we have a para if building text
                    paraElem = getParaParent().addElement("w:p");
            }

            // on buildField, we need to set the result as we may write it out or just read it out 
            // (depending on settings) and we need to know what it is first.
            elem.setResult(fieldData, charState, doc);

            String instrText = elem.getInstrText();
            // Word seems to insert this with the date on write;  it isn't needed, and reformats the date everytime we open the document,
            // causing an annoying but needless prompt about "saving" the document when we close it.
            int insrsid = instrText.IndexOf("\\insrsid");
            if (insrsid != -1)
            {
                var sb = new System.Text.StringBuilder(instrText);
                sb.Remove(insrsid, 8);
                while ((sb.Length > insrsid) && (Char.IsDigit(sb[insrsid])))
                    sb.Remove(insrsid, 1);

                instrText = sb.ToString().Trim();
            }

            // Form fields use form.getInstrText() rather than the stripped instrText. The begin,
            // instruction and separate records are written here, and buildFieldEnd writes the end
            // record when the form is not simple.
            if (elem is ElementFieldForm)
            {
                var form = (ElementFieldForm)elem;

                ITinyWriteElement relem;
                // A TinyException raised while writing the begin run or the inner ffData XML is
                // rethrown as an OutputLimitationException with code 0, carrying the ffData.
                try
                {
                    relem = paraElem.addElement("w:r");
                    if (form.getCharField() != null)
                        buildStyleChar(relem.addElement("w:rPr"), charState, form.getCharField(), false, false);
                    ITinyWriteElement openFormField = relem.addElement("w:fldChar").addAttribute("w:fldCharType", "begin");
                    if (form.getFfData() != null)
                        openFormField.addInnerXml(form.getFfData());
                    else
                    {		// no actual ffData, but caller wants a form, so we write default ffData
                        // Each subtype gets its own default ffData. The three checks are separate
                        // ifs, so a form that matches none of them gets a begin fldChar with no
                        // ffData.
                        if (elem is ElementFieldFormCheckBox)		// checkbox
                            openFormField.addInnerXml("<w:ffData xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\">"
                                            + "<w:checkBox><w:sizeAuto/><w:default w:val=\"0\"/></w:checkBox></w:ffData>");
                        if (elem is ElementFieldFormDropDown)		// dropdown
                            openFormField.addInnerXml("<w:ffData xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\">"
                                            + "<w:enabled/><w:calcOnExit w:val=\"0\"/><w:ddList/></w:ffData>");
                        if (elem is ElementFieldFormText)		// text
                            openFormField.addInnerXml("<w:ffData xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\">"
                                            + "<w:enabled/><w:calcOnExit w:val=\"0\"/><w:textInput/></w:ffData>");
                    }
                }
                catch (TinyException te)
                {
                    throw new OutputLimitationException(0, form.getFfData(), te);
                }
                // The instruction run is styled from the same character field as the begin run, so
                // both carry identical rPr.
                relem = paraElem.addElement("w:r");
                if (form.getCharField() != null)
                    buildStyleChar(relem.addElement("w:rPr"), charState, form.getCharField(), false, false);
                relem.addElement("w:instrText").addAttribute("xml:space", "preserve").setText(" " + form.getInstrText() + " ");
                // psuedoFormDepth counts open pseudo-text form fields, and buildFieldEnd
                // decrements it for the same forms.
                if (form.isPsuedoText())
                    ++psuedoFormDepth;

                // The separate record has no rPr. Anything built after it, until buildFieldEnd,
                // forms the field's result.
                paraElem.addElement("w:r").addElement("w:fldChar").addAttribute("w:fldCharType", "separate");
                return;
            }
            // Page and section number fields take their run formatting from the full style of the
            // current paragraph's style, combined with charState, not from the field's own
            // formatting. buildFieldEnd styles the end run the same way.
            if (elem is ElementFieldPage || elem is ElementFieldNumPages || elem is ElementFieldSectionNum || elem is ElementFieldSectionNumPages)
            {
                ITinyWriteElement relem1 = paraElem.addElement("w:r");

                var style = docHdr.getFullStyle(paraState.getProps().getStyle(), 1);
                buildStyleChar(relem1.addElement("w:rPr"), style.getRunProps(), charState, false, false);

                relem1.addElement("w:fldChar").addAttribute("w:fldCharType", "begin");
                relem1 = paraElem.addElement("w:r");
                buildStyleChar(relem1.addElement("w:rPr"), style.getRunProps(), charState, false, false);
                // The instruction is padded with a space on each side and xml:space="preserve"
                // keeps those spaces in the output.
                relem1.addElement("w:instrText").addAttribute("xml:space", "preserve").setText(" " + instrText + " ");

                relem1 = paraElem.addElement("w:r");
                buildStyleChar(relem1.addElement("w:rPr"), style.getRunProps(), charState, false, false);
                relem1.addElement("w:fldChar").addAttribute("w:fldCharType", "separate");
                return;
            }
            // No separate record is written, so an index entry has no result. buildFieldEnd closes
            // it with its end record.
            if (elem is ElementFieldIndexEntry)
            {		// write out ' Q E "..." '	- don't write out anything else (no style, text, etc) as this is hidden in the doc.
                paraElem.addElement("w:r").addElement("w:fldChar").addAttribute("w:fldCharType", "begin");
                var ef = (ElementFieldIndexEntry)elem;
                // For example, full word "Apple", bold and reference text "See Fruit" give the
                // instruction ` XE "Apple" \b \t "See Fruit" `.
                var sb = new System.Text.StringBuilder("XE \"" + ef.getFullWord() + "\"");
                if (ef.isBold())
                    sb.Append(" \\b");
                if (ef.isItalic())
                    sb.Append(" \\i");
                if (ef.getReferenceText() != null)
                    sb.Append(" \\t \"" + ef.getReferenceText() + "\"");
                ITinyWriteElement xee = paraElem.addElement("w:r");
                xee.addElement("w:instrText").addAttribute("xml:space", "preserve").setText(" " + sb.ToString() + " ");
                return;
            }
            if (elem is ElementFieldTag || !elem.isSimple())
            {		// write out begin field record
                // When the current paragraph is content-control content and the field's parent is
                // a non-inline content control, a new paragraph is opened before the field's
                // records are written.
                if (paraElem == null || (paraElemIsSdtContent && elem.getParent() is ElementContentControl 
                                        && ((ElementContentControl)elem.getParent()).getMode() != ElementContentControlBase.MODE_INLINE))
                {			// if no para or first para in content control, we need to write out the para now
                    // The paragraph and character formatting come from the first ElementPara in
                    // the field's body, if there is one. The character formatting is taken from
                    // that paragraph's first child only when that child is an ElementChar;
                    // otherwise the current paraState and charState are kept.
                    ElementPara para2 = paraState;			// we should use the para in control if present 
                    ElementChar char2 = charState;

                    var e = elem.getElementBody().iterator();
                    while (e.hasNext())
                    {
                        var eb = e.next();
                        if (eb is ElementPara)
                        {
                            para2 = (ElementPara)eb;
                            if (para2.getElementBody().size() > 0 && (para2.getElementBody().getFirst() is ElementChar))
                                char2 = (ElementChar)para2.getElementBody().getFirst();
                            break;
                        }
                    }

                    buildPara(para2.duplicate(3, 0), char2.duplicate(3, 0));

                    // Clearing the flag stops a later field in the same paragraph from opening yet
                    // another paragraph.
                    paraElemIsSdtContent = false;
                }

                // All three records (begin, instruction, separate) are styled from the field's own
                // character formatting over charState.
                ITinyWriteElement relem = paraElem.addElement("w:r");
                buildStyleChar(relem.addElement("w:rPr"), elem.getCharFormatting(), charState, false, false);
                relem.addElement("w:fldChar").addAttribute("w:fldCharType", "begin");
                relem = paraElem.addElement("w:r");
                buildStyleChar(relem.addElement("w:rPr"), elem.getCharFormatting(), charState, false, false);
                relem.addElement("w:instrText").addAttribute("xml:space", "preserve").setText(" " + instrText + " ");

                relem = paraElem.addElement("w:r");
                buildStyleChar(relem.addElement("w:rPr"), elem.getCharFormatting(), charState, false, false);
                relem.addElement("w:fldChar").addAttribute("w:fldCharType", "separate");
            }
            else
            {		// write out simple field element
                // A simple field becomes a w:fldSimple element that takes over as paraElem, so
                // runs built before buildFieldEnd land inside it. The enclosing paragraph is
                // pushed here and popped back at the field's end.
                stack.push(paraElem);
                paraElem = paraElem.addElement("w:fldSimple").addAttribute("w:instr", " " + instrText + " ");
            }
        }

        /// <exception cref="TinyException">java.io.IOException, OutputLimitationException, TinyException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildFieldEnd(ElementFieldEnd elem)
        {
            // Any field end that arrives while the counter is positive is taken as the end of an
            // unwritten field.
            if (fieldIgnoreDepth > 0)
            {		// this field was not written out
                --fieldIgnoreDepth;
                return;
            }

            // This mirrors the increment in buildField, so the pseudo-text depth returns to its
            // earlier value.
            if (elem.getField() is ElementFieldForm)
            {
                var form = (ElementFieldForm)elem.getField();
                if (form.isPsuedoText())
                    --psuedoFormDepth;
            }

            // The end run uses the same paragraph-style formatting that buildField used for these
            // fields' opening runs.
            if (elem.getField() is ElementFieldPage || elem.getField() is ElementFieldNumPages || elem.getField() is ElementFieldSectionNum || elem.getField() is ElementFieldSectionNumPages)
            {
                ITinyWriteElement relem = paraElem.addElement("w:r");
                buildStyleChar(relem.addElement("w:rPr"), docHdr.getFullStyle(paraState.getProps().getStyle(), 1).getRunProps(), charState, false, false);
                relem.addElement("w:fldChar").addAttribute("w:fldCharType", "end");
                return;
            }

            ElementField field = elem.getField();
            // The end record is styled from the field's char field only when one is set; otherwise
            // the run has no rPr.
            if (field is ElementFieldTag || !field.isSimple())
            {		// write out end field record
                ITinyWriteElement relem = paraElem.addElement("w:r");
                if (field.getCharField() != null)
                    buildStyleChar(relem.addElement("w:rPr"), charState, field.getCharField(), false, false);
                relem.addElement("w:fldChar").addAttribute("w:fldCharType", "end");
                return;
            }

            // simple field - back to the para it is in
            paraElem = (ITinyWriteElement)stack.pop();
        }

        /// <summary> Some fields need to be simple even if they have children. 
        /// This returns true iff the field MUST be complex.  
        /// 
        /// </summary>
        /// <param name="elem">field
        ///  </param>
        /// <param name="sInstr">instr code
        ///  </param>
        private static bool _isComplexField(ElementField elem, String sInstr)
        {
            // These field types must be complex, and the assert checks that the element agrees by
            // not being simple.
            if (elem is ElementFieldIndex || elem is ElementFieldIndexEntry || elem is ElementFieldPageRef || elem is ElementFieldTag || elem is ElementFieldForm || elem is ElementFieldTOC)
            {
                AssertException._assert(!elem.isSimple());
                return true;
            }
            if (elem is ElementFieldUnknown)
            {			// must check field code as that determines the type
                // For an unknown field, only the first word of the lower-cased code decides. For
                // example, " TC \"Heading\" \l 2" becomes "tc \"heading\" \l 2", the first space
                // is at index 2, and "tc" makes the field complex.
                String code = sInstr.ToLower().Trim();
                int i1 = code.IndexOf(' ');
                if (i1 != - 1)
                    code = code.Substring(0, i1).Trim();
                if (code.Equals("tc") || code.Equals("private"))
                {
                    AssertException._assert(!elem.isSimple());
                    return true;
                }
            }
            // Every other field must be simple, and the assert checks that isSimple agrees.
            AssertException._assert(elem.isSimple());
            return false;
        }

        /// <exception cref="System.IO.IOException">
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildChar(ElementChar elem)
        {
            // This only updates the current character state. No XML is written; later runs read
            // charState for their formatting.
            charState.assign(elem);
        }

        /// <exception cref="TinyException">java.io.IOException, TinyException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildEoln(ElementEoln elem)
        {
            // we don't have to save/restore state here since if we are in a textbox, the eoln will be treated as a para and handled there.
				if (elem.getBreak() == 1)
				{
                // Only a break value of 1 is written, and only when a paragraph exists. Other
                // break values produce nothing.
                TRAP.trap(paraElem == null);

                if (paraElem != null)
                {
                    ITinyWriteElement br = paraElem.addElement("w:r").addElement("w:br");
                    br.addAttribute("w:type", "textWrapping");

                    // The clear value maps 1 to "all", 2 to "left" and 3 to "right". For example,
                    // clear 2 gives w:br w:type="textWrapping" w:clear="left". Any other value
                    // adds no w:clear attribute.
                    switch (elem.getClear())
                    {
                        case 1:
                            br.addAttribute("w:clear", "all");
                            break;

                        case 2:
                            br.addAttribute("w:clear", "left");
                            break;

                        case 3:
                            br.addAttribute("w:clear", "right");
                            break;
                    }
                }
            }
        }

        /// <exception cref="TinyException">java.io.IOException, TinyException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildTextbox(net.obteren.document.element.word.ElementTextbox textBox)
        {
            // A textbox further along a linked chain only points at the first box's id and its
            // sequence. It returns without saving state or pushing the body. buildTextboxEnd also
            // returns early for textboxes with a first-in-chain id.
            if (xmlWsp != null && textBox.hasFirstInChainId())
            {
                xmlWsp.addElement("wps:linkedTxbx").addAttribute("id", global::System.Convert.ToString(textBox.getFirstInChainId())).addAttribute("seq", global::System.Convert.ToString(textBox.getSequence()));
                return ;
            }

            // saveState is paired with the restoreState in buildTextboxEnd.
            saveState();

            ITinyWriteElement relem;
            // When xmlWsp is set, that existing element serves as the shape. Otherwise a w:pict
            // run holds a shape made by buildBlockShape, and textblockNum is incremented once for
            // each such textbox.
            if (xmlWsp != null)
                shapeElem = xmlWsp;
            else
            {
                relem = getRunElement().addElement("w:pict");
                shapeElem = buildBlockShape(relem, textBox, textblockNum++, "#_x0000_t202");
            }

			// The current body element is pushed so buildTextboxEnd can restore it after the
			// content has been redirected into the textbox.
			stack.push(bodyElem);

			// Stroke styles are written only for the w:pict shape. Single, dashed and dotted
			// borders map to solid, dash and dot; other border types add no v:stroke.
			if (textBox.border != null && xmlWsp == null)
			{
                switch (textBox.border.getType())
                {
                    case Border.type_single:
                        shapeElem.addElement("v:stroke").addAttribute("dashstyle", "solid");
                        break;

                    case Border.type_dashed:
                        shapeElem.addElement("v:stroke").addAttribute("dashstyle", "dash");
                        break;

                    case Border.type_dotted:
                        shapeElem.addElement("v:stroke").addAttribute("dashstyle", "dot");
                        break;
                }
            }

            if (xmlWsp != null)
            {
                relem = shapeElem.addElement("wps:txbx");
                if (textBox.has_Id())
                    relem.addAttribute("id", global::System.Convert.ToString(textBox.get_Id()));
            }
            else
            {
                relem = shapeElem.addElement("v:textbox");
                if (textBox.getId().isSet())
                    relem.addAttribute("id", textBox.getId().getValue());

                if (textBox.getInset().isSet())
                {		// top right bottom left = 8
                    // The inset values are written in left, top, right, bottom order, each
                    // converted from twips and given a "pt" suffix.
                    String inset = TwipsToPoints(textBox.getInset().getLeft()) + "pt," + TwipsToPoints(textBox.getInset().getTop()) + "pt," + TwipsToPoints(textBox.getInset().getRight()) + "pt," + TwipsToPoints(textBox.getInset().getBottom()) + "pt";
                    relem.addAttribute("inset", inset);
                }
                if (textBox.getInsetModeAuto().isSet())
                    relem.addAttribute("insetmode", (textBox.getInsetModeAuto().getValue()) ? "auto" : "custom");

                // Each style entry is added with a leading ';' and the first character is removed
                // afterwards. For example, ";mso-fit-shape-to-text:t;v-text-anchor:…" becomes
                // "mso-fit-shape-to-text:t;v-text-anchor:…".
                var style = new System.Text.StringBuilder();
                if (textBox.getFitShapeToText().isSet())
                    style.Append(";mso-fit-shape-to-text:" + ((textBox.getFitShapeToText().getValue()) ? "t" : "f"));
                if (textBox.getNextTextbox().isSet())
                    style.Append(";mso-next-textbox:" + textBox.getNextTextbox().getValue());
                if (textBox.textAnchor != null)
                    style.Append(";v-text-anchor:" + textBox.getTextAnchor().getDocxAnchor());
                if (textBox.layoutFlow != null)
                    style.Append(";layout-flow:" + textBox.getLayoutFlow().getDocxLayoutFlow());
                // The bottom-to-top alternate flow is added only when a rotation is present and
                // the calculated angle is exactly 270 degrees.
                if (textBox.getRotation() != null && textBox.getCalculatedRotationInDegrees() == 270)
                    style.Append(";mso-layout-flow-alt:bottom-to-top");
                if (style.Length > 0)
                {
                    style.Remove(0, 1);
                    relem.addAttribute("style", style.ToString());
                }
            }

            // The section and body elements both point at the textbox content until
            // buildTextboxEnd. Clearing paraElem keeps runs from being added to a paragraph
            // outside the textbox.
            this.sectElem = this.bodyElem = relem.addElement("w:txbxContent");
            paraElem = null;
        }
		
        /// <exception cref="TinyException">TinyException
        /// </exception>
        /// <exception cref="net.obteren.env.OutputLimitationException">Thrown when any classes in Word ML output has a limitation exceeded
        /// (such as the new HTMLEmbed feature).
        /// Unlike the HTML which can create NEW Word documents, the Word ML output must use the base master Word document to define colors, fonts, themes, etc. so there are
        /// limits to what it can do.
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildTextboxEnd(ElementTextboxEnd elem)
        {
            // Chained textboxes wrote only a link in buildTextbox, so there is nothing here to
            // close.
            if (elem.getTextbox().hasFirstInChainId())
                return ;

            // shapeElem is a single field and is cleared at the end of every textbox. When an
            // inner textbox has already ended, the outer one finds it null, so nesting is reported
            // as an output limitation with code 5.
            if (shapeElem == null)
                throw new net.obteren.env.OutputLimitationException(5, "Nested textboxes are not supported. An attempt to import a document containing textboxes into a textbox in the master document.");

            // Each w10:wrap attribute is written only when the wrap has that value.
            if (elem.getTextbox().w10Wrap != null)
            {
                ITinyWriteElement we = shapeElem.addElement("w10:wrap");
                if (elem.getTextbox().w10Wrap.hasAnchorX())
                    we.addAttribute("anchorx", elem.getTextbox().w10Wrap.getDocxAnchorX());
                if (elem.getTextbox().w10Wrap.hasAnchorY())
                    we.addAttribute("anchory", elem.getTextbox().w10Wrap.getDocxAnchorY());
                if (elem.getTextbox().w10Wrap.hasSide())
                    we.addAttribute("side", elem.getTextbox().w10Wrap.getDocxSide());
                if (elem.getTextbox().w10Wrap.hasType())
                    we.addAttribute("type", elem.getTextbox().w10Wrap.getDocxType());
            }

            // This pops the body element pushed in buildTextbox. restoreState then brings back the
            // state saved there.
            this.bodyElem = (ITinyWriteElement) stack.pop();
            shapeElem = null;

            restoreState();
        }
			
        /// <exception cref="TinyException">java.io.IOException, OutputLimitationException, TinyException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildBreak(ElementBreak elem)
        {
            // The ternary below writes PAGE_BREAK as "page" and break type 6 as "column". Other
            // break types write no markup.
            if (elem.getBreakType() == ElementBreak.PAGE_BREAK || (elem.getBreakType() == 6))
            {		// page or column breaks
                if (paraElem == null)			// if no para built yet, make a default one (this should never really occur)
                    buildPara(paraState, charState);

                ITinyWriteElement relem = paraElem.addElement("w:r");
                // paraChar is cleared after the break run is added.
                buildStyleChar(relem.addElement("w:rPr"), charOut, charState, false, false);
                paraChar = false;
                relem.addElement("w:br").addAttribute("w:type", (elem.getBreakType() == ElementBreak.PAGE_BREAK) ? "page" : "column");
            }
            // fieldData is told about a page break for every break type, including those that
            // wrote no markup.
            fieldData.pageBreak(true);
        }


        /// <exception cref="TinyException">java.io.IOException, OutputLimitationException, TinyException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  buildWorksheet(ElementWorksheet elem)
        {
            // A worksheet is only emitted when a paragraph already exists; otherwise it writes
            // nothing and fieldData is not notified.
            if (paraElem == null)			// if no para built yet, skip it (this should never really occur)
                return ;

            // buildPara is called with the current paragraph and character state before the
            // page-break run is added.
            buildPara(paraState, charState);

            ITinyWriteElement relem = paraElem.addElement("w:r");
            buildStyleChar(relem.addElement("w:rPr"), charOut, charState, false, false);
            relem.addElement("w:br").addAttribute("w:type", "page");
            fieldData.pageBreak(true);
        }
    }
}
