/*
 * Holds one paragraph: a body list of child elements, its paragraph properties, a layout
 * rectangle, a line count, a page number, bullet data and two optional markup properties (pPr and
 * endParaRPr). Every constructor sets startAt to 1 first. The non-copy constructors then go
 * through ctor, which builds the body, props and rect and then calls reset; the copy constructors
 * copy fields and props from a source paragraph instead. Most query methods scan the direct
 * children of the body in order to classify the paragraph (empty, meta-only, single-line, starts
 * with text, has blocks). The layout helpers combine section, column, cell and indent values to
 * give widths and heights in twips. pPr and endParaRPr are always created together, on first use,
 * by lazyCreatePropProp.
 */
namespace net.obteren.document.element {
	using System;
	using System.ComponentModel;
	using net.obteren.env;
	using net.obteren.tags;
	using net.obteren.document;
	using net.obteren.document.element.drawing;
	using net.obteren.document.element.field;
	using net.obteren.document.element.table;
	using net.obteren.env.xml;
	using net.obteren.util;
	using System.Runtime.CompilerServices;

	using IKVM.Attributes;

	[Serializable]
	[Implements(new string[]{"net.obteren.document.IElementBody", "net.obteren.document.element.IElementPageBreak", "net.obteren.document.ICachePropParent"})]
	public partial class ElementPara : ElementLine, IElementBody, IElementPageBreak, ICachePropParent {
		// Hidden member typed to return Element; it forwards to the typed duplicate, so a caller
		// holding only the base type still gets a full ElementPara copy from the three-argument
		// copy constructor.
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2) {
			return duplicate(i1, i2);
		}
		// Shared logger for the class, set once in the static constructor.
		private static global::net.obteren.env.Logger log;
		// List start number, set to 1 by every constructor. setStartAt changes the value inside
		// the existing IntProperty rather than replacing it, so anyone holding the object from
		// getStartAt sees the new value.
		private global::net.obteren.document.element.IntProperty startAt;
		// calculated stuff
		protected internal global::net.obteren.document.element.RectangleInt rect;
		// Both markup properties start out null and are created together by lazyCreatePropProp, so
		// once either exists the other does too.
		protected internal global::net.obteren.env.xml.TinyElementProperty pPr;
		protected internal global::net.obteren.env.xml.TinyElementProperty endParaRPr;
		// Line count from layout. reset and resetLayout put it back to 1; equals compares it and
		// toString prints it.
		protected internal int numLines;
		// Page number; reset sets it to 1, and setResult later replaces it with the section page
		// taken from the field data.
		protected internal int pageNum;
		// notes on if body is expanded or not
		protected internal bool collapsed;
		// true if paragraph has been text only style applied
		protected internal bool styleApplied;
		public static void  __clinit() {
		}
		
		// ctor needs startAt to be set beforehand, and it leaves the paragraph with an empty body,
		// default props and a zeroed rect.
		[LineNumberTable(new byte[] { 51, 232, 26, 236, 103, 104 })]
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
		
		// A null body or an empty body counts as empty, and so does a body whose single child is
		// an ElementChar. Two or more children always count as non-empty, even if they are all
		// ElementChar.
		[LineNumberTable(new byte[] { 162, 208, 117, 98, 110, 98 })]
		public virtual bool isEmpty() {
			if (body == null || body.size() == 0)
				return true;
			if (body.size() > 1)
				return false;
			return body.getFirst() is ElementChar;
		}
		
