using IKVM.Attributes;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.xmlreport;
using ArrayList = java.util.ArrayList;

namespace net.obteren.format
{
	/// <summary>
	/// The builder of the page outputs (PDF, images, PostScript, Graphics2D, the printer). It walks a
	/// document that layout has put in pages and hands what it finds to its page writer, page by
	/// page:
	/// - a page starts at the first content, at each page break of the main text and at each section
	///   that starts a new page (the count of pages it adds is set by layout); the page takes the
	///   paper size and margins of its section, its background picture and page border, and the
	///   header and footer of the section that fit it (first page, even or odd page, the default);
	/// - each line of a paragraph (the paragraph itself is its first line, each line end that
	///   follows starts the next) is gathered, with its run properties, texts, tabs and links, and
	///   written as one line buffer at the positions layout gave them, with the way its alignment
	///   applies (see the LINE_ modes);
	/// - bullets and numbers of list paragraphs, paragraph and cell shading and borders, pictures,
	///   shapes, text box frames, form fields, bookmarks and embedded PDF pages go to the writer as
	///   they come.
	/// Positions in the document are twips from the top left of the page; the path calls of the
	/// writer (moveTo, lineTo, rectangle, fillBackground) take points from the bottom left.
	/// </summary>
	public class PageOutputBuilder : OutputBuilder
	{
		/// <summary>A line the paragraph wraps after: a justified paragraph spreads it to its width.</summary>
		public const int LINE_WRAPPED = 0;

		/// <summary>A line written at its positions as they are, left aligned.</summary>
		public const int LINE_EXACT = 1;

		/// <summary>A wrapped line of a distributed paragraph.</summary>
		public const int LINE_DISTRIBUTED = 2;

		/// <summary>The last line of a paragraph: a justified paragraph leaves it as it is.</summary>
		public const int LINE_LAST = 3;

		/// <summary>The last line of a distributed paragraph, spread like the others.</summary>
		public const int LINE_DISTRIBUTED_LAST = 4;

		/// <summary>A line ended by a line break typed in the text.</summary>
		public const int LINE_HARD_BREAK = 5;

		/// <summary>A line ended by a page or column break.</summary>
		public const int LINE_PAGE_BREAK = 6;

		private const int TYPE_FIELD = 5;
		private const int TYPE_FIELD_END = 25;
		private const int TYPE_HEADER = 21;
		private const int TYPE_HEADER_END = 22;
		private const int TYPE_CONTENT_CONTROL = 31;
		private const int TYPE_CONTENT_CONTROL_END = 33;
		private const int TYPE_FALLBACK = 43;
		private const int TYPE_FALLBACK_END = 44;
		private const int TYPE_FOOTNOTES_DOC = 51;
		private const int TYPE_FOOTNOTES_DOC_END = 52;

		private const int NUM_HEADERS = 8;

		protected internal IPageWriter pageWriter;

		/// <summary>The page being written, counted from 1 (0 before the first one starts).</summary>
		protected internal int pageNumOn;

		/// <summary>The section in force for the text.</summary>
		protected internal ElementSection sectOn;

		/// <summary>The section that sizes the page being written (the one that started the page).</summary>
		protected internal ElementSection sectPage;

		/// <summary>The page and section counters the page fields of headers and footers show.</summary>
		protected internal ElementField.FieldData fieldData;

		/// <summary>The resolution of pictures that do not give theirs.</summary>
		protected internal int defaultDPI = 96;

		protected internal bool inHeader;

		protected internal bool inFooter;

		/// <summary>
		/// The headers and footers in force, by slot (0-3 headers, 4-7 footers): a section that
		/// has none in a slot keeps the one of the section before it.
		/// </summary>
		private PageHeader[] headers = new PageHeader[NUM_HEADERS];

		/// <summary>How many walks of a header or footer body are running inside the main walk.</summary>
		private int nestedWalks;

		private bool closed;

		private bool pageHasContent;

		private bool pageHasBodyContent;

		private bool headersWritten;

		private int sheetsSeen;

		/// <summary>The element type whose body is skipped, and the type that ends it.</summary>
		private int skipType = -1;

		private int skipEndType;

		private int skipDepth;

		/// <summary>The line being gathered, and the ones a text box or shape interrupted.</summary>
		private LineState lineState = new LineState();

		private java.util.LinkedList lineStates = new java.util.LinkedList();

		/// <summary>Bookmarks met outside a line, written at the top of the next paragraph.</summary>
		private ArrayList pendingMarks = new ArrayList();

		public PageOutputBuilder(Document doc, ProcessReport proc, IPageWriter pageWriter) : base(proc, doc)
		{
			this.pageWriter = pageWriter;
			sectOn = doc.getHeader().getSection();
			sectPage = sectOn;
			if (sectOn != null)
			{
				fieldData = new ElementField.FieldData(doc.getHeader());
				setHeaders(sectOn);
			}
			pageWriter.setParent(this);
		}

		protected internal override bool isPageOriented()
		{
			return true;
		}

