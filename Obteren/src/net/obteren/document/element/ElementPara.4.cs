using System;
using java.io;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.model;
using net.obteren.env.xml;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.document.element.field;

namespace net.obteren.document.element
{

/// <summary>
/// Base of implementations for paragrahps.
/// </summary>
[Serializable]
public partial class ElementPara : ElementLine, IElementBody, IElementPageBreak {

    static ElementPara() {
        log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<ElementPara>.Value);
    }

    public ElementPara() {
        startAt = new IntProperty(1);
        ctor();
    }

    public virtual ElementParaProps getProps() {
        return props;
    }


    public virtual ListBody getElementBody() {
        return body;
    }

    public virtual bool isEmpty() {
        if (body == null || body.size() == 0)
            return true;
        if (body.size() > 1)
            return false;
        // A lone ElementChar holds only run properties, so the paragraph still has no content.
        return body.getFirst() is ElementChar;
    }

    public ElementPara(ElementPara src, int copyProps, int copyBody)
        : base(src) {

        startAt = new IntProperty(1);
        bullet = src.bullet;
        bulletX = src.bulletX;
        rect = new RectangleInt(src.rect);
        collapsed = src.collapsed;
        numLines = (int)(src.numLines);
        pageNum = src.pageNum;
        styleApplied = src.styleApplied;

        // The raw property holders are copied only when the source has them, so they stay lazily
        // created.
        if (src.pPr != null)
            pPr = new TinyElementProperty(src.pPr);
        if (src.endParaRPr != null)
            endParaRPr = new TinyElementProperty(src.endParaRPr);
        // Values 1, 2 and 3 copy the source props. Value 0 gives fresh defaults. Any other value
        // keeps whatever props the base constructor left.
        switch (copyProps) {
            case 0:
                props = new ElementParaProps(this);
                break;
            case 1:
            case 2:
            case 3:
                props = new ElementParaProps(this, src.props);
                break;
        }
        body = Element.copyBody(this, src.body, copyBody);
    }


    public virtual ElementPara duplicate(int copyProps, int copyBody) {
        return new ElementPara(this, copyProps, copyBody);
    }

    public virtual RectangleInt getRect() {
        return rect;
    }

    public virtual string getAllText() {
        StringBuilder str = new StringBuilder();
        for (var i = new DocIterator(body); i.hasNext(); ) {
            Element ce = i.next();
            // Tags are written in XML-encoded form, while plain text is appended raw.
            if (ce is ElementText)
                str.append(((ElementText)ce).getText());
            else if (ce is BaseTag)
                str.append(XmlParser.encode(((BaseTag)ce).safeToText(), true));
        }
        return str.toString();
    }


    void ctor() {
        body = new ListBody(this);
        props = new ElementParaProps(this);
        rect = new RectangleInt();
        reset();
    }

    public virtual void assign(ElementPara src) {
        base.assign(src);
        // Mode 47 is passed straight to the raw property assigns.
        assign(src, 47);
        this.bullet = src.bullet;
        this.bulletX = src.bulletX;
        this.numLines = src.numLines;
        this.pageNum = src.pageNum;
        this.styleApplied = src.styleApplied;
        this.collapsed = src.collapsed;
        this.rect = new RectangleInt(src.rect);
    }

    public virtual BaseTag getTagOfType(int tagType) {
        foreach(Element ce in getElementBody()) {
            if ((ce is BaseTag) && ((BaseTag)ce).getXmlType() == tagType)
                return (BaseTag)ce;
        }
        return null;
    }

    public virtual Element getElementOfType(int elemType) {
        foreach (Element ce in getElementBody()) {
            if (ce.getType() == elemType)
                return ce;
        }
        return null;
    }

    public virtual void reset() {
        resetLayout();
        // Props are replaced, not cleared, so earlier holders of the old props object keep it
        // unchanged.
        props = new ElementParaProps(this);
        bullet = "*";
        bulletX = 0;
        numLines = 1;
        pageNum = 1;
        styleApplied = false;
        collapsed = false;
    }

    override public void resetLayout() {
        base.resetLayout();
        // Layout state drops to a zero rect and one line; content and props are kept.
        rect.zero();
        numLines = 1;
    }