		// The copy keeps the source's layout state (rect, counts and cache flags) but not its
		// startAt, which starts again at 1. copyProps 0 gives fresh default props and 1 to 3 copy
		// the source's props; any other value assigns no props in this constructor. pPr and
		// endParaRPr are deep-copied only when the source has them, so a missing one stays null.
		[LineNumberTable(new byte[] { 98, 233, 159, 171, 236, 160, 86, 108, 108, 113, 108, 108, 108, 108, 108, 108, 104, 113, 104, 145, 152, 108, 194, 215, 115 })]
		public ElementPara(ElementPara src, int copyProps, int copyBody):base(src) {
			startAt = new IntProperty(1);
			bullet = src.bullet;
			bulletX = src.bulletX;
			// A new RectangleInt is made so that later layout changes to this copy do not move the
			// source's rectangle.
			rect = new RectangleInt(src.rect);
			collapsed = src.collapsed;
			numLines = src.numLines;
			pageNum = src.pageNum;
			styleApplied = src.styleApplied;
			cacheValuesSaved = src.cacheValuesSaved;
			finalFormatProcessCount = src.finalFormatProcessCount;
			if (src.pPr != null)
				pPr = new TinyElementProperty(src.pPr);
			if (src.endParaRPr != null)
				endParaRPr = new TinyElementProperty(src.endParaRPr);
			switch(copyProps) {
				case 0:
					props = new ElementParaProps(this);
					break;
				case 1:
				case 2:
				case 3:
					ElementParaProps.__clinit();
					props = new ElementParaProps(this, src.props);
					break;
			}
			// The body is copied last, after props are in place, and this paragraph is passed as
			// the parent of the copied children.
			body = Element.copyBody(this, src.body, copyBody);
		}
		
		[LineNumberTable(246)]
		public virtual ElementPara duplicate(int copyProps, int copyBody) {
			return new ElementPara(this, copyProps, copyBody);
		}
		
		public virtual RectangleInt getRect() {
			return rect;
		}
		
		// Text elements are appended as they are, while tags are appended as XML-encoded text from
		// safeToText; any other element adds nothing. For example, the text "a" followed by a tag
		// gives "a" plus the encoded tag text.
		[LineNumberTable(new byte[] { 163, 154, 102, 121, 103, 104, 116, 104, 152, 130 })]
		public virtual string getAllText() {
			global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder();
			DocIterator.__clinit();
			DocIterator di = new DocIterator(body);
			while (di.hasNext()) {
				Element elem = (Element)di.next();
				if (elem is ElementText)
					sb.append(((ElementText)elem).getText());
				else if (elem is BaseTag)
					sb.append(XmlParser.encode(((BaseTag)elem).safeToText(), true));
			}
			return sb.toString();
		}
		
		[LineNumberTable(new byte[] { 160, 200, 108, 108, 107, 103, 104 })]
		private void  ctor() {
			body = new ListBody(this);
			props = new ElementParaProps(this);
			rect = new RectangleInt();
			cacheValuesSaved = false;
			reset();
		}
		
		[LineNumberTable(new byte[] { 161, 0, 103, 137, 108, 140, 108, 108, 108, 140, 113 })]
		public virtual void  assign(ElementPara src) {
			base.assign(src);
			assign(src, 47);
			bullet = src.bullet;
			bulletX = src.bulletX;
			numLines = src.numLines;
			pageNum = src.pageNum;
			styleApplied = src.styleApplied;
			collapsed = src.collapsed;
			rect = new RectangleInt(src.rect);
		}
		
		[LineNumberTable(new byte[] { 160, 93, 127, 1, 118, 103, 98 })]
		public virtual BaseTag getTagOfType(int tagType) {
			global::java.util.Iterator iter = (global::java.util.Iterator)getElementBody().iterator();
			while (iter.hasNext()) {
				Element elem = (Element)iter.next();
				if (elem is BaseTag && ((BaseTag)elem).getXmlType() == tagType)
					return (BaseTag)elem;
			}
			return null;
		}
		
		[LineNumberTable(new byte[] { 160, 115, 127, 1, 105, 98, 130 })]
		public virtual Element getElementOfType(int elemType) {
			global::java.util.Iterator iter = (global::java.util.Iterator)getElementBody().iterator();
			while (iter.hasNext()) {
				Element elem = (Element)iter.next();
				if (elem.getType() == elemType)
					return elem;
			}
			return null;
		}
		
		[LineNumberTable(new byte[] { 160, 227, 102, 140, 107, 103, 103, 103, 135, 103, 103 })]
		public virtual void  reset() {
			resetLayout();
			props = new ElementParaProps(this);
			bullet = "*";
			bulletX = 0;
			numLines = 1;
			pageNum = 1;
			styleApplied = false;
			collapsed = false;
			cacheValuesSaved = false;
		}
		