		/// <summary>The section that sizes the page being written.</summary>
		public virtual ElementSection getPageSection()
		{
			if (sectPage != null)
			{
				return sectPage;
			}
			return sectOn != null ? sectOn : doc.getHeader().getSection();
		}

		/// <returns> the height of the page being written in twips, as the writer has it. </returns>
		public virtual int getHeight()
		{
			return pageWriter.getHeight();
		}

		/// <summary>
		/// Ends the page being written and starts the next one.
		/// </summary>
		/// <param name="emptyPage"> no text goes on the new page (the extra page of a section that starts on an even or odd page): it is written even so. </param>
		/// <param name="sectionBreak"> the new page is the first of its section. </param>
		/// <param name="fromWriter"> the writer asks for it (for each page of an embedded PDF): it has set the page size itself and writes the header and footer when it is ready for them. </param>
		public virtual void newPage(bool emptyPage, bool sectionBreak, bool fromWriter)
		{
			newPage(emptyPage, sectionBreak, fromWriter, true);
		}

		/// <param name="startNewPage"> false to go on with the page open when it has nothing on it yet (the first page of an embedded PDF that needs no page of its own). </param>
		public virtual void newPage(bool emptyPage, bool sectionBreak, bool fromWriter, bool startNewPage)
		{
			if (!startNewPage && pageNumOn > 0)
			{
				return;
			}
			if (fromWriter && pageNumOn > 0)
			{
				// the page being finished holds what the writer put on it
				pageHasContent = true;
			}
			startPage(sectionBreak, fromWriter);
			if (emptyPage)
			{
				pageWriter.writeEmptyPage();
				pageHasContent = true;
			}
		}

		/// <summary>The first page starts with the first thing written.</summary>
		protected internal virtual void ensurePage()
		{
			if (pageNumOn == 0)
			{
				startPage(true, false);
			}
		}

		/// <summary>
		/// Start a page: the page open is finished (a page with nothing on it is written blank, so
		/// that it is not dropped), the writer starts the next one with the size and margins of the
		/// page's section (the writer has the first page open when it is made), then the page's
		/// background picture, border, header and footer are written.
		/// </summary>
		private void startPage(bool sectionStart, bool fromWriter)
		{
			if (pageNumOn > 0)
			{
				flushLine(LINE_PAGE_BREAK);
				pageWriter.addRemainingPagePara();
				if (!pageHasContent)
				{
					pageWriter.writeEmptyPage();
				}
				if (fieldData != null)
				{
					fieldData.pageBreak(sectionStart);
				}
				if (!fromWriter)
				{
					setPageProperties(pageNumOn + 1);
				}
				pageWriter.writeExistingPageStartNewPage();
			}
			else if (!fromWriter)
			{
				setPageProperties(1);
			}
			pageNumOn++;
			pageHasContent = false;
			pageHasBodyContent = false;
			headersWritten = false;
			ElementSection sect = getPageSection();
			if (sect == null)
			{
				return;
			}
			Background background = sect.getCalculatedBackground();
			if (background != null && background.getPicInd() != null)
			{
				pageWriter.setBackgroundImage(defaultDPI, sect);
				pageHasContent = true;
			}
			writePageBorder(sect);
			if (!fromWriter)
			{
				writeHeadersAndFooters();
			}
		}

		/// <summary>Hands the writer the paper size, margins and background colour of the page to come.</summary>
		private void setPageProperties(int pageNum)
		{
			ElementSection sect = getPageSection();
			if (sect == null)
			{
				return;
			}
			RgbColor background = null;
			if (doc.getHeader().getBackground() != null)
			{
				background = doc.getHeader().getBackground().getRgbBackground(doc.getHeader().getTheme());
			}
			pageWriter.setPageProperties(sect.getPaperWidth().getValue(), sect.getPaperHeight().getValue(), sect.getMarginLeft(pageNum), sect.getMarginRight(pageNum), sect.getMarginTop(), sect.getMarginBottom(), background);
		}

		/// <summary>The headers and footers of a section; a slot it leaves empty keeps the one before.</summary>
		private void setHeaders(ElementSection sect)
		{
			for (int i = 0; i < NUM_HEADERS; i++)
			{
				PageHeader hdr = sect.getHeader(i);
				if (hdr != null && hdr.exists())
				{
					headers[i] = hdr;
				}
			}
		}

		/// <summary>
		/// Writes the header and the footer of the page being written, once a page. A render extent
		/// with bit 2 leaves them out.
		/// </summary>
		protected internal virtual void writeHeadersAndFooters()
		{
			if (headersWritten)
			{
				return;
			}
			headersWritten = true;
			ElementSection sect = getPageSection();
			if (sect == null || (proc.getRenderExtent() & 2) != 0)
			{
				return;
			}
			bool firstPage = fieldData == null || fieldData.isSectionFirstPage();
			writeHeader(sect, sect.getIndex(pageNumOn, false, firstPage), false);
			writeHeader(sect, sect.getIndex(pageNumOn, true, firstPage), true);
		}

