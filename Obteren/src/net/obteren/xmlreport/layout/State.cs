using System;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using Math = java.lang.Math;

namespace net.obteren.xmlreport.layout
{
	public partial class State : java.lang.Object
	{
		private DocState docState = null;

		/// <summary>
		/// the paragraph, run (character properties) and table row being laid out, the previous
		/// paragraph, and the tab element the text is aligned to </summary>
		internal ElementPara paraOn;

		internal ElementPara prevPara;

		internal ElementChar charOn;

		internal ElementRow rowOn;

		internal ElementTab elemTabOn;

		private bool noTextBreak = false;

		private bool firstSheet = false;

		private int headerOn = 0;

		private bool emptyDocument = false;

		private int maxYPos = 0;

		/// <summary>
		/// if we found a tab, this is what it says </summary>
		internal TabAttributes tabOn;

		/// <summary>
		/// if we found a tab, this is the tab space we have left </summary>
		internal int tabSpace;

		internal ElementLine lineOn = null;

		/// <summary>
		/// if we have moved it to a new page, this has the old current paragraph </summary>
		internal ElementLine prevParaLastLine = null;

		/// <summary>
		/// when true we found a column break - needed for left bullet lists
		/// </summary>
		internal bool hasHardColumnBreak = false;

		/// <summary>
		/// Stack of element containers (tables, comments, page headers, etc.) we are in 
		/// </summary>
		internal Stack containerStack;

		/// <summary>
		/// which column we are on (0=1st column, 0xffff means not in columns) </summary>
		internal int colOn;

		/// <summary>
		/// max y position on each on the page </summary>
		internal int[] yMaxColumns;

		/// <summary>
		/// true if nothing output in this column </summary>
		internal bool emptyColumn;

		/// <summary>
		/// true if nothing output on this page </summary>
		internal bool emptyPage;

		/// <summary>
		/// if true (heading who's next para will push to page) ignore keep_with_next end
		/// </summary>
		internal bool keepWithIgnore = false;

		/// <summary>
		/// has actual text (not just a tab) been written in this paragraph? </summary>
		internal bool hasText;

		internal bool hasContent;

		/// <summary>
		/// current state of any text we are working with </summary>
		internal TEXT_STATE textState;

		internal sealed class TEXT_STATE : java.lang.Enum
		{
			public static readonly TEXT_STATE EMPTY_LINE = new TEXT_STATE("EMPTY_LINE", 0);
			public static readonly TEXT_STATE CAN_BREAK = new TEXT_STATE("CAN_BREAK", 1);
			public static readonly TEXT_STATE NOT_BREAK = new TEXT_STATE("NOT_BREAK", 2);

			private static readonly TEXT_STATE[] textStateArray = new TEXT_STATE[] {EMPTY_LINE, CAN_BREAK, NOT_BREAK};

			private TEXT_STATE(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static TEXT_STATE[] values()
			{
				return (TEXT_STATE[])textStateArray.Clone();
			}

			public static TEXT_STATE valueOf(string s)
			{
				return (TEXT_STATE)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<State.TEXT_STATE>.Value, s);
			}
		}

		///
		/// <summary>
		/// Set the current state of any text we are working with.
		/// </summary>
		/// <param name="newState"> the new state </param>
		internal virtual void setTextState(TEXT_STATE newState)
		{
			textState = newState;
		}

		/// <summary>
		/// left edge of element we are working on </summary>
		internal int leftEdge;

		/// <summary>
		/// right edge of element we are working on </summary>
		internal int rightEdge;

		/// <summary>
		/// current x position </summary>
		internal int xPos;

		/// <summary>
		/// current y position </summary>
		internal int yPos;

		/// <summary>
		/// max y position on the line we are working on </summary>
		internal int yMaxLineOn;

		/// <summary>
		/// bottom of page - cache calculation </summary>
		internal int yPosBottom;

		/// <summary>
		/// how many paragraph lines this page - applies if (widow/orphan control is on).
		/// </summary>
		internal int paraLinesThisPage;

		/// <summary>
		/// total number of paragraph lines - applies if (widow/orphan control is on).
		/// </summary>
		internal int paraLinesTotal;