    public virtual void assign(ElementPara src, int mode) {
        props.assign(src.props);
        // The raw property holders are created in this paragraph only when the source has them.
        // Creating one creates both.
        if (src.pPr != null) {
            lazyCreatePropProp();
            pPr.assign(src.pPr, mode);
        }
        if (src.endParaRPr != null) {
            lazyCreatePropProp();
            endParaRPr.assign(src.endParaRPr, mode);
        }
    }

    void lazyCreatePropProp() {
        if (this.pPr == null)
            this.pPr = new TinyElementProperty("a:pPr");
        if (this.endParaRPr == null)
            this.endParaRPr = new TinyElementProperty("a:endParaRPr");
    }

    /// <summary>
    /// Returns true iff this paragraph contains only meta stuff (c/bookmark/break and text with no style changes).
    /// </summary>
    public virtual bool isMetaOnly() {
        if (body == null || body.size() == 0)
            return false;
        int hasMeta = 0;
        foreach(Element elem in body) {
            // Chars (run props) are neutral and any other element disqualifies the paragraph. A
            // body of only chars therefore returns false, because at least one meta element is
            // needed.
            if (elem is ElementBreak || elem is ElementMark || elem is ElementMarkEnd || elem is ElementImportStart || elem is ElementImportEnd) {
                hasMeta = 1;
            } else if (elem is ElementChar) {
                ;
            } else
                return false;
        }
        return (hasMeta > 0);
    }

    public virtual ElementPara getNextPage() {
        return nextPage;
    }

    Element IElementPageBreak.getNextPage() {
        return getNextPage();
    }

    public virtual ElementPara getPreviousPage() {
        return previousPage;
    }

    Element IElementPageBreak.getPreviousPage() {
        return getPreviousPage();
    }

    public virtual IntProperty getStartAt() {
        return startAt;
    }

    public virtual void setStartAt(int i) {
        startAt.setValue(i);
    }

    /// <summary>
    /// public ElementPara constructor.
    /// </summary>
    public ElementPara(ElementPara src)
        : base(src) {
        startAt = new IntProperty(1);
        bullet = "*";
        numLines = 1;
        pageNum = 1;
        // The body is presized to the source size but left empty. Body elements are not copied
        // here; assign only copies props and layout fields.
        body = new ListBody(src.body.size(), this);
        rect = new RectangleInt();
        props = new ElementParaProps(this, src.props);
        assign(src);
    }

    /// <summary>
    /// public ElementPara constructor taking in a ParaProps as a parameter.
    /// </summary>
    /// <param name="paraProps"></param>
    public ElementPara(ElementParaProps paraProps) {
        startAt = new IntProperty(1);
        ctor();
        props = new ElementParaProps(this, paraProps);
        pageNum = (1);
    }

    public virtual bool containsTagOfType(int tagType) {
        return getTagOfType(tagType) != null;
    }

    public virtual bool containsElementOfType(int elemType) {
        return getElementOfType(elemType) != null;
    }

    /// <summary>
    /// Sets previous element in page last-to-first linking (if not set, this is a
    /// block before page situation).
    /// </summary>
    /// <param name="previous">previous paragraph or page number</param>
    public virtual void setPreviousPage(Element previous) {
        // The cast throws if the argument is not an ElementPara. Null clears the link.
        this.previousPage = (ElementPara)previous;
    }

    /// <summary>
    /// Sets next element in page first-to-last linking (if not set, this a 
    /// single page or a last page, or, before page blocks and paragraphs are last
    ///  in doc).
    /// </summary>
    /// <param name="next">next paragraph or page number</param>
    public virtual void setNextPage(Element next) {
        // As with setPreviousPage, any non-paragraph argument throws at the cast.
        this.nextPage = (ElementPara)next;
    }

    public override int hashCode() {
        // Mixes in the props hash so that paragraphs equal by props hash alike. Rect and numLines
        // are compared in equals but not hashed, which stays consistent.
        return base.hashCode() ^ props.hashCode();
    }