		/// <summary>
		/// Writes one header or footer on the page: its body is walked again for each page, with the
		/// page fields in it set to this page, and the state of the main text kept aside meanwhile.
		/// </summary>
		private void writeHeader(ElementSection sect, int ind, bool footer)
		{
			PageHeader hdr = headers[ind];
			if (hdr == null || !hdr.exists())
			{
				return;
			}
			LineState saved = lineState;
			lineState = new LineState();
			ArrayList savedMarks = pendingMarks;
			pendingMarks = new ArrayList();
			bool wasHeader = inHeader;
			bool wasFooter = inFooter;
			int savedSkip = skipType;
			int savedSkipEnd = skipEndType;
			int savedSkipDepth = skipDepth;
			skipType = -1;
			inHeader = !footer;
			inFooter = footer;
			saveState();
			nestedWalks++;
			try
			{
				new OutputDirector(hdr.getBody(), this, sect).buildNoEof(true);
				flushLine(LINE_LAST);
			}
			finally
			{
				nestedWalks--;
				restoreState();
				inHeader = wasHeader;
				inFooter = wasFooter;
				skipType = savedSkip;
				skipEndType = savedSkipEnd;
				skipDepth = savedSkipDepth;
				pendingMarks = savedMarks;
				lineState = saved;
			}
		}

		/// <summary>
		/// Leaves out what is not written where it stands: the headers and footers in the main walk
		/// (they are written on each page), the footnotes (not laid out), the fallback of alternate
		/// content (the choice is written) and the text of a form field written as a field.
		/// </summary>
		public override bool build(Element elem)
		{
			int type = elem.getType();
			if (skipType >= 0)
			{
				if (type == skipType)
				{
					skipDepth++;
				}
				else if (type == skipEndType && --skipDepth == 0)
				{
					skipType = -1;
				}
				return false;
			}
			switch (type)
			{
				case TYPE_HEADER:
					startSkip(TYPE_HEADER, TYPE_HEADER_END);
					return false;
				case TYPE_FOOTNOTES_DOC:
					startSkip(TYPE_FOOTNOTES_DOC, TYPE_FOOTNOTES_DOC_END);
					return false;
				case TYPE_FALLBACK:
					startSkip(TYPE_FALLBACK, TYPE_FALLBACK_END);
					return false;
			}
			return true;
		}

		/// <summary>Skips what follows up to and with the element that ends the one just met.</summary>
		private void startSkip(int type, int endType)
		{
			skipType = type;
			skipEndType = endType;
			skipDepth = 1;
		}

		/// <summary>
		/// A section starts: the pages layout gave its start (none for a continuous section, two to
		/// land on an even or odd page) are started, the first ones blank.
		/// </summary>
		public override void buildSection(ElementSection elem)
		{
			flushLine(LINE_LAST);
			ensurePage();
			int breaks = elem.getNumPageBreaksOutput();
			sectOn = elem;
			setHeaders(elem);
			if (fieldData != null)
			{
				fieldData.sectionBreak(elem, breaks != 0 ? -1 : 0);
			}
			if (breaks <= 0)
			{
				return;
			}
			sectPage = elem;
			for (int i = 0; i < breaks; i++)
			{
				newPage(i < breaks - 1, true, false);
			}
		}

		/// <summary>A sheet of a workbook: each sheet after the first starts a page.</summary>
		public override void buildWorksheet(ElementWorksheet elem)
		{
			flushLine(LINE_LAST);
			sectOn = elem;
			sectPage = elem;
			if (sheetsSeen++ == 0)
			{
				ensurePage();
				return;
			}
			ensurePage();
			newPage(false, true, false);
		}

		/// <summary>A page break of the main text starts the next page; any break ends the line.</summary>
		public override void buildBreak(ElementBreak elem)
		{
			if (inHeader || inFooter)
			{
				return;
			}
			if (elem.isPageBreak())
			{
				ensurePage();
				flushLine(LINE_PAGE_BREAK);
				newPage(false, false, false);
			}
			else if (elem.isColumnBreak())
			{
				flushLine(LINE_PAGE_BREAK);
			}
		}

		/// <summary>
		/// A paragraph starts its first line: its shading, borders and bullet are written, and the
		/// bookmarks before it are put at its top.
		/// </summary>
		public override void buildPara(ElementPara elem, ElementChar nextChar)
		{
			flushLine(LINE_LAST);
			ensurePage();
			LineState ls = lineState;
			ls.paraOn = elem;
			ls.lineOn = elem;
			ls.charOn = null;
			ls.lineChar = nextChar != null ? nextChar : paraRunProps(elem);
			ls.buffer = new ArrayList();
			writePendingMarks(elem);
			writeParaDecoration(elem);
			addBullet(elem);
		}

		/// <summary>The run properties of a paragraph's text before its first run properties.</summary>
		private ElementChar paraRunProps(ElementPara para)
		{
			ElementChar chr = para.getInitialRunProps();
			return chr != null ? chr : doc.getHeader().getCharProps();
		}

