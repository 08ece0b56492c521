using ikvm.@internal;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;

namespace net.obteren.xmlreport.layout
{
	/// <summary>
	/// Lays out a merged document in pages, for the outputs that are pages (PDF, images,
	/// PostScript, the printer). It walks the document with a DocIterator and hands each element
	/// to its handler: paragraphs, line ends and fields to ParaHandler, runs of text and tabs to
	/// TextHandler (which measures the text through the document's font metrics and breaks it in
	/// lines), tables to TableHandler, pictures, shapes and text boxes to AbsPosHandler, sections,
	/// headers and footers to SectionHandler. Every element gets its position, every line its
	/// baseline, every paragraph its page.
	///
	/// When an element of the main text ends past the bottom of its page, it is broken there
	/// (PageBreakHandler): the part that fits stays, a page break follows, and the rest is laid
	/// out again from the top of the next page (or the next column).
	/// </summary>
	public class FinalFormat : java.lang.Object
	{
		private const byte STATUS_DEFAULT = 0;
		private const byte STATUS_OFF_PAGE = 1;
		private const byte STATUS_SPLIT = 2;
		private const byte STATUS_ON_PAGE = 3;
		private const byte STATUS_ON_PAGE_PENDING = 4;

		private const int BREAK_HARD_PAGE = 1;
		private const int BREAK_SOFT_PAGE = 2;
		private const int BREAK_SOFT_COLUMN = 5;
		private const int BREAK_HARD_COLUMN = 6;

		private readonly ProcessReport proc;

		private readonly Document doc;

		private readonly DocHeader header;

		private readonly DocState docState;

		private readonly FormatEngine engine;

		private readonly ParaHandler paraHandler;

		private readonly TextHandler textHandler;

		private readonly TableHandler tableHandler;

		private readonly AbsPosHandler absPosHandler;

		private readonly SectionHandler sectionHandler;

		private readonly MiscHandler miscHandler;

		/// <summary>the main text, and the story being laid out (the main text or a header or footer)</summary>
		private StoryState storyDoc;

		private StoryState storyOn;

		/// <summary>the header or footer being laid out, and how many placed blocks there were before it</summary>
		private StoryState storyHeader;

		private int headerBlocksStart;

		/// <summary>the index in the main body of the first element of the page (or column) being laid out</summary>
		private int pageStart;

		/// <summary>the state at the top of the columns of the page, where the next column starts</summary>
		private State columnTop;

		/// <summary>a paragraph of the main body holding a page or column break, and that break</summary>
		private ElementPara paraWithBreak;

		private ElementBreak breakInPara;

		private readonly bool openXml;

		/// <summary>
		/// The list numbers of the main text before each element of the page was laid out, by the
		/// element's index in the main body: an element laid out again on the next page numbers
		/// its lists from there, not twice.
		/// </summary>
		private java.util.HashMap numbersBefore = new java.util.HashMap();

		/// <summary>true for the layout of the report written, false for one that only measures</summary>
		private bool complete;

		/// <summary>The text boxes and shapes being laid out, the innermost last.</summary>
		private java.util.ArrayList containers = new java.util.ArrayList();

		/// <summary>
		/// Lay out the document in pages.
		/// </summary>
		/// <param name="proc">the report the document is laid out for</param>
		/// <param name="doc">the merged document</param>
		/// <param name="complete">true for the layout that is written; false for a layout that
		/// only measures (a copy laid out to find the scale of its sheets)</param>
		public static void process(ProcessReport proc, Document doc, bool complete)
		{
			FinalFormat formatter = new FinalFormat(proc, doc);
			try
			{
				formatter.run(complete);
			}
			finally
			{
				formatter.engine.close();
			}
		}

