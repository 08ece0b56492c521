/*
 * Lays out a run of inline content for a paragraph into lines, writing positioned display elements
 * back into the enclosing document body. processText is the driver: it detaches the entities from
 * their body, builds format items from them, and loops block by block. On each pass
 * resolveLineObstructions measures the free width around floating objects, applyTabCarriageShift
 * and applyTabAlignSkip settle any pending tab, and emitLineSlice emits the text, with new lines
 * started as needed. processTab resolves a tab element's stop, position and width, and may wrap to
 * a new line and call itself again. All position state lives in story.stateOn (carriage xPos,
 * yPos, edges, current line, pending tab) and is changed in place, so calls must follow the
 * content's document order.
 */
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.util;

namespace net.obteren.xmlreport.layout
{
  internal partial class TextHandler : object
  {
    private DocState docState;
    /// <summary>
    /// Inline pictures found on the current line; processText collects them, drops each one whose
    /// height is below the line ascent onto the baseline when the line ends, and clears the list
    /// when a new line begins.
    /// </summary>
    internal List listPictsThisLine;
    private readonly TextRunFormatItems formatItems;
    /// <summary>
    /// arrItems and elemItems alias formatItems' own lists, so they show the result of the latest
    /// build call: arrItems is fed to the formatter and elemItems maps text offsets back to the
    /// elements that produced them.
    /// </summary>
    internal readonly ArrayList arrItems;
    internal readonly ArrayList elemItems;

    public TextHandler(DocState docState)
    {
      this.listPictsThisLine = new ArrayList();
      this.docState = docState;
      this.formatItems = new TextRunFormatItems();
      this.arrItems = this.formatItems.arrItems;
      this.elemItems = this.formatItems.elemItems;
    }