		[LineNumberTable(new byte[] { 160, 179, 102, 107, 103, 103 })]
		public override void  resetLayout() {
			// Setting finalFormatProcessCount back to 0 means the count of final format passes
			// starts over after every layout reset.
			base.resetLayout();
			rect.zero();
			numLines = 1;
			finalFormatProcessCount = 0;
		}
		
		[LineNumberTable(new byte[] { 161, 23, 145, 104, 102, 146, 104, 102, 148 })]
		public virtual void  assign(ElementPara src, int mode) {
			props.assign(src.props);
			if (src.pPr != null) {
				lazyCreatePropProp();
				pPr.assign(src.pPr, mode);
			}
			if (src.endParaRPr != null) {
				lazyCreatePropProp();
				endParaRPr.assign(src.endParaRPr, mode);
			}
		}
		
		[LineNumberTable(new byte[] { 160, 241, 104, 112, 104, 112 })]
		private void  lazyCreatePropProp() {
			if (pPr == null)
				pPr = new TinyElementProperty("a:pPr");
			if (endParaRPr == null)
				endParaRPr = new TinyElementProperty("a:endParaRPr");
		}
		
		[LineNumberTable(new byte[] { 163, 84, 117, 98, 98, 127, 1, 191, 9, 98, 130, 104, 98, 130 })]
		public virtual bool isMetaOnly() {
			if (body == null || body.size() == 0)
				return false;
			int state = 0;
			global::java.util.Iterator iter = (global::java.util.Iterator)body.iterator();
			while (iter.hasNext()) {
				Element elem = (Element)iter.next();
				if (elem is ElementBreak || elem is ElementMark || elem is ElementMarkEnd || elem is ElementImportStart || elem is ElementImportEnd) {
					state = 1;
				}
				else if (elem is ElementChar) {
					continue;
				}
				else {
					return false;
				}
			}
			return state != 0;
		}
		
		public virtual ElementPara getNextPage() {
			return nextPage;
		}
		
		public virtual ElementPara getPreviousPage() {
			return previousPage;
		}
		
		public virtual global::net.obteren.document.element.IntProperty getStartAt() {
			return startAt;
		}
		
		[LineNumberTable(new byte[] { 10, 110 })]
		public virtual void setStartAt(int i) {
			startAt.setValue(i);
		}
		
		[LineNumberTable(new byte[] { 64, 233, 13, 236, 117, 107, 103, 135, 124, 139, 151, 105 })]
		public ElementPara(ElementPara src):base(src) {
			startAt = new IntProperty(1);
			bullet = "*";
			numLines = 1;
			pageNum = 1;
			net.obteren.document.element.ListBody.__clinit();
			body = new ListBody(src.body.size(), this);
			rect = new RectangleInt();
			global::net.obteren.document.element.ElementParaProps.__clinit();
			props = new ElementParaProps(this, src.props);
			assign(src);
		}
		
		[LineNumberTable(new byte[] { 83, 232, 159, 186, 236, 160, 71, 102, 109, 103 })]
		public ElementPara(ElementParaProps paraProps) {
			startAt = new IntProperty(1);
			ctor();
			props = new ElementParaProps(this, paraProps);
			pageNum = 1;
		}
		
		[LineNumberTable(new byte[] { 160, 69, 127, 1, 108, 98, 130 })]
		public virtual bool containsTag(BaseTag tag) {
			global::java.util.Iterator iter = (global::java.util.Iterator)getElementBody().iterator();
			while (iter.hasNext()) {
				Element elem = (Element)iter.next();
				if (elem is BaseTag && elem == tag)
					return true;
			}
			return false;
		}
		
		[LineNumberTable(198)]
		public virtual bool containsTagOfType(int tagType) {
			return getTagOfType(tagType) != null;
		}
		
		[LineNumberTable(220)]
		public virtual bool containsElementOfType(int elemType) {
			return getElementOfType(elemType) != null;
		}
		