		/// <summary>A line end: the line before it is written and it starts the next one.</summary>
		public override void buildEoln(ElementEoln elem)
		{
			if (lineState.lineOn == null)
			{
				return;
			}
			flushLine(elem.getBreak() == 2 ? wrappedMode() : LINE_HARD_BREAK);
			lineState.lineOn = elem;
		}

		public override void buildParaEnd(ElementParaEnd elem)
		{
			flushLine(isDistributed() ? LINE_DISTRIBUTED_LAST : LINE_LAST);
			lineState.paraOn = null;
			lineState.lineOn = null;
			lineState.charOn = null;
		}

		private int wrappedMode()
		{
			return isDistributed() ? LINE_DISTRIBUTED : LINE_WRAPPED;
		}

		/// <summary>True when the paragraph of the line spreads even its last line (distributed alignment).</summary>
		private bool isDistributed()
		{
			ElementPara para = lineState.paraOn;
			if (para == null || para.getProps() == null || para.getProps().getCalculatedAlignment() == null)
			{
				return false;
			}
			char align = para.getProps().getCalculatedAlignment().getValue();
			return align == HorzAlignProperty.ALIGN_HORZ_DISTRIBUTE || align == HorzAlignProperty.ALIGN_HORZ_THAI_DISTRIBUTE;
		}

		/// <summary>
		/// Writes the line gathered, in the way mode says its alignment applies, and starts the next
		/// one with the run properties in force. A line with no text or tab is handed on empty (the
		/// writer still learns which paragraph it is in).
		/// </summary>
		protected internal virtual void flushLine(int mode)
		{
			LineState ls = lineState;
			if (ls.lineOn == null || ls.paraOn == null)
			{
				ls.buffer = new ArrayList();
				return;
			}
			ensurePage();
			ArrayList elements = ls.buffer;
			bool visible = false;
			for (int i = 0; i < elements.size(); i++)
			{
				object el = elements.get(i);
				if (el is ElementDisplay || el is ElementTab)
				{
					visible = true;
					break;
				}
			}
			if (!visible)
			{
				elements = new ArrayList();
			}
			ElementCell cell = isTable() ? getCell() : null;
			ElementRow row = isTable() ? getRow() : null;
			ElementTable table = isTable() ? getTable() : null;
			ElementChar chrStart = ls.lineChar != null ? ls.lineChar : paraRunProps(ls.paraOn);
			pageWriter.writeLineBuffer(elements, getPageSection(), ls.markOn, getCrop(), ls.paraOn, ls.lineOn, chrStart, mode, 0f, cell, row, table, inHeader, inFooter);
			if (visible)
			{
				contentWritten();
			}
			ls.buffer = new ArrayList();
			if (ls.charOn != null)
			{
				ls.lineChar = ls.charOn;
			}
		}

		/// <summary>The region text and pictures are cut to: that of the cell they are in, if any.</summary>
		protected internal virtual RectangleInt getCrop()
		{
			if (!isTable() || getCell() == null)
			{
				return null;
			}
			return getCell().getCrop();
		}

		private void contentWritten()
		{
			pageHasContent = true;
			if (!inHeader && !inFooter)
			{
				pageHasBodyContent = true;
			}
		}

		public override void buildChar(ElementChar elem)
		{
			lineState.charOn = elem;
			if (lineState.lineOn != null)
			{
				lineState.buffer.add(elem);
			}
		}

		/// <summary>Text of a line; displayed elements other than text go to the writer as text.</summary>
		public override void buildText(ElementDisplay ed)
		{
			if (lineState.lineOn == null)
			{
				return;
			}
			lineState.buffer.add(ed is ElementText ? ed : new ElementText(ed));
		}

		public override void buildTab(ElementTab elem)
		{
			if (lineState.lineOn != null)
			{
				lineState.buffer.add(elem);
			}
		}

		/// <summary>
		/// A soft hyphen shows (as a hyphen) only where layout broke the line at it, a non-breaking
		/// hyphen always; other symbols show nothing.
		/// </summary>
		public override void buildSymbol(ElementSymbol elem)
		{
			int symbol = elem.getSymbol();
			if (symbol == 1 && !elem.isDisplay())
			{
				return;
			}
			if (symbol != 1 && symbol != 2)
			{
				return;
			}
			ElementText text = new ElementText(elem);
			text.setText("-");
			buildText(text);
		}

		public override void buildLink(ElementLink elem)
		{
			lineState.linkOn = elem;
			if (lineState.lineOn != null)
			{
				lineState.buffer.add(elem);
			}
		}

		public override void buildLinkEnd(ElementLinkEnd elem)
		{
			lineState.linkOn = null;
			if (lineState.lineOn != null)
			{
				lineState.buffer.add(elem);
			}
		}