		/// <summary>
		/// Create a new line and reset everything related. Note we do NOT reset
		/// anything related to the many-paragraph states.
		/// </summary>
		/// <param name="lineComplete"> If true, we have completed a paragraph line so we need to increase
		///             paraLinesThisPage. </param>
		internal virtual void newLine(bool lineComplete)
		{
			// paraLinesTotal always increases, but paraLinesThisPage only increases for a
			// completed line. The widow/orphan checks compare these two counts.
			int completed = lineComplete ? 1 : 0;

			tabOn = null;
			elemTabOn = null;
			tabSpace = 0;
			if (completed != 0)
			{
				paraLinesThisPage++;
			}
			paraLinesTotal++;
		}

		/// <summary>
		/// Create a new paragraph. Reset everything related.
		/// </summary>
		internal virtual void newParagraph()
		{
			setTextState(TEXT_STATE.EMPTY_LINE);
			State self = this;
			bool cleared = false;
			bool copy = cleared;
			hasContent = cleared;
			self.hasText = copy;
			paraLinesThisPage = 0;
			// The total starts at 1 because the new paragraph's first line is counted as soon as
			// the paragraph begins.
			paraLinesTotal = 1;
			tabOn = null;
			elemTabOn = null;
			tabSpace = 0;
		}

		/// <summary>
		/// Push us off the current page. yMaxLine &amp; yPos = bottom of page + 1.
		/// </summary>
		internal virtual void setOffPage()
		{
			State self = this;
			// Setting y one past the bottom makes any later check against yPosBottom see the page
			// as full.
			int offPage = yPosBottom + 1;
			int copy = offPage;
			yMaxLineOn = offPage;
			self.yPos = copy;
		}

		/// <summary>
		/// get the max y position (which is the paper height less the bottom margin).
		/// </summary>
		/// <param name="storyState"> the story we are calculating this for. </param>
		/// <returns> the max y position (which is the paper height less the bottom margin). </returns>
		internal virtual int getMaxY(StoryState storyState)
		{
			int pos = storyState.sectPageOn.getPaperHeight().getValue() - storyState.sectPageOn.getTrueBottomMargin(storyState.sectPageOn.getNumPages());

			return pos;
		}


		/// <summary>
		/// Calculate the x (indenting) position for the first line of the paragraph.
		/// </summary>
		/// <param name="r"> current position in the model. </param>
		/// <param name="p"> the paragraph to set the position.
		/// </param>
		/// <exception cref="java.io.IOException"> if a read fails. </exception>
		/// <exception cref="net.windward.env.OutputLimitationException">   if the run has reached the maximum number of pages the editions license allows when
		///                    converting to PDF. </exception>
		internal virtual void setParaXPos(DocIterator r, ElementPara p)
		{
			if (!p.isNumberingHead())
			{
				xPos = leftEdge + p.getProps().getCalculatedIndent().getLeft().intValue();
			}
			else if (!(p.getProps().isList()))
			{
				int first = p.getProps().getCalculatedIndent().calculateFirst();

				// When the first-line indent would put the line left of 0, for example leftEdge 0
				// with a first-line value of -360, the plain left indent is used instead.
				if (leftEdge + first < 0)
				{
					xPos = leftEdge + p.getProps().getCalculatedIndent().getLeft().intValue();
				}
				else
				{
					xPos = leftEdge + p.getProps().getCalculatedIndent().calculateFirst();
				}
			}
			else
			{
				xPos = leftEdge + listStart(p);
			}
		}