		private FinalFormat(ProcessReport proc, Document doc)
		{
			this.proc = proc;
			this.doc = doc;
			header = doc.getHeader();
			engine = new FormatEngineIText(proc != null ? proc.getProperties() : null);
			docState = new DocState(header, proc, engine, false);
			paraHandler = new ParaHandler(docState, proc != null ? proc.getProperties() : new ReportProperties());
			textHandler = new TextHandler(docState);
			tableHandler = new TableHandler(docState);
			absPosHandler = new AbsPosHandler(docState);
			sectionHandler = new SectionHandler(docState);
			miscHandler = new MiscHandler();
			openXml = proc is ProcessOpenXmlAPI;
		}

		private void run(bool complete)
		{
			this.complete = complete;
			header.setNumPages(1);
			FinalFormatSetup.updateCells(proc, doc);
			TocIndexHandler tocHandler = FinalFormatSetup.buildTocAndIndex(docState, doc);

			storyDoc = new StoryState(StoryState.STORY.DOCUMENT, docState, firstSection());
			storyOn = storyDoc;
			pageStart = 0;
			columnTop = new State(storyDoc.stateOn);

			DocIterator it = new DocIterator(doc);
			layout(it, true);
			miscHandler.completePage(it, pageStart, storyDoc.stateOn, true);

			setBaselines();
			if (complete)
			{
				tocHandler.updatePageNumbers();
			}
		}

		/// <summary>The section the document starts with (for a workbook its first sheet).</summary>
		private ElementSection firstSection()
		{
			if (header.getSection() != null)
			{
				return header.getSection();
			}
			java.util.List sections = doc.listSections();
			return sections.isEmpty() ? new ElementSection(header) : (ElementSection)sections.get(0);
		}

		/// <summary>
		/// Lay out what the iterator walks. Runs of text (run properties and text) are gathered and
		/// laid out together when the element after them comes.
		/// </summary>
		/// <param name="it">the iterator</param>
		/// <param name="mainFlow">true for the walk of the document, where the pages are broken</param>
		private void layout(DocIterator it, bool mainFlow)
		{
			TextRunBuffer run = new TextRunBuffer();
			while (it.hasNext())
			{
				Element el = it.next();
				if (el is ElementChar || el is ElementDisplay)
				{
					State st = storyOn.stateOn;
					if (st.paraOn == null)
					{
						// Text outside a paragraph is not laid out; run properties still apply.
						if (el is ElementChar)
						{
							st.charOn = (ElementChar)el;
						}
						continue;
					}
					if (run.isEmpty())
					{
						run.setRunFormatting(runFormatting(st));
					}
					run.add(el);
					if (el is ElementChar)
					{
						st.charOn = (ElementChar)el;
					}
					continue;
				}
				if (!run.isEmpty())
				{
					run.flush(textHandler, it, storyOn, absPosHandler.getListPlaced());
				}
				dispatch(it, el, mainFlow);
			}
		}

		/// <summary>The run properties text is written with when no run properties come before it.</summary>
		private ElementChar runFormatting(State st)
		{
			if (st.charOn != null)
			{
				return st.charOn;
			}
			ElementChar initial = st.paraOn.getInitialRunProps();
			return initial != null ? initial : header.getCharProps();
		}

