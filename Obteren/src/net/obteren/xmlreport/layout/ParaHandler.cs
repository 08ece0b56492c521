/*
 * Lays out paragraphs vertically for report pages and decides which page each paragraph and its
 * elements belong to. A document walk calls processPara at a paragraph's start, processEoln at
 * line breaks, the field and content-control handlers around those bodies, and processParaEnd
 * last. processPara makes the paragraph current in the shared State and processParaEnd clears
 * paraOn, so processEoln does nothing outside that window. Between them the State's yPos grows by
 * spacing, borders, wrap clearance and line heights. At the end calcWhichPage and setStatusOfBody
 * write status codes onto elements, and some stay pending until a later paragraph promotes them.
 */
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using System;

namespace net.obteren.xmlreport.layout
{
    internal class ParaHandler
    {
        /// <summary>
        /// Supplies the document header (styles, fonts, lists), the text formatter used to measure
        /// a space on empty lines, and the optional processor whose adjustFontSize rescales bullet
        /// font sizes.
        /// </summary>
        private DocState docState;

        /// <summary>
        /// Starts true and is replaced in the constructor by the report property. Only
        /// processContentControlEnd reads it: when false, a form-like control's extent does not
        /// push xPos right. processFieldEnd advances regardless.
        /// </summary>
        private bool writeFieldsAsFields = true;

        /// <summary>
        /// Computes bullet text and bullet x for list heads in processPara. The same instance is
        /// handed to rtlShifter, and it is reset at the end of each processPara call.
        /// </summary>
        private ParaBulletCalculator bulletCalculator;

        /// <summary>
        /// Repositions the body of right-to-left paragraphs in processParaEnd, in place of
        /// adjustAlignment.
        /// </summary>
        private ParaRtlShifter rtlShifter;

        /// <summary>
        /// Status codes stored with setStatus. DEFAULT means undecided and is filled in by
        /// setStatusOfBody. OFF_PAGE moves the element to a later page. SPLIT marks a paragraph or
        /// body with content on both sides of the break. ON_PAGE_PENDING is set by keep-with-next
        /// handling and by setStatusOfBody, and calcWhichPage or processParaEnd later turns chains
        /// of it into ON_PAGE.
        /// </summary>
        private const byte STATUS_DEFAULT = 0;
        private const byte STATUS_OFF_PAGE = 1;
        private const byte STATUS_SPLIT = 2;
        private const byte STATUS_ON_PAGE = 3;
        private const byte STATUS_ON_PAGE_PENDING = 4;

        /// <summary>
        /// Values of getLineRule. With MULTIPLE the line value is a proportion where 240 is single
        /// spacing; with AT_LEAST it is a minimum height; with EXACTLY it is the fixed advance per
        /// line.
        /// </summary>
        private const int LINE_RULE_MULTIPLE = 0;
        private const int LINE_RULE_AT_LEAST = 1;
        private const int LINE_RULE_EXACTLY = -1;

        /// <summary>
        /// Wrap codes compared with getWrap().getType(). Only top-and-bottom wrap pushes a
        /// paragraph below a floating element in applyTopAndBottomWrapClearance.
        /// </summary>
        private const int WRAP_TYPE_TOP_BOTTOM = 'b';
        private const int WRAP_TYPE_SQUARE = 's';
        private const int WRAP_TYPE_TIGHT = 't';

        /// <summary>
        /// Element type codes passed to getParentOfType to find an enclosing cell, paragraph
        /// container or story.
        /// </summary>
        private const int ELEMENT_TYPE_CELL = 2;
        private const int ELEMENT_TYPE_PARA_CONTAINER = 15;
        private const int ELEMENT_TYPE_STORY = 58;

        /// <summary>
        /// STYLE_NORMAL selects the default style whose calculated font size, times 10, is the
        /// spacing used when auto before or auto after is on. HEADER_NONE is getHeaderOn's value
        /// outside a header, and BREAK_TYPE_PAGE is the eoln break kind that calcWhichPage treats
        /// as a page break.
        /// </summary>
        private const int STYLE_NORMAL = 1;
        private const int HEADER_NONE = -1;
        private const int BREAK_TYPE_PAGE = 1;

        /// <summary>
        /// Tests whether a form-like content control still fits on the current line. Controls that
        /// are not IElementForm, or that report no extent, leave the position untouched.
        /// </summary>
        public virtual void processContentControl(State stateOn, ElementContentControl ec)
        {
            if (!(ec is IElementForm))
            {
                return;
            }
            net.obteren.document.RectangleInt rect = ec.getExtent(stateOn.lineOn);
            if (rect == null)
            {
                return;
            }
            // When the control's width would cross the right edge, xPos is set one past rightEdge
            // so the position reads as beyond the line's end: rightEdge 9000, xPos 8500 and width
            // 800 give xPos 9001.
            if (stateOn.xPos + rect.width > stateOn.rightEdge)
            {
                stateOn.xPos = stateOn.rightEdge + 1;
            }
            return;
        }

        public virtual void processContentControlEnd(net.obteren.document.DocIterator docIter, StoryState storyOn, ElementContentControlEnd ecEnd)
        {
            ElementContentControl ec = ecEnd.getControl();
            if (ec is IElementForm)
            {
                net.obteren.document.RectangleInt rect = ec.getExtent(storyOn.stateOn.lineOn);
                if (rect != null && this.writeFieldsAsFields)
                {
                    // Math.Max keeps xPos from moving left when text has already run past the
                    // control's rectangle.
                    storyOn.stateOn.xPos = Math.Max(storyOn.stateOn.xPos, rect.getRight());
                }
            }
            // Runs for every control, form or not, after xPos is settled; the control's status is
            // derived from its body elements.
            setStatusOfBody(docIter, storyOn, ec);
            return;
        }
        
        /// <summary>
        /// The report property is read once, so writeFieldsAsFields is fixed for this handler's
        /// lifetime. The calculator is created first because the shifter is built from it.
        /// </summary>
        public ParaHandler(DocState docState, net.obteren.xmlreport.ReportProperties props)
        {
            this.docState = docState;
            writeFieldsAsFields = props.get("report.write-fields-as-fields").boolValue();
            bulletCalculator = new ParaBulletCalculator(docState);
            rtlShifter = new ParaRtlShifter(bulletCalculator);
        }

        /// <summary>  Write out a line break (or paragraph if line or page is empty).
        /// 
        /// </summary>
        /// <param name="storyOn">storyOn
        /// </param>
        /// <param name="eoln">eoln
        /// </param>
        /// <param name="absPosHandler">absPosHandler
        /// </param>
        internal virtual void  processEoln(StoryState storyOn, ElementEoln eoln, AbsPosHandler absPosHandler)
        {
            // Without an open paragraph or current line there is nothing to break. processParaEnd
            // sets paraOn to null, so line breaks outside a paragraph are ignored.
            if ((storyOn.stateOn.paraOn == null) || (storyOn.stateOn.lineOn == null))
            {
                return ;
            }
            // The vertical advance is skipped only for an eoln whose break kind is 2 while the
            // paragraph's final format process count is at most 1. The state and current line are
            // switched below in every case.
            if ((eoln.getBreak() != 2) || (storyOn.stateOn.paraOn.getFinalFormatProcessCount() > 1))
            {
                // An empty line has no text metrics of its own, so it takes at least the
                // paragraph's ascent, descent and leading; otherwise a blank line would have zero
                // height.
                if (storyOn.stateOn.textState == State.TEXT_STATE.EMPTY_LINE)
                {
                    storyOn.stateOn.lineOn.setTextAscent(System.Math.Max(storyOn.stateOn.lineOn.getTextAscent(), storyOn.stateOn.paraOn.getTextAscent()));
                    storyOn.stateOn.lineOn.setDescent(System.Math.Max(storyOn.stateOn.lineOn.getDescent(), storyOn.stateOn.paraOn.getDescent()));
                    storyOn.stateOn.lineOn.setLeading(System.Math.Max(storyOn.stateOn.lineOn.getLeading(), storyOn.stateOn.paraOn.getLeading()));
                }
                // Tab tracking belongs to one line and is cleared before the next line starts.
                storyOn.stateOn.tabOn = null;
                storyOn.stateOn.elemTabOn = null;
                storyOn.stateOn.tabSpace = 0;
                // The next line starts at the left edge plus the paragraph's left indent, not its
                // first-line indent.
                storyOn.stateOn.xPos = storyOn.stateOn.leftEdge + storyOn.stateOn.paraOn.getProps().getCalculatedIndent().getLeft().intValue();
                //apply linespacing before empty lines.
                if ((storyOn.stateOn.paraOn.getProps().getCalculatedSpacing().getLineRule().intValue() == LINE_RULE_MULTIPLE) && (storyOn.stateOn.paraOn.getProps().getCalculatedSpacing().getLine() != null))
                {
                    int pixelsIncrease = (storyOn.stateOn.lineOn.getTextAscent() * java.lang.Math.abs(storyOn.stateOn.prevPara.getProps().getCalculatedSpacing().getLine().intValue())) / 240 - storyOn.stateOn.lineOn.getTextAscent();
                    storyOn.stateOn.yPos += pixelsIncrease;
                }
                // A clearing break moves yPos down to at least the y that absPosHandler reports
                // for this x position and clear kind.
                if (eoln.getClear() != 0)
                {
                    storyOn.stateOn.yPos = System.Math.Max(storyOn.stateOn.yPos, absPosHandler.getClearY(storyOn.stateOn.xPos, storyOn.stateOn.yPos, eoln.getClear()));
                }
                if (storyOn.stateOn.paraOn.getProps().getCalculatedSpacing().getLine().intValue() < 0)
                {
                    storyOn.stateOn.yPos += -storyOn.stateOn.paraOn.getProps().getCalculatedSpacing().getLine().intValue();
                }
                else
                {
                    storyOn.stateOn.yPos += System.Math.Max(storyOn.stateOn.paraOn.getProps().getCalculatedSpacing().getLine().intValue(), storyOn.stateOn.lineOn.getLineHeight());
                }
            }
            // The eoln becomes the current line, so following text measures against it and
            // processParaEnd reads its height. newLine is told whether the story is still on the
            // page with no trailing height reserved.
            storyOn.stateOn.setTextState(State.TEXT_STATE.EMPTY_LINE);
            storyOn.stateOn.lineOn = eoln;
            storyOn.stateOn.newLine(storyOn.isOnPage(0));
        }