		[LineNumberTable(new byte[] { 160, 152, 108 })]
		public virtual void  setPreviousPage(Element previous) {
			// The cast throws if the neighbour is not a paragraph.
			previousPage = (ElementPara)previous;
		}
		
		[LineNumberTable(new byte[] { 160, 172, 108 })]
		public virtual void  setNextPage(Element next) {
			nextPage = (ElementPara)next;
		}
		
		[LineNumberTable(308)]
		public override int hashCode() {
			return base.hashCode() ^ props.hashCode();
		}
		
		[LineNumberTable(new byte[] { 159, 61, 162, 111, 99, 137, 113, 145 })]
		public virtual void  recalcRect(bool calculateX) {
			int _cX = (calculateX) ? 1 : 0;
			RectangleInt bodyRect = body.calcRectangle(this, 0, false);
			if (_cX != 0)
				rect = bodyRect;
			else {
				rect.y = bodyRect.y;
				rect.height = bodyRect.height;
			}
		}
		
		[LineNumberTable(new byte[] { 161, 46, 104, 130, 135, 105, 130, 115, 130, 110, 162, 115, 130, 120, 226, 72 })]
		public override bool equals(object obj) {
			if (!(obj is ElementPara))
				return false;
			ElementPara para = (ElementPara)obj;
			if (!base.equals(obj))
				return false;
			if (!props.equals(para.props))
				return false;
			if (para.numLines != numLines)
				return false;
			if (!rect.equals(para.rect))
				return false;
			if (!body.equals(((ElementPara)obj).body))
				return false;
			return true;
		}
		
		public override int getType() {
			return 6;
		}
		
		[LineNumberTable(new byte[] { 159, 24, 69, 100, 112, 140, 191, 10, 118, 123, 123, 127, 2, 121, 103, 133, 127, 18, 120, 121, 120, 217 })]
		public virtual int getLineWidth(ElementSection sect, bool isColumnable, int colOn, ElementTable table, ElementRow row, ElementCell cell, bool firstLine) {
			int _isColumnable = ((isColumnable) ? 1 : 0);
			int _firstLine = ((firstLine) ? 1 : 0);
			int textWidth;
			if (cell == null) {
				if (_isColumnable == 0 || !sect.getColumns().isColumns())
					textWidth = sect.getTextWidth();
				else {
					// colOn is clamped to the last column, so a column index past the end uses the
					// rightmost column instead of failing. With 3 columns and colOn 5, column 2 is
					// used.
					textWidth = sect.getColumns().getColumn(System.Math.Min(colOn, sect.getColumns().getNumColumns() - 1)).getWidth();
				}
			}
			else if (cell.getProps().getCalculatedTextDirection().isVertical()) {
				TRAP.trap(cell.isFirstVertMerged() && cell.getRect() != null);
				TRAP.trap(!(cell.isFirstVertMerged() && cell.getRect() != null));
				// With vertical text the line runs along the cell's height, so the height of the
				// rectangle is the usable width. The cell's own rectangle is used only for the
				// first cell of a vertical merge that already has one; otherwise the table works
				// out the content area from the row and cell indexes.
				RectangleInt rect = (!cell.isFirstVertMerged() || cell.getRect() == null) ? table.getCellRect(table.rowToInd(row), row.cellToInd(cell), ElementTable.RECT_AREA.AREA_CONTENT) : cell.getRect();
				textWidth = rect.height;
			}
			else {
				// Example: a 3000 twip cell with 100 twips of padding on each side and a 15 twip
				// left border gives 3000 - 100 - 100 - 15 = 2785 twips before the indent.
				textWidth = cell.getProps().getWidthTwips() - cell.getProps().getCalculatedPadding().getLeft() - cell.getProps().getCalculatedPadding().getRight();
				if (!cell.getProps().getCalculatedBorder().getLeft().isNil())
					textWidth -= cell.getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
				if (!cell.getProps().getCalculatedBorder().getRight().isNil())
					textWidth -= cell.getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
			}
			// firstLine chooses which indent applies. For example, a raw width of 2785 with a line
			// indent of 360 gives 2425.
			return textWidth - props.getCalculatedIndent().getLineIndentWidth(_firstLine != 0);
		}
		