    /// <summary>
    /// spaceWatermark is subtracted from the carriage when the tab's x is set; a nonzero value
    /// marks the retry after a wrap, where a left stop that still overflows is pinned at the right
    /// edge instead of wrapping again, so recursion goes at most one level deep.
    /// </summary>
    internal virtual void processTab(DocIterator doc, StoryState story, ElementTab elemTab, int spaceWatermark)
    {
      // Copy taken before elemTab's attributes are overwritten below, so a wrapped retry starts
      // from the tab's original attributes.
      ElementTab elementTab = new ElementTab(elemTab);
      // If the previous tab was not left-aligned, the carriage is pushed at least to that tab's
      // stop, so text aligned to it cannot leave the carriage short of the stop.
      if (story.stateOn.elemTabOn != null && story.stateOn.elemTabOn.getAttributes().getTabStop() != 'l')
        story.stateOn.xPos = Math.max(story.stateOn.xPos, story.stateOn.elemTabOn.getAttributes().getPosition() + story.stateOn.leftEdge);
      story.stateOn.elemTabOn = elemTab;
      // A tab inside a TOC field gets null for the section below, leaving the section out of its
      // tab list.
      bool inToc = elemTab.getParentOfType(Element.TYPE_FIELD) != null && elemTab.getParentOfType(Element.TYPE_FIELD) is ElementFieldTOC;
      if (!story.stateOn.elemTabOn.isAbsolute())
      {
        ElementSection elementSection = inToc ? null : story.sectOn;
        TabsProperty calculatedTabList = story.stateOn.paraOn.getProps().getCalculatedTabList(elementSection);
        // Stops are measured from the left edge, so the carriage is converted to that frame before
        // looking up the next stop.
        story.stateOn.tabOn = calculatedTabList.getNextTab(story.stateOn.xPos - story.stateOn.leftEdge);
        // Falls back when there is no further stop, or when the carriage is still left of the
        // paragraph's left indent and that indent comes before the found stop. Example: leftEdge
        // 0, indent 720, xPos 200, next stop 1440 means the tab goes to 720.
        if (story.stateOn.tabOn == null || story.stateOn.xPos < story.stateOn.leftEdge + story.stateOn.paraOn.getProps().getCalculatedIndent().getLeft().intValue() && story.stateOn.paraOn.getProps().getCalculatedIndent().getLeft().intValue() < story.stateOn.tabOn.getPosition())
        {
          // The indent itself becomes the stop in the hanging-indent case; otherwise the next stop
          // or a default one from the tab list is used.
          if (story.stateOn.xPos < story.stateOn.leftEdge + story.stateOn.paraOn.getProps().getCalculatedIndent().getLeft().intValue() && (story.stateOn.tabOn == null || story.stateOn.prevPara.getProps().getCalculatedIndent().getLeft().intValue() < story.stateOn.tabOn.getPosition()))
            story.stateOn.tabOn = new TabAttributes(story.stateOn.paraOn.getProps().getCalculatedIndent().getLeft().intValue());
          else
          {
            TRAP.trap(story.stateOn.tabOn != null);
            story.stateOn.tabOn = calculatedTabList.getNextTabOrDefault(story.stateOn.xPos - story.stateOn.leftEdge);
          }
        }
        // The element takes the computed stop only if it has no attributes or its alignment type
        // matches; otherwise it keeps its own attributes while tabOn still sets the position.
        if (story.stateOn.elemTabOn.getAttributes() == null || story.stateOn.elemTabOn.getAttributes().getTabStop() == story.stateOn.tabOn.getTabStop())
          story.stateOn.elemTabOn.setAttributes(story.stateOn.tabOn);
      }
      else
      {
        // Absolute tabs: a line that is still the paragraph itself (no line break yet) is its
        // first line, so the first-line indent applies.
        bool firstLine = story.stateOn.lineOn is ElementPara;
        // Tabs relative to the margin ('m') measure from 0; others from the first-line or left
        // indent less the section's left margin on the current page.
        int indent = story.stateOn.elemTabOn.getRelativeTo() != 'm' ? (firstLine ? story.stateOn.prevPara.getProps().getActualFirstIndent() : story.stateOn.prevPara.getProps().getActualLeftIndent()) - story.sectOn.getMarginLeft(story.getFieldData().getDocPageOn()) : 0;
        // Inside a table cell the available width is that of the cell's column.
        ElementCell cell = (ElementCell) elemTab.getParentOfType(Element.TYPE_CELL);
        int lineWidth;
        if (cell == null)
        {
          lineWidth = story.stateOn.prevPara.getLineWidth(story.sectOn, story.isColumnable(), 0, null, null, null, firstLine);
        }
        else
        {
          ElementRow row = cell.getRow();
          ElementTable table = row.getTable();
          lineWidth = story.stateOn.prevPara.getLineWidth(story.sectOn, story.isColumnable(), cell.getColumnIndex(), table, row, cell, firstLine);
        }
        // An absolute tab with no pending stop uses its own attributes, and a default
        // TabAttributes as a last resort.
        if (story.stateOn.tabOn == null && story.stateOn.elemTabOn != null)
          story.stateOn.tabOn = story.stateOn.elemTabOn.getAttributes();
        if (story.stateOn.tabOn == null)
        {
          TRAP.trap();
          story.stateOn.tabOn = new TabAttributes();
        }
        int position;
        // Right stops go to the full line width, centre stops to half the width left after the
        // indent, others to the indent. Example: lineWidth 9000, indent 1000, centre gives 4000.
        switch (story.stateOn.tabOn.getTabStop())
        {
          case '#':
            TRAP.trap();
            position = indent;
            break;
          case 'c':
            TRAP.trap();
            position = (lineWidth - indent) / 2;
            break;
          case 'l':
            TRAP.trap();
            position = indent;
            break;
          case 'r':
            position = lineWidth;
            break;
          default:
            TRAP.trap();
            position = indent;
            break;
        }
        // Rebuilt with the computed position while the stop type and leader are kept.
        story.stateOn.tabOn = new TabAttributes(position, story.stateOn.tabOn.getTabStop(), story.stateOn.tabOn.getLeader());
        story.stateOn.elemTabOn.setAttributes(story.stateOn.tabOn);
      }
      // The tab begins at the carriage less the watermark, never below 0.
      story.stateOn.elemTabOn.setXPos(Math.max(0, story.stateOn.xPos - spaceWatermark));
      // A left stop beyond the right edge cannot be honoured on this line.
      if (story.stateOn.tabOn.getTabStop() == 'l' && story.stateOn.leftEdge + story.stateOn.tabOn.getPosition() > story.stateOn.rightEdge)
      {
        if (spaceWatermark != 0)
        {
          // On the retry the tab is placed one unit inside the right edge rather than wrapping
          // again.
          story.stateOn.elemTabOn.setXPos(story.stateOn.rightEdge - story.stateOn.leftEdge - 1);
        }
        else
        {
          // When the tab is the last element in its body, the line is ended and the tab is
          // processed again on the new line, carrying the excess as watermark. Example: leftEdge
          // 0, stop 10000, rightEdge 9000 gives overflow 1000.
          if (story.stateOn.elemTabOn.getNext() == null)
          {
            int overflow = story.stateOn.leftEdge + story.stateOn.tabOn.getPosition() - story.stateOn.rightEdge;
            this.calculateXPosStart(story.stateOn);
            story.stateOn.setTextState(State.TEXT_STATE.EMPTY_LINE);
            story.stateOn.yPos += story.stateOn.lineOn.getLineHeight();
            story.stateOn.xPos = story.stateOn.leftEdge + story.stateOn.paraOn.getProps().getCalculatedIndent().getLeft().intValue();
            story.stateOn.newLine(story.isOnPage(doc.getTrailingHeight()));
            // Cleared so the retry does not treat this tab as a previous aligning tab in the check
            // at the top.
            story.stateOn.elemTabOn = null;
            this.processTab(doc, story, elementTab, overflow);
            return;
          }
          story.stateOn.elemTabOn.setWidth(story.stateOn.rightEdge - (story.stateOn.leftEdge + story.stateOn.tabOn.getPosition()));
        }
      }
      // Reset here; applyTabAlignSkip records any padding that a non-left stop inserts later.
      story.stateOn.tabSpace = 0;
      // The width reaches from the tab's x to the stop's absolute position; only a left stop moves
      // the carriage to that end now, while other stops wait for applyTabAlignSkip to place the
      // following word.
      story.stateOn.elemTabOn.setWidth(story.stateOn.leftEdge + story.stateOn.tabOn.getPosition() - story.stateOn.elemTabOn.getXPos());
      if (story.stateOn.tabOn.getTabStop() == 'l')
        story.stateOn.xPos = story.stateOn.elemTabOn.getXPos() + story.stateOn.elemTabOn.getWidth();
      story.stateOn.setTextState(State.TEXT_STATE.CAN_BREAK);
    }