        /// <summary>  Write out a field (format the results of the field).
        /// 
        /// </summary>
        /// <param name="docIter">docIter
        /// </param>
        /// <param name="storyOn">storyOn
        /// </param>
        /// <param name="field">field
        /// </param>
        /// <throws>java.io.IOException </throws>
        /// <throws>net.obteren.env.OutputLimitationException </throws>
        public virtual void  processField(net.obteren.document.DocIterator docIter, net.obteren.document.Document doc, StoryState storyOn, ElementField field)
        {
            // The iterator position is saved and restored around setResult, so any movement of the
            // iterator while the field's result is computed is undone.
            docIter.savePosition();
            field.setResult(storyOn.getFieldData(), storyOn.stateOn.charOn, doc);
            docIter.restorePosition();
            // Only form fields take horizontal space of their own here; other fields end once
            // their result is set.
            if (!(field is IElementForm))
            {
                return;
            }
            net.obteren.document.RectangleInt rect = field.getExtent(storyOn.stateOn.lineOn);
            if (rect == null)
            {
                return;
            }
            // Same overflow test as processContentControl: a form field that would cross rightEdge
            // sets xPos to rightEdge + 1.
            if (storyOn.stateOn.xPos + rect.width > storyOn.stateOn.rightEdge)
            {
                storyOn.stateOn.xPos = storyOn.stateOn.rightEdge + 1;
            }
            return;
        }

        public virtual void  processFieldEnd(net.obteren.document.DocIterator docIter, StoryState storyOn, ElementFieldEnd fieldEnd)
        {
            // A form field's right edge becomes the minimum xPos. Unlike processContentControlEnd,
            // this does not depend on writeFieldsAsFields.
            ElementField field = fieldEnd.getField();
            if (field is IElementForm)
            {
                net.obteren.document.RectangleInt rect = field.getExtent(storyOn.stateOn.lineOn);
                if (rect != null)
                {
                    storyOn.stateOn.xPos = Math.Max(storyOn.stateOn.xPos, rect.getRight());
                }
            }
            // The field's status is derived from its result body once xPos is final.
            setStatusOfBody(docIter, storyOn, field);
            return;
        }


        /// <summary>
        /// Starts a paragraph: it works out the text box, spacing and borders above it,
        /// page-break-before, wrap clearance and bullet, then makes it the current paragraph. The
        /// order matters, because the spacing and border helpers read prevPara and paraOn as the
        /// previous paragraph, and the assignment near the end replaces both with this one.
        /// </summary>
        internal virtual void  processPara(net.obteren.document.DocIterator docIter, StoryState storyOn, ElementPara para, java.util.ArrayList wrap)
        {
            IndentProperty indentProp = para.getProps().getCalculatedIndent();

            int indentFirst = indentProp.calculateFirst();
            int leftEdgeOffset = indentProp.getLeft().intValue();
            // With a hanging indent the first line starts left of the body, so the box's left
            // offset becomes the smaller of the two: left 720 with first 360 gives an offset of
            // 360. The check skips this when leftEdge plus the first-line indent is zero or less.
            if ((storyOn.stateOn.leftEdge + indentFirst) > 0)
            {
                //don't let first line of text (including tab spaces) run off page
                leftEdgeOffset = Math.Min(leftEdgeOffset, indentFirst);
            }

            // Box width is what remains between the edges after the right indent and the chosen
            // left offset: edges 0 and 9360, right indent 0 and offset 360 give 9000.
            int boxWidth = storyOn.stateOn.rightEdge - storyOn.stateOn.leftEdge - indentProp.getRight().intValue() - leftEdgeOffset;
            int exposedLeftEdge = storyOn.stateOn.leftEdge + leftEdgeOffset;

            // Only y is set now. applyBorderSpacing compares the previous paragraph's bottom with
            // this y to decide whether it sits directly above.
            para.getRect().set(0, storyOn.stateOn.yPos, 0, 0); // set actual width later

            // Runs for every paragraph start; updateParaNumbering returns at once unless this is
            // the numbering head of a list item.
            updateParaNumbering(docState.getDocHeader(), para, storyOn.getListNumbers());

            // The paragraph still open in the state, or this one when none is open. Its borders
            // decide whether a border gap separates the two.
            ElementPara dividingPara = (storyOn.stateOn.paraOn != null) ? storyOn.stateOn.paraOn : para;

            applyBorderSpacing(storyOn, para, dividingPara, exposedLeftEdge, boxWidth);

            // Page break before is honoured only when the page already has content, the document
            // is not empty and the story is not in a header.
            bool pageBreakBefore = false;
            if (!storyOn.stateOn.emptyPage && !storyOn.isEmptyDocument() && para.getProps().getCalculatedPageBreakBefore() && storyOn.getHeaderOn() == HEADER_NONE)
            {
                // Allowed where a section break is safe. In a single-level table it is also
                // allowed when the cell index at that depth is 0, unless this is the table's first
                // paragraph after its header rows.
                pageBreakBefore = docIter.isSafeForSectionBreak();
                if (!pageBreakBefore && !isFirstParaInTableDiscludingHeaderRows(para) && docIter.getTableDepth() == 1 && docIter.getCellInd(docIter.tableDepthToIndex(0)) == 0)
                {
                    pageBreakBefore = true;
                }
            }
            // A forced break marks the state off the page and the paragraph OFF_PAGE. Any other
            // paragraph starts with DEFAULT status, overwriting any earlier status.
            if (pageBreakBefore)
            {
                storyOn.stateOn.setOffPage();
                para.setStatus(STATUS_OFF_PAGE);
            }
            else
            {
                para.setStatus(STATUS_DEFAULT);
            }

            // When the previous element is absolutely positioned, the element before it is checked
            // instead. If that one has a break following, spacing before is worked out as if
            // following an absolute element.
            int gapFromPrevious = 0;
            Element prev = (para.getPrev() == null) ? null : para.getPrev();
            if ((prev is ElementAbsPosition)
                && ((ElementAbsPosition)prev).isAbsPositioned()
                && prev.getPrev() != null)
            {
                prev = prev.getPrev();
                if (prev.isBreakFollowing())
                {
                    gapFromPrevious = 1;
                }
            }

            // The result says whether spacing before counted as applied; when it did, the style's
            // border size below is not raised to the line spacing.
            bool pass = applySpacingBeforePara(storyOn, docIter, para, (gapFromPrevious != 0));

            storyOn.stateOn.yPos += calcParaStyleBorderSize(para, pass);

            // Header paragraphs also get the previous paragraph's after spacing, computed from the
            // text height of its last line and this paragraph's spacing.
            if (storyOn.stateOn.prevPara != null && storyOn.story == StoryState.STORY.HEADER)
            {
                int lenDelta = storyOn.stateOn.prevPara.getProps().getCalculatedSpacing().getCalculatedAfter((storyOn.stateOn.prevParaLastLine != null ? storyOn.stateOn.prevParaLastLine.getTextHeight() : 0), para.getProps().getCalculatedSpacing());
                storyOn.stateOn.yPos += lenDelta;
            }

            // Runs after spacing and borders, so the overlap test uses the paragraph's final top.
            applyTopAndBottomWrapClearance(storyOn, docIter, para, wrap, dividingPara, exposedLeftEdge, boxWidth);

            // Only the head of a numbered item gets a bullet; its x comes from the calculator
            // after the bullet is calculated.
            if (para.getProps().isList() && para.isNumberingHead())
            {
                bulletCalculator.calculateBullet(storyOn, para);
                para.setBulletX(bulletCalculator.calculateBulletX(storyOn.stateOn, para));
            }

            storyOn.stateOn.setParaXPos(docIter, para);

            // A textbox's first paragraph keeps the y recorded on entry, before spacing, borders
            // and wrap clearance were added. Other paragraphs start at the current yPos.
            if (para.getParent() is ElementTextbox
                && para.getPrev() == null)
            {
                para.getRect().set(exposedLeftEdge,
                    para.getRect().getY(),
                    boxWidth,
                    0); // set actual height later
            }
            else
            {
                para.getRect().set(exposedLeftEdge,
                    storyOn.stateOn.yPos,
                    boxWidth,
                    0); // set actual height later
            }

            // Fresh text flags for the paragraph. processParaEnd and calcWhichPage read hasText
            // and hasContent to spot empty paragraphs.
            storyOn.stateOn.setTextState(State.TEXT_STATE.EMPTY_LINE);
            storyOn.stateOn.hasText = false;
            storyOn.stateOn.hasContent = false;
            para.setResult(storyOn.getFieldData(), storyOn.stateOn.charOn);

            // From here on the paragraph is the current line and the current paragraph. It is also
            // the previous paragraph that the next paragraph's spacing will read.
            storyOn.stateOn.lineOn = storyOn.stateOn.prevParaLastLine = storyOn.stateOn.prevPara = storyOn.stateOn.paraOn = para;

            storyOn.stateOn.newParagraph();
            // keepWithIgnore stays set only through a run of keep-with-next paragraphs; the first
            // paragraph without it clears the flag.
            if (storyOn.stateOn.keepWithIgnore && !para.getProps().getCalculatedKeepWithNext())
            {
                storyOn.stateOn.keepWithIgnore = false;
            }

            // Bullet state is reset after this paragraph's bullet was calculated above.
            bulletCalculator.resetForNewParagraph();
        }