		/// <summary>
		/// A bookmark goes at the top of the line it is in (or of the next paragraph); a heading that
		/// a table of contents lists gets its entry in the outline at its level.
		/// </summary>
		public override void buildMark(ElementMark elem)
		{
			lineState.markOn = elem;
			if (inHeader || inFooter)
			{
				return;
			}
			if (lineState.lineOn == null)
			{
				pendingMarks.add(elem);
				return;
			}
			ElementLine line = lineState.lineOn;
			writeMark(elem, markX(lineState.paraOn), line.getBaseline() - line.getLineAscent());
		}

		public override void buildMarkEnd(ElementMarkEnd elem)
		{
			lineState.markOn = null;
		}

		private int markX(ElementPara para)
		{
			if (para != null && para.getRect() != null)
			{
				return para.getRect().getX();
			}
			return getPageSection().getMarginLeft(pageNumOn);
		}

		private void writePendingMarks(ElementPara para)
		{
			if (pendingMarks.isEmpty() || inHeader || inFooter)
			{
				return;
			}
			int y = para.getRect() != null ? para.getRect().getY() : para.getBaseline() - para.getLineAscent();
			for (int i = 0; i < pendingMarks.size(); i++)
			{
				writeMark((ElementMark)pendingMarks.get(i), markX(para), y);
			}
			pendingMarks.clear();
		}

		private void writeMark(ElementMark mark, int x, int y)
		{
			ensurePage();
			string[] tocText = mark.getTocLevel() > 0 && mark.getText() != null ? new string[] { mark.getText() } : new string[0];
			pageWriter.writeBookmark(mark, x, y, 0, tocText);
		}

		/// <summary>
		/// The first line of a list paragraph starts with its bullet or number, at the place layout
		/// gave it, in the run properties of the list level; the text after it goes on in its own.
		/// </summary>
		private void addBullet(ElementPara para)
		{
			// Only the first paragraph of a list item has a bullet; layout set it (a paragraph's own is "*" until then).
			string bullet = para.getBullet();
			if (para.getProps() == null || !para.getProps().isList() || !para.isNumberingHead() || bullet == null || java.lang.String.instancehelper_length(bullet) == 0)
			{
				return;
			}
			ElementChar bulletChar = para.getProps() != null ? para.getProps().getBulletRunProps() : null;
			if (bulletChar == null)
			{
				bulletChar = lineState.lineChar;
			}
			ElementText text = new ElementText(bullet);
			int width = pageWriter.getTextWidth(bulletChar, bullet);
			text.setXPos(para.getBulletX());
			text.setYPos(para.getBaseline());
			text.setWidth(width);
			text.setRightEdge(para.getBulletX() + width);
			lineState.buffer.add(bulletChar);
			lineState.buffer.add(text);
			if (lineState.lineChar != null)
			{
				lineState.buffer.add(lineState.lineChar);
			}
		}

		/// <summary>
		/// The shading and borders of a paragraph, around its text at the space each border asks.
		/// A border of the sides stops where the next paragraph goes on in the same box (same
		/// borders): there the border between them is drawn, if any.
		/// </summary>
		private void writeParaDecoration(ElementPara para)
		{
			RectangleInt rect = para.getRect();
			ElementParaProps props = para.getProps();
			if (rect == null || props == null)
			{
				return;
			}
			BorderProperty borders = props.getCalculatedBorder();
			bool joinPrev = borders != null && para.getPrev() is ElementPara && para.matchingBorders((ElementPara)para.getPrev());
			bool joinNext = borders != null && para.getNext() is ElementPara && para.matchingBorders((ElementPara)para.getNext());
			int left = rect.getX() - borderSpace(borders == null ? null : borders.getLeft());
			int right = rect.getRight() + borderSpace(borders == null ? null : borders.getRight());
			int top = rect.getY() - (joinPrev ? 0 : borderSpace(borders == null ? null : borders.getTop()));
			int bottom = rect.getBottom() + (joinNext ? 0 : borderSpace(borders == null ? null : borders.getBottom()));

			Background background = props.getCalculatedBackground();
			if (background != null && !background.isNull())
			{
				fill(background, left, top, right - left, bottom - top);
			}
			if (borders == null)
			{
				return;
			}
			if (!joinPrev)
			{
				drawBorder(borders.getTop(), left, top, right, top);
			}
			if (joinNext)
			{
				drawBorder(borders.getBetween(), left, bottom, right, bottom);
			}
			else
			{
				drawBorder(borders.getBottom(), left, bottom, right, bottom);
			}
			drawBorder(borders.getLeft(), left, top, left, bottom);
			drawBorder(borders.getRight(), right, top, right, bottom);
		}

		/// <summary>The distance of a border from the text, in twips (it is given in points).</summary>
		private static int borderSpace(Border border)
		{
			if (border == null || border.isNil() || border.getSpace() == null)
			{
				return 0;
			}
			return border.getSpace().intValue() * 20;
		}