    /// <summary>
    /// Lays out the paragraph's whole body again on a pushed copy of the state, with an unbounded
    /// right edge and contained set so nothing wraps for width, then pops the state.
    /// </summary>
    public virtual void recalcParaBody(StoryState story, State st, ElementPara para)
    {
      story.pushState(st);
      // The paragraph acts as its own first line, current paragraph and previous paragraph.
      story.stateOn.lineOn = story.stateOn.paraOn = story.stateOn.prevPara = para;
      story.stateOn.newParagraph();
      story.stateOn.rightEdge = int.MaxValue;
      // Entities are copied first because processText removes them from the body while iterating
      // it.
      LinkedList linkedList = new LinkedList();
      Iterator iterator = para.getElementBody().iterator();
      while (iterator.hasNext())
      {
        Element element = (Element) iterator.next();
        linkedList.add(element);
      }
      DocIterator doc = new DocIterator(para);
      doc.skipTo(ClassLiteral<ElementParaEnd>.Value);
      // An empty position list means no floating objects are considered.
      this.processText(doc, story, new ArrayList(), linkedList, para.getInitialRunProps(), true);
      story.popState(false, false);
    }

    /// <summary>
    /// Measures how much width the next block may take from the carriage, moving the carriage past
    /// floating objects that overlap the line's vertical band or moving yPos below top-and-bottom
    /// ones. Objects are handled in list order, each seeing the carriage as earlier ones left it.
    /// </summary>
    private TextHandler.LineMetrics resolveLineObstructions(
      DocIterator doc,
      StoryState story,
      ArrayList positions,
      Element objInBody,
      ElementChar charOn,
      bool contained)
    {
      TextHandler.LineMetrics lineMetrics = new TextHandler.LineMetrics();
      lineMetrics.partLine = false;
      // Contained text is never limited by width.
      if (contained)
        lineMetrics.twips = int.MaxValue;
      else
        lineMetrics.twips = Math.max(story.stateOn.rightEdge - story.stateOn.prevPara.getProps().getCalculatedIndent().getRight().intValue() - story.stateOn.xPos + story.stateOn.tabSpace, 0);
      // An empty line must take some text; a line that already has content may take none.
      lineMetrics.noTextThisLineOk = story.stateOn.textState != State.TEXT_STATE.EMPTY_LINE;
      // Band height is the run's calcFontSize times 10 (1440/144) or the line's current text
      // height, whichever is larger; a value of 24 gives 240.
      lineMetrics.yHeight = Math.max(charOn.calcFontSize(this.docState) * 1440 / 144, story.stateOn.lineOn.getTextHeight());
      ElementPara elementPara = story.stateOn.paraOn != null ? story.stateOn.paraOn : story.stateOn.prevPara;
      lineMetrics.xRightmost = story.stateOn.rightEdge - elementPara.getProps().getCalculatedIndent().getRight().intValue();
      lineMetrics.elemInWay = null;
      Iterator iterator = positions.iterator();
      while (iterator.hasNext())
      {
        ElementAbsPosition current = (ElementAbsPosition) iterator.next();
        // Skips objects on the iterator's stack, and inside a container only objects belonging to
        // that container count.
        if (!doc.isInStack(current) && (objInBody == null || current.getParentOfType(objInBody.getType()) == objInBody))
        {
          RectangleInt takenPosition = current.getTakenPosition();
          EdgeProperty padding = current.getPadding();
          int x = takenPosition.getX();
          int y = takenPosition.getY();
          int width = takenPosition.getWidth();
          int height = takenPosition.getHeight();
          // Absolutely positioned tables use their text spacing as padding instead of their own
          // padding.
          if (current.getType() == Element.TYPE_TABLE && current.isAbsPositioned())
            padding = ((ElementTable) current).getProps().getCalculatedTextSpacing();
          // Left and top padding move the object's start outward; right and bottom padding are
          // added to width and height, which the tests pair with the unpadded x and y.
          int left = x - padding.getLeft();
          int top = y - padding.getTop();
          int paddedWidth = width + padding.getRight();
          int paddedHeight = height + padding.getBottom();
          // Overlap test between the band from yPos to yPos plus yHeight and the object's padded
          // vertical extent.
          if (story.stateOn.yPos + lineMetrics.yHeight >= top && takenPosition.getY() + paddedHeight > story.stateOn.yPos)
          {
            // Top-and-bottom wrap allows no text beside the object, so the line moves below it.
            if (current.getWrap().getType() == WrapProperty.TYPE_TOP_AND_BOTTOM)
            {
              story.stateOn.yPos = takenPosition.getY() + paddedHeight;
            }
            else
            {
              // Carriage inside the object horizontally: it jumps past the object's right side and
              // the room shrinks by the distance jumped.
              if (left <= story.stateOn.xPos && story.stateOn.xPos < takenPosition.getX() + paddedWidth)
              {
                lineMetrics.twips -= takenPosition.getX() + paddedWidth - story.stateOn.xPos;
                story.stateOn.xPos = takenPosition.getX() + paddedWidth;
                lineMetrics.noTextThisLineOk = true;
                lineMetrics.elemInWay = current;
              }
              // Object ahead of the carriage: room is capped at the gap and partLine says text
              // resumes after the object. Example: xPos 1000, left 4000, twips 8000 gives twips
              // 3000.
              if (story.stateOn.xPos <= left)
              {
                lineMetrics.xRightmost = left;
                int available = left - story.stateOn.xPos;
                if (available < lineMetrics.twips)
                {
                  lineMetrics.twips = available;
                  lineMetrics.partLine = true;
                  lineMetrics.noTextThisLineOk = true;
                  lineMetrics.elemInWay = current;
                }
              }
            }
          }
        }
      }
      return lineMetrics;
    }