		/// <summary>Hand an element to its handler.</summary>
		private void dispatch(DocIterator it, Element el, bool mainFlow)
		{
			State st = storyOn.stateOn;
			if (mainFlow && storyOn == storyDoc && it.getDepth() <= 2 && (it.getDepth() == 1 || it.isJustAdded()))
			{
				numbersBefore.put(java.lang.Integer.valueOf(topIndex(it)), copyNumbers(storyDoc.getListNumbers()));
			}
			if (el is ElementFootnotesDoc)
			{
				// Footnotes are not laid out.
				it.skipTo(ClassLiteral<ElementFootnotesDocEnd>.Value);
			}
			else if (el is ElementFallback)
			{
				// Of alternate content only the choice is laid out.
				it.skipTo(ClassLiteral<ElementFallbackEnd>.Value);
			}
			else if (el is ElementHeader)
			{
				startHeader(it, (ElementHeader)el);
			}
			else if (el is ElementHeaderEnd)
			{
				endHeader(it, (ElementHeaderEnd)el);
			}
			else if (el is ElementWorksheet)
			{
				startSheet(it, (ElementWorksheet)el);
			}
			else if (el is ElementSection)
			{
				startSection(it, (ElementSection)el);
			}
			else if (el is ElementPara)
			{
				ElementPara para = (ElementPara)el;
				para.incrementFinalFormatProcessCount();
				paraHandler.processPara(it, storyOn, para, absPosHandler.getListPlaced());
				// The runs of the paragraph start from its own run properties.
				storyOn.stateOn.charOn = null;
			}
			else if (el is ElementParaEnd)
			{
				ElementPara para = ((ElementParaEnd)el).getPara();
				paraHandler.processParaEnd(it, storyOn, (ElementParaEnd)el, absPosHandler.getListPlaced());
				if (para == paraWithBreak)
				{
					splitAtBreak(para);
				}
				endOfElement(it, el, mainFlow);
			}
			else if (el is ElementTab)
			{
				if (st.paraOn != null)
				{
					textHandler.processTab(it, storyOn, (ElementTab)el, 0);
				}
			}
			else if (el is ElementEoln)
			{
				paraHandler.processEoln(storyOn, (ElementEoln)el, absPosHandler);
			}
			else if (el is ElementBreak)
			{
				processBreak(it, (ElementBreak)el, mainFlow);
			}
			else if (el is ElementField)
			{
				paraHandler.processField(it, doc, storyOn, (ElementField)el);
			}
			else if (el is ElementFieldEnd)
			{
				paraHandler.processFieldEnd(it, storyOn, (ElementFieldEnd)el);
				endOfElement(it, el, mainFlow);
			}
			else if (el is ElementContentControl)
			{
				paraHandler.processContentControl(st, (ElementContentControl)el);
			}
			else if (el is ElementContentControlEnd)
			{
				paraHandler.processContentControlEnd(it, storyOn, (ElementContentControlEnd)el);
				endOfElement(it, el, mainFlow);
			}
			else if (el is ElementTable)
			{
				tableHandler.processTable(it, storyOn, (ElementTable)el);
			}
			else if (el is ElementRow)
			{
				tableHandler.processRow(it, storyOn, (ElementRow)el);
			}
			else if (el is ElementCell)
			{
				tableHandler.processCell(it, storyOn, (ElementCell)el);
			}
			else if (el is ElementCellEnd)
			{
				tableHandler.processCellEnd(it, storyOn, (ElementCellEnd)el);
			}
			else if (el is ElementRowEnd)
			{
				tableHandler.processRowEnd(it, storyOn, (ElementRowEnd)el);
			}
			else if (el is ElementTableEnd)
			{
				tableHandler.processTableEnd(it, storyOn, (ElementTableEnd)el);
				endOfElement(it, el, mainFlow);
			}
			else if (el is ElementTextbox)
			{
				State before = new State(st);
				absPosHandler.processTextbox(it, storyOn, (ElementTextbox)el);
				startContainer(before, (ElementBlock)el);
			}
			else if (el is ElementTextboxEnd)
			{
				absPosHandler.processTextboxEnd(this, it, storyOn.stateOn, (ElementTextboxEnd)el);
				endContainer();
			}
			else if (el is ElementGroupShape)
			{
				State before = new State(st);
				absPosHandler.processGroupShape(it, storyOn, (ElementGroupShape)el);
				startContainer(before, (ElementBlock)el);
			}
			else if (el is ElementGroupShapeEnd)
			{
				absPosHandler.processGroupShapeEnd(storyOn.stateOn, (ElementGroupShapeEnd)el);
				endContainer();
			}
			else if (el is ElementShape)
			{
				State before = new State(st);
				absPosHandler.processShape(it, storyOn, (ElementShape)el);
				startContainer(before, (ElementBlock)el);
			}
			else if (el is ElementShapeEnd)
			{
				absPosHandler.processShapeEnd(storyOn.stateOn, (ElementShapeEnd)el);
				endContainer();
			}
			else if (el is ElementPict)
			{
				absPosHandler.processPict(it, storyOn, (ElementPict)el, st.paraOn != null);
				absPosHandler.processBlockEnd(storyOn, (ElementBlock)el);
			}
			else if (el is ElementDrawing)
			{
				absPosHandler.processDrawing(it, storyOn, (ElementDrawing)el);
			}
			else if (el is ElementBlock)
			{
				absPosHandler.processBlock(it, storyOn, (ElementBlock)el);
				absPosHandler.processBlockEnd(storyOn, (ElementBlock)el);
			}
		}

