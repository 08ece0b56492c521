using IKVM.Attributes;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.format
{
	/// <summary>
	/// The builder of the page outputs (PDF, images, PostScript, Graphics2D, the printer). It walks a
	/// laid-out document: each paragraph (and each line break layout put in it) starts a line, whose
	/// chars, texts, tabs and symbols it gathers and hands to the page writer as one line buffer,
	/// with the line's paragraph, section, cell, row and table. Sections set the page properties,
	/// paragraphs on a later page than the one open start a new page, and pictures, shapes,
	/// bookmarks, cell backgrounds and borders go to the writer as they come.
	/// </summary>
	public class PageOutputBuilder : OutputBuilder
	{
		protected internal IPageWriter pageWriter;

		/// <summary>The page being written (0 before the first one starts).</summary>
		protected internal int pageNumOn;

		/// <summary>The section in force; it gives the page size and margins.</summary>
		protected internal ElementSection sectOn;

		protected internal ElementPara currentPara;

		protected internal ElementLine lineOn;

		protected internal ElementChar charOn;

		protected internal ElementMark markOn;

		protected internal ElementLink linkOn;

		protected internal int tocOn;

		protected internal bool inHeader;

		protected internal bool inFooter;

		protected internal int defaultDPI = 96;

		/// <summary>The elements of the line being gathered.</summary>
		private java.util.ArrayList lineBuffer = new java.util.ArrayList();

		/// <summary>The char in force when the line started; the text before its first char uses it.</summary>
		private ElementChar lineStartChar;

		private bool pageOpen;

		private int lastPageNum = -1;

		public PageOutputBuilder(Document doc, ProcessReport proc, IPageWriter pageWriter) : base(proc, doc)
		{
			this.pageWriter = pageWriter;
			pageWriter.setParent(this);
			sectOn = doc.getHeader().getSection();
		}

		public virtual IPageWriter getPageWriter()
		{
			return pageWriter;
		}

		protected internal override bool isPageOriented()
		{
			return true;
		}

		/// <summary>The section that sizes the page being written.</summary>
		public virtual ElementSection getPageSection()
		{
			return sectOn != null ? sectOn : doc.getHeader().getSection();
		}

		public virtual int getPageNumOn()
		{
			return pageNumOn;
		}

		private void setPageProperties()
		{
			ElementSection sect = getPageSection();
			RgbColor background = null;
			if (doc.getHeader().getBackground() != null)
			{
				background = doc.getHeader().getBackground().getRgbBackground(doc.getHeader().getTheme());
			}
			pageWriter.setPageProperties(sect.getPaperWidth().getValue(), sect.getPaperHeight().getValue(), sect.getMarginLeft(), sect.getMarginRight(), sect.getMarginTop(), sect.getMarginBottom(), background);
		}

		public virtual void newPage(bool emptyPage, bool sectionBreak, bool fromWriter)
		{
			newPage(emptyPage, sectionBreak, fromWriter, true);
		}

		/// <summary>
		/// Ends the page open (with the line being gathered) and starts the next one, sized by the
		/// section in force. An empty page is written as such.
		/// </summary>
		public virtual void newPage(bool emptyPage, bool sectionBreak, bool fromWriter, bool background)
		{
			flushLine();
			if (pageOpen)
			{
				pageWriter.addRemainingPagePara();
			}
			setPageProperties();
			pageWriter.writeExistingPageStartNewPage();
			pageOpen = true;
			pageNumOn++;
			if (background)
			{
				pageWriter.setBackgroundImage(defaultDPI, getPageSection());
			}
			if (emptyPage)
			{
				pageWriter.writeEmptyPage();
			}
		}

		private void ensurePage()
		{
			if (!pageOpen)
			{
				newPage(false, false, false, true);
			}
		}

		public override void buildSection(ElementSection elem)
		{
			flushLine();
			bool first = sectOn == null || !pageOpen;
			sectOn = elem;
			if (!first)
			{
				newPage(false, true, false, true);
			}
		}

		public override void buildHeader(ElementHeader elem)
		{
			flushLine();
			inHeader = true;
		}

		public override void buildHeaderEnd(ElementHeaderEnd elem)
		{
			flushLine();
			inHeader = false;
			inFooter = false;
		}

		/// <summary>
		/// A paragraph starts its first line; one that layout put on a later page than the one
		/// open starts that page.
		/// </summary>
		public override void buildPara(ElementPara elem, ElementChar nextChar)
		{
			flushLine();
			int pageNum = elem.getPageNum();
			if (!pageOpen)
			{
				ensurePage();
				lastPageNum = pageNum;
			}
			else if (pageNum > lastPageNum && lastPageNum >= 0 && !inHeader && !isTable())
			{
				newPage(false, false, false, true);
				lastPageNum = pageNum;
			}
			else if (lastPageNum < 0)
			{
				lastPageNum = pageNum;
			}
			currentPara = elem;
			startLine(elem, nextChar);
		}

		/// <summary>A line break layout made: the line before it is drawn and the next one starts.</summary>
		public override void buildEoln(ElementEoln elem)
		{
			flushLine();
			startLine(elem, charOn);
		}

		public override void buildParaEnd(ElementParaEnd elem)
		{
			flushLine();
			lineOn = null;
		}

		private void startLine(ElementLine line, ElementChar chr)
		{
			lineOn = line;
			lineStartChar = chr != null ? chr : charOn;
			lineBuffer = new java.util.ArrayList();
		}

		/// <summary>Draws the line gathered so far, if any.</summary>
		protected internal virtual void flushLine()
		{
			if (lineOn == null || lineBuffer.isEmpty() || currentPara == null)
			{
				lineBuffer = new java.util.ArrayList();
				return;
			}
			ensurePage();
			ElementChar chrStart = lineStartChar != null ? lineStartChar : new ElementChar();
			RectangleInt crop = null;
			ElementCell cell = isTable() ? getCell() : null;
			ElementRow row = isTable() ? getRow() : null;
			ElementTable table = isTable() ? getTable() : null;
			pageWriter.writeLineBuffer(lineBuffer, getPageSection(), markOn, crop, currentPara, lineOn, chrStart, 0, 0f, cell, row, table, inHeader, inFooter);
			lineBuffer = new java.util.ArrayList();
			lineStartChar = charOn;
		}

		public override void buildChar(ElementChar elem)
		{
			charOn = elem;
			if (lineOn != null)
			{
				lineBuffer.add(elem);
			}
		}

		public override void buildText(ElementDisplay ed)
		{
			if (lineOn == null)
			{
				return;
			}
			lineBuffer.add(ed);
		}

		public override void buildTab(ElementTab elem)
		{
			if (lineOn != null)
			{
				lineBuffer.add(elem);
			}
		}

		public override void buildSymbol(ElementSymbol elem)
		{
			if (lineOn != null)
			{
				lineBuffer.add(elem);
			}
		}

		public override void buildBreak(ElementBreak elem)
		{
			flushLine();
		}

		public override void buildMark(ElementMark elem)
		{
			markOn = elem;
			ensurePage();
			// a bookmark stands at the top of the line it is in, at the left of the text
			int x = getPageSection().getMarginLeft();
			int y = lineOn != null ? lineOn.getBaseline() - lineOn.getLineAscent() : 0;
			pageWriter.writeBookmark(elem, x, y, tocOn, null);
		}

		public override void buildMarkEnd(ElementMarkEnd elem)
		{
			markOn = null;
		}

		public override void buildLink(ElementLink elem)
		{
			linkOn = elem;
		}

		public override void buildLinkEnd(ElementLinkEnd elem)
		{
			linkOn = null;
		}

		public override void buildPict(ElementPict elem)
		{
			ensurePage();
			pageWriter.writePict(getPageSection().getPaperHeight().getValue(), null, elem, defaultDPI, linkOn, 0, inHeader, inFooter);
		}

		public override void buildShape(ElementShape elem)
		{
			ensurePage();
			pageWriter.writeShape(elem, doc.getHeader().getTheme(), inHeader, inFooter);
		}

		public override void buildTable(ElementTable elem)
		{
			flushLine();
			ensurePage();
		}

		/// <summary>
		/// A cell's background is filled before its text is drawn; its borders are drawn when it
		/// ends.
		/// </summary>
		public override void buildCell(ElementCell elem)
		{
			flushLine();
			RectangleInt pos = elem.getRect();
			if (pos == null || elem.getProps() == null || elem.getProps().getCalculatedBackground() == null)
			{
				return;
			}
			RgbColor color = elem.getProps().getCalculatedBackground().getAsSolidColor(doc.getHeader().getTheme(), null);
			if (color == null)
			{
				return;
			}
			pageWriter.fillBackground(pos.getX(), pos.getY(), pos.getWidth(), pos.getHeight(), color.getRed(), color.getGreen(), color.getBlue());
		}

		public override void buildCellEnd(ElementCellEnd elem)
		{
			flushLine();
			ElementCell cell = elem.getCell();
			if (cell == null || cell.getRect() == null || cell.getProps() == null)
			{
				return;
			}
			BorderProperty borders = cell.getProps().getCalculatedBorder();
			if (borders == null)
			{
				return;
			}
			RectangleInt pos = cell.getRect();
			drawBorder(borders.getTop(), pos.getX(), pos.getY(), pos.getX() + pos.getWidth(), pos.getY());
			drawBorder(borders.getBottom(), pos.getX(), pos.getY() + pos.getHeight(), pos.getX() + pos.getWidth(), pos.getY() + pos.getHeight());
			drawBorder(borders.getLeft(), pos.getX(), pos.getY(), pos.getX(), pos.getY() + pos.getHeight());
			drawBorder(borders.getRight(), pos.getX() + pos.getWidth(), pos.getY(), pos.getX() + pos.getWidth(), pos.getY() + pos.getHeight());
		}

		/// <summary>One side of a border as a line (a nil or none border draws nothing).</summary>
		private void drawBorder(Border border, int x1, int y1, int x2, int y2)
		{
			if (border == null || border.isNil() || border.getWidthTwips() <= 0)
			{
				return;
			}
			RgbColor color = border.getColor() == null ? null : border.getColor().getRgbColor(doc.getHeader().getTheme(), null);
			pageWriter.startPath();
			pageWriter.setLineWidth(border.getWidthTwips());
			if (color != null)
			{
				pageWriter.setRGBColorStroke(color.getRed(), color.getGreen(), color.getBlue());
			}
			else
			{
				pageWriter.setRGBColorStroke(0, 0, 0);
			}
			pageWriter.moveTo(x1, y1);
			pageWriter.lineTo(x2, y2);
			pageWriter.stroke();
			pageWriter.endPath();
		}

		public override void buildTableEnd(ElementTableEnd elem)
		{
			flushLine();
		}

		public override void buildPdf(ElementPdf elem)
		{
			flushLine();
			base.buildPdf(elem);
			pageWriter.writePdf(elem, getPageSection(), pageOpen, null);
		}

		/// <summary>Draws what is left, ends the last page and closes the document.</summary>
		public override void buildEof()
		{
			flushLine();
			if (!pageOpen)
			{
				// a report with nothing in it is one empty page
				newPage(true, false, false, false);
			}
			pageWriter.addRemainingPagePara();
			pageWriter.writeContentToStream();
			pageWriter.writeDataAttatchment(proc);
			if (pageWriter.isPdfUA())
			{
				pageWriter.fixPdfUaPageAnnotations();
			}
			pageWriter.closeDocument();
			base.buildEof();
		}
	}
}