		[LineNumberTable(new byte[] { 161, 133, 127, 31, 99, 98 })]
		public virtual int getEmptyHeight() {
			// A body that opens with a character element uses that element's font size; otherwise
			// the bullet run properties stand in. With no run properties at all the empty height
			// is 0. The result is the calculated font size times 10, so a size of 24 gives 240.
			ElementChar elem = (body.size() <= 0 || !(body.getFirst() is ElementChar)) ? props.getBulletRunProps() : (ElementChar)body.getFirst();
			if (elem == null)
				return 0;
			return elem.getCalculatedFontSize() * 10;
		}
		
		[LineNumberTable(new byte[] { 161, 143, 102, 110 })]
		public virtual void  setPPr(TinyElement pPr) {
			lazyCreatePropProp();
			this.pPr.setValue(pPr);
		}
		
		[LineNumberTable(new byte[] { 161, 150, 102 })]
		public virtual TinyElementProperty getPPr() {
			// Never returns null, because it creates both markup properties when they are missing.
			lazyCreatePropProp();
			return pPr;
		}
		
		[LineNumberTable(new byte[] { 161, 157, 102, 110 })]
		public virtual void  setEndParaRPr(TinyElement pPr) {
			lazyCreatePropProp();
			endParaRPr.setValue(pPr);
		}
		
		[LineNumberTable(new byte[] { 161, 164, 102 })]
		public virtual TinyElementProperty getEndParaRPr() {
			lazyCreatePropProp();
			return endParaRPr;
		}
		
		[LineNumberTable(562)]
		public virtual int getLineStart(int bulletTwips) {
			// The line starts at the next tab stop at or past the first-line indent plus the
			// bullet width, or at the default tab if there is none.
			return getProps().getCalculatedTabList(null).getNextTabOrDefault(getProps().getCalculatedIndent().calculateFirst() + bulletTwips).getPosition();
		}
		
		public virtual bool isCollapsed() {
			return collapsed;
		}
		
		public virtual void  setCollapsed(bool collapsed) {
			int _collapsed = ((collapsed) ? 1 : 0);
			this.collapsed = (_collapsed != 0);
		}
		
		public virtual int getNumLines() {
			return numLines;
		}
		
		public virtual void  setNumLines(int numLines) {
			this.numLines = numLines;
		}
		
		public virtual int getPageNum() {
			return pageNum;
		}
		
		[LineNumberTable(new byte[] { 162, 0, 109 })]
		public override void  stripSoftElements() {
			body.stripSoftElements();
		}
		
		[LineNumberTable(new byte[] { 162, 11, 108 })]
		public virtual void  setResult(ElementField.FieldData fd, ElementChar elem) {
			pageNum = fd.getSectionPageOn();
		}
		
		public virtual bool isStyleApplied() {
			return styleApplied;
		}
		
		public virtual void  setStyleApplied(bool styleApplied) {
			int _styleApplied = ((styleApplied) ? 1 : 0);
			this.styleApplied = (_styleApplied != 0);
		}
		
		public virtual string getBullet() {
			return bullet;
		}
		
		public virtual void  setBullet(string bullet) {
			this.bullet = bullet;
		}
		
		public virtual int getBulletX() {
			return bulletX;
		}
		
		public virtual void  setBulletX(int xPos) {
			bulletX = xPos;
		}
		
		[LineNumberTable(new byte[] { 162, 72, 119, 108, 255, 31, 72, 130, 101, 130, 101 })]
		public virtual bool canBeSingleLine() {
			global::java.util.Iterator iter = (global::java.util.Iterator)body.iterator();
			while (iter.hasNext()) {
				Element elem = (Element)iter.next();
				switch(elem.getType()) {
					case 3:
						continue;
					case 4:
						continue;
					case 8:
						continue;
					case 9:
						continue;
					case 12:
						continue;
					case 13:
						continue;
					case 55:
						continue;
					default:
						TRAP.trap();
						return false;
				}
			}
			return true;
		}
		