    /// <summary>
    /// When an aligning tab has inserted padding (tabSpace above 0), placing a block of width
    /// tabWidth pulls the content back to the tab left by half that width for centre stops and by
    /// all of it otherwise. Bodies are walked from docLevel outward; the shared map keeps each
    /// element from being moved twice.
    /// </summary>
    private void applyTabCarriageShift(
      DocIterator doc,
      StoryState story,
      int tabWidth,
      int docLevel)
    {
      if (story.stateOn.tabSpace <= 0 || story.stateOn.elemTabOn == null)
        return;
      TRAP.trap(story.stateOn.elemTabOn.getAttributes().getTabStop() == '#');
      int shift = story.stateOn.elemTabOn.getAttributes().getTabStop() != 'c' ? tabWidth : tabWidth / 2;
      HashMap map = new HashMap();
      int level = docLevel;
      // The walk ends once tabShiftLeft reaches a tab or line break, when no body exists at a
      // level, or at a table or textbox boundary.
      while (level >= 0)
      {
        IElementBody elemBody = doc.getElemBody(level);
        if (elemBody == null)
          break;
        if (this.tabShiftLeft(elemBody.getElementBody(), shift, map))
          break;
        TRAP.trap(doc.isTable(level));
        TRAP.trap(doc.getElemBody(level) is ElementTextbox);
        if (doc.isTable(level))
          break;
        if (doc.getElemBody() is ElementTextbox)
          break;
        --level;
      }
      // Example: tabSpace 2000 and a 500 wide block on a right stop leave tabSpace 1500 and the
      // carriage 500 further left.
      story.stateOn.tabSpace -= shift;
      story.stateOn.xPos -= shift;
    }

    /// <summary>
    /// Inserts padding before the next word so it lines up with the pending stop: decimal stops
    /// align the part before the last '.', centre stops the word's midpoint, right stops its end;
    /// other stops add nothing. Positive padding becomes the tab's width, moves the carriage and is
    /// kept in tabSpace.
    /// </summary>
    private void applyTabAlignSkip(
      StoryState story,
      int wordWidth,
      int wordChars,
      int sayStart,
      string text,
      ParaFormatter formatter)
    {
      if (story.stateOn.tabOn == null)
        return;
      // Shift starts as the distance from the carriage to the stop's absolute position.
      int shift = story.stateOn.leftEdge + story.stateOn.tabOn.getPosition() - story.stateOn.xPos;
      switch (story.stateOn.tabOn.getTabStop())
      {
        case '#':
          int alignWidth = wordWidth;
          string word = text.Substring(sayStart, wordChars);
          // Example: word "12.50" has its '.' at index 2, so only the width of "12" is aligned;
          // with no '.' the whole word is, as for a right stop.
          int decimalIndex = word.LastIndexOf('.');
          if (decimalIndex != -1)
            alignWidth = formatter.getWidth(sayStart, sayStart + decimalIndex);
          shift -= alignWidth;
          break;
        case 'c':
          shift -= wordWidth / 2;
          break;
        case 'r':
          shift -= wordWidth;
          break;
        default:
          shift = 0;
          break;
      }
      // A word already past the stop gets no padding.
      if (shift > 0)
      {
        story.stateOn.elemTabOn.setWidth(shift);
        story.stateOn.lineOn.setTextWidth(shift + story.stateOn.lineOn.getTextWidth());
        story.stateOn.xPos += shift;
        story.stateOn.tabSpace = shift;
      }
      // Right stops stay pending for the following blocks; all others are used up here.
      if (story.stateOn.tabOn.getTabStop() == 'r')
        return;
      story.stateOn.tabOn = null;
      story.stateOn.elemTabOn = null;
    }