		/// <summary>
		/// Copy all the values in parameter source to this state. Should not be used to make a copy, but a state should
		/// exist to copy to and from.
		/// <para>
		/// Will not copy docState because it never changes.
		/// </para> </summary>
		/// <param name="source"> the state to copy from. </param>
		internal virtual void assign(State source)
		{
			noTextBreak = source.noTextBreak;
			firstSheet = source.firstSheet;
			headerOn = source.headerOn;
			emptyDocument = source.emptyDocument;
			maxYPos = source.maxYPos;
			tabOn = source.tabOn;
			elemTabOn = source.elemTabOn;
			tabSpace = source.tabSpace;
			paraOn = source.paraOn;
			prevPara = source.prevPara;
			lineOn = source.lineOn;
			prevParaLastLine = source.prevParaLastLine;
			charOn = source.charOn;
			containerStack.clear();
			containerStack.addAll(source.containerStack);
			hasHardColumnBreak = source.hasHardColumnBreak;
			colOn = source.colOn;
			emptyColumn = source.emptyColumn;
			emptyPage = source.emptyPage;
			keepWithIgnore = source.keepWithIgnore;
			textState = source.textState;
			hasText = source.hasText;
			hasContent = source.hasContent;
			leftEdge = source.leftEdge;
			rightEdge = source.rightEdge;
			xPos = source.xPos;
			yPos = source.yPos;
			yMaxLineOn = source.yMaxLineOn;
			yPosBottom = source.yPosBottom;
			paraLinesThisPage = source.paraLinesThisPage;
			paraLinesTotal = source.paraLinesTotal;
			rowOn = source.rowOn;

			// The column array is cloned so later column updates on one state never reach the
			// other. When the source has no array, this state keeps whatever array it already had.
			if (source.yMaxColumns != null)
			{
				yMaxColumns = new int[source.yMaxColumns.Length];
				Array.Copy(source.yMaxColumns, 0, yMaxColumns, 0, source.yMaxColumns.Length);
			}
		}

		/// <summary>
		/// Create a new State based on the state of parameter source.
		/// </summary>
		/// <param name="source"> State to copy settings from. </param>
		public State(State source)
		{
			// containerStack must exist before assign, which adds the source entries to it.
			// docState is copied here because assign never copies it.
			maxYPos = 0;
			containerStack = new Stack();
			docState = source.docState;

			assign(source);
		}

		/// <summary>
		/// We have reached the end of a paragraph.
		/// </summary>
		/// <param name="valid">       if true the paragraph is valid (has content, etc). </param>
		internal virtual void EndParagraph(bool valid)
		{
			int ret = valid ? 1 : 0;

			if (ret != 0)
			{
				paraLinesThisPage++;
			}
		}

		/// <summary>
		/// Calculate the x position at the start of a list (bulleted or numbered) paragraph.
		/// </summary>
		/// <param name="source"> the paragraph this list element belongs to. </param>
		/// <returns> the x position at the start of a list. </returns>
		/// <exception cref="java.io.IOException"> if a read fails. </exception>
		/// <exception cref="net.windward.env.OutputLimitationException">   if the run has reached the maximum number of pages the editions license allows when
		///                    converting to PDF. </exception>
		internal virtual int listStart(ElementPara source)
		{
			ParaSubList l = source.getProps().getSubList();
			ElementChar rp = source.getProps().getBulletRunProps();
			FontProperty font = rp.getFullyPopulatedFont();
			int size = rp.getCalculatedFontSize();
			string txt = source.getBullet();

			int style = 0;
			if (rp.isBold())
			{
				style |= java.awt.Font.BOLD;
			}
			if (rp.isItalic())
			{
				style |= java.awt.Font.ITALIC;
			}

			// retrieve properties of font that tells us how wide it is
			FontAttributes f = docState.getDocHeader().getFont(font.getAscii());

			float bulletWidth = docState.getFormatter().getWidth(f.getName(), (float) (size / 2f), f.getFamily(), style, txt, true);
			int widthFirst;
			int widthUnsigned;

			// A right-justified bullet adds no width of its own, so both widths passed on are 0.
			if (l.getJustify().getValue() == 'r')
			{
				widthUnsigned = widthFirst = 0;
			}
			else
			{
				// Formatter widths are multiplied by 20 to convert them into layout units, and the
				// font size is halved first. A bullet 9.5 wide becomes 190; with centred
				// justification both widths are halved again, so 190 becomes 95.
				widthFirst = (int) (bulletWidth * 20.0);
				// The width of "_" is measured to give the line-start calculation a reference
				// width for one character, alongside the bullet's own width.
				float unsignedWidth = docState.getFormatter().getWidth(f.getName(), (float) (size / 2f), f.getFamily(), style, "_", true);
				widthUnsigned = (int) (unsignedWidth * 20.0);
				if (l.getJustify().getValue() == 'c')
				{
					widthFirst /= 2;
					widthUnsigned /= 2;
				}
			}

			return source.getProps().getActualLineStart(widthFirst, widthUnsigned);
		}