		/// <summary>Fills a rectangle given in twips with the solid colour of a background.</summary>
		protected internal virtual void fill(Background background, int x, int y, int width, int height)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			// A fill with no background colour (a pattern colour alone) shows its pattern colour.
			Theme theme = doc.getHeader().getTheme();
			RgbColor color = background.getColorBackground() != null ? background.getAsSolidColor(theme, null) : background.getRgbPattern(theme);
			if (color == null)
			{
				return;
			}
			ensurePage();
			pageWriter.fillBackground(x / 20f, (getHeight() - (y + height)) / 20f, width / 20f, height / 20f, color.getRed(), color.getGreen(), color.getBlue());
			contentWritten();
		}

		/// <summary>
		/// Draws one side of a border as a line from (x1, y1) to (x2, y2) in twips: its width,
		/// colour and dashes; a double border is two lines of the width with its width between.
		/// A nil or none border draws nothing.
		/// </summary>
		protected internal virtual void drawBorder(Border border, int x1, int y1, int x2, int y2)
		{
			if (border == null || border.isNil())
			{
				return;
			}
			ensurePage();
			float width = java.lang.Math.max(border.getWidthTwips(), 1) / 20f;
			RgbColor color = null;
			if (border.getColor() != null)
			{
				color = border.getColor().getRgbColor(doc.getHeader().getTheme(), null);
			}
			if (color == null)
			{
				color = RgbColor.black;
			}
			pageWriter.startPath();
			pageWriter.setLineWidth(width);
			pageWriter.setRGBColorStroke(color.getRed(), color.getGreen(), color.getBlue());
			bool dashed = setDash(border.getType(), width);
			if (border.getType() == Border.type_double)
			{
				// the two lines lie one width to each side of the border's middle
				int off = border.getWidthTwips();
				bool horz = y1 == y2;
				strokeLine(x1 - (horz ? 0 : off), y1 - (horz ? off : 0), x2 - (horz ? 0 : off), y2 - (horz ? off : 0));
				strokeLine(x1 + (horz ? 0 : off), y1 + (horz ? off : 0), x2 + (horz ? 0 : off), y2 + (horz ? off : 0));
			}
			else
			{
				strokeLine(x1, y1, x2, y2);
			}
			if (dashed)
			{
				pageWriter.setLineDashOff();
			}
			pageWriter.endPath();
			contentWritten();
		}

		private void strokeLine(int x1, int y1, int x2, int y2)
		{
			int height = getHeight();
			pageWriter.moveTo(x1 / 20f, (height - y1) / 20f);
			pageWriter.lineTo(x2 / 20f, (height - y2) / 20f);
			pageWriter.stroke();
		}

		/// <summary>The dash pattern of a border type (in points); false for a solid line.</summary>
		private bool setDash(int type, float width)
		{
			switch (type)
			{
				case Border.type_dotted:
					pageWriter.setLineDash(width, width, 0f);
					return true;
				case Border.type_dashed:
				case Border.type_mediumDashed:
					pageWriter.setLineDash(width * 4f, width * 3f, 0f);
					return true;
				case Border.type_dashSmallGap:
					pageWriter.setLineDash(width * 4f, width, 0f);
					return true;
				case Border.type_dotDash:
				case Border.type_dotDotDash:
				case Border.type_dashDotStroked:
				case Border.type_mediumDashDot:
				case Border.type_mediumDashDotDot:
				case Border.type_slantDashDot:
					pageWriter.setLineDash(width * 3f, width * 2f, 0f);
					return true;
			}
			return false;
		}

		/// <summary>
		/// The border of the page, on the pages it is shown on: at its space (in points) from the
		/// edge of the paper, or from the text when it is measured from the text.
		/// </summary>
		private void writePageBorder(ElementSection sect)
		{
			BorderProperty borders = sect.getCalculatedBorder();
			if (borders == null)
			{
				return;
			}
			bool first = fieldData == null || fieldData.isSectionFirstPage();
			string display = borders.getDisplay();
			if ((BorderProperty.DISPLAY_FIRST_PAGE == display && !first) || (BorderProperty.DISPLAY_NOT_FIRST_PAGE == display && first))
			{
				return;
			}
			int width = sect.getPaperWidth().getValue();
			int height = sect.getPaperHeight().getValue();
			int left, top, right, bottom;
			if (BorderProperty.OFFSET_FROM_TEXT == borders.getOffsetFrom())
			{
				left = sect.getMarginLeft(pageNumOn) - borderSpace(borders.getLeft());
				top = sect.getMarginTop() - borderSpace(borders.getTop());
				right = width - sect.getMarginRight(pageNumOn) + borderSpace(borders.getRight());
				bottom = height - sect.getMarginBottom() + borderSpace(borders.getBottom());
			}
			else
			{
				left = borderSpace(borders.getLeft());
				top = borderSpace(borders.getTop());
				right = width - borderSpace(borders.getRight());
				bottom = height - borderSpace(borders.getBottom());
			}
			drawBorder(borders.getTop(), left, top, right, top);
			drawBorder(borders.getBottom(), left, bottom, right, bottom);
			drawBorder(borders.getLeft(), left, top, left, bottom);
			drawBorder(borders.getRight(), right, top, right, bottom);
		}