    /// <summary>
    /// Writes elements covering text offsets from rangeOffset to entityEnd into body. Run items
    /// become the current run and are added once, tracked by reWritten; display items are clipped
    /// to the range and a text item spanning lines is split, with the original element reused for
    /// its final part and new ElementText created for earlier parts. Each element gets its width, x
    /// at the carriage and y at the baseline, and the carriage advances.
    /// </summary>
    private void emitLineSlice(
      DocIterator doc,
      StoryState story,
      TableIterator body,
      int levelToBody,
      ParaFormatter formatter,
      TextBlockLayout lineLayout,
      string text,
      int rangeOffset,
      int entityEnd,
      int lineAscent,
      int xPosMax,
      TextHandler.EmitState state)
    {
      // Skips items ending before the range; elemItems must be sorted by offset and cover
      // rangeOffset.
      int index = 0;
      while (((TextRunFormatItems.ElementItem) this.elemItems.get(index)).offset + ((TextRunFormatItems.ElementItem) this.elemItems.get(index)).length < rangeOffset)
        ++index;
      while (rangeOffset < entityEnd)
      {
        TextRunFormatItems.ElementItem elementItem = (TextRunFormatItems.ElementItem) this.elemItems.get(index++);
        if (!(elementItem.element is ElementDisplay))
        {
          if (elementItem.element is ElementChar)
            state.charOn = (ElementChar) elementItem.element;
          else
            TRAP.trap();
          if (!elementItem.reWritten)
          {
            body.add(elementItem.element);
            elementItem.reWritten = true;
          }
        }
        else
        {
          // Display items lying wholly before the range were emitted on an earlier line.
          if (elementItem.offset + elementItem.length <= rangeOffset)
            continue;
          int sliceEnd = Math.min(elementItem.offset + elementItem.length, entityEnd);
          int verticalShift = state.charOn.getVerticalShift(state.charOn.getCharset());
          bool hyphenated = false;
          ElementDisplay element;
          if (!(elementItem.element is ElementText))
          {
            element = (ElementDisplay) elementItem.element;
            // A symbol with code 1 ending the range is marked displayed; elsewhere on the line it
            // gets width 0 below.
            if (sliceEnd == entityEnd && element is ElementSymbol)
            {
              ElementSymbol elementSymbol = (ElementSymbol) element;
              if (elementSymbol.getSymbol() == 1)
                elementSymbol.setDisplay(true);
            }
          }
          else
          {
            string sliceText = text.Substring(rangeOffset, sliceEnd - rangeOffset);
            // For a soft-hyphen break the hyphen character is appended so it is drawn, and the
            // element's width later grows by the hyphen advance less the plain advance.
            if (lineLayout.isSoftHyphen() && sliceEnd == entityEnd)
            {
              sliceText += '\u00AD';
              hyphenated = true;
            }
            // Raised text is measured at half the calcFontSize value; its ascent scaled by 20 plus
            // the shift is pushed into the line's ascent, while lowered text widens the line's
            // descent by the shift instead.
            if (verticalShift > 0)
            {
              TextBlockLayout layout = this.docState.getFormatter().getLayout(sliceText, state.charOn.calcFontName(this.docState), state.charOn.calcFontSize(this.docState) / 2f, 0);
              int ascent = ByteCodeHelper.f2i(layout.getAscent() * 20f + verticalShift);
              FinalFormatHelper.setAscent(doc, levelToBody, body.previousIndex(), story.stateOn.lineOn, false, false, ascent);
            }
            else if (verticalShift < 0)
            {
              TextBlockLayout layout = this.docState.getFormatter().getLayout(sliceText, state.charOn.calcFontName(this.docState), state.charOn.calcFontSize(this.docState) / 2f, 0);
              int descent = ByteCodeHelper.f2i(layout.getDescent() * 20f - verticalShift);
              story.stateOn.lineOn.setDescent(Math.max(story.stateOn.lineOn.getDescent(), descent));
            }
            if (sliceEnd == elementItem.offset + elementItem.length)
            {
              element = (ElementDisplay) elementItem.element;
              if (!sliceText.Equals(element.getText()))
                ((ElementText) element).setText(sliceText);
            }
            else
              element = new ElementText(sliceText);
          }
          bool centered = false;
          // y is the line top plus the line ascent; in a vertically centred cell with normal
          // vertical alignment, lineAscent minus a quarter of it is used, so 240 gives 180.
          int ascentOffset = story.stateOn.lineOn.getLineAscent();
          ElementCell parentOfType = (ElementCell) element.getParentOfType(Element.TYPE_CELL);
          if (parentOfType != null)
          {
            centered = parentOfType.getProps().getCalculatedVerticalAlignment().getValue() == 'c' && state.charOn.getCalculatedVertAlign() == 0;
            if (centered)
              ascentOffset = lineAscent - lineAscent / 4;
          }
          int width;
          if (sliceEnd != entityEnd && element is ElementSymbol && ((ElementSymbol) element).getSymbol() == 1)
            width = 0;
          else
            width = formatter.getWidth(rangeOffset, sliceEnd);
          if (hyphenated)
            width += ByteCodeHelper.f2i((lineLayout.getHyphenAdvance() - lineLayout.getAdvance()) * 20f);
          element.setWidth(width);
          element.setXPos(story.stateOn.xPos);
          element.setYPos(story.stateOn.yPos + ascentOffset);
          element.setRightEdge(xPosMax);
          // The shift moves the element up for positive values and down for negative ones, except
          // in the centred case.
          if (!centered && verticalShift != 0)
            element.setYPos(element.getYPos() - verticalShift);
          // Trailing-space width carried into this line is attached to the first text element
          // written and then reset, so later elements get 0.
          if (element is ElementText)
          {
            ElementText elementText = (ElementText) element;
            elementText.setSpaceWidth(state.currentSpaceWidth);
            state.prevTextElement = elementText;
            state.currentSpaceWidth = 0;
          }
          body.add(element);
          story.stateOn.xPos += width;
          rangeOffset = sliceEnd;
        }
      }
    }