		/// <summary>
		/// Set up for a new section. This does not affect the empty page, empty paragraph or have any
		/// content state, so spanning sections starts new pages if needed.
		/// </summary>
		/// <param name="storyState"> StoryState we have just entered. </param>
		/// <exception cref="java.io.IOException"> if a read fails. </exception>
		/// <exception cref="net.windward.env.OutputLimitationException">   if the run has reached the maximum number of pages the editions license allows when
		///                    converting to PDF. </exception>
		internal virtual void newSection(StoryState storyState)
		{

			if (yMaxColumns != null)
			{
				// Per-column maximum heights are cleared so a new section's columns start fresh.
				Arrays.fill(yMaxColumns, 0);
			}
			colOn = 0;
			hasHardColumnBreak = false;
			emptyColumn = true;
			setEdges(storyState, true);
			yPosBottom = storyState.sectPageOn.getPaperHeight().getValue() - storyState.sectPageOn.getTrueBottomMargin(storyState.sectPageOn.getNumPages());
		}

		/// <summary>
		/// Set the left and right edges based on the objects inside. Sets leftEdge and rightEdge.
		/// </summary>
		/// <param name="storyState"> StoryState we are are. </param>
		/// <param name="adjustForPrevPara"> If true, the x position is adjusted for the previous paragraph's indent. </param>
		/// <exception cref="java.io.IOException"> if a read fails. </exception>
		/// <exception cref="net.windward.env.OutputLimitationException">   if the run has reached the maximum number of pages the editions license allows when
		///                    converting to PDF. </exception>
		internal virtual void setEdges(StoryState storyState, bool adjustForPrevPara)
		{
			int ret = adjustForPrevPara ? 1 : 0;
			// The innermost container, the top of the stack, decides the edges. The textbox, shape
			// and group branches return early, so no previous-paragraph indent is applied inside
			// them.
			Element container = !containerStack.empty() ? (Element) containerStack.peek() : null;

			if (container is ElementTextbox)
			{
				ElementTextbox textbox = (ElementTextbox) container;
				EdgeProperty ep = textbox.getInset();
				State self = this;
				int left = textbox.getXPos() + ep.getLeft();
				int copy = left;
				leftEdge = left;
				self.xPos = copy;
				// The right edge is the left edge plus the box width minus both insets. Since
				// leftEdge already includes the left inset, the left inset is subtracted a second
				// time here.
				rightEdge = leftEdge + textbox.getExtent().getWidth() - ep.getLeft() - ep.getRight();
				return;
			}
			else if (container is ElementShape)
			{
				ElementShape shape = (ElementShape) container;
				State self = this;
				int left = shape.getXPos();
				int copy = left;
				leftEdge = left;
				self.xPos = copy;
				rightEdge = leftEdge + shape.getExtent().getWidth();
				return;
			}
			else if (container is ElementGroupShape)
			{
				ElementGroupShape group = (ElementGroupShape) container;
				int delta = group.getLeft();

				State self = this;
				// A group's left value is subtracted from its x position, so the child coordinates
				// stored relative to the group line up with the page.
				int left = group.getXPos() - delta;
				int copy = left;
				leftEdge = left;
				self.xPos = copy;
				rightEdge = leftEdge + group.getExtent().getWidth();
				return;
			}
			else if (storyState.isColumnable() && storyState.sectOn.getColumns().isColumns())
			{
				State self = this;
				int left = storyState.sectOn.getMarginLeft(storyState.getFieldData().getDocPageOn()) + storyState.sectOn.getColumns().getColumnLeft(colOn);
				int copy = left;
				leftEdge = left;
				self.xPos = copy;
				rightEdge = leftEdge + storyState.sectOn.getColumns().getColumn(colOn).getWidth();
			}
			else
			{
				State self = this;
				int left = storyState.sectOn.getMarginLeft(storyState.getFieldData().getDocPageOn());
				int copy = left;
				leftEdge = left;
				self.xPos = copy;
				rightEdge = storyState.sectOn.getPaperWidth().getValue() - storyState.sectOn.getMarginRight(storyState.getFieldData().getDocPageOn());
			}

			// After the edges are reset, xPos is moved to the previous paragraph's indent. When
			// that paragraph is also the current line, the full first-line/list logic applies
			// instead of the plain left indent.
			if (ret != 0 && null != prevPara)
			{
				if (prevPara != lineOn)
				{
					xPos += prevPara.getProps().getCalculatedIndent().getLeft().intValue();
				}
				else
				{
					setParaXPos(null, prevPara);
				}
			}
		}