		[LineNumberTable(new byte[] { 162, 95, 119, 108, 255, 24, 71, 130, 101, 130, 101 })]
		public virtual bool isSingleLine() {
			global::java.util.Iterator iter = (global::java.util.Iterator)body.iterator();
			while (iter.hasNext()) {
				Element elem = (Element)iter.next();
				switch(elem.getType()) {
					case 3:
						continue;
					case 8:
						continue;
					case 9:
						continue;
					case 12:
						continue;
					case 13:
						continue;
					case 55:
						continue;
					default:
						TRAP.trap();
						return false;
				}
			}
			return true;
		}
		
		[LineNumberTable(new byte[] { 162, 117, 127, 1, 113, 101, 116, 108, 104, 103, 98 })]
		public virtual ElementChar getInitialRunProps() {
			if (body.size() > 0 && body.getFirst() is ElementChar)
				return (ElementChar)body.getFirst();
			TRAP.trap();
			global::java.util.Iterator iter = (global::java.util.Iterator)body.iterator();
			while (iter.hasNext()) {
				Element elem = (Element)iter.next();
				if (elem is ElementChar)
					return (ElementChar)elem;
			}
			return props.getBulletRunProps();
		}
		
		[LineNumberTable(new byte[] { 162, 136, 127, 12, 127, 8, 127, 8, 255, 11, 61 })]
		public virtual bool matchingBorders(ElementPara paraBrdr) {
			// All four calculated borders must be equal for the paragraphs to match.
			return (getProps().getCalculatedBorder().getBottom().equals(paraBrdr.getProps().getCalculatedBorder().getBottom()) && getProps().getCalculatedBorder().getLeft().equals(paraBrdr.getProps().getCalculatedBorder().getLeft()) && getProps().getCalculatedBorder().getRight().equals(paraBrdr.getProps().getCalculatedBorder().getRight()) && getProps().getCalculatedBorder().getTop().equals(paraBrdr.getProps().getCalculatedBorder().getTop()));
		}
		
		[LineNumberTable(new byte[] { 162, 147, 108, 108, 124, 62 })]
		public virtual bool matchingBackground(ElementPara paraBrdr) {
			Background thisBk = getProps().getCalculatedBackground();
			Background paraBk = paraBrdr.getProps().getCalculatedBackground();
			// A null background colour or pattern on this paragraph means no match, even when the
			// other paragraph's is also null.
			return (thisBk.getColorBackground() != null && thisBk.getColorBackground().equals(paraBk.getColorBackground()) && thisBk.getColorPattern() != null && thisBk.getColorPattern().equals(paraBk.getColorPattern()));
		}
		
		[LineNumberTable(new byte[] { 162, 160, 159, 78, 104, 159, 4 })]
		public override string toString() {
			// A line count of 0 is left out of the text.
			global::java.lang.StringBuffer sb = new global::java.lang.StringBuffer("para:" + getReferenceId() + props.toString() + ((numLines == 0) ? "" : ",nLines:" + numLines));
			if (rect != null)
				sb.append(",rect[").append(rect.toString()).append(']');
			return sb.toString();
		}
		
		[LineNumberTable(new byte[] { 162, 173, 102, 140, 124, 103, 104, 148, 104, 142, 104, 152, 133, 108 })]
		public virtual string simpleHTML() {
			global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder();
			builder.append("<p>");
			DocIterator.__clinit();
			DocIterator it = new DocIterator(body);
			while (it.hasNext()) {
				Element elem = (Element)it.next();
				if (elem is ElementText)
					builder.append(net.obteren.format.htm.BaseOutputBuilder.escape(((ElementText)elem).getText()));
				else if (elem is ElementEoln)
					builder.append("<br/>");
				else if (elem is BaseTag)
					builder.append(XmlParser.encode(((BaseTag)elem).safeToText(), true));
			}
			builder.append("</p>");
			return builder.toString();
		}
		
		[LineNumberTable(new byte[] { 162, 216, 118, 98, 127, 1, 104, 98, 104, 98, 98 })]
		public virtual bool startsWithText() {
			if (body == null || body.size() < 2)
				return false;
			global::java.util.Iterator iter = (global::java.util.Iterator)body.iterator();
			while (iter.hasNext()) {
				Element elem = (Element)iter.next();
				if (elem is ElementText)
					return true;
				else if (elem is ElementBlock)
					return false;
			}
			return false;
		}
		