    /// <summary>
    /// Puts the carriage at the start of a new line: left edge plus the paragraph's left indent, or
    /// for a list paragraph with no indent, the indent of its list level from the document header;
    /// with no paragraph, the bare left edge.
    /// </summary>
    private void calculateXPosStart(State st)
    {
      if (st.prevPara == null)
      {
        st.xPos = st.leftEdge;
        return;
      }
      if (!st.prevPara.getProps().isList())
        st.xPos = st.leftEdge + st.prevPara.getProps().getCalculatedIndent().getLeft().intValue();
      else if (st.prevPara.getProps().getCalculatedIndent().getLeft() != null)
        st.xPos = st.leftEdge + st.prevPara.getProps().getCalculatedIndent().getLeft().intValue();
      else
      {
        ParaSubList subListByIndex = this.docState.getDocHeader().getSubListByIndex(st.prevPara.getProps().getCalculatedListIndex().getIndex(), st.prevPara.getProps().getCalculatedListLevel());
        st.xPos = st.leftEdge + subListByIndex.getIndent().getLeft().intValue();
      }
    }

    /// <summary>
    /// Walks the body backwards from its end, moving position elements left by tabWidth and
    /// recursing into nested bodies. Returns true at a line element, which is not moved, or at a
    /// tab, whose width shrinks instead; false when the body runs out so the caller tries the next
    /// outer level. Elements are recorded by reference id before their type is checked.
    /// </summary>
    private bool tabShiftLeft(ListBody body, int tabWidth, Map shiftedMap)
    {
      ListIterator listIterator = body.listIterator(body.size());
      while (listIterator.hasPrevious())
      {
        Element element = (Element) listIterator.previous();
        Integer key = Integer.valueOf(element.getReferenceId());
        if (!shiftedMap.containsKey(key))
        {
          shiftedMap.put(key, element);
          if (element is ElementPosition)
            ((ElementPosition) element).setXPos(((ElementPosition) element).getXPos() - tabWidth);
          else if (element is IElementBody && this.tabShiftLeft(((IElementBody) element).getElementBody(), tabWidth, shiftedMap))
            return true;
          else if (element is ElementLine)
            return true;
          else if (element is ElementTab)
          {
            ((ElementTab) element).setWidth(((ElementTab) element).getWidth() - tabWidth);
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Returns at once when the entities hold no display element. Otherwise it finds the body
    /// holding the first entity, removes the entities from it and rewinds the body iterator to
    /// their old place, so that emitted elements are inserted where the originals were. Then it
    /// lays out lines until the formatter has consumed all the text, and finally puts back items
    /// never emitted. Unless contained, the body iterator is advanced past the run at the end.
    /// </summary>
    internal virtual void processText(
      DocIterator doc,
      StoryState story,
      ArrayList positions,
      LinkedList entities,
      ElementChar charOn,
      bool contained)
    {
      bool noDisplay = true;
      Iterator displayIterator = entities.iterator();
      while (displayIterator.hasNext())
      {
        if (displayIterator.next() is ElementDisplay)
        {
          noDisplay = false;
          break;
        }
      }
      if (noDisplay)
        return;
      TableIterator tableIterator = null;
      int index = -1;
      int depth = doc.getDepth();
      Element firstEntity = (Element) entities.get(0);
      // The depth is decreased before each lookup, so the first level searched is one above the
      // iterator depth; the search stops at the first body containing the first entity.
      while (depth >= 0 && index == -1)
      {
        tableIterator = doc.getTableIterator(--depth);
        int pos = 0;
        Iterator bodyIterator = tableIterator.getBody().iterator();
        while (bodyIterator.hasNext())
        {
          if (((Element) bodyIterator.next()).getReferenceId() == firstEntity.getReferenceId())
          {
            index = pos;
            break;
          }
          ++pos;
        }
      }
      InlinePictureCollector.collectThisLine(tableIterator.getBody(), firstEntity.getReferenceId(), this.listPictsThisLine);
      this.formatItems.build(entities, charOn, this.docState);
      // The first format item must be an ElementChar run, which seeds the run used for measuring
      // and emitting.
      ElementChar elementChar = (ElementChar) ((TextRunFormatItems.ElementItem) this.elemItems.get(0)).element;
      Iterator entityIterator = entities.iterator();
      // Removal goes by reference id; elements come back through emitLineSlice or the final loop.
      while (entityIterator.hasNext())
      {
        Element current = (Element) entityIterator.next();
        Iterator bodyIterator = tableIterator.getBody().iterator();
        while (bodyIterator.hasNext())
        {
          Element element = (Element) bodyIterator.next();
          if (element.getReferenceId() == current.getReferenceId())
          {
            bodyIterator.remove();
            break;
          }
        }
      }
      tableIterator.setIndex(index);
      ParaFormatter paraFormatter = this.docState.getFormatter().createFormatter();
      paraFormatter.prepare(this.arrItems);
      string text = paraFormatter.getText();
      if (!string.IsNullOrEmpty(text))
        story.stateOn.hasText = true;
      // No wrapping for stories that forbid text breaks, or for a ProcessTxtAPI processor not
      // using soft line ends; noWrap then reaches resolveLineObstructions as contained, which
      // gives unlimited width.
      bool noWrap = story.isNoTextBreak() || (this.docState.getProc() is ProcessTxtAPI && !((ProcessTxtAPI) this.docState.getProc()).isUseSoftEoln());
      if (!noWrap && doc.getDepth() >= 2)
      {
        // The level two above the iterator depth is the cell's; a cell with text wrapping off also
        // disables wrapping.
        TableIterator cellIterator = doc.getTableIterator(doc.getDepth() - 2);
        noWrap = cellIterator.isTable() && !cellIterator.getCell().getProps().getCalculatedWrapText();
      }
      int maxObstructionHeight = doc.getTrailingHeight();
      Element container = doc.getContainer();
      // With no current line, layout continues on the previous paragraph's last line.
      if (story.stateOn.lineOn == null)
        story.stateOn.lineOn = story.stateOn.prevParaLastLine;
      int sayStart = 0;
      int prevDescent = 0;
      int currentSpaceWidth = 0;
      ElementText prevTextElement = null;
      while (paraFormatter.getPosition() < paraFormatter.getEndIndex())
      {
        TextHandler.LineMetrics lineMetrics = this.resolveLineObstructions(doc, story, positions, container, elementChar, noWrap);
        bool partLine = lineMetrics.partLine;
        int twips = lineMetrics.twips;
        bool noTextThisLineOk = lineMetrics.noTextThisLineOk;
        int yHeight = lineMetrics.yHeight;
        int xRightmost = lineMetrics.xRightmost;
        ElementAbsPosition elemInWay = lineMetrics.elemInWay;
        // An empty line with no room still gets 1 so the formatter is forced to place some text.
        if (!noTextThisLineOk && twips <= 0)
          twips = 1;
        // With no room on a line that already has text, no block is taken and lineWidth stays 0.
        TextBlockLayout lineLayout = twips > 0 ? paraFormatter.getBlock(twips, noTextThisLineOk, this.docState.isHyphenateBreaks()) : null;
        int lineWidth = 0;
        int characterCount = 0;
        if (lineLayout != null)
        {
          // The block's advance, including the hyphen when broken at a soft hyphen, is scaled by
          // 20 and truncated; it is added to the line's text width, and leading, ascent and
          // descent only grow.
          lineWidth = ByteCodeHelper.f2i((!lineLayout.isSoftHyphen() ? lineLayout.getAdvance() : lineLayout.getHyphenAdvance()) * 20f);
          story.stateOn.lineOn.setTextWidth(lineWidth + story.stateOn.lineOn.getTextWidth());
          story.stateOn.lineOn.setLeading(Math.max(story.stateOn.lineOn.getLeading(), ByteCodeHelper.f2i(lineLayout.getLeading() * 20f)));
          FinalFormatHelper.setAscent(doc, doc.getDepth() - 1, doc.getTableIterator().previousIndex(), story.stateOn.lineOn, false, false, ByteCodeHelper.f2i(lineLayout.getAscent() * 20f));
          story.stateOn.lineOn.setDescent(Math.max(story.stateOn.lineOn.getDescent(), ByteCodeHelper.f2i(lineLayout.getDescent() * 20f)));
          characterCount = lineLayout.getCharacterCount();
          int textEnd = sayStart + characterCount;
          // Trailing spaces are excluded from the visible end; their width becomes
          // currentSpaceWidth, added to the previous text element's space width when the block is
          // all spaces. Example: block "ab  " ends after "b" and its two spaces are carried.
          while (textEnd > sayStart && Character.isSpaceChar(text[textEnd - 1]))
            --textEnd;
          currentSpaceWidth = prevTextElement == null || textEnd > sayStart ? paraFormatter.getWidth(textEnd, sayStart + characterCount) : prevTextElement.getSpaceWidth() + paraFormatter.getWidth(textEnd, sayStart + characterCount);
        }
        // Nothing fitted and the carriage is left of the obstacle: it is nudged to one past the
        // obstacle's x and the loop tries again, so the next measure jumps past the object.
        if (elemInWay != null && lineWidth == 0 && story.stateOn.xPos < elemInWay.getXPos())
          story.stateOn.xPos = elemInWay.getXPos() + 1;
        else
        {
          this.applyTabCarriageShift(doc, story, lineWidth, depth);
          int textHeight = story.stateOn.lineOn.getTextHeight();
          int lineAscent = story.stateOn.lineOn.getLineAscent();
          // A line with no text height yet takes the band height of the current run.
          if (textHeight < 1)
          {
            textHeight = yHeight;
            story.stateOn.lineOn.setTextAscent(textHeight);
          }
          lineAscent = Math.max(lineAscent, textHeight);
          SpacingProperty calculatedSpacing = story.stateOn.prevPara.getProps().getCalculatedSpacing();
          // Exact (rule -1) or at-least line spacing adjusts yPos from the second line on.
          // Example: spacing 360, prevDescent 60, textAscent 200 gives 100 more.
          if (prevDescent > 0 && calculatedSpacing.getLine() != null && calculatedSpacing.getLineRule().intValue() != 0)
          {
            int lineSpacing;
            if (calculatedSpacing.getLineRule().intValue() == -1)
              lineSpacing = Math.abs(calculatedSpacing.getLine().intValue());
            else
              lineSpacing = Math.max(Math.abs(calculatedSpacing.getLine().intValue()), prevDescent + story.stateOn.lineOn.getTextAscent());
            story.stateOn.yPos += lineSpacing - prevDescent - story.stateOn.lineOn.getTextAscent();
          }
          // The descent plus leading of this line is kept for the spacing of the next one.
          prevDescent = story.stateOn.lineOn.getDescent() + story.stateOn.lineOn.getLeading();
          this.applyTabAlignSkip(story, lineWidth, characterCount, sayStart, text, paraFormatter);
          int sayEnd = sayStart + characterCount;
          if (characterCount > 0)
          {
            TextHandler.EmitState state = new TextHandler.EmitState(elementChar, prevTextElement, currentSpaceWidth);
            this.emitLineSlice(doc, story, tableIterator, depth, paraFormatter, lineLayout, text, sayStart, sayEnd, lineAscent, xRightmost, state);
            elementChar = state.charOn;
            prevTextElement = state.prevTextElement;
            currentSpaceWidth = state.currentSpaceWidth;
            sayStart = sayEnd;
            story.stateOn.yMaxLineOn = Math.max(story.stateOn.yMaxLineOn, story.stateOn.yPos + lineAscent);
          }
          // Text remains beside an obstacle: the same line continues, and if nothing was placed
          // the carriage jumps to the obstacle's right side.
          if (partLine && sayStart < paraFormatter.getEndIndex())
          {
            if (characterCount > 0)
              story.stateOn.setTextState(State.TEXT_STATE.CAN_BREAK);
            else if (elemInWay != null)
              story.stateOn.xPos = elemInWay.getTakenPosition().getRight();
          }
          else
          {
            // Ending a line: pictures shorter than the line ascent are moved down to sit on the
            // baseline; ascent 300 and height 200 give y at yPos plus 100.
            Iterator pictIterator = this.listPictsThisLine.iterator();
            while (pictIterator.hasNext())
            {
              ElementBlock current = (ElementBlock) pictIterator.next();
              if (story.stateOn.lineOn.getLineAscent() > current.getTakenPosition().getHeight())
                current.setYPos(story.stateOn.yPos + story.stateOn.lineOn.getLineAscent() - current.getTakenPosition().getHeight());
            }
            // Text remains, so a line-end element is added, the paragraph's line count rises, the
            // carriage resets and yPos moves down by the line ascent.
            if (sayStart < paraFormatter.getEndIndex())
            {
              story.stateOn.lineOn = new ElementEoln(2);
              story.stateOn.prevPara.setNumLines(story.stateOn.prevPara.getNumLines() + 1);
              tableIterator.add(story.stateOn.lineOn);
              this.calculateXPosStart(story.stateOn);
              story.stateOn.setTextState(State.TEXT_STATE.EMPTY_LINE);
              story.stateOn.yPos += lineAscent;
              story.stateOn.newLine(story.isOnPage(maxObstructionHeight));
              calculatedSpacing = story.stateOn.prevPara.getProps().getCalculatedSpacing();
              // Rule 0 with a line value adds extra height in 240ths of the text height: height
              // 240 and value 360 add 120.
              if (calculatedSpacing.getLineRule().intValue() == 0 && calculatedSpacing.getLine() != null)
              {
                int interline = textHeight * Math.abs(story.stateOn.prevPara.getProps().getCalculatedSpacing().getLine().intValue()) / 240 - textHeight;
                story.stateOn.yPos += interline;
                story.stateOn.lineOn.setInterlineSpacing(interline);
              }
              this.listPictsThisLine.clear();
            }
            else
              story.stateOn.setTextState(!StringUtils.isSplitCharacter(text[text.Length - 1]) ? State.TEXT_STATE.NOT_BREAK : State.TEXT_STATE.CAN_BREAK);
          }
        }
      }
      // Items at or after the formatter's final position that were never written go back into the
      // body.
      Iterator itemIterator = this.elemItems.iterator();
      while (itemIterator.hasNext())
      {
        TextRunFormatItems.ElementItem current = (TextRunFormatItems.ElementItem) itemIterator.next();
        if (current.offset >= paraFormatter.getPosition() && !current.reWritten)
          tableIterator.add(current.element);
      }
      if (!contained)
        tableIterator.next();
    }

    /// <summary>
    /// Result of resolveLineObstructions: twips of usable width, whether an obstacle cuts the line
    /// short, the band height, the right limit and the last obstacle met.
    /// </summary>
    internal sealed class LineMetrics : object
    {
      internal bool partLine;
      internal int twips;
      internal bool noTextThisLineOk;
      internal int yHeight;
      internal int xRightmost;
      internal ElementAbsPosition elemInWay;
    }

    internal sealed partial class EmitState : object
    {
      /// <summary>
      /// Width of trailing spaces not yet attached to a text element; it is carried from one line's
      /// slice to the next.
      /// </summary>
      internal int currentSpaceWidth;

      /// <summary>The run (character properties) of the text written, and the text element written last.</summary>
      internal ElementChar charOn;

      internal ElementText prevTextElement;

      internal EmitState(ElementChar ch, ElementText prev, int spaceWidth)
      {
        this.charOn = ch;
        this.prevTextElement = prev;
        this.currentSpaceWidth = spaceWidth;
      }
    }
  }
}