		/// <summary>
		/// A text box or shape was placed and its content starts at its top, between its edges. The
		/// state of the text around it is kept (with the line the placing ended on) to go on with
		/// after its end.
		/// </summary>
		private void startContainer(State before, ElementBlock block)
		{
			ContainerOn on = new ContainerOn();
			on.before = before;
			on.line = storyOn.stateOn.lineOn;
			on.block = block;
			containers.add(on);
		}

		/// <summary>
		/// A text box or shape ends: the text around it goes on where it was, past the block when
		/// the block is in the line (on the next line when placing it broke the line).
		/// </summary>
		private void endContainer()
		{
			if (containers.isEmpty())
			{
				return;
			}
			ContainerOn on = (ContainerOn)containers.remove(containers.size() - 1);
			State st = storyOn.stateOn;
			bool hadContent = !st.emptyPage;
			st.containerStack.clear();
			st.assign(on.before);
			st.lineOn = on.line;
			if (hadContent)
			{
				st.emptyPage = false;
				st.emptyColumn = false;
			}
			if (on.block.getWrap().getType() == WrapProperty.TYPE_INLINE)
			{
				RectangleInt taken = on.block.getTakenPosition();
				if (on.line != on.before.lineOn)
				{
					st.yPos = on.block.getYPos();
				}
				st.xPos = taken.getRight();
				st.yMaxLineOn = java.lang.Math.max(st.yMaxLineOn, taken.getBottom());
				st.hasContent = true;
				st.setTextState(State.TEXT_STATE.CAN_BREAK);
			}
		}

		/// <summary>A text box or shape being laid out, and the state of the text around it.</summary>
		private sealed class ContainerOn
		{
			internal State before;

			internal ElementLine line;

			internal ElementBlock block;
		}

		/// <summary>
		/// A header or footer starts: it is laid out as a story of its own from the header or
		/// footer margin of its section.
		/// </summary>
		private void startHeader(DocIterator it, ElementHeader el)
		{
			ElementSection section = it.getSectOn() != null ? it.getSectOn() : storyDoc.sectOn;
			storyHeader = new StoryState(StoryState.STORY.HEADER, docState, section);
			headerBlocksStart = absPosHandler.getListPlaced().size();
			sectionHandler.processHeader(it, storyHeader, el);
			storyOn = storyHeader;
		}

		/// <summary>
		/// A header or footer ends: its height is reserved on the pages. The main text of a page
		/// that has nothing on it yet starts below it.
		/// </summary>
		private void endHeader(DocIterator it, ElementHeaderEnd el)
		{
			java.util.ArrayList placed = absPosHandler.getListPlaced();
			java.util.ArrayList headerBlocks = new java.util.ArrayList();
			for (int i = headerBlocksStart; i < placed.size(); i++)
			{
				headerBlocks.add(placed.get(i));
			}
			sectionHandler.processHeaderEnd(it, storyHeader, el, headerBlocks);
			storyOn = storyDoc;
			storyHeader = null;
			if (storyDoc.stateOn.emptyPage && storyDoc.stateOn.paraOn == null)
			{
				storyDoc.stateOn.newPage(storyDoc);
				columnTop = new State(storyDoc.stateOn);
			}
		}