		[LineNumberTable(new byte[] { 162, 228, 110, 162, 122, 63, 4 })]
		public virtual bool isMarkOnly() {
			// True only for exactly two elements: a character element followed by a mark or a mark
			// end.
			if (body.size() != 2)
				return false;
			return ((body.get(0) is ElementChar) && ((body.get(1) is ElementMark) || (body.get(1) is ElementMarkEnd)));
		}
		
		[LineNumberTable(new byte[] { 162, 240, 117, 98, 121, 103, 104, 98, 98 })]
		public virtual bool hasBlocks() {
			if (body == null || body.size() == 0)
				return false;
			DocIterator.__clinit();
			DocIterator it = new DocIterator(body);
			while (it.hasNext()) {
				Element elem = it.next();
				if (elem is ElementBlock)
					return true;
			}
			return false;
		}
		
		[LineNumberTable(new byte[] { 162, 254, 117, 98, 121, 103, 104, 108, 127, 2, 130, 98 })]
		public virtual bool hasTextFlowBlocks() {
			if (body == null || body.size() == 0)
				return false;
			DocIterator.__clinit();
			DocIterator it = new DocIterator(body);
			while (it.hasNext()) {
				Element elem = it.next();
				if (elem is ElementBlock) {
					WrapProperty wp = ((ElementBlock)elem).getWrap();
					if (wp != null && wp.hasType() && wp.getType() != 110 && wp.getType() != 104)
						return true;
				}
			}
			return false;
		}
		
		[LineNumberTable(new byte[] { 163, 18, 117, 130, 143, 98, 124, 103, 107, 109, 162, 104, 105, 127, 9, 99, 133, 159, 9, 227, 69, 101 })]
		public virtual ElementBlock getTopBottomBlock() {
			if (body == null || body.size() == 0)
				return null;
			// Inside a parent of type 58, blocks with status 1 are skipped.
			bool isInsideGroup = (getParentOfType(58) != null);
			ElementBlock highest = null;
			DocIterator.__clinit();
			DocIterator it = new DocIterator(body);
			while (it.hasNext()) {
				Element elem = it.next();
				if (elem is ElementBlock) {
					if (isInsideGroup && elem.getStatus() == 1)
						continue;
					ElementBlock block = (ElementBlock)elem;
					WrapProperty wrap = block.getWrap();
					if (wrap != null) {
						// The hasType check guards only the first comparison; the second reads the
						// type whether or not one is set.
						if ((wrap.hasType() && wrap.getType() == 98) || wrap.getType() == 116) {
							if (highest == null) {
								highest = block;
							}
							else if (block.getYPos() + block.getExtent().getHeight() > highest.getYPos() + highest.getExtent().getHeight()) {
								highest = block;
							}
						}
					}
				}
			}
			return highest;
		}
		
		[LineNumberTable(new byte[] { 163, 54, 117, 98, 113, 98, 115, 118, 114, 127, 40, 132, 98, 130, 98, 98, 226, 53, 233, 78, 130 })]
		public virtual bool isEmptyHTML() {
			if (body == null || body.size() == 0)
				return true;
			if (body.size() > 1) {
				int _ret = 0;
				for (int i = 1; i < body.size(); i++) {
					if (body.get(i) is ElementText) {
						ElementText element = (ElementText)body.get(i);
						string str2 = element.getText().Replace(" ", "");
						// _ret is set again on every blank text element, so a body whose tail is
						// all blank text ends with 1 and is reported empty.
						if (str2.Equals(""))
							_ret = 1;
						else {
							_ret = 0;
							break;
						}
					}
					else {
						_ret = 0;
						break;
					}
				}
				return _ret != 0;
			}
			return body.getFirst() is ElementChar;
		}
		
		[LineNumberTable(984)]
		public virtual bool isBreakOnly() {
			return (isMetaOnly() && isBreakFollowing());
		}
		