    /// <summary>
    /// Recalculate the rectangle this paragraph covers (used by core layout).
    /// </summary>
    public virtual void recalcRect(bool calculateX) {
        int onBase = calculateX ? 1 : 0;
        // Always computes the body rectangle. The flag only decides whether x and width are taken
        // from it too.
        RectangleInt r = body.calcRectangle(this, 0, false);
        // When calculateX is true the whole rect is replaced. Otherwise only y and height are
        // updated, and the x and width from the real layout are kept.
        if (onBase > 0)
            rect = r;
        else {
            // we have done the actual layout, we have a good x and width. We just need
            // to adjust the height and y.
            rect.y = r.y;
            rect.height = r.height;
        }
    }

    /// <summary>
    /// Tests for Obteren specific identical paragraphs, primarity for list checks.
    /// </summary>
    public override bool equals(object obj) {
        if (!(obj is ElementPara))
            return false;
        ElementPara src = (ElementPara)obj;
        if (!base.equals(obj))
            return false;
        // Two paragraphs are equal only if the base, the props, the line count and the laid-out
        // rect all match, so identical text with a different layout is not equal.
        if (!props.equals(src.props))
            return false;
        if (src.numLines != this.numLines)
            return false;
        if (!rect.equals(src.rect))
            return false;
        return true;
    }

    public override int getType() {
        return 6;
    }


    public virtual int getLineWidth(ElementSection sect, bool isColumnable, int colOn, ElementTable table, ElementRow row, ElementCell cell, bool firstLine) {
        int onbc = isColumnable ? 1 : 0;
        int onbd = firstLine ? 1 : 0;
        int tableLineTwips;
        if (cell == null) {
            // Uses the whole section text width when the caller is not columnable or the section
            // has no columns. Otherwise it uses the width of a single column.
            if (onbc == 0 || !sect.getColumns().isColumns())
                tableLineTwips = sect.getTextWidth();
            else
                tableLineTwips = sect.getColumns().getColumn((int)(java.lang.Math.min(colOn, sect.getColumns().getNumColumns() - 1))).getWidth();
        } else if (cell.getProps().getCalculatedTextDirection().isVertical()) {
            // rect was created in cell.setRect to use (shld be yPos,xPos,height,width)
            TRAP.trap(cell.isFirstVertMerged() && cell.getRect() != null);
            TRAP.trap(!(cell.isFirstVertMerged() && cell.getRect() != null));
            // In vertical text the line runs down the cell, so the available length is the height
            // of the cell's content rect, not its width. The first cell of a vertical merge uses
            // its own stored rect. Every other cell asks the table for the content area.
            RectangleInt r = cell.isFirstVertMerged() && cell.getRect() != null ? cell.getRect() : table.getCellRect(table.rowToInd(row), row.cellToInd(cell), ElementTable.RECT_AREA.CONTENT_AREA);
            tableLineTwips = r.height;
        } else {
            // Horizontal cells lose their left and right padding from the cell width. A border is
            // subtracted only when it is not nil. For example, 2000 - 100 - 100 padding - 15 left
            // border leaves 1785 twips.
            tableLineTwips = cell.getProps().getWidthTwips() - cell.getProps().getCalculatedPadding().getLeft() - cell.getProps().getCalculatedPadding().getRight();
            if (!cell.getProps().getCalculatedBorder().getLeft().isNil())
                tableLineTwips -= cell.getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
            if (!cell.getProps().getCalculatedBorder().getRight().isNil())
                tableLineTwips -= cell.getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
        }

        // Subtracts the indent for the first line when firstLine is true, and the indent for the
        // other lines when it is false. For example, a 9000-twip section text width with a
        // 720-twip indent leaves 8280 twips.
        return tableLineTwips - props.getCalculatedIndent().getLineIndentWidth(onbd > 0);
    }

    public virtual int getEmptyHeight() {
        // special case, no text, then use run props, even if earlier meta tag (which has no props)
        ElementChar elemRunProp = (body.size() > 0 && body.getFirst() is ElementChar) ? (ElementChar)body.getFirst() : props.getBulletRunProps();
        if (elemRunProp == null)
            return 0;
        // The font size is multiplied by ten to give the height. For example, a calculated size of
        // 24 gives 240.
        return elemRunProp.getCalculatedFontSize() * 10;
    }