		/// <summary>A section starts, on a new page when its start says so.</summary>
		private void startSection(DocIterator it, ElementSection sect)
		{
			// A section before anything was laid out starts on the first page.
			if (storyDoc.isEmptyDocument() && storyDoc.stateOn.emptyPage && header.getNumPages() == 1)
			{
				storyDoc.justBrokePage = true;
			}
			int pages = header.getNumPages();
			sectionHandler.processSection(it, storyDoc, sect, absPosHandler, miscHandler, pageStart);
			if (header.getNumPages() != pages)
			{
				pageStart = topIndex(it);
			}
			storyOn = storyDoc;
			columnTop = new State(storyDoc.stateOn);
		}

		/// <summary>A sheet of a workbook starts; every sheet after the first is on a new page.</summary>
		private void startSheet(DocIterator it, ElementWorksheet sheet)
		{
			if (!storyDoc.isFirstSheet())
			{
				miscHandler.completePage(it, pageStart, storyDoc.stateOn, false);
				addPage();
				storyDoc.getFieldData().pageBreak(true);
				absPosHandler.startNewPage();
				pageStart = topIndex(it);
			}
			sectionHandler.processWorksheet(it, storyDoc, sheet);
			storyDoc.newSection();
			storyOn = storyDoc;
			columnTop = new State(storyDoc.stateOn);
		}

		/// <summary>The index in the main body of the element of it the iterator walks now.</summary>
		private static int topIndex(DocIterator it)
		{
			return java.lang.Math.max(0, it.getTableIterator(0).previousIndex());
		}

		/// <summary>
		/// A page or column break. In the main body the next element starts the next page (or
		/// column); in a paragraph of the main body the paragraph is broken after it.
		/// </summary>
		private void processBreak(DocIterator it, ElementBreak brk, bool mainFlow)
		{
			brk.setStatus(STATUS_ON_PAGE);
			if (!mainFlow || storyOn != storyDoc || it.getStory() != DocIterator.STORY_BODY)
			{
				return;
			}
			if (brk.getBreakType() != BREAK_HARD_PAGE && brk.getBreakType() != BREAK_HARD_COLUMN)
			{
				return;
			}
			if (it.getDepth() == 1)
			{
				int next = it.getTableIterator(0).nextIndex();
				miscHandler.completePage(it, pageStart, storyDoc.stateOn, false);
				if (brk.getBreakType() == BREAK_HARD_COLUMN && hasNextColumn())
				{
					startColumn(next);
				}
				else
				{
					startPage(next);
				}
				return;
			}
			if (it.getDepth() == 2 && it.getElemBody() is ElementPara && paraWithBreak == null)
			{
				paraWithBreak = (ElementPara)it.getElemBody();
				breakInPara = brk;
			}
		}

		/// <summary>
		/// A paragraph of the main body holding a page or column break ends: when all of it is on
		/// the page, what follows the break goes on the next page.
		/// </summary>
		private void splitAtBreak(ElementPara para)
		{
			ElementBreak brk = breakInPara;
			paraWithBreak = null;
			breakInPara = null;
			if (para.getStatus() != STATUS_ON_PAGE && para.getStatus() != STATUS_ON_PAGE_PENDING)
			{
				return;
			}
			ListBody body = para.getElementBody();
			int at = -1;
			for (int i = 0; i < body.size(); i++)
			{
				if (body.get(i) == brk)
				{
					at = i;
				}
			}
			if (at < 0 || at == body.size() - 1)
			{
				return;
			}
			for (int i = 0; i < body.size(); i++)
			{
				((Element)body.get(i)).setStatus(i <= at ? STATUS_ON_PAGE : STATUS_OFF_PAGE);
			}
			para.setStatus(STATUS_SPLIT);
		}

		/// <summary>
		/// An element ended. When it is an element of the main body, laid out in the main text,
		/// and it does not all fit on its page, it is broken.
		/// </summary>
		private void endOfElement(DocIterator it, Element end, bool mainFlow)
		{
			if (!mainFlow || storyOn != storyDoc || it.getStory() != DocIterator.STORY_BODY || it.getDepth() != 2)
			{
				return;
			}
			TableIterator top = it.getTableIterator(0);
			int index = top.previousIndex();
			if (index < 0)
			{
				return;
			}
			Element el = (Element)top.getBody().get(index);
			if (el != ((ElementPsuedoEnd)end).getStartElement())
			{
				return;
			}
			storyDoc.setEmptyDocument(false);
			breakOffPage(it, el, index);
		}