		/// <summary>
		/// Initialize the State class. Usually followed by a call to "assign(State)" to the model state.
		/// </summary>
		/// <param name="docState"> DocState that holds the final/static variables. </param>
		/// <param name="sect"> Section we start with </param>
		/// <exception cref="java.io.IOException"> if a read fails. </exception>
		/// <exception cref="net.windward.env.OutputLimitationException">   if the run has reached the maximum number of pages the editions license allows when
		///                    converting to PDF. </exception>
		internal State(DocState docState, ElementSection sect)
		{
			maxYPos = 0;
			this.docState = docState;
			firstSheet = true;
			// A headerOn of -1 is the value used before any header has been set.
			headerOn = -1;
			emptyDocument = true;
			maxYPos = 0;
			State self = this;
			bool flag = true;
			bool firstCopy = flag;
			keepWithIgnore = flag;
			flag = firstCopy;
			bool secondCopy = flag;
			emptyColumn = flag;
			self.emptyPage = secondCopy;
			containerStack = new Stack();
			// yMaxColumns is only allocated for a section that has columns. Otherwise it stays
			// null, and the null checks in assign and newSection rely on that.
			if (sect.getColumns().isColumns())
			{
				yMaxColumns = new int[sect.getColumns().getNumColumns()];
			}
			// Layout starts at the true top margin, with the line maximum matching it, so the
			// first line begins empty.
			int top = sect.getTrueTopMargin(sect.getNumPages());
			int topCopy = top;
			yMaxLineOn = top;
			self.yPos = topCopy;
			yPosBottom = sect.getPaperHeight().getValue() - sect.getTrueBottomMargin(sect.getNumPages());
		}

		public virtual bool isNoTextBreak()
		{
			return noTextBreak;
		}

		public virtual void setNoTextBreak(bool value)
		{
			int ret = value ? 1 : 0;
			noTextBreak = ret != 0;
		}

		public virtual bool isFirstSheet()
		{
			return firstSheet;
		}

		public virtual void setFirstSheet(bool value)
		{
			int ret = value ? 1 : 0;
			firstSheet = ret != 0;
		}

		public virtual int getHeaderOn()
		{
			return headerOn;
		}

		public virtual void setHeaderOn(int value)
		{
			headerOn = value;
		}

		public virtual bool isEmptyDocument()
		{
			return emptyDocument;
		}

		public virtual void setEmptyDocument(bool value)
		{
			int ret = value ? 1 : 0;
			emptyDocument = ret != 0;
		}

		public virtual int getMaxYPos()
		{
			return maxYPos;
		}

		/// <summary>
		/// Sets it to the parameter if it is greater than the current maxYPos.
		/// </summary>
		/// <param name="y"> Y position to compare with current value. </param>
		public virtual void updateMaxYPos(int y)
		{
			// Keeps the largest y seen; a smaller value leaves it unchanged.
			maxYPos = Math.max(y, maxYPos);
		}