        /// <summary>  Fill in values that only become availabe at the end of the para.
        /// 
        /// </summary>
        /// <param name="docIter">docIter
        /// </param>
        /// <param name="storyOn">storyOn
        /// </param>
        /// <param name="paraEnd">paraEnd
        /// </param>
        /// <param name="absPositioned">absPositioned
        /// </param>
        /// <throws>java.io.IOException </throws>
        /// <throws>net.obteren.env.OutputLimitationException </throws>
        internal virtual void  processParaEnd(net.obteren.document.DocIterator docIter, StoryState storyOn, ElementParaEnd paraEnd, java.util.ArrayList absPositioned)
        {
            // Finishes a paragraph once its lines are known. It aligns them, sizes an empty
            // paragraph, applies line spacing and trailing blocks, sets the paragraph's bottom and
            // decides its page.
            ElementPara para = paraEnd.getPara();
            // A negative leading is clamped to zero before any height uses it.
            para.setLeading(Math.Max(0, para.getLeading()));

            if (!para.getElementBody().isEmpty())
            {
                // Line breaks at the very start of the body are removed one by one and handed to
                // para.assign. The rectangle is then recalculated from what remains.
                if (para.getElementBody().getFirst() is ElementEoln)
                {
                    while (!para.getElementBody().isEmpty() && (para.getElementBody().getFirst() is ElementEoln))
                    {
                        ElementLine replicatedLine = (ElementLine)para.getElementBody().removeFirst();
                        para.assign(replicatedLine);
                    }

                    para.recalcRect(true);
                }
            }

            // Right-to-left paragraphs are repositioned by rtlShifter instead of the centre and
            // right alignment pass.
            if (para.getProps().getCalculatedBidi())
            {
                rtlShifter.shiftBodyForRtl(storyOn.stateOn, para);
            }
            else
            {
                adjustAlignment(docIter, storyOn.stateOn, para, absPositioned);
            }

            int yPosInMemmory;
            net.obteren.document.element.drawing.WrapProperty wrapOn;
            TextBlockLayout layout;
            FontProperty font;
            int bulletHeight;
            // A paragraph with no text that is not collapsed still needs a line height, taken from
            // the metrics of a single space in its font.
            if (!storyOn.stateOn.hasText && !para.isCollapsed())
            {
                bool bulletOnEmptyLine = false;
                // The space is measured directly when the paragraph has no text-flow blocks, is
                // not in a worksheet section and does not follow an absolutely positioned table.
                // Otherwise only a top-and-bottom or tight block wrapped around it allows
                // measuring.
                if (!para.hasTextFlowBlocks() && !(docIter.getSectOn() is ElementWorksheet)
                    && ! (para.getPrev() is ElementTable
                    && ((ElementTable)para.getPrev()).isAbsPositioned()))
                {
                    bulletOnEmptyLine = true;
                }
                else
                {
                    ElementBlock topBottom = para.getTopBottomBlock();
                    if (topBottom != null)
                    {
                        wrapOn = topBottom.getWrap();
                        if (wrapOn.getType() == WRAP_TYPE_TOP_BOTTOM)
                        {
                            bulletOnEmptyLine = true;
                            // A top-and-bottom block pushes yPos below its bottom, which is the y
                            // position plus extent height plus effect and padding bottoms: 1000 +
                            // 2000 + 0 + 100 = 3100.
                            int topBottomHeight = topBottom.getYPos() + topBottom.getExtent().getHeight() + topBottom.getEffectExtent().getBottom() + topBottom.getPadding().getBottom();
                            storyOn.stateOn.yPos = Math.Max(storyOn.stateOn.yPos, topBottomHeight);
                        }
                        else if (wrapOn.getType() == WRAP_TYPE_TIGHT)
                        {
                            bulletOnEmptyLine = true;
                        }
                    }
                }

                if (bulletOnEmptyLine)
                {
                    // A null met anywhere in this block ends it through the catch below, and the
                    // updates after the failing call are skipped.
                    try
                    {
                        // isLiteralParagraph is 1 when the paragraph sits in an empty cell; then
                        // the bullet run properties give the font even if a current character
                        // exists.
                        int isLiteralParagraph = para.getParent() is ElementCell
                            && ((ElementCell)para.getParent()).isEmpty(true)
                            ? 1
                            : 0;
                        ElementChar mapChar;
                        if (storyOn.stateOn.charOn != null && isLiteralParagraph == 0)
                        {
                            mapChar = storyOn.stateOn.charOn;
                        }
                        else
                        {
                            mapChar = para.getProps().getBulletRunProps();
                        }

                        // In a content control the character's calculated font name, half its
                        // calculated size and its family are used. Elsewhere the fully populated
                        // font is looked up in the header, and its size is optionally rescaled by
                        // the processor before halving.
                        if (para.getParent() is ElementContentControl)
                        {
                            layout = docState.getFormatter().getLayout(" ", mapChar.calcFontName(docState), mapChar.calcFontSize(docState) / 2, mapChar.calcFontFamily(docState));
                        }
                        else
                        {
                            font = mapChar.getFullyPopulatedFont();
                            bulletHeight = docState.getProc() != null
                                ? docState.getProc().adjustFontSize(mapChar.getCalculatedFontSize())
                                : mapChar.getCalculatedFontSize();
                            layout = docState.getFormatter().getLayout(" ", docState.getDocHeader().getFont(font.getAscii()).getName(), bulletHeight / 2.0F, docState.getDocHeader().getFont(font.getAscii()).getFamily());
                        }

                        // Layout metrics are multiplied by 20 before being merged, and Math.Max
                        // lets each one only raise the paragraph's ascent, descent and leading.
                        para.setTextAscent(Math.Max(para.getTextAscent(), (int)(layout.getAscent() * 20f)));
                        para.setDescent(Math.Max(para.getDescent(), (int)(layout.getDescent() * 20f)));
                        TRAP.trap(para.isCollapsed());
                        para.setLeading(Math.Max(para.getLeading(), (int)(layout.getLeading() * 20f)));

                        // yMaxLineOn is raised to the bottom of the current line, so an at-least
                        // rule below sees the empty line's height.
                        int lineHeight = storyOn.stateOn.yPos
                            + storyOn.stateOn.lineOn.getTextAscent()
                            + storyOn.stateOn.lineOn.getDescent()
                            + storyOn.stateOn.lineOn.getLeading();
                        storyOn.stateOn.yMaxLineOn = Math.Max(lineHeight, storyOn.stateOn.yMaxLineOn);
                    }
                    catch (NullReferenceException)
                    {
                    }
                    catch (java.lang.NullPointerException)
                    {
                    }

                }
            }

            // Height of the last line of the paragraph, the base advance for the rules below.
            int lineHt = storyOn.stateOn.lineOn.getLineHeight();

            // A line value of zero means no line rule applies, and the plain line height is added.
            if (para.getProps().getCalculatedSpacing().getLine().intValue() != 0)
            {
                switch (para.getProps().getCalculatedSpacing().getLineRule().intValue())
                {

                    case LINE_RULE_MULTIPLE: // multiple
                        // lines spacing is based on the least bound box and 'one line' is 240, i.e. twips / 240 so 3 lines is 720.
                        yPosInMemmory = storyOn.stateOn.lineOn.getTextHeight();
                        int extraLine = (((yPosInMemmory * java.lang.Math.abs(para.getProps().getCalculatedSpacing().getLine().intValue())) / 240) - yPosInMemmory);
                        // When auto after is on for a paragraph inside a paragraph container that
                        // does not follow another paragraph, neither the line height nor the extra
                        // is added.
                        if (para.getProps().getCalculatedSpacing().getAutoAfter() == null || !para.getProps().getCalculatedSpacing().getAutoAfter().booleanValue()
                            || (para.getProps().getCalculatedSpacing().getAutoAfter().booleanValue() && (para.getParentOfType(ELEMENT_TYPE_PARA_CONTAINER) == null || (para.getPrev() is ElementPara))))
                        {
                            extraLine = Math.Max(0, extraLine);
                            storyOn.stateOn.yPos += lineHt;
                            storyOn.stateOn.yPos += extraLine;
                        }
                        break;

                    case LINE_RULE_AT_LEAST: // at least
                        int maxHeight = Math.Max(para.getProps().getCalculatedSpacing().getLine().intValue(),
                            storyOn.stateOn.yMaxLineOn - storyOn.stateOn.yPos);
                        storyOn.stateOn.yPos += maxHeight;
                        break;

                    case LINE_RULE_EXACTLY: // exactly
                        storyOn.stateOn.yPos += para.getProps().getCalculatedSpacing().getLine().intValue();
                        int lineHeight = para.getProps().getCalculatedSpacing().getLine().intValue();
                        int textHeight = storyOn.stateOn.lineOn.getDescent() + storyOn.stateOn.lineOn.getTextAscent();
                        int bottomTenPixels = lineHeight - textHeight;
                        int descentAdjust = Math.Max(0, bottomTenPixels / 2);
                        adjustParaBodyForExactLineHeight(para, descentAdjust);
                        break;
                }
            }
            else
            {
                storyOn.stateOn.yPos += lineHt;
            }
            //block elements that extend past the end of the para expand the height of the para accordingly
            if (!para.getElementBody().isEmpty() && para.getElementBody().getLast() is ElementBlock)
            {
                ElementBlock lastInBodyBlock = (ElementBlock)para.getElementBody().getLast();

                // isStory is 1 when the paragraph is inside a story and its trailing block has
                // been moved off the page; such a block does not extend the paragraph.
                int isStory = para.getParentOfType(ELEMENT_TYPE_STORY) != null && (lastInBodyBlock.getStatus() == STATUS_OFF_PAGE)
                    ? 1
                    : 0;
                // A trailing top-and-bottom block, or a square block that is not on the iterator's
                // stack and not inside a table, extends the paragraph down to the bottom of the
                // block's taken position.
                if ((lastInBodyBlock.getWrap().getType() == WRAP_TYPE_TOP_BOTTOM)
                    || ((lastInBodyBlock.getWrap().getType() == WRAP_TYPE_SQUARE)
                    && (!docIter.isInStack(lastInBodyBlock))
                    && (!docIter.isWithinTable())))
                {
                    // a block in a story that has moved to the next page does not extend this para
                    if (isStory == 0)
                    {
                        storyOn.stateOn.yPos = Math.Max(storyOn.stateOn.yPos, lastInBodyBlock.getTakenPosition().getBottom());
                    }
                }
            }

            // A paragraph that ends with a line break gets one more line of height, using the same
            // rule as processEoln: a negative line value is exact, otherwise the larger of line
            // value and line height.
            if (!para.getElementBody().isEmpty() && para.getElementBody().getLast() is ElementEoln)
            {
                if (storyOn.stateOn.paraOn.getProps().getCalculatedSpacing().getLine().intValue() < 0)
                {
                    storyOn.stateOn.yPos += -storyOn.stateOn.paraOn.getProps().getCalculatedSpacing().getLine().intValue();
                }
                else
                {
                    storyOn.stateOn.yPos += java.lang.Math.max(storyOn.stateOn.paraOn.getProps().getCalculatedSpacing().getLine().intValue(), storyOn.stateOn.lineOn.getLineHeight());
                }
            }

            // yPos now marks the paragraph's bottom edge.
            para.getRect().setBottom(storyOn.stateOn.yPos);

            // yPosInMemmory is reused here as an on-page flag: 1 when the story still fits with
            // the iterator's trailing height reserved.
            yPosInMemmory = storyOn.isOnPage(docIter.getTrailingHeight()) ? 1 : 0;

            paraEnd.setStatus((yPosInMemmory == 0) ? STATUS_OFF_PAGE : STATUS_ON_PAGE);
            storyOn.stateOn.EndParagraph(yPosInMemmory != 0);

            // Page placement of the paragraph's lines is worked out only outside headers.
            if (storyOn.getHeaderOn() == HEADER_NONE)
            {
                calcWhichPage(storyOn, paraEnd, docIter.getDocHeader(), (yPosInMemmory != 0));
            }

            // A paragraph placed on the page commits the pending siblings that precede the field
            // or content control two levels up the iterator.
            if (para.getStatus() == STATUS_ON_PAGE)
            {
                if (docIter.getDepth() >= 2)
                {
                    IElementBody body = docIter.getElemBody(docIter.getDepth() - 2);
                    if (body is ElementField || body is ElementContentControl)
                    {
                        Element prevElem = ((Element)body).getPrev();
                        while ((prevElem != null) && (prevElem.getStatus() == STATUS_ON_PAGE_PENDING))
                        {
                            prevElem.setStatus(STATUS_ON_PAGE);
                            prevElem = prevElem.getPrev();
                        }
                    }
                }
            }

            // A paragraph with text and no keep-with-next means the page is no longer empty, which
            // changes spacing and page-fit choices for later paragraphs.
            if (para.getProps().getKeepWithNext() == null || !para.getProps().getKeepWithNext().booleanValue())
            {
                if (java.lang.String.instancehelper_length(para.getAllText()) > (long)0)
                {
                    storyOn.stateOn.emptyPage = false;
                }
            }

            extractEOLInsideContentControl(para);

            // Closes the paragraph; processEoln ignores breaks until the next processPara.
            storyOn.stateOn.paraOn = null;

            return ;
        }