		/// <summary>
		/// A field of a header or footer that changes from page to page (page number, number of
		/// pages...) shows this page's value; a form field becomes a field of the output where the
		/// writer has them.
		/// </summary>
		public override void buildField(ElementField elem)
		{
			if ((inHeader || inFooter) && fieldData != null && elem.isDynamic())
			{
				elem.setResult(fieldData, lineState.charOn != null ? lineState.charOn : lineState.lineChar, doc);
			}
			if (writeForm(elem))
			{
				startSkip(TYPE_FIELD, TYPE_FIELD_END);
			}
		}

		/// <summary>
		/// A content control in the text of a line that takes a value (check box, list, plain text)
		/// is a form field; a rich text or block content control is content.
		/// </summary>
		public override void buildContentControl(ElementContentControl elem)
		{
			if (elem.getMode() != ElementContentControlBase.MODE_INLINE)
			{
				return;
			}
			if (elem is IElementFormText && ((IElementFormText)elem).getTextFormat() != IElementFormText.__Fields.FORMAT_TEXT)
			{
				return;
			}
			if (writeForm(elem))
			{
				startSkip(TYPE_CONTENT_CONTROL, TYPE_CONTENT_CONTROL_END);
			}
		}

		/// <summary>
		/// Writes a form element (check box, list, text) as a field of the output over the place of
		/// its text, when the writer has fields and the form is in the text of a page.
		/// </summary>
		/// <returns> true when written (its text is then not written). </returns>
		protected internal virtual bool writeForm(Element elem)
		{
			if (!(elem is IElementForm) || inHeader || inFooter || !pageWriter.hasForms())
			{
				return false;
			}
			IElementForm form = (IElementForm)elem;
			RectangleInt extent = form.getExtent(lineState.lineOn);
			if (extent == null)
			{
				return false;
			}
			ensurePage();
			ElementChar chr = lineState.charOn != null ? lineState.charOn : lineState.lineChar;
			if (form is IElementFormCheckBox)
			{
				pageWriter.writeCheckBox(extent, (IElementFormCheckBox)form);
			}
			else if (form is IElementFormDropDown)
			{
				IElementFormDropDown list = (IElementFormDropDown)form;
				string[] choices = list.getListEntries() != null ? list.getListEntries() : new string[0];
				int selected = list.getIndexResult() >= 0 ? list.getIndexResult() : list.getIndexDefault();
				string defaultText = list.isListOnly() ? null : list.getDefaultTextValue();
				pageWriter.writeList(extent, form.getName(), selected, choices, defaultText, form.isEnabled(), chr);
			}
			else if (form is IElementFormText)
			{
				string text = elem is ElementField ? ((ElementField)elem).getAllText() : null;
				if (text == null || java.lang.String.instancehelper_length(text) == 0)
				{
					text = ((IElementFormText)form).getDefaultText();
				}
				// a box taller than two lines takes more than one line of text
				bool multiLine = elem is ElementContentControlPlainText ? ((ElementContentControlPlainText)elem).isMultiLine() : lineState.lineOn != null && extent.getHeight() > 2 * lineState.lineOn.getLineHeight();
				pageWriter.writeTextBox(extent, lineState.paraOn != null ? lineState.paraOn.getProps() : null, chr, form.getName(), text, multiLine, form.isEnabled());
			}
			else
			{
				return false;
			}
			contentWritten();
			return true;
		}

		/// <summary>A picture, at the place layout gave it; one behind the text goes under it.</summary>
		public override void buildPict(ElementPict elem)
		{
			ensurePage();
			int level = elem.getBehindDoc() != null && elem.getBehindDoc().getValue() ? -1 : 0;
			pageWriter.writePict(elem.getHeight(), getCrop(), elem, defaultDPI, lineState.linkOn, level, inHeader, inFooter);
			contentWritten();
		}

		/// <summary>A shape is drawn; the text in it is written as the text of a page.</summary>
		public override void buildShape(ElementShape elem)
		{
			ensurePage();
			pageWriter.writeShape(elem, doc.getHeader().getTheme(), inHeader, inFooter);
			contentWritten();
			pushLine();
		}

		public override void buildShapeEnd(ElementShapeEnd elem)
		{
			popLine();
		}

		/// <summary>A text box: its frame (background and border), then its text.</summary>
		public override void buildTextbox(ElementTextbox elem)
		{
			ensurePage();
			RectangleInt rect = elem.getBlockPosition();
			if (rect != null)
			{
				Background background = elem.getBackground();
				if (background != null && !background.isNull())
				{
					fill(background, rect.getX(), rect.getY(), rect.getWidth(), rect.getHeight());
				}
				Border border = elem.getBorder();
				if (border != null && !border.isNil())
				{
					drawBorder(border, rect.getX(), rect.getY(), rect.getRight(), rect.getY());
					drawBorder(border, rect.getX(), rect.getBottom(), rect.getRight(), rect.getBottom());
					drawBorder(border, rect.getX(), rect.getY(), rect.getX(), rect.getBottom());
					drawBorder(border, rect.getRight(), rect.getY(), rect.getRight(), rect.getBottom());
				}
			}
			pushLine();
		}