		[LineNumberTable(new byte[] { 163, 115, 120 })]
		public override void  setDiffAsExplicit(Element desiredProperties) {
			getProps().setDiffAsExplicit(((ElementPara)desiredProperties).getProps());
		}
		
		[LineNumberTable(new byte[] { 163, 128, 120 })]
		public override void  setDiffAsExplicitNoCalculated(Element desiredProperties) {
			getProps().setDiffAsExplicitNoCalculated(((ElementPara)desiredProperties).getProps());
		}
		
		[LineNumberTable(1019)]
		public virtual Element createElementEnd() {
			return new ElementParaEnd(this);
		}
		
		public virtual bool isDynamic() {
			return false;
		}
		
		public override string queryableName() {
			return "paras";
		}
		
		[LineNumberTable(new byte[] { 163, 176, 109 })]
		public override void  clearCache() {
			props.clearCache();
		}
		
		[LineNumberTable(new byte[] { 163, 181, 137, 110, 148, 111 })]
		public override void  scale(ElementSection section, double pct) {
			// The base element, rect, bulletX and props are all scaled by the same pct, keeping
			// layout and properties in step.
			base.scale(section, pct);
			Element.scaleRect(section, rect, pct);
			bulletX = Element.scaleX(section, bulletX, pct);
			props.scale(pct);
		}
		
		[LineNumberTable(new byte[] { 163, 195, 159, 26, 130 })]
		public virtual bool isFooterStyle() {
			if (getProps().getStyle() != null) {
				string isLower = getProps().getStyle().ToLower();
				if (isLower.Contains("footer"))
					return true;
			}
			return false;
		}
		
		public virtual bool isStyleSetFromImport() {
			return styleSetFromImport;
		}
		
		public virtual void  setStyleSetFromImport(bool styleSetForImport) {
			int _styleSetForImport = ((styleSetForImport) ? 1 : 0);
			this.styleSetFromImport = (_styleSetForImport != 0);
		}
		
		[LineNumberTable(new byte[] { 163, 214, 107, 161, 116, 108, 104, 103, 103, 105, 102, 162, 98 })]
		public virtual void  removeText(string textToRemove) {
			if (textToRemove == null || textToRemove.Length == 0)
				return ;
			global::java.util.Iterator iter = (global::java.util.Iterator)body.iterator();
			while (iter.hasNext()) {
				Element element1 = (Element)iter.next();
				if (element1 is ElementText) {
					ElementText element = (ElementText)element1;
					string val = element.getText();
					if (val.Equals(textToRemove)) {
						iter.remove();
						break;
					}
				}
			}
		}
		
		public virtual int getFinalFormatProcessCount() {
			return finalFormatProcessCount;
		}
		
		[LineNumberTable(new byte[] { 163, 236, 110 })]
		public virtual void  incrementFinalFormatProcessCount() {
			finalFormatProcessCount++;
		}
		
		[LineNumberTable(new byte[] { 163, 241, 109 })]
		public virtual void  setAllCacheValues() {
			getProps().setAllCalculatedValues();
		}
		
		[LineNumberTable(new byte[] { 163, 246, 107, 103 })]
		public virtual void  saveCacheValues() {
			getProps().saveCacheValues();
			cacheValuesSaved = true;
		}
		
		public virtual bool isCacheValuesSaved() {
			return cacheValuesSaved;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __nc8c32b8d1338da9c3be045ca() {
			return getNextPage();
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __n710a943375a560bbb979360d() {
			return getPreviousPage();
		}
		
		// The explicit interface members pass through the hidden helpers to the typed getters.
		Element IElementPageBreak.getPreviousPage() {
			return this.__n710a943375a560bbb979360d();
		}
		
		Element IElementPageBreak.getNextPage() {
			return this.__nc8c32b8d1338da9c3be045ca();
		}
		
		[LineNumberTable(49)]
		static ElementPara() {
			log = global::net.obteren.env.Logger.getLogger(global::ikvm.@internal.ClassLiteral<ElementPara>.Value);
		}
		
		[HideFromJava]
		protected ElementPara(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
	}

}