		/// <summary>
		/// Set the current column.
		/// </summary>
		/// <param name="storyState">        StoryState we are are. </param>
		/// <param name="modelState"> model state we are writing to the PDF document. </param>
		/// <exception cref="java.io.IOException"> if a read fails. </exception>
		/// <exception cref="net.windward.env.OutputLimitationException">   if the run has reached the maximum number of pages the editions license allows when
		///                    converting to PDF. </exception>
		internal virtual void newColumn(StoryState storyState, State modelState)
		{
			// Moves to the next column with no bounds check, so the caller must make sure another
			// column exists before calling this. Otherwise getColumnLeft and getColumn get an
			// index past the last column.
			colOn++;
			State self = this;
			// The new column starts at the y position taken from the model state, not at the page
			// top.
			int value = modelState.yPos;
			int copy = value;
			yMaxLineOn = value;
			self.yPos = copy;
			value = storyState.sectOn.getMarginLeft(storyState.getFieldData().getDocPageOn()) + storyState.sectOn.getColumns().getColumnLeft(colOn);
			int leftCopy = value;
			leftEdge = value;
			self.xPos = leftCopy;
			if (lineOn is ElementPara)
			{
				if (null != modelState.paraOn && !modelState.paraOn.isNumberingHead())
				{
					TRAP.trap();
					if (null != paraOn)
					{
						xPos += paraOn.getProps().getCalculatedIndent().getLeft().intValue();
					}
				}
				else if (null != modelState.paraOn && modelState.paraOn.getProps().isList())
				{
					xPos += listStart(modelState.paraOn);
				}
				else if (null != paraOn)
				{
					xPos += paraOn.getProps().getCalculatedIndent().calculateFirst();
				}
			}
			else if (null != prevPara)
			{
				xPos += prevPara.getProps().getCalculatedIndent().getLeft().intValue();
			}

			// The paragraph being laid out is moved to the start of the new column so its
			// rectangle follows the break.
			if (null != paraOn)
			{
				paraOn.getRect().y = yPos;
				paraOn.getRect().x = xPos;
			}

			rightEdge = leftEdge + storyState.sectOn.getColumns().getColumn(colOn).getWidth();

			emptyColumn = true;
		}

		/// <summary>
		/// We have run out of text and have ended the run. Use the passed in state, which will
		/// be based on this state, but with the column restart.
		/// </summary>
		/// <param name="storyState">        StoryState we are are. </param>
		/// <param name="newState"> new state to use. </param>
		internal virtual void restartColumns(StoryState storyState, State newState)
		{

			assign(newState);
			// After the assign, the column always restarts at 0 and is empty, whatever the new
			// state held.
			colOn = 0;
			emptyColumn = true;
		}

		/// <summary>
		/// Set up the current page. </summary>
		/// <param name="storyState"> the current StoryState. </param>
		/// <exception cref="java.io.IOException"> if a read fails. </exception>
		/// <exception cref="net.windward.env.OutputLimitationException">   if the run has reached the maximum number of pages the editions license allows when
		///                    converting to PDF. </exception>
		internal virtual void newPage(StoryState storyState)
		{
			setTextState(TEXT_STATE.EMPTY_LINE);
			State self = this;
			bool flag = false;
			bool copy = flag;
			hasContent = flag;
			self.hasText = copy;
			flag = true;
			bool firstCopy = flag;
			emptyColumn = flag;
			flag = firstCopy;
			bool secondCopy = flag;
			keepWithIgnore = flag;
			self.emptyPage = secondCopy;
			// newSection runs before the y reset so the edges and the bottom limit match the
			// current section page first; y then returns to the top margin.
			newSection(storyState);
			int top = storyState.sectPageOn.getTrueTopMargin(storyState.sectPageOn.getNumPages());
			int topCopy = top;
			yMaxLineOn = top;
			self.yPos = topCopy;
			hasHardColumnBreak = false;
		}

		/// <summary>
		/// Start a new cell.
		/// </summary>
		/// <param name="storyState"> StoryState we are on. </param>
		/// <exception cref="java.io.IOException"> if a read fails. </exception>
		/// <exception cref="net.windward.env.OutputLimitationException">   if the run has reached the maximum number of pages the editions license allows when
		///                    converting to PDF. </exception>
		internal virtual void newCell(StoryState storyState)
		{
			yPosBottom = storyState.sectPageOn.getPaperHeight().getValue() - storyState.sectPageOn.getTrueBottomMargin(storyState.sectPageOn.getNumPages());

		}