        /// <summary>
        /// Keeps per-list counters in the numbering map, keyed by the ParaList id, one slot per
        /// level up to the paragraph's level. A new list at level 0 starting at 1 builds [1],
        /// lowers it to 0, and the final increment makes it 1. A following level 1 item grows the
        /// array to [1,0] and then [1,1]. Back at level 0 the array is cut to [1] and becomes [2],
        /// so level 1 restarts when it is reentered.
        /// </summary>
        internal static void  updateParaNumbering(net.obteren.document.DocHeader header, ElementPara para, java.util.HashMap numbering)
        {
            if (!para.getProps().isList() || !para.isNumberingHead())
            {
                return ;
            }
            // The paragraph's list index resolves to its list definition; parentList supplies the
            // map key and trueParentList the per-level start values.
            ParaListIndex actualList = header.getListIndex(para.getProps().getCalculatedListIndex().getIndex());
            ParaList parentList = header.getList(actualList.getId());
            ParaList trueParentList = header.getTrueList(actualList.getId());

            java.lang.Integer numKey = java.lang.Integer.valueOf(parentList.getId());
            ListNumberState np = (ListNumberState)numbering.get(numKey);

            // A change means this ParaList id was last counted through a different list index.
            // Levels that the new index restarts with a start override are emptied so they are
            // refilled below.
            int listChanged = (np == null || np.listIndex == actualList.getIndex()) ? 0 : 1;
            int anyChanges = 0;

            if (listChanged != 0 && np != null && np.listNumbers.Length > 0)
            {
                for (int k = 0; k < np.listNumbers.Length; ++ k)
                {
                    // user set the starting point for this numbering (it's the only thing allowed as the actual numbering style is part of 
                    // the shared ParaList
                    if (actualList.hasStartOverride(k))
                    {
                        np.listNumbers[k] = null;
                        anyChanges = 1;
                    }
                }
            }

            // The array is refilled when overrides were cleared, when the list is new, or when the
            // paragraph is deeper than any level counted so far.
            if (anyChanges != 0 || np == null || np.listNumbers.Length <= para.getProps().getCalculatedListLevel())
            {
                if (np == null)
                {
                    np = new ListNumberState();
                    np.listNumbers = new java.lang.Integer[para.getProps().getCalculatedListLevel() + 1];
                    numbering.put(numKey, np);
                }
                else if (para.getProps().getCalculatedListLevel() >= np.listNumbers.Length)
                {
                    //create a longer array with the old data
                    java.lang.Integer[] newArray = new java.lang.Integer[para.getProps().getCalculatedListLevel() + 1];
                    // Existing counters are copied. The new deeper slots stay null and are filled
                    // by the loop below.
                    for (int j = 0; j < np.listNumbers.Length; j++)
                    {
                        newArray[j] = np.listNumbers[j];
                    }
                    np.listNumbers = newArray;
                }

                // Slots already counting are kept. An empty slot takes the start override, then
                // the level's start value when the level is within the merged sublist count, and
                // otherwise 1.
                for (int i = 0; i < np.listNumbers.Length; i++)
                {
                    if (np.listNumbers[i] != null)
                    {
                    }
                    else if (actualList.hasStartOverride(i))
                    {
                        np.listNumbers[i] = java.lang.Integer.valueOf(actualList.getStartOverride(i));
                    }
                    else if (i < actualList.getMergedNumSublist(trueParentList))
                    {
                        np.listNumbers[i] = java.lang.Integer.valueOf(actualList.getStartAtForLevel(trueParentList, i));
                    }
                    else
                    {
                        np.listNumbers[i] = java.lang.Integer.valueOf(1);
                    }
                }

                // The new start is lowered by one, so the shared increment at the end turns it
                // into the first number.
                np.listNumbers[para.getProps().getCalculatedListLevel()] = java.lang.Integer.valueOf(np.listNumbers[para.getProps().getCalculatedListLevel()].intValue() - 1);
            }

            // Levels deeper than this paragraph are dropped, so a deeper level starts afresh the
            // next time it appears.
            if (np.listNumbers.Length > para.getProps().getCalculatedListLevel() + 1)
            {
                java.lang.Integer[] arr = new java.lang.Integer[para.getProps().getCalculatedListLevel() + 1];
                int length = arr.Length;
                for (int slot = 0; slot < length; ++slot)
                {
                    arr[slot] = np.listNumbers[slot];
                }
                np.listNumbers = arr;
            }

            // This relies on np.listNumbers holding a non-null value at this level. That holds because
            // every slot was filled above when the array was created or grown.
            np.listNumbers[para.getProps().getCalculatedListLevel()] = java.lang.Integer.valueOf(np.listNumbers[para.getProps().getCalculatedListLevel()].intValue() + 1);

            // Remembers which list index last advanced this ParaList, for the change test on the
            // next call.
            np.listIndex = actualList.getIndex();
        }

        /// <summary>  Applyies border space to para - which affects size of box.
        /// 
        /// </summary>
        /// <param name="stateOn">story state
        /// </param>
        private void  applyBorderSpacing(StoryState stateOn, ElementPara current, ElementPara dividingPara, int leftEdgeOffset, int paraTextWidth)
        {
            // Adds the gaps needed for the dividing paragraph's bottom border, the previous
            // paragraph's border above a footer-style paragraph, and a top border. Without a
            // dividing paragraph nothing is added.
            if (dividingPara == null)
            {
                return;
            }

            // bottom border
            net.obteren.document.Border border = dividingPara.getProps().getCalculatedBorder().getBottom();
            if (border.getTrueWidthTwips() > 0)
            {
                // Paragraphs with matching borders and the same box x and width form one bordered
                // group, with no border between them. Otherwise the bottom border width plus its
                // space is added to the dividing paragraph's height and to yPos: 20 + 60 = 80.
                if (!current.matchingBorders(dividingPara) || (dividingPara.getRect().x != leftEdgeOffset) || (dividingPara.getRect().width != paraTextWidth))
                {
                    int height = border.getTrueWidthTwips() + border.getSpaceOrDefault();
                    dividingPara.getRect().height += height;
                    stateOn.stateOn.yPos += height;
                }
            }

            border = (stateOn.stateOn.prevPara == null) ? null : stateOn.stateOn.prevPara.getProps().getCalculatedBorder().getBottom();
            // prevDirectlyAbove is 1 when the previous paragraph's rectangle reaches this
            // paragraph's recorded y, which processPara set before calling here.
            int prevDirectlyAbove = (border == null) || ((stateOn.stateOn.prevPara.getRect().y + stateOn.stateOn.prevPara.getRect().height) < current.getRect().y)
                ? 0
                : 1;
            // A footer-style paragraph right below a bordered paragraph moves down by twice the
            // border's space plus half its width: space 40 and width 20 give (40 + 10) * 2 = 100.
            if ((border != null) && (!border.isNil()) && (!border.isNone()) && (prevDirectlyAbove != 0) && current.isFooterStyle())
            {
                stateOn.stateOn.yPos += ((border.getSpace().intValue() + border.getTrueWidthTwips() / 2) * 2);
            }

            // A top border adds its width only when the dividing paragraph is last in its body or
            // is followed by a break, and only when the borders do not join.
            if (dividingPara.getNext() == null || (dividingPara.getNext() is ElementBreak))
            {
                // top border
                border = dividingPara.getProps().getCalculatedBorder().getTop();
                if (border.getTrueWidthTwips() > 0)
                {
                    if (!current.matchingBorders(dividingPara) || (dividingPara.getRect().x != leftEdgeOffset) || (dividingPara.getRect().width != paraTextWidth))
                    {
                        stateOn.stateOn.yPos += border.getTrueWidthTwips();
                    }
                }
            }

            return;
        }