		/// <summary>
		/// Break a main body element at the bottom of the page (or column): what fits stays, a
		/// break follows, the rest (and the keep-with-next paragraphs right before it, when it
		/// moves whole) is laid out again on the next page.
		/// </summary>
		private void breakOffPage(DocIterator it, Element el, int index)
		{
			byte status = el.getStatus();
			if (status != STATUS_OFF_PAGE && status != STATUS_SPLIT)
			{
				return;
			}
			ListBody body = it.getTableIterator(0).getBody();
			if (status == STATUS_OFF_PAGE && index <= pageStart)
			{
				// Nothing before it on the page: it stays, and runs past the bottom.
				el.setStatus(STATUS_ON_PAGE);
				return;
			}

			int first = index;
			if (status == STATUS_OFF_PAGE)
			{
				while (first - 1 > pageStart && ((Element)body.get(first - 1)).getStatus() == STATUS_ON_PAGE_PENDING)
				{
					first--;
				}
			}
			for (int i = first; i < index; i++)
			{
				((Element)body.get(i)).setStatus(STATUS_OFF_PAGE);
			}
			if (status == STATUS_OFF_PAGE)
			{
				java.util.HashMap numbers = (java.util.HashMap)numbersBefore.get(java.lang.Integer.valueOf(first));
				if (numbers != null)
				{
					storyDoc.getListNumbers().clear();
					storyDoc.getListNumbers().putAll(copyNumbers(numbers));
				}
			}

			bool column = hasNextColumn();
			int reason = column ? BREAK_SOFT_COLUMN : BREAK_SOFT_PAGE;
			if (!column)
			{
				miscHandler.completePage(it, pageStart, storyDoc.stateOn, false);
			}

			int next;
			int lastMoved;
			if (first < index)
			{
				body.add(first, new ElementBreak(reason));
				next = first + 1;
				lastMoved = index + 1;
			}
			else
			{
				PageBreakHandler.BreakResult result = PageBreakHandler.breakElement(el, reason, false, openXml);
				body.remove(index);
				body.addAll(index, result.elements);
				next = index + result.offsetNextPage;
				lastMoved = index + result.elements.size() - 1;
			}
			for (int i = next; i <= lastMoved && i < body.size(); i++)
			{
				resetForLayout((Element)body.get(i));
			}

			if (column)
			{
				startColumn(next);
			}
			else
			{
				startPage(next);
			}
			it.setIndex(next);
		}

		/// <summary>A copy of list numbers (by list, the number of each level).</summary>
		private static java.util.HashMap copyNumbers(java.util.HashMap numbers)
		{
			java.util.HashMap copy = new java.util.HashMap();
			java.util.Iterator it = numbers.entrySet().iterator();
			while (it.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
				ListNumberState src = (ListNumberState)entry.getValue();
				ListNumberState dst = new ListNumberState();
				dst.listNumbers = src.listNumbers == null ? null : (java.lang.Integer[])src.listNumbers.Clone();
				dst.listIndex = src.listIndex;
				copy.put(entry.getKey(), dst);
			}
			return copy;
		}

		/// <summary>The section of the main text has a column after the one being laid out.</summary>
		private bool hasNextColumn()
		{
			return storyDoc.isColumnable() && storyDoc.sectOn.getColumns().isColumns() && storyDoc.stateOn.colOn < storyDoc.sectOn.getColumns().getNumColumns() - 1;
		}

		/// <summary>The document gets one more page.</summary>
		private void addPage()
		{
			header.setNumPages(header.getNumPages() + 1);
		}