		public override void buildTextboxEnd(ElementTextboxEnd elem)
		{
			popLine();
		}

		/// <summary>The line of the paragraph a text box or shape stands in waits while their text is written.</summary>
		private void pushLine()
		{
			lineStates.add(lineState);
			LineState inner = new LineState();
			inner.linkOn = lineState.linkOn;
			lineState = inner;
		}

		private void popLine()
		{
			flushLine(LINE_LAST);
			if (!lineStates.isEmpty())
			{
				lineState = (LineState)lineStates.removeLast();
			}
		}

		public override void buildTable(ElementTable elem)
		{
			flushLine(LINE_LAST);
			ensurePage();
		}

		/// <summary>
		/// A cell's shading is filled before its text; a cell that goes on a merge with the cell
		/// above is part of that cell's rectangle and draws nothing of its own.
		/// </summary>
		public override void buildCell(ElementCell elem)
		{
			RectangleInt rect = elem.getRect();
			if (rect == null || elem.getProps() == null || elem.isChildVertMerged())
			{
				return;
			}
			Background background = elem.getProps().getCalculatedBackground();
			if (background != null && !background.isNull())
			{
				fill(background, rect.getX(), rect.getY(), rect.getWidth(), rect.getHeight());
			}
		}

		/// <summary>A cell's borders are drawn when it ends, over its text.</summary>
		public override void buildCellEnd(ElementCellEnd elem)
		{
			flushLine(LINE_LAST);
			ElementCell cell = getCell();
			if (cell == null || cell.getRect() == null || cell.getProps() == null || cell.isChildVertMerged())
			{
				return;
			}
			BorderProperty borders = cell.getProps().getCalculatedBorder();
			if (borders == null)
			{
				return;
			}
			RectangleInt rect = cell.getRect();
			drawBorder(borders.getTop(), rect.getX(), rect.getY(), rect.getRight(), rect.getY());
			drawBorder(borders.getBottom(), rect.getX(), rect.getBottom(), rect.getRight(), rect.getBottom());
			drawBorder(borders.getLeft(), rect.getX(), rect.getY(), rect.getX(), rect.getBottom());
			drawBorder(borders.getRight(), rect.getRight(), rect.getY(), rect.getRight(), rect.getBottom());
		}

		public override void buildTableEnd(ElementTableEnd elem)
		{
			flushLine(LINE_LAST);
		}

		/// <summary>
		/// The pages of an embedded PDF: the first goes on the page open when nothing is on it yet,
		/// each other on a page of its own with the header and footer.
		/// </summary>
		public override void buildPdf(ElementPdf elem)
		{
			flushLine(LINE_LAST);
			base.buildPdf(elem);
			bool insertNewPage = pageNumOn > 0 && pageHasBodyContent;
			if (pageNumOn > 0 && !insertNewPage)
			{
				headersWritten = true;
			}
			pageWriter.writePdf(elem, getPageSection(), insertNewPage, new HeaderFooterWriter(this));
			contentWritten();
		}

		/// <summary>
		/// The document is done: what is left is written, a document with nothing in it is one
		/// blank page, the data attachment is added and the writer closes the document. A walk of a
		/// header or footer ends without it.
		/// </summary>
		public override void close()
		{
			if (nestedWalks > 0 || closed)
			{
				return;
			}
			closed = true;
			flushLine(LINE_LAST);
			ensurePage();
			if (!pageHasContent)
			{
				pageWriter.writeEmptyPage();
			}
			pageWriter.addRemainingPagePara();
			pageWriter.writeContentToStream();
			pageWriter.writeDataAttatchment(proc);
			if (pageWriter.isPdfUA())
			{
				pageWriter.fixPdfUaPageAnnotations();
			}
			pageWriter.closeDocument();
		}

		public override void buildEof()
		{
			close();
			base.buildEof();
		}

		/// <summary>The state of the line being gathered.</summary>
		private sealed class LineState : java.lang.Object
		{
			internal ElementPara paraOn;

			internal ElementLine lineOn;

			/// <summary>The run properties last met, and those in force at the start of the line.</summary>
			internal ElementChar charOn;

			internal ElementChar lineChar;

			internal ElementLink linkOn;

			internal ElementMark markOn;

			internal ArrayList buffer = new ArrayList();
		}

		/// <summary>Writes the header and footer of the page a writer started (for a page of an embedded PDF).</summary>
		private sealed class HeaderFooterWriter : java.lang.Object, Runnable
		{
			private readonly PageOutputBuilder outer;

			internal HeaderFooterWriter(PageOutputBuilder outer)
			{
				this.outer = outer;
			}

			public void run()
			{
				outer.writeHeadersAndFooters();
			}
		}
	}
}