		/// <summary>
		/// Calculate the cells edges (via parameters) and set into the state. Sets leftEdge, rightEdge and xPos.
		/// </summary>
		/// <param name="table">     Table we are printing. </param>
		/// <param name="rowIndex"> Current row. </param>
		/// <param name="row">    Row the cell is in. </param>
		/// <param name="cell">    The cell we are determining edges for. </param>
		/// <param name="cellIndex"> index of where in the row we are. </param>
		internal virtual void determineCellEdges(ElementTable table, int rowIndex, ElementRow row, ElementCell cell, int cellIndex)
		{

			// A cellIndex of -1 selects the last cell in the row. For example, a row with 4 cells
			// uses index 3.
			if (cellIndex == -1)
			{
				cellIndex = row.getNumCells() - 1;
			}
			RectangleInt outer = table.getCellRect(rowIndex, cellIndex, ElementTable.RECT_AREA.TEXT);

			if (!(cell.getProps().getCalculatedTextDirection().isVertical()))
			{
				State self = this;
				int left = outer.x;
				int copy = left;
				leftEdge = left;
				self.xPos = copy;
				rightEdge = outer.getRight();
			}
			else
			{
				State self = this;
				int left = outer.x;
				int copy = left;
				leftEdge = left;
				self.xPos = copy;
				// Vertical text is not bounded by the cell's right edge or the page bottom, so
				// both limits are set to int.MaxValue. With that, no width or page-bottom check
				// can trigger a break inside the cell.
				left = int.MaxValue;
				int maxCopy = left;
				yPosBottom = left;
				self.rightEdge = maxCopy;
			}
		}

		/// <summary>
		/// Create a new instance of State that is a copy of this. If keepLine is false, the tab
		/// information (only valid for one line) is cleared in the copy.
		/// </summary>
		/// <param name="keepLine"> if true, the tab information of the current line is kept.
		/// </param>
		/// <exception cref="java.io.IOException"> if a read fails. </exception>
		/// <exception cref="net.windward.env.OutputLimitationException">   if the run has reached the maximum number of pages the editions license allows when
		///                    converting to PDF. </exception>
		internal virtual State prepareForPush(bool keepLine)
		{
			State r = new State(this);
			int ret = keepLine ? 1 : 0;

			if (ret == 0)
			{
				// Tab data applies to one line only, so the copy drops it unless the caller asks
				// to keep the current line.
				r.tabOn = null;
				r.elemTabOn = null;
				r.tabSpace = 0;

			}
			return r;
		}

		/// <summary>
		/// Restore the parameter state in the current state.
		/// </summary>
		/// <param name="storyState"> StoryState we are on. </param>
		/// <param name="restoreLines">  true to restore the lines/element positions. </param>
		/// <param name="restoreY">  true to restore the y positions. </param>
		/// <param name="popped"> State to restore. </param>
		internal virtual void processForPop(StoryState storyState, bool restoreLines, bool restoreY, State popped)
		{
			int ret = restoreLines ? 1 : 0;
			int go = restoreY ? 1 : 0;

			// Horizontal position, column and tab data are restored together so that x, the edges
			// and colOn stay consistent with each other.
			if (ret != 0)
			{
				leftEdge = popped.leftEdge;
				rightEdge = popped.rightEdge;
				xPos = popped.xPos;
				colOn = popped.colOn;
				hasHardColumnBreak = popped.hasHardColumnBreak;
				tabOn = popped.tabOn;
				elemTabOn = popped.elemTabOn;
				tabSpace = popped.tabSpace;
			}

			if (go != 0)
			{
				yPos = popped.yPos;
				yMaxLineOn = popped.yMaxLineOn;

				if (storyState.isColumnable() && storyState.sectOn.getColumns().isColumns())
				{
					// Runs only when the story is columnable and the section has columns; the copy
					// assumes both states hold yMaxColumns arrays and that this one is at least as
					// long as the popped one.
					Array.Copy(popped.yMaxColumns, 0, yMaxColumns, 0, popped.yMaxColumns.Length);
				}

			}

			// Emptiness only moves one way on pop: if the nested content output anything, this
			// page and column are no longer empty, but an empty nested state never marks them
			// empty again.
			if (!(popped.emptyPage))
			{
				emptyPage = false;
			}
			if (!(popped.emptyColumn))
			{
				emptyColumn = false;
			}
		}
	} // end of State
}