		/// <summary>The main text goes on at the top of the next page, with element next of the main body.</summary>
		private void startPage(int next)
		{
			addPage();
			storyDoc.getFieldData().pageBreak(false);
			absPosHandler.startNewPage();
			storyDoc.sectPageOn = storyDoc.sectOn;
			storyDoc.newPage();
			storyDoc.justBrokePage = true;
			pageStart = next;
			columnTop = new State(storyDoc.stateOn);
			numbersBefore.clear();
		}

		/// <summary>The main text goes on at the top of the next column, with element next of the main body.</summary>
		private void startColumn(int next)
		{
			State st = storyDoc.stateOn;
			if (st.yMaxColumns != null && st.colOn < st.yMaxColumns.Length)
			{
				st.yMaxColumns[st.colOn] = java.lang.Math.max(st.yMaxColumns[st.colOn], st.yPos);
			}
			storyDoc.newColumn(columnTop);
			pageStart = next;
			numbersBefore.clear();
		}

		/// <summary>An element moved to the next page is laid out again: its layout and statuses are cleared.</summary>
		private static void resetForLayout(Element el)
		{
			el.recurseResetLayout();
			clearStatus(el);
		}

		private static void clearStatus(Element el)
		{
			el.setStatus(STATUS_DEFAULT);
			if (el is IElementBody)
			{
				java.util.Iterator it = ((IElementBody)el).getElementBody().iterator();
				while (it.hasNext())
				{
					clearStatus((Element)it.next());
				}
			}
			else if (el is ElementTable)
			{
				ElementTable table = (ElementTable)el;
				for (int r = 0; r < table.getNumRows(); r++)
				{
					ElementRow row = table.getRow(r);
					row.setStatus(STATUS_DEFAULT);
					for (int c = 0; c < row.getNumCells(); c++)
					{
						ElementCell cell = row.getCell(c);
						cell.setStatus(STATUS_DEFAULT);
						java.util.Iterator it = cell.getBody().iterator();
						while (it.hasNext())
						{
							clearStatus((Element)it.next());
						}
					}
				}
			}
		}

		/// <summary>The baselines of the lines of every paragraph, once all are placed.</summary>
		private void setBaselines()
		{
			DocIterator it = new DocIterator(doc);
			while (it.hasNext())
			{
				Element el = it.next();
				if (el is ElementFootnotesDoc)
				{
					it.skipTo(ClassLiteral<ElementFootnotesDocEnd>.Value);
				}
				else if (el is ElementPara)
				{
					FinalFormatHelper.setBaselines((ElementPara)el);
				}
			}
		}

		/// <summary>
		/// Lay out a body again in the area given (the text of a text box, anchored in the box):
		/// its lines start at the top of the area and run across its width.
		/// </summary>
		public virtual void relayoutBody(ListBody body, RectangleInt area)
		{
			relayout(body, area.x, area.y, area.width);
		}

		/// <summary>
		/// Lay out a body again in a turned area (the text of a text box whose text runs
		/// vertically): its lines run across the height of the area, from its top left corner.
		/// </summary>
		public virtual void relayoutBody2(ListBody body, RectangleInt area)
		{
			relayout(body, area.x, area.y, area.height);
		}

		private void relayout(ListBody body, int x, int y, int width)
		{
			java.util.Iterator elements = body.iterator();
			while (elements.hasNext())
			{
				resetForLayout((Element)elements.next());
			}
			StoryState story = storyOn;
			story.pushState(false);
			State st = story.stateOn;
			st.leftEdge = x;
			st.xPos = x;
			st.rightEdge = x + java.lang.Math.max(0, width);
			st.yPos = y;
			st.yMaxLineOn = y;
			st.yPosBottom = int.MaxValue;
			st.paraOn = null;
			st.prevPara = null;
			st.prevParaLastLine = null;
			st.lineOn = null;
			st.newParagraph();
			try
			{
				layout(new DocIterator(body), false);
			}
			finally
			{
				storyOn = story;
				story.popState(false, false);
			}
		}
	}
}