    /// <summary>
    /// Set raw paragraph properties (as extracted from document).
    /// </summary>
    /// <param name="pPr">paragraph properties</param>
    public virtual void setPPr(TinyElement pPr) {
        lazyCreatePropProp();
        this.pPr.setValue(pPr);
    }

    /// <summary>
    /// Returns raw paragraph properties (as extracted from document).
    /// </summary>
    /// <returns>paragraph properties</returns>
    public virtual TinyElementProperty getPPr() {
        lazyCreatePropProp();
        return pPr;
    }

    /// <summary>
    /// Set raw paragraph ending properties (as extracted from document).
    /// </summary>
    /// <param name="pPr">paragraph properties</param>
    public virtual void setEndParaRPr(TinyElement pPr) {
        lazyCreatePropProp();
        this.endParaRPr.setValue(pPr);
    }

    /// <summary>
    /// Returns raw paragraph ending properties (as extracted from document).
    /// </summary>
    /// <returns>paragraph properties</returns>
    public virtual TinyElementProperty getEndParaRPr() {
        lazyCreatePropProp();
        return endParaRPr;
    }

    /// <summary>
    /// Returns what to add to the line width to get the left edge of the line start point.
    /// NOTE: lTabs are always in relation to the first LINE indent, not subsequent lines.
    /// </summary>
    /// <returns>number of twips to indent</returns>
    public virtual int getLineStart(int bulletTwips) {
        // even if there is a bullet, we never start tab processing until after MS WORD position 
        // (indent + first line indent).
        int firstDefIndnt = getProps().getCalculatedIndent().calculateFirst() + bulletTwips;
        // Tab processing starts only after the first-line indent plus the bullet width. The line
        // start is the next tab stop at or after that point, or the default tab.
        int pos = getProps().getCalculatedTabList(null).getNextTabOrDefault(firstDefIndnt).getPosition();

        return pos;
    }

    public virtual bool isCollapsed() {
        return collapsed;
    }

    public virtual void setCollapsed(bool collapsed) {
        int on = collapsed ? 1 : 0;
        this.collapsed = on > 0;
    }

    public virtual int getNumLines() {
        return numLines;
    }

    public virtual void setNumLines(int numLines) {
        this.numLines = (numLines);
    }

    public virtual int getPageNum() {
        return pageNum;
    }

    public override void stripSoftElements() {
        body.stripSoftElements();
    }

    public virtual void setResult(ElementField.FieldData fd, ElementChar elem) {
        // Only the section page number is taken from the field data; elem is not used.
        pageNum = fd.getSectionPageOn();
    }

    public virtual bool isStyleApplied() {
        return styleApplied;
    }

    public virtual void setStyleApplied(bool styleApplied) {
        int on = styleApplied ? 1 : 0;
        this.styleApplied = on > 0;
    }

    public virtual string getBullet() {
        return bullet;
    }

    public virtual void setBullet(string bullet) {
        this.bullet = bullet;
    }


    public virtual int getBulletX() {
        return bulletX;
    }

    public virtual void setBulletX(int xPos) {
        this.bulletX = xPos;
    }