        /// <summary>  Returns true if first para in a table.
        /// 
        /// </summary>
        /// <param name="para">para
        /// </param>
        /// <returns> true if first para in a table.
        /// </returns>
        private bool isFirstParaInTableDiscludingHeaderRows(ElementPara para)
        {
            // Only the first column counts. Row 0 qualifies at once; a later row qualifies only
            // when every row above it is a header row, so the first body row under header rows
            // counts as the table's first.
            ElementCell cell = (ElementCell)para.getParentOfType(ELEMENT_TYPE_CELL);
            if (cell != null)
            {
                if (cell.getColumnIndex() == 0)
                {
                    ElementRow row = cell.getRow();
                    if (row.getRowIndex() == 0)
                    {
                        return true;
                    }

                    ElementTable table = row.getTable();
                    for (int prevRow = row.getRowIndex() - 1; prevRow >= 0; prevRow--)
                    {
                        ElementRow tmpRow = table.getRow(prevRow);
                        if (!tmpRow.getProps().isCalculatedHeader())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>  Returns the top and bottom border size of the paragraph's style, at least the line
        /// spacing unless dontAddLine is set.
        /// 
        /// </summary>
        /// <param name="para">paragraph
        /// </param>
        public virtual int calcParaStyleBorderSize(ElementPara para, bool dontAddLine)
        {
            // Returns the sum of the top and bottom border widths of the paragraph's named style,
            // not its direct borders. A paragraph without a style returns 0.
            int intDontAddLine = dontAddLine ? 1 : 0;
            if (para.getProps().getStyle() == null)
            {
                return 0;
            }

            int borderSize = 0;
            ParaStyle ps = docState.getDocHeader().getStyle(para.getProps().getStyle());
            BorderProperty border = ps.getParaProps().getCalculatedBorder();
            if (border != null)
            {
                borderSize += border.getTop().getWidthTwips() + border.getBottom().getWidthTwips();
                if (borderSize > 0)
                {
                    SpacingProperty spacing = para.getProps().getCalculatedSpacing();
                    if (spacing != null && intDontAddLine == 0)
                    {
                        borderSize = Math.Max(borderSize, spacing.getLine().intValue());
                    }
                }
            }
            return borderSize;

        }

        /// <summary>  Adjust y position to take into account textwrap (around and topbottom).
        /// 
        /// </summary>
        /// <param name="stateOn">state of where we are in document
        /// </param>
        /// <param name="wrap">wrap we need to do
        /// </param>
        /// <param name="current">the paragraph that contains this line
        /// </param>
        private void applyTopAndBottomWrapClearance(StoryState stateOn, net.obteren.document.DocIterator docIter, ElementPara current, java.util.ArrayList wrap,
            ElementPara dividingPara, int exposedLeftEdge, int currentParaWidth)
        {
            // Moves the paragraph below floating elements it would overlap. With an empty wrap
            // list nothing happens.
            if (wrap.isEmpty())
            {
                return ;
            }

            net.obteren.document.element.Element container = docIter.getContainer();
            // The paragraph's empty height, measured from the current yPos, is the span tested for
            // overlap.
            int height = current.getEmptyHeight();

            java.util.Iterator iter = wrap.iterator();
            while(iter.hasNext())
            {
                // Elements whose ancestor of the container's type is a different container are
                // passed over; with no container every element is tested.
                ElementAbsPosition elem = (ElementAbsPosition)iter.next();

                // make sure the absolute positioned element is attached to the current container
                if( container != null && elem.getParentOfType(container.getType()) != container )
                {
                    continue;
                }

                net.obteren.document.element.drawing.EdgeProperty padding = elem.getPadding();
                // top includes the element's top padding; bottom is a height relative to the
                // element's y, padding included.
                int top = elem.getYPos() - padding.getTop();
                int bottom = elem.getHeight() + padding.getBottom();

                // yPos 1000 and height 240 reach 1240, so an element at y 1100 with no padding
                // starts inside that span; with height 500 its bottom at 1600 is below 1000, so it
                // conflicts.
                if( stateOn.stateOn.yPos + height < top )
                {
                    continue; // no conflict - top is below current line top.
                }

                if(  elem.getYPos() + bottom  <= stateOn.stateOn.yPos )
                {
                    continue; // no conflict - bottom is above current line top.
                }

                // Only top-and-bottom wrapping moves the paragraph; elements with other wraps are
                // passed over.
                if( elem.getWrap().getType() == WRAP_TYPE_TOP_BOTTOM )
                {
                    stateOn.stateOn.yPos = elem.getYPos() + bottom + elem.getPadding().getBottom();
                    if (dividingPara == null)
                    {
                        continue;
                    }

                    // Apply bottom spacing since the text wrap has pushed the para downward.
                    net.obteren.document.Border border = dividingPara.getProps().getCalculatedBorder().getBottom();
                    // The jump can separate this paragraph from the dividing one, so that
                    // paragraph's bottom border gap is added as in applyBorderSpacing, but only
                    // when the dividing paragraph is not this one.
                    if (border.getTrueWidthTwips() > 0 && dividingPara != current)
                    {
                        if (!current.matchingBorders(dividingPara) || (dividingPara.getRect().x != exposedLeftEdge) || (dividingPara.getRect().width != currentParaWidth))
                        {
                            int height2 = border.getTrueWidthTwips() + border.getSpaceOrDefault();
                            stateOn.stateOn.yPos += height2;
                        }
                    }
                }
            }

        }

        /// <summary>  If page empty or first paragraph on page - don't apply spacing before.
        /// 
        /// </summary>
        ///  <param name="storyOn"> state of where we are in document
        /// </param>
        /// <param name="docIter"> document iterator
        /// </param>
        /// <param name="para">paragraph
        /// </param>
        /// <param name="absoluteFollowed">paragraph
        /// </param>
        /// <returns> true if spacing before para is applied
        /// </returns>
        private bool applySpacingBeforePara(StoryState storyOn, DocIterator docIter, ElementPara para, bool absoluteFollowed)
        {
            // Adds the gap above the paragraph and returns whether spacing counted as applied. One
            // path handles a paragraph on an empty page, at the top of its body or with no
            // previous paragraph; the other handles a paragraph that follows another.
            int intAbsoluteFollowed = absoluteFollowed ? 1 : 0;
            bool spacingApplied = false;
            if (storyOn.stateOn.emptyPage || storyOn.stateOn.prevPara == null || docIter.isTopOfParentBody())
            {
                // At the top, the first path is left only when the paragraph follows an absolute
                // element and a previous paragraph exists; it then falls through to the
                // between-paragraphs path.
                if (intAbsoluteFollowed == 0 || storyOn.stateOn.prevPara == null)
                {
                    // spacing before on top of a page only in the document and header stories
                    spacingApplied = storyOn.story == StoryState.STORY.DOCUMENT || storyOn.story == StoryState.STORY.HEADER;
                    // no spacing before front page of document (possible to have another document bit in a concat report)
                    if (spacingApplied)
                    {
                        // The element just before in the iterator cancels the spacing when it is a
                        // page break, or when it is a paragraph end and this paragraph has no
                        // previous page.
                        Element prev = docIter.getPrev(1);
                        if (prev is ElementBreak && ((ElementBreak)prev).isPageBreak())
                            spacingApplied = false;

                        if (prev is ElementParaEnd && para.getPreviousPage() == null)
                            spacingApplied = false;
                    }

                    if (spacingApplied)
                    {
                        double lineMultiplier = 1.0;
                        if (para.getProps().getCalculatedSpacing().getLine() != null && para.getProps().getCalculatedSpacing().getLineRule().intValue() == LINE_RULE_MULTIPLE)
                        {
                            lineMultiplier = System.Math.Min(1.0, para.getProps().getCalculatedSpacing().getLine().intValue() / 240.0);
                        }

                        //Auto Before does not add spacing - its just used to note whether a calculated before should be added or not. 
                        if (para.getProps().getCalculatedSpacing().getAutoBefore() == null
                            || !para.getProps().getCalculatedSpacing().getAutoBefore().booleanValue())
                        {
                            int delta = (int)(para.getProps().getCalculatedSpacing().getCalculatedBefore(null) * lineMultiplier);
                            storyOn.stateOn.yPos += delta;
                        }
                        else if (((para.getPrev() is ElementTable) && (para.getProps().getCalculatedSpacing().getAutoBefore().booleanValue())))
                        {
                            // Auto before after a table adds the Normal style's calculated font
                            // size times 10.
                            storyOn.stateOn.yPos += storyOn.sectOn.findDocHeader().getDefStyle(STYLE_NORMAL).getRunProps().getCalculatedFontSize() * 10;
                        }
                    }

                    // For a paragraph right after a table, with elements but no text, an
                    // absolutely positioned table pushes it down by the table's height, capped to
                    // a page, plus its spacing before. That happens when the table has no wrap or
                    // leaves less than 720 of width: paper 12240, margins 1440 each and table 9000
                    // leave 360.
                    if (para.getPrev() is ElementTable
                        && para.isEmpty() == false
                        && para.getAllText().Length == 0)
                    {
                        ElementTable prevElementTable = (ElementTable)para.getPrev();
                        int remainingPixelsOnPage = storyOn.sectOn.getPaperWidth().getValue() - storyOn.sectOn.getMarginRight() - storyOn.sectOn.getMarginLeft() - prevElementTable.getWidth();
                        int tabletWrapsToTopOfPage = remainingPixelsOnPage < 720 ? 1 : 0;
                        bool tableWrapAtTop =
                            prevElementTable.isAbsPositioned()
                            && (((ElementTable)para.getPrev()).getWrap() == null || tabletWrapsToTopOfPage != 0);

                        if (tableWrapAtTop)
                        {
                            storyOn.stateOn.yPos += capAbsTableHeight(storyOn, ((ElementTable)para.getPrev()).getHeight());
                            // we still want paragraph's spacing before applied (above)
                            storyOn.stateOn.yPos += para.getProps().getCalculatedSpacing().getCalculatedBefore(null);
                        }
                    }
                    // spacingApplied can be false here even when the table height was added.
                    return spacingApplied;
                }
            }

            // paragraphs holding only an end mark get no spacing before
            if (!onlyEndMark(para))
            {
                // Spacing applies unless this is the first paragraph in an empty column. Such a
                // paragraph still gets spacing when it follows an absolute element, is followed by
                // a section, or sits in a textbox.
                if (!storyOn.stateOn.emptyColumn || intAbsoluteFollowed != 0 || ((para.getNext() != null && para.getNext() is ElementSection || (para.getParent() != null && para.getParent() is ElementTextbox))))
                {
                    // If there's a table between full paragraphs, don't apply prev paras after-spacing
                    if (para.getPrev() is ElementTable)
                    {
                        // After a table only this paragraph's spacing before counts, plus the
                        // capped table height when the table is absolutely positioned and wraps
                        // above. spacingApplied stays false on this path.
                        ElementTable prevElementTable = (ElementTable)para.getPrev();
                        int remainingWidth = storyOn.sectOn.getPaperWidth().getValue() - storyOn.sectOn.getMarginRight() - storyOn.sectOn.getMarginLeft() - prevElementTable.getWidth();
                        int wrapTable = remainingWidth < 720 ? 1 : 0;
                        bool isTop = prevElementTable.isAbsPositioned();
                        bool isAbove = (((ElementTable)para.getPrev()).getWrap() == null || wrapTable != 0);

                        if ((isTop && isAbove))
                        {
                            storyOn.stateOn.yPos += capAbsTableHeight(storyOn, ((ElementTable)para.getPrev()).getHeight());
                            // we still want paragraph's spacing before applied (above)
                            storyOn.stateOn.yPos += para.getProps().getCalculatedSpacing().getCalculatedBefore(null);
                        }
                        else
                        {
                            storyOn.stateOn.yPos += para.getProps().getCalculatedSpacing().getCalculatedBefore(null);
                        }

                    }
                    else
                    {
                        // Otherwise spacing before and the previous paragraph's spacing after
                        // collapse into the larger of the two: after 200 and before 120 leave a
                        // gap of 200. An auto value on either side uses the Normal font size times
                        // 10.
                        int lineAfter = (storyOn.stateOn.prevParaLastLine != null) ? storyOn.stateOn.prevParaLastLine.getTextHeight() : 0;

                        int lenDeltaAfter, lenDeltaBefore;
                        lenDeltaAfter = (storyOn.stateOn.prevPara.getProps().getCalculatedSpacing().getAutoAfter() != null && storyOn.stateOn.prevPara.getProps().getCalculatedSpacing().getAutoAfter().booleanValue())
                            ? storyOn.sectOn.findDocHeader().getDefStyle(STYLE_NORMAL).getRunProps().getCalculatedFontSize() * 10
                            : storyOn.stateOn.prevPara.getProps().getCalculatedSpacing().getCalculatedAfter(lineAfter, para.getProps().getCalculatedSpacing());

                        lenDeltaBefore = (para.getProps().getCalculatedSpacing().getAutoBefore() != null && para.getProps().getCalculatedSpacing().getAutoBefore().booleanValue())
                            ? storyOn.sectOn.findDocHeader().getDefStyle(STYLE_NORMAL).getRunProps().getCalculatedFontSize() * 10
                            : para.getProps().getCalculatedSpacing().getCalculatedBefore(storyOn.stateOn.prevPara.getProps().getCalculatedSpacing());

                        int beforeAfterDelta = java.lang.Math.max(lenDeltaAfter, lenDeltaBefore);

                        // spacing between following paragraphs of the same style turned on:
                        if (storyOn.stateOn.prevPara.getProps().getStyle() == null && para.getProps().getStyle() == null
                            || (storyOn.stateOn.prevPara.getProps().getStyle() != null
                            && java.lang.String.instancehelper_length(storyOn.stateOn.prevPara.getProps().getStyle()) > 0
                            && java.lang.String.instancehelper_equals(storyOn.stateOn.prevPara.getProps().getStyle(), para.getProps().getStyle())))
                        {
                            // With contextual spacing between paragraphs of the same style, where
                            // both styles being null also counts, the raw before and after values
                            // are used. The side asking for contextual spacing counts as zero:
                            // previous after 200 with contextual on and before 120 give 120.
                            if (storyOn.stateOn.prevPara.getProps().getCalculatedContextualSpacing() || para.getProps().getCalculatedContextualSpacing())
                            {
                                int lenBefore = java.lang.Math.abs(storyOn.stateOn.prevPara.getProps().getCalculatedSpacing().getAfter().intValue());
                                int lenAfter = java.lang.Math.abs(para.getProps().getCalculatedSpacing().getBefore().intValue());
                                if (storyOn.stateOn.prevPara.getProps().getCalculatedContextualSpacing())
                                {
                                    lenBefore = 0;
                                }

                                if (para.getProps().getCalculatedContextualSpacing())
                                {
                                    lenAfter = 0;
                                }

                                beforeAfterDelta = java.lang.Math.max(lenBefore, lenAfter); // as large as the larger of the two spacings.
                            }
                        }

                        storyOn.stateOn.yPos += beforeAfterDelta;
                        spacingApplied = true;
                    }
                }
            }
            return spacingApplied;
        }

        private static int capAbsTableHeight(StoryState stateOn, int prevTableHeight)
        {
            // Page height is the state's bottom y minus the section page's top margin for the
            // current page count. A taller table is cut to it: bottom 14400 and margin 1440 cap at
            // 12960.
            int pageHeight = stateOn.stateOn.yPosBottom - stateOn.sectPageOn.getTrueTopMargin(stateOn.sectPageOn.getNumPages());
            if (prevTableHeight > pageHeight)
            {
                return pageHeight;
            }
            return prevTableHeight;
        }

        private bool onlyEndMark(ElementPara para)
        {
            // True when the body has exactly two elements and the second is a mark end.
            return ((para.getElementBody().size() == 2) && (para.getElementBody().getFirst().getNext() is ElementMarkEnd));
        }

        /// <summary>  Adjust alignment of bodies after controls 
        /// 
        /// </summary>
        /// <param name="docPos">docPos
        /// </param>
        /// <param name="stateOn">stateOn
        /// </param>
        /// <param name="paraOn">paraOn
        /// </param>
        /// <param name="wrap">wrap
        /// </param>
        /// <throws>java.io.IOException </throws>
        /// <throws>net.obteren.env.OutputLimitationException </throws>
        private void  adjustAlignment(net.obteren.document.DocIterator docPos, State stateOn, ElementPara paraOn, java.util.ArrayList wrap)
        {
            // no right edge set
            if (stateOn.rightEdge == int.MaxValue)
            {
                // An unbounded right edge leaves nothing to align against.
                return ;
            }

            // left aligned and justified lines are not shifted
            if (stateOn.paraOn.getProps().getCalculatedAlignment().getValue() == '*' || stateOn.paraOn.getProps().getCalculatedAlignment().getValue() == 'l' || stateOn.paraOn.getProps().getCalculatedAlignment().isAlignmentJustified())
            {
                // '*' and 'l' alignments and justified text stay where they were laid out. Other
                // alignments are shifted, centre by half the free space.
                return ;
            }

            // Collects one line's elements and the horizontal and vertical bounds of its visible
            // content. Each line break closes the line, shifts it and resets the bounds.
            java.util.ArrayList elements = new java.util.ArrayList();
            int minX = int.MaxValue;
            int maxX = int.MinValue;
            int minY = int.MaxValue;
            int maxY = int.MinValue;
            // only the first line moves the bullet along with it.
            int isFirstLine = 1;

            // The paragraph serves as the first line for metrics; later lines use the eoln that
            // started them.
            ElementLine line = paraOn;
            net.obteren.document.DocIterator tmpIter = new net.obteren.document.DocIterator(paraOn.getElementBody());
            while (tmpIter.hasNext())
            {
                Element elem = tmpIter.next();
                // Floating shapes and everything up to their ShapeEnd are skipped, so they neither
                // move nor widen the line.
                if (elem is ElementShape && !((ElementBlock)elem).isInline())
                {
                    while (tmpIter.hasNext() && !(elem is ElementShapeEnd))
                    {
                        elem = tmpIter.next();
                    }
                    continue;
                }

                // Displayed runs move and set the bounds. Their vertical extent is the current
                // line's ascent, descent and leading around the run's y.
                if (elem is ElementDisplay)
                {
                    elements.add(elem);
                    ElementDisplay display = (ElementDisplay)elem;
                    minX = java.lang.Math.min(minX, display.getXPos());
                    maxX = java.lang.Math.max(maxX, display.getXPos() + display.getWidth());
                    minY = java.lang.Math.min(minY, display.getYPos() - line.getLineAscent() - line.getLeading());
                    maxY = java.lang.Math.max(maxY, display.getYPos() + line.getDescent() + line.getLeading());
                    continue;
                }

                // Tabs and nested bodies are collected but do not widen the line.
                if (elem is ElementTab || elem is IElementBody)
                {
                    elements.add(elem);
                }
                else if (elem is ElementBlock && ((ElementBlock)elem).isInline())
                {
                    // Inline blocks move and bound the line by their taken rectangle.
                    elements.add(elem);
                    ElementBlock block = (ElementBlock)elem;
                    RectangleInt rect = block.getTakenPosition();
                    minX = java.lang.Math.min(minX, rect.getX());
                    maxX = java.lang.Math.max(maxX, rect.getRight());
                    minY = java.lang.Math.min(minY, rect.getY());
                    maxY = java.lang.Math.max(maxY, rect.getBottom());
                    continue;
                }
                else if (elem is ElementEoln)
                {
                    // Each line gets its own right edge, since floating elements may narrow only
                    // some lines. Only the first line carries the bullet along.
                    int rightEdge = getRightEdge(stateOn, paraOn, wrap, minX, maxX, minY, maxY);
                    shiftLine(paraOn, isFirstLine != 0, rightEdge, elements, minX, maxX);
                    isFirstLine = 0;
                    elements.clear();
                    minX = minY = int.MaxValue;
                    maxX = maxY = int.MinValue;
                    line = (ElementLine)elem;
                }

            }

            // The last line has no closing eoln and is handled after the loop.
            int rightEdgeTmp = getRightEdge(stateOn, paraOn, wrap, minX, maxX, minY, maxY);
            shiftLine(paraOn, isFirstLine != 0, rightEdgeTmp, elements, minX, maxX);
            return ;
        }


        /// <summary>  Searches for absPosition edge - if any.
        /// </summary>
        /// <param name="stateOn">
        /// </param>
        /// <param name="paraOn">
        /// </param>
        /// <param name="wrap">
        /// </param>
        /// <param name="minX">
        /// </param>
        /// <param name="maxX">
        /// </param>
        /// <param name="minY">
        /// </param>
        /// <param name="maxY">
        /// </param>
        /// <returns> int right edge
        /// </returns>
        private int getRightEdge(State stateOn, ElementPara paraOn, java.util.ArrayList wrap, int minX, int maxX, int minY, int maxY)
        {
            // Starts from the state's right edge and narrows it to the left side of any floating
            // element to the right of the line's content within its vertical span. Returns the
            // width left from minX: right edge 10000, an element at 7000, right indent 0 and minX
            // 1440 give 5560.
            int rightEdge = stateOn.rightEdge;
            if (wrap != null && wrap.size() > 0)
            {
                java.util.Iterator iter = wrap.iterator();
                while (iter.hasNext())
                {
                    ElementAbsPosition absPos = (ElementAbsPosition)iter.next();
                    // Elements anchored in a paragraph must share this paragraph's container.
                    // Every element must also have a grandparent equal to this paragraph's parent.
                    if (absPos.getParent() is ElementPara)
                    {
                        ElementPara parent = (ElementPara)absPos.getParent();
                        if (!parent.getParent().Equals(paraOn.getParent()))
                        {
                            continue;
                        }
                    }

                    if (!paraOn.getParent().Equals(absPos.getParent().getParent()))
                    {
                        continue;
                    }

                    // Vertical overlap: the element's bottom reaches minY and its top is not below
                    // maxY.
                    if (absPos.getYPos() + absPos.getHeight() >= minY)
                    {
                        if (maxY < absPos.getYPos())
                        {
                            continue;
                        }

                        // An element starting left of the content's right end is not taken as an
                        // edge.
                        if (absPos.getXPos() < maxX)
                        {
                            continue;
                        }
                        rightEdge = java.lang.Math.min(rightEdge, absPos.getXPos());
                    }
                }
            }

            return rightEdge - paraOn.getProps().getCalculatedIndent().getRight().intValue() - minX;
        }

        /// <summary>  Shifts the line to be be centered / right aligned between minX and the right edge.
        /// 
        /// </summary>
        /// <param name="paraOn">
        /// </param>
        /// <param name="isFirstLine">
        /// </param>
        /// <param name="rightEdge">
        /// </param>
        /// <param name="elements">
        /// </param>
        /// <param name="minX">
        /// </param>
        /// <param name="maxX">
        /// </param>
        private void shiftLine(ElementPara paraOn, bool isFirstLine, int rightEdge, java.util.ArrayList elements, int minX, int maxX)
        {
            const int ALIGNMENT_CENTER = 'c';

            int intIsFirstLine = isFirstLine ? 1 : 0;
            // Free space is the available width minus the content's span, and centring uses half
            // of it. Width 5560 and content 3000 shift right-aligned lines by 2560 and centred
            // ones by 1280. With no free space nothing moves.
            int width = rightEdge - (maxX - minX);
            if (paraOn.getProps().getCalculatedAlignment().getValue() == ALIGNMENT_CENTER)
            {
                // center on free non-indent width.
                width /= 2;
            }

            if (width <= 0)
            {
                return;
            }

            // The bullet sits in front of the first line and moves with it.
            if (intIsFirstLine != 0)
            {
                paraOn.setBulletX(paraOn.getBulletX() + width);
            }

            // Only displays, blocks and tabs get a new x; collected elements of other types keep
            // theirs.
            java.util.Iterator it = elements.iterator();
            while (it.hasNext())
            {
                Element element = (Element)it.next();

                if (element is ElementDisplay)
                {
                    ElementDisplay elem = (ElementDisplay)element;
                    elem.setXPos(elem.getXPos() + width);
                }
                else if (element is ElementBlock)
                {
                    ElementBlock elem = (ElementBlock)element;
                    elem.setXPos(elem.getXPos() + width);
                }
                else if (element is ElementTab)
                {
                    ElementTab elem = (ElementTab)element;
                    elem.setXPos(elem.getXPos() + width);
                }
            }
        }

        /// <summary>
        /// Moves every positioned body element that is not absolutely positioned down by the given
        /// amount, and leaves floating elements in place.
        /// </summary>
        private void adjustParaBodyForExactLineHeight(ElementPara para, int bottomAreaHeight)
        {
            java.util.Iterator it = para.getElementBody().iterator();
            while (it.hasNext())
            {
                Element element = (Element)it.next();
                if (element is ElementPosition && !element.isAbsolutelyPositioned())
                {
                    ElementPosition pos = (ElementPosition)element;
                    pos.setYPos(pos.getYPos() + bottomAreaHeight);
                }
            }
        }


        /// <summary>  Calculate the page number of a para end if it's not on this page.
        /// 
        /// </summary>
        /// <param name="stateOn">stateOn
        /// </param>
        /// <param name="paraEnd">paraEnd
        /// </param>
        /// <param name="header">header
        /// </param>
        /// <param name="onPage">onPage
        /// </param>
        /// <throws>java.io.IOException </throws>
        /// <throws>net.obteren.env.OutputLimitationException </throws>
        public static void  calcWhichPage(net.obteren.xmlreport.layout.StoryState stateOn, ElementParaEnd paraEnd, net.obteren.document.DocHeader header, bool onPage)
        {
            int intOnPage = onPage ? 1 : 0;
            ElementPara para = paraEnd.getPara();
            // Decides the page of a paragraph and of each element in its body from how many of its
            // lines fit. Paragraphs already OFF_PAGE, such as after a page break before, are left
            // alone.
            if (para.getStatus() == STATUS_OFF_PAGE)
            {
                return ;
            }

            // an empty collapsed para is either wholly on this page or wholly off it
            if (!stateOn.stateOn.hasText && !stateOn.stateOn.hasContent && para.isCollapsed())
            {
                // An empty collapsed paragraph goes wholly on or off the page, tested with no
                // trailing height.
                para.setStatus(!stateOn.isOnPage(0) ? STATUS_OFF_PAGE : STATUS_ON_PAGE);
                return ;
            }

            // if (document and) keepWithNext then apply keep with next and don't break if it is on the first page
            if (!stateOn.stateOn.keepWithIgnore && stateOn.stateOn.paraOn.getProps().getCalculatedKeepWithNext())
            {
                // When every line fits, the paragraph and its end are held as pending until a
                // following paragraph is placed. When not all fit and keep-together is set, the
                // whole paragraph moves.
                if (stateOn.stateOn.paraLinesThisPage == stateOn.stateOn.paraLinesTotal)
                {
                    // don't do anything if it will just stay the same.
                    paraEnd.setStatus(STATUS_ON_PAGE_PENDING);
                    para.setStatus(STATUS_ON_PAGE_PENDING);
                    return ;
                }
                else if (stateOn.stateOn.paraOn.getProps().getCalculatedKeepTogether())
                {
                    para.setStatus(STATUS_OFF_PAGE);
                    return ;
                }
            }

            // lines is how many lines may stay after keep and widow rules. eol is the first
            // alternate content holding a block already moved off the page.
            int lines = numLines(stateOn);

            Element eol = null;
            eol = blockBreakElement(para);
            // With no lines and no such block the paragraph moves entirely.
            if (lines == 0 && eol == null)
            {
                para.setStatus(STATUS_OFF_PAGE);
                return ;
            }

            // Anything but an empty or blank one-line result makes the page and the column count
            // as used.
            if (!isPageEmpty(para, lines))
            {
                stateOn.stateOn.emptyPage = false;
                stateOn.stateOn.emptyColumn = false;
            }

            // Placing this paragraph commits the held chain of pending elements before it.
            Element prev = para.getPrev();
            while ((prev != null) && (prev.getStatus() == STATUS_ON_PAGE_PENDING))
            {
                prev.setStatus(STATUS_ON_PAGE);
                prev = prev.getPrev();
            }

            // Determines whether a paragraph ending in a block element should be on old page or moved to next
            if (para.getElementBody().size() > 0 && para.getElementBody().getLast() is net.obteren.document.element.ElementBlock && header != null && header.getNumPages() > 1)
            {
                // Once the document has more than one page, a paragraph ending in a block moves
                // when yPos has reached the page bottom less the page header's reserved height.
                // This applies only if that header starts with a paragraph.
                PageHeader hdr = stateOn.sectPageOn.getHeader(stateOn.sectPageOn.getIndex(header.getNumPages(), false, stateOn.sectPageOn.getNumPages() == 1));
                if (hdr.getBody().size() > 0 && hdr.getBody().getFirst() is ElementPara)
                {
                    int pageBottom = stateOn.sectPageOn.getPageBottom() - hdr.getReservedHeight();
                    if (stateOn.stateOn.yPos >= pageBottom)
                    {
                        para.setStatus(STATUS_OFF_PAGE);
                        return ;
                    }
                }

            }

            // followingPageBreak is 1 when the paragraph has no previous element or follows a page
            // break.
            int followingPageBreak = ((para.getPrev() != null) && (!(para.getPrev() is ElementBreak) || !((ElementBreak)para.getPrev()).isPageBreak())) ? 0 : 1;
            // When all lines fit, the paragraph stays whole if it follows a page break or some of
            // its lines fit this page; otherwise it goes through the split walk below.
            if (lines == stateOn.stateOn.paraLinesTotal)
            {
                if (followingPageBreak != 0 || stateOn.stateOn.paraLinesThisPage > 0)
                {
                    para.setStatus(STATUS_ON_PAGE);
                    return ;
                }
            }

            int runsOffPage = 0;
            java.util.Iterator it = para.getElementBody().iterator();
            while (it.hasNext())
            {
                Element elem = (Element)it.next();
                // A page-type break is judged before counting down, so the break that ends the
                // last fitting line stays on the page.
                if (elem is ElementEoln && ((ElementEoln)elem).getBreak() == BREAK_TYPE_PAGE)
                {
                    elem.setStatus(lines <= 0 ? STATUS_OFF_PAGE : STATUS_ON_PAGE);
                    lines --;
                }
                else
                {
                    if (elem is ElementEoln)
                    {
                        lines --;
                    }

                    // colsSet is 1 in a multi-column section when the current column is not the
                    // last.
                    int colsSet = (stateOn.sectOn.getColumns().isColumns() && stateOn.stateOn.colOn < stateOn.sectOn.getColumns().getNumColumns() - 1)
                        ? 1
                        : 0;
                    // for floating display elements, just check if running off of page.
                    if (elem is ElementDisplay && intOnPage == 0 && colsSet == 0)
                    {
                        // In a paragraph that is off the page, outside a non-last column, a
                        // floating display is tested against the page bottom less the header's
                        // reserved height. This is skipped when the paragraph follows a break that
                        // is not a column break. Once set, runsOffPage stays set for the rest of
                        // the walk.
                        if (!((para.getPrev() is ElementBreak) && !((ElementBreak)para.getPrev()).isColumnBreak()))
                        {
                            int pageNum = header.getSection().getIndex(header.getNumPages(), false, stateOn.sectOn.getNumPages() == 1);
                            int reservedHeight = header.getSection().getHeader(pageNum).getReservedHeight();
                            int pageBottom = header.getSection().getPageBottom() - reservedHeight;

                            if (((ElementDisplay)elem).getYPos() >= pageBottom)
                            {
                                runsOffPage = 1;
                            }
                        }
                    }

                    // With a block break, elements before it stay on the page and the alternate
                    // content itself moves off; counting by lines resumes after it.
                    if (eol != null)
                    {
                        if (!System.Object.ReferenceEquals(elem, eol))
                        {
                            elem.setStatus(STATUS_ON_PAGE);
                        }
                        else
                        {
                            elem.setStatus(STATUS_OFF_PAGE);
                            eol = null;
                        }
                    }
                    else
                    {
                        elem.setStatus(runsOffPage != 0 || lines <= 0
                            ? STATUS_OFF_PAGE
                            : STATUS_ON_PAGE);
                    }
                }
            }
            // The paragraph is marked SPLIT once its elements are assigned.
            para.setStatus(STATUS_SPLIT);
        }

        /// <summary>  Moves a line break at the start of a content control out in front of the control,
        /// into the body of the paragraph.
        /// 
        /// </summary>
        /// <param name="para">
        /// </param>
        private void extractEOLInsideContentControl(ElementPara para)
        {
            // Rebuilds the body into a new list. For each content control whose body begins with
            // an eoln, that eoln is taken out of the control and placed just before it; only the
            // first eoln of each control moves.
            net.obteren.document.ListBody newBody = new net.obteren.document.ListBody();
            java.util.Iterator iter = para.getElementBody().iterator();
            while (iter.hasNext())
            {
                Element element = (Element)iter.next();

                if (element is ElementContentControl)
                {
                    ElementContentControl ec = (ElementContentControl)element;

                    if (ec.getElementBody().size() > 0 && ec.getElementBody().getFirst() is ElementEoln)
                    {
                        ElementEoln eoln = (ElementEoln)ec.getElementBody().getFirst();
                        ec.getElementBody().removeFirst();

                        newBody.add(eoln);
                    }
                }

                newBody.add(element);
            }

            // The rebuilt list replaces the body contents in the same order otherwise.
            para.getElementBody().clear();
            para.getElementBody().addAll(newBody);
            return ;
        }

        /// <summary>  calculate how many lines are visible.
        /// 
        /// </summary>
        /// <param name="stateOn">
        /// </param>
        /// <returns> number of lines that fit on the page
        /// </returns>
        private static int numLines(net.obteren.xmlreport.layout.StoryState stateOn)
        {
            // On an empty page or column, as many lines as fit stay, and at least one line when
            // the paragraph has any.
            if (stateOn.stateOn.emptyPage || stateOn.stateOn.emptyColumn)
            {
                if (stateOn.stateOn.paraLinesThisPage > 0)
                {
                    return stateOn.stateOn.paraLinesThisPage;
                }
                // if the whole para can't fit on an empty page, use the first line only to prevent an endless loop
                return java.lang.Math.min(1, stateOn.stateOn.paraLinesTotal);
            }

            // When everything fits, all lines stay unless keep-with-next is in force and not
            // ignored.
            if (stateOn.stateOn.paraLinesThisPage == stateOn.stateOn.paraLinesTotal)
            {
                if (!stateOn.stateOn.paraOn.getProps().getCalculatedKeepWithNext() || stateOn.stateOn.keepWithIgnore)
                {
                    return stateOn.stateOn.paraLinesThisPage;
                }
            }

            // Unless keeps are being ignored, a paragraph that must stay together or with the next
            // moves whole when it does not all fit.
            if (!stateOn.stateOn.keepWithIgnore)
            {
                if (stateOn.stateOn.paraOn.getProps().getCalculatedKeepTogether() || stateOn.stateOn.paraOn.getProps().getCalculatedKeepWithNext())
                {
                    return 0;
                }
            }

            if (stateOn.stateOn.paraOn.getProps().getCalculatedWidows())
            {
                // don't break paragraph if it will leave a single line - both at top or bottom (orphans and widows)
                if (stateOn.stateOn.paraLinesTotal <= 3 || stateOn.stateOn.paraLinesThisPage == 1)
                {
                    return 0;
                }
                // At most all but two lines stay, so the next page gets at least two: with 6
                // lines, 5 fitting keep 4 and 2 fitting keep 2.
                return java.lang.Math.min(stateOn.stateOn.paraLinesThisPage, stateOn.stateOn.paraLinesTotal - 2);
            }

            // Without widow control, as many lines as fit stay.
            return stateOn.stateOn.paraLinesThisPage;
        }

        /// <summary>  if contains block, returns first block eol.
        /// 
        /// </summary>
        /// <param name="para">
        /// </param>
        /// <returns> the alternate content element holding a block that causes a break.
        /// </returns>
        private static Element blockBreakElement(ElementPara para)
        {
            // Returns the first alternate content element with any block already marked OFF_PAGE,
            // or null.
            java.util.Iterator iter = para.getElementBody().iterator();

            while (iter.hasNext())
            {
                Element elem = (Element)iter.next();

                if (elem is ElementAlternateContent)
                {
                    java.util.List blocks = ((ElementAlternateContent)elem).getBlockElements();

                    java.util.Iterator eItr = blocks.iterator();
                    while (eItr.hasNext())
                    {
                        ElementBlock block = (ElementBlock)eItr.next();
                        if (block.getStatus() == STATUS_OFF_PAGE)
                        {
                            return elem;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>  Checks if page will eventually be empty and should not be broken.
        /// 
        /// </summary>
        /// <param name="para">
        /// </param>
        /// <param name="lines">
        /// </param>
        /// <returns> true if page is including only breaks or empty para
        /// </returns>
        private static bool isPageEmpty(ElementPara para, int lines)
        {
            // No lines means nothing lands on the page; two or more lines always count as content.
            if (lines == 0)
            {
                return true;
            }
            if (lines > 1)
            {
                return false;
            }

            // One line counts as empty for an empty paragraph, or for one holding only marks
            // outside any paragraph container whose last mark end also belongs to no container.
            if (para.isEmpty() || (para.isMarkOnly() && para.getParentOfType(ELEMENT_TYPE_PARA_CONTAINER) == null && para.isMarkOnly() && para.getElementBody().getLast() is ElementMarkEnd && ((ElementMarkEnd)para.getElementBody().getLast()).getMark().getParentOfType(ELEMENT_TYPE_PARA_CONTAINER) == null))
            {
                return true;
            }

            // One line also counts as empty when the body is a default character followed by text
            // and the paragraph's text is only whitespace.
            if (para.getElementBody().size() == 2 && para.getElementBody().getLast() is ElementText && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(para.getAllText())) == 0 && ((ElementChar)para.getElementBody().getFirst()).isDefault())
            {
                return true;
            }

            return false;
        }

        /// <summary>  Sets the status flags for an element that uses the element body as it's container: ElementField
        /// or ElementContentControl.
        /// 
        /// </summary>
        /// <param name="docIter">
        /// </param>
        /// <param name="storyOn">
        /// </param>
        /// <param name="container">
        /// </param>
        /// <throws>java.io.IOException </throws>
        /// <throws>net.obteren.env.OutputLimitationException </throws>
        private void  setStatusOfBody(net.obteren.document.DocIterator docIter, StoryState storyOn, net.obteren.document.IElementBody container)
        {
            // An empty body takes its status straight from whether the story still fits with the
            // trailing height reserved.
            if (container.getElementBody().size() == 0)
            {
                ((Element)container).setStatus(storyOn.isOnPage(docIter.getTrailingHeight()) ? STATUS_ON_PAGE : STATUS_OFF_PAGE);
                return ;
            }

            // Undecided children become pending when the body fits, and OFF_PAGE otherwise.
            byte rowStatus = storyOn.isOnPage(docIter.getTrailingHeight()) ? STATUS_ON_PAGE_PENDING : STATUS_OFF_PAGE;
            java.util.Iterator it = container.getElementBody().iterator();
            while (it.hasNext())
            {
                Element elem = (Element)it.next();
                // elements without a status yet take the status of the body
                if (elem.getStatus() == STATUS_DEFAULT)
                {
                    elem.setStatus(rowStatus);
                }
            }

            // Folding starts at pending and becomes SPLIT as soon as a child is OFF_PAGE or SPLIT.
            // No child status moves it anywhere else, so after the loop it is pending or SPLIT.
            int newStatus = STATUS_ON_PAGE_PENDING;
            it = container.getElementBody().iterator();
            while (it.hasNext())
            {
                Element elem = (Element)it.next();
                switch (elem.getStatus())
                {

                    case STATUS_OFF_PAGE: 
                        // an element moved to the next page splits a body that has content on this page.
                        if (newStatus == STATUS_ON_PAGE || newStatus == STATUS_ON_PAGE_PENDING)
                        {
                            newStatus = STATUS_SPLIT;
                        }
                        break;

                    case STATUS_SPLIT:
                        newStatus = STATUS_SPLIT;
                        break;

                    case STATUS_ON_PAGE: 
                        if (newStatus == STATUS_OFF_PAGE)
                        {
                            TRAP.trap();
                            newStatus = STATUS_SPLIT;
                        }
                        break;

                    case STATUS_ON_PAGE_PENDING: 
                        if (newStatus == STATUS_OFF_PAGE)
                        {
                            TRAP.trap();
                            newStatus = STATUS_SPLIT;
                        }
                        else if (newStatus == STATUS_ON_PAGE)
                        {
                            TRAP.trap();
                        }
                        break;
                }
            }

            // a body that is not on this page but keeps some of its content here is split
            if (newStatus != STATUS_OFF_PAGE && rowStatus == STATUS_OFF_PAGE)
            {
                newStatus = STATUS_SPLIT;
            }
            // A content control at iterator depth below 3 with all-pending content is placed
            // ON_PAGE at once. Fields and deeper controls stay pending for a later paragraph to
            // commit.
            if (rowStatus == STATUS_ON_PAGE_PENDING && newStatus == STATUS_ON_PAGE_PENDING && (container is ElementContentControl)
                && (docIter.getDepth() < 3))
            {
                newStatus = STATUS_ON_PAGE;
            }

            // Uniform children override the fold: all OFF_PAGE gives OFF_PAGE and all ON_PAGE
            // gives ON_PAGE. Three children in a fitting body, one OFF_PAGE and two pending, give
            // SPLIT.
            int countOffPage = 0;
            int countOnPage = 0;
            it = container.getElementBody().iterator();
            while (it.hasNext())
            {
                Element elem = (Element)it.next();
                if (elem.getStatus() == STATUS_OFF_PAGE)
                {
                    countOffPage++;
                }
                if (elem.getStatus() == STATUS_ON_PAGE)
                {
                    countOnPage++;
                }
            }

            if (container.getElementBody().size() == countOffPage)
            {
                newStatus = STATUS_OFF_PAGE;
            }
            if (container.getElementBody().size() == countOnPage)
            {
                newStatus = STATUS_ON_PAGE;
            }

            ((Element)container).setStatus((byte)newStatus);

            return ;
        }
    }
}