    /// <summary>
    /// Returns true if all elements in this are elements that can appear in a single 
    /// line.
    /// </summary>
    public virtual bool canBeSingleLine() {
        foreach (Element elem in body) {
            switch (elem.getType()) {
                // Type 4 is accepted here but rejected by isSingleLine. Any other type traps and
                // returns false.
                case 3:
                case 4:
                case 8:
                case 9:
                case 12:
                case 13:
                case 55:
                    break;
                default:
                    TRAP.trap();
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true only if blocks in this should act like single line text.
    /// </summary>
    public virtual bool isSingleLine() {
        foreach (Element elem in body) {
            switch (elem.getType()) {
                // Same set as canBeSingleLine except type 4.
                case 3:
                case 8:
                case 9:
                case 12:
                case 13:
                case 55:
                    break;
                default:
                    TRAP.trap();
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the ElementChar that has the initial line run properties.
    /// </summary>
    public virtual ElementChar getInitialRunProps() {
        // Run properties normally sit first in the body. If they don't, the first char anywhere is
        // used, and failing that the bullet run props.
        if (body.size() > 0 && body.getFirst() is ElementChar)
            return (ElementChar)body.getFirst();
        TRAP.trap();
        foreach(Element ce in body) {
            if (ce is ElementChar)
                return (ElementChar)ce;
        }
        return props.getBulletRunProps();
    }

    /// <summary>
    /// Returns true iff the border is the same and both have a border.
    /// </summary>
    /// <param name="paraBrdr">paragraph to match borders against.</param>
    /// <returns>true iff the border is the same and both have a border.</returns>
    public virtual bool matchingBorders(ElementPara paraBrdr) {
        return getProps().getCalculatedBorder().getBottom().equals(paraBrdr.getProps().getCalculatedBorder().getBottom()) &&
               getProps().getCalculatedBorder().getLeft().equals(paraBrdr.getProps().getCalculatedBorder().getLeft()) &&
               getProps().getCalculatedBorder().getRight().equals(paraBrdr.getProps().getCalculatedBorder().getRight()) &&
               getProps().getCalculatedBorder().getTop().equals(paraBrdr.getProps().getCalculatedBorder().getTop());
    }

    /// <summary>
    /// Returns true iff the background is the same and both have a background.
    /// </summary>
    /// <param name="paraBrdr">paragraph to match background against.</param>
    /// <returns>true iff the background is the same and both have a background.</returns>
    public virtual bool matchingBackground(ElementPara paraBrdr) {
        Background backThis = getProps().getCalculatedBackground();
        Background backEach = paraBrdr.getProps().getCalculatedBackground();
        // Both the color and the pattern of this paragraph must be set and match, so two
        // paragraphs with no background do not match.
        return (backThis.getColorBackground() != null && backThis.getColorBackground().equals(backEach.getColorBackground()) &&
                backThis.getColorPattern() != null && backThis.getColorPattern().equals(backEach.getColorPattern()));
    }

    public override string toString() {
        StringBuffer str = new StringBuffer("para:" + getReferenceId() + props.toString() +
                                             (numLines == 0 ? "" : ",nLines:" + numLines));
        if (rect != null)
            str.append(",rect[").append(rect.toString()).append(']');
        return str.toString();
    }
    /// <summary>
    /// Returns an HTML simple representation of this paragraph.
    /// </summary>
    /// <returns>an HTML simple representation of this paragraph.</returns>
    public virtual string simpleHTML() {
        StringBuilder tp = new StringBuilder();
        tp.append("<p>");
        for (var i = new DocIterator(body); i.hasNext(); ) {
            Element elem = i.next();
            if (elem is ElementText) {
                tp.append(net.obteren.format.htm.BaseOutputBuilder.escape(((ElementText)elem).getText()));
            } else if (elem is ElementEoln) {
                tp.append("<br/>");
            } else if (elem is BaseTag) {
                tp.append(XmlParser.encode(((BaseTag)elem).safeToText(), true));
            }
        }
        tp.append("</p>");
        return tp.toString();
    }

    /// <summary>
    /// Returns true if this paragraph has text before any block.
    /// </summary>
    public virtual bool startsWithText() {
        // Fewer than two elements cannot hold both the leading run props and some text.
        if (body == null || body.size() < 2)
            return false;
        foreach (Element e in body) {
            if (e is ElementText)
                return true;
            if (e is ElementBlock)
                return false;
        }
        return false;
    }

    public virtual bool isMarkOnly() {
        // Exactly two elements are required: run props first, then a mark start or mark end.
        if (body.size() != 2)
            return false;
        return body.get(0) is ElementChar && (body.get(1) is ElementMark || body.get(1) is ElementMarkEnd);
    }

    /// <summary>
    /// Returns true if this paragraph contains a block.
    /// </summary>
    public virtual bool hasBlocks() {
        if (body == null || body.size() == 0)
            return false;
        for (var i = new DocIterator(body); i.hasNext(); ) {
            Element elem = i.next();
            if (elem is ElementBlock)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true if this paragraph contains a block that text flows around.
    /// </summary>
    public virtual bool hasTextFlowBlocks() {
        if (body == null || body.size() == 0)
            return false;
        for (var i = new DocIterator(body); i.hasNext(); ) {
            Element elem = i.next();
            if (elem is ElementBlock) {
                WrapProperty wrap = ((ElementBlock)elem).getWrap();
                // Blocks without a wrap type, or with wrap type 110 or 104, do not count as
                // text-flow blocks.
                if (wrap != null && wrap.hasType() && wrap.getType() != 110 && wrap.getType() != 104)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the top or bottom block of this or null if none.
    /// </summary>
    public virtual ElementBlock getTopBottomBlock() {
        if (body == null || body.size() == 0)
            return null;
        ElementBlock block = null;
        for (var i = new DocIterator(body); i.hasNext(); ) {
            Element elem = i.next();
            if (elem is ElementBlock) {
                ElementBlock eblock = (ElementBlock)elem;
                WrapProperty wrap = eblock.getWrap();
                // Only blocks with wrap type 98 or 116 are considered. Among several, the one
                // whose bottom edge (y plus extent height) is lowest is kept, and the first one
                // wins ties.
                if (wrap != null && wrap.hasType() && (wrap.getType() == 98 || wrap.getType() == 116)) {
                    if (block == null)
                        block = eblock;
                    else if (eblock.getYPos() + eblock.getExtent().getHeight() > block.getYPos() + block.getExtent().getHeight())
                        block = eblock;
                }
            }
        }
        return block;
    }

    /// <summary>
    /// Returns true if this paragraph holds nothing but its run properties and space-only text.
    /// </summary>
    public virtual bool isEmptyHTML() {
        if (body == null || body.size() == 0)
            return true;
        if (body.size() > 1) {
            int onested = 0;
            // Index 0 is skipped because it holds the paragraph's run properties. Every later
            // element must be text made of spaces only for the paragraph to count as empty.
            for (int i = 1; i < body.size(); i++) {
                if (body.get(i) is ElementText) {
                    ElementText te = (ElementText)body.get(i);
                    string str = te.getText();
                    if (str.Replace(" ", "").Equals("")) {
                        onested = 1;
                    } else {
                        onested = 0;
                        break;
                    }
                } else {
                    onested = 0;
                    break;
                }
            }
            // A body of run props plus non-space text, or plus any non-text element, returns
            // false.
            return onested > 0;
        }

        // A single element counts as empty only when it is the run-property char.
        return body.getFirst() is ElementChar;
    }

    /// <summary>
    /// Returns true iff para is only markers and break.
    /// </summary>
    public virtual bool isBreakOnly() {
        return isMetaOnly() && isBreakFollowing();
    }

    /// <summary>
    /// Sets the desired properties as explicit (overriding original values)
    /// </summary>
    /// <param name="desiredProperties">properties to set</param>
    override public void setDiffAsExplicit(Element desiredProperties) {
        getProps().setDiffAsExplicit(((ElementPara)desiredProperties).getProps());
    }

    public virtual Element createElementEnd() {
        return new ElementParaEnd(this);
    }


    public virtual bool isDynamic() {
        return false;
    }

    public override string queryableName() {
        return "paras";
    }

    override public void clearCache() {
        props.clearCache();
    }

    public override void scale(ElementSection section, double pct) {
        base.scale(section, pct);
        Element.scaleRect(section, rect, (double)pct);
        bulletX = Element.scaleX(section, bulletX, (double)pct);
        props.scale((double)pct);
    }

    /// <summary>
    /// Returns true if style applied is the footer style (for page number fields).
    /// </summary>
    /// <returns>true if style applied is the footer style (for page number fields).</returns>
    public virtual bool isFooterStyle() {
        if (getProps().getStyle() != null) {
            // Any style whose name contains "footer", in any letter case, counts as footer style.
            string lstl = java.lang.String.instancehelper_toLowerCase(getProps().getStyle());
            if (java.lang.String.instancehelper_contains(lstl, "footer"))
                return true;
        }
        return false;
    }
}
}
