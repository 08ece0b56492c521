using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using Math = java.lang.Math;

namespace net.obteren.xmlreport.layout
{
	/// <summary>
	/// Lays out tables: the widths of the columns (measured through the text measurer), the rows
	/// one below the other, each cell's content between the cell's edges from the top of its row,
	/// the row as tall as its tallest cell (and its set height), the cells of a vertical merge as
	/// one rectangle over the rows it spans. Each row gets a status for the page: on it, off it, or
	/// split over it (a row too tall for a page of its own).
	/// </summary>
	internal class TableHandler : java.lang.Object, ITextMetricsHandler
	{
		private const byte STATUS_DEFAULT = 0;
		private const byte STATUS_OFF_PAGE = 1;
		private const byte STATUS_SPLIT = 2;
		private const byte STATUS_ON_PAGE = 3;
		private const byte STATUS_ON_PAGE_PENDING = 4;

		private DocState docState;

		/// <summary>The tables being laid out, the innermost last.</summary>
		private java.util.ArrayList tables;

		internal TableHandler(DocState docState)
		{
			this.docState = docState;
			tables = new java.util.ArrayList();
		}

		/// <summary>What is known of a table while its rows are laid out.</summary>
		private sealed class TableOn
		{
			internal ElementTable table;

			/// <summary>the left edge of the table</summary>
			internal int left;

			/// <summary>the row being laid out, its index, its top and the bottom of its cells' content</summary>
			internal ElementRow row;
			internal int rowIndex;
			internal int rowTop;
			internal int rowBottom;

			/// <summary>the row started on a page with nothing on it yet</summary>
			internal bool rowOnEmptyPage;

			/// <summary>the top of the cell being laid out</summary>
			internal int cellTop;

			/// <summary>the bottom of the content of the first cell of each vertical merge, by the cell's reference id</summary>
			internal java.util.HashMap mergeBottoms = new java.util.HashMap();
		}

		private TableOn current()
		{
			return tables.isEmpty() ? null : (TableOn)tables.get(tables.size() - 1);
		}

		/// <summary>
		/// The widths of text in the run properties given: [0] its longest word, [1] the text on
		/// one line, in twips.
		/// </summary>
		public virtual int[] calculateWidth(ElementChar runProps, string text)
		{
			int[] minMax = new int[] { 0, 0 };
			if (text == null || text.Length == 0)
			{
				return minMax;
			}
			if (runProps == null)
			{
				runProps = docState.getDocHeader().getCharProps();
			}
			minMax[1] = measure(runProps, text);
			string[] words = java.lang.String.instancehelper_split(text, "\\s+");
			for (int i = 0; i < words.Length; i++)
			{
				if (words[i].Length > 0)
				{
					minMax[0] = Math.max(minMax[0], measure(runProps, words[i]));
				}
			}
			return minMax;
		}

		private int measure(ElementChar runProps, string text)
		{
			ParaFormatter formatter = docState.getFormatter().createFormatter();
			java.util.ArrayList items = new java.util.ArrayList();
			items.add(new ParaFormatItems.Format(runProps.isBoldByCharset(), runProps.isItalicByCharset(), runProps.isSmallCaps(), runProps.isAllCaps(), runProps.getCalculatedScaleChars(), runProps.getCalculatedSpacing(), runProps.calcFontName(docState), runProps.calcFontSize(docState), runProps.calcFontFamily(docState), runProps.getLocale()));
			items.add(new ParaFormatItems.Text(text));
			formatter.prepare(items);
			TextBlockLayout layout = formatter.getBlock(int.MaxValue, false, false);
			// A little is added so the text measured fits the column sized to it.
			return layout == null ? 0 : IKVM.Runtime.ByteCodeHelper.d2i(layout.getAdvance() * 20.0) + 11;
		}

		/// <summary>
		/// Size the columns of a table to the width it has (nested tables first, as the columns of
		/// a table measure those inside them).
		/// </summary>
		private void sizeColumns(ElementTable table, int width, ElementChar charOn)
		{
			for (int r = 0; r < table.getNumRows(); r++)
			{
				ElementRow row = table.getRow(r);
				for (int c = 0; c < row.getNumCells(); c++)
				{
					java.util.Iterator it = row.getCell(c).getBody().iterator();
					while (it.hasNext())
					{
						Element elem = (Element)it.next();
						if (elem is ElementTable)
						{
							sizeColumns((ElementTable)elem, width, charOn);
						}
					}
				}
			}
			table.calculateMinMax(this, false, width, charOn);
			table.calculateWidthTwips(width, width);
		}

		/// <summary>A table starts: its columns are sized to the space between the edges and its content is laid out on a state of its own.</summary>
		internal virtual void processTable(DocIterator docIt, StoryState story, ElementTable table)
		{
			State stateOn = story.stateOn;
			int width = Math.max(0, stateOn.rightEdge - stateOn.leftEdge);
			ElementChar charOn = stateOn.charOn != null ? stateOn.charOn : docState.getDocHeader().getCharProps();
			sizeColumns(table, width, charOn);

			TableOn on = new TableOn();
			on.table = table;
			on.left = stateOn.leftEdge + table.getProps().getCalculatedLeftMargin();
			if (table.getNumRows() > 0)
			{
				// A centred or right aligned table takes the room the columns leave.
				int room = width - table.getProps().getWidthTwips();
				char align = table.getRow(0).getProps().getCalculatedAlignment().getValue();
				if (room > 0 && align == 'c')
				{
					on.left = stateOn.leftEdge + room / 2;
				}
				else if (room > 0 && align == 'r')
				{
					on.left = stateOn.leftEdge + room;
				}
			}
			table.setXPos(on.left);
			table.setYPos(stateOn.yPos);
			tables.add(on);

			story.pushState(false);
			story.stateOn.yMaxLineOn = story.stateOn.yPos;
		}

		/// <summary>A row starts at the bottom of the one above it.</summary>
		internal virtual void processRow(DocIterator docIt, StoryState story, ElementRow row)
		{
			TableOn on = current();
			State stateOn = story.stateOn;
			on.row = row;
			on.rowIndex = on.table.rowToInd(row);
			on.rowTop = stateOn.yPos;
			on.rowBottom = stateOn.yPos;
			on.rowOnEmptyPage = stateOn.emptyPage;
			row.getRect().set(on.left, on.rowTop, on.table.getProps().getWidthTwips(), 0);
			row.setStatus(STATUS_DEFAULT);
			stateOn.rowOn = row;
		}

		/// <summary>A cell's content is laid out between its edges from the top of its row.</summary>
		internal virtual void processCell(DocIterator docIt, StoryState story, ElementCell cell)
		{
			TableOn on = current();
			State stateOn = story.stateOn;
			int cellIndex = on.row.cellToInd(cell);
			stateOn.determineCellEdges(on.table, on.rowIndex, on.row, cell, cellIndex);
			stateOn.newCell(story);
			on.cellTop = on.rowTop + on.row.getMaxTopBorderWidth() + cell.getProps().getCalculatedPadding().getTop();
			stateOn.yPos = on.cellTop;
			stateOn.yMaxLineOn = on.cellTop;
			stateOn.paraOn = null;
			stateOn.prevPara = null;
			stateOn.prevParaLastLine = null;
			stateOn.lineOn = null;
			stateOn.newParagraph();
			cell.setStatus(STATUS_DEFAULT);
		}

		/// <summary>A cell ends: the bottom of its content makes its row taller (a merged cell the last row it spans).</summary>
		internal virtual void processCellEnd(DocIterator docIt, StoryState story, ElementCellEnd cellEnd)
		{
			TableOn on = current();
			State stateOn = story.stateOn;
			ElementCell cell = cellEnd.getCell();
			int bottom = Math.max(stateOn.yPos, on.cellTop);
			if (stateOn.prevPara != null)
			{
				bottom += stateOn.prevPara.getProps().getCalculatedSpacing().getCalculatedAfter(0, null);
			}
			bottom += cell.getProps().getCalculatedPadding().getBottom();
			if (cell.isFirstVertMerged() && cell.getNumVertMerged() > 1)
			{
				on.mergeBottoms.put(java.lang.Integer.valueOf(cell.getReferenceId()), java.lang.Integer.valueOf(bottom));
			}
			else
			{
				on.rowBottom = Math.max(on.rowBottom, bottom);
			}
			cell.setStatus(story.isYonPage(bottom, 0) ? STATUS_ON_PAGE : STATUS_OFF_PAGE);
			settlePending(cell.getBody(), story.isYonPage(bottom, 0));
			stateOn.paraOn = null;
		}

		/// <summary>Elements of a cell that wait for one after them (there is none) are settled by where the cell ends.</summary>
		private static void settlePending(ListBody body, bool onPage)
		{
			java.util.Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				if (elem.getStatus() == STATUS_ON_PAGE_PENDING)
				{
					elem.setStatus(onPage ? STATUS_ON_PAGE : STATUS_OFF_PAGE);
				}
			}
		}

		/// <summary>
		/// A row ends: it is as tall as its tallest cell and its set height; the cells get their
		/// rectangles and the row its status on the page.
		/// </summary>
		internal virtual void processRowEnd(DocIterator docIt, StoryState story, ElementRowEnd rowEnd)
		{
			TableOn on = current();
			State stateOn = story.stateOn;
			ElementRow row = rowEnd.getRow();
			ElementTable table = on.table;

			int bottom = on.rowBottom + row.getMaxBottomBorderWidth();
			// the last row of a vertical merge holds what its first cell's content needs
			for (int c = 0; c < row.getNumCells(); c++)
			{
				ElementCell cell = row.getCell(c);
				if (cell.isChildVertMerged() && cell.isLastVertMerged() && cell.getVertMergeParent() != null)
				{
					java.lang.Integer mergeBottom = (java.lang.Integer)on.mergeBottoms.get(java.lang.Integer.valueOf(cell.getVertMergeParent().getReferenceId()));
					if (mergeBottom != null)
					{
						bottom = Math.max(bottom, mergeBottom.intValue() + row.getMaxBottomBorderWidth());
					}
				}
			}
			int height = bottom - on.rowTop;
			int setHeight = row.getProps().getCalculatedHeight();
			if (setHeight > 0)
			{
				height = Math.max(height, setHeight);
			}
			else if (setHeight < 0)
			{
				height = -setHeight;
			}
			row.getRect().set(on.left, on.rowTop, table.getProps().getWidthTwips(), height);

			for (int c = 0; c < row.getNumCells(); c++)
			{
				ElementCell cell = row.getCell(c);
				if (cell.isChildVertMerged())
				{
					continue;
				}
				cell.setRect(table.getCellRect(on.rowIndex, c, ElementTable.RECT_AREA.BORDER));
			}
			calculateVertMergeCellHeights(table, row, height, on.rowIndex == 0, false);
			for (int c = 0; c < row.getNumCells(); c++)
			{
				ElementCell cell = row.getCell(c);
				if (cell.isChildVertMerged() && cell.getVertMergeParent() != null)
				{
					calculateFirstVertMergeCellRect(cell, table, on.rowIndex);
				}
			}

			int rowBottom = on.rowTop + height;
			bool fits = story.isYonPage(rowBottom, docIt.getTrailingHeight());
			byte status;
			if (fits || stateOn.yPosBottom == int.MaxValue)
			{
				status = STATUS_ON_PAGE;
			}
			else if (on.rowOnEmptyPage)
			{
				// The row has a page of its own and still does not fit: it is split over the
				// pages, or, with nothing in it that can move on, left to run past the bottom.
				status = hasContentOnPage(row) && !row.getProps().getCalculatedKeepTogether() ? STATUS_SPLIT : STATUS_ON_PAGE;
			}
			else
			{
				status = STATUS_OFF_PAGE;
			}
			row.setStatus(status);
			if (status != STATUS_OFF_PAGE && !row.isEmpty(true))
			{
				stateOn.emptyPage = false;
				stateOn.emptyColumn = false;
			}
			stateOn.yPos = rowBottom;
			stateOn.yMaxLineOn = rowBottom;
			stateOn.rowOn = null;
			on.row = null;
		}

		/// <summary>Some content of a cell of the row is on the page.</summary>
		private static bool hasContentOnPage(ElementRow row)
		{
			for (int c = 0; c < row.getNumCells(); c++)
			{
				java.util.Iterator it = row.getCell(c).getBody().iterator();
				while (it.hasNext())
				{
					byte status = ((Element)it.next()).getStatus();
					if (status == STATUS_ON_PAGE || status == STATUS_SPLIT)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A table ends: the layout goes on below it. Its status is on the page when all its rows
		/// are, off it when none is, else split.
		/// </summary>
		internal virtual void processTableEnd(DocIterator docIt, StoryState story, ElementTableEnd tableEnd)
		{
			TableOn on = current();
			tables.remove(tables.size() - 1);
			ElementTable table = tableEnd.getTable();
			int onPage = 0;
			int offPage = 0;
			for (int r = 0; r < table.getNumRows(); r++)
			{
				byte status = table.getRow(r).getStatus();
				if (status == STATUS_OFF_PAGE)
				{
					offPage++;
				}
				else if (status == STATUS_ON_PAGE)
				{
					onPage++;
				}
			}
			if (offPage == 0 && onPage == table.getNumRows())
			{
				table.setStatus(STATUS_ON_PAGE);
			}
			else if (offPage == table.getNumRows())
			{
				table.setStatus(STATUS_OFF_PAGE);
			}
			else
			{
				table.setStatus(STATUS_SPLIT);
			}
			if (table.getNumRows() > 0)
			{
				table.setYPos(table.getRow(0).getRect().y);
			}
			int bottom = story.stateOn.yPos;
			story.popState(false, true);
			story.stateOn.yPos = bottom;
			story.stateOn.yMaxLineOn = bottom;
			story.stateOn.setTextState(State.TEXT_STATE.EMPTY_LINE);
		}

		/// <summary>
		/// The rectangle of the first cell of the vertical merge that cell (a cell of row rowIndex)
		/// is part of: from the top of the first cell's row to the bottom of row rowIndex.
		/// </summary>
		public static void calculateFirstVertMergeCellRect(ElementCell cell, ElementTable table, int rowIndex)
		{
			ElementCell first = cell.isChildVertMerged() ? cell.getVertMergeParent() : cell;
			if (first == null || rowIndex < 0 || rowIndex >= table.getNumRows())
			{
				return;
			}
			int firstRow = table.tryGetRowContainingCell(first);
			if (firstRow < 0)
			{
				return;
			}
			int firstCell = table.getRow(firstRow).cellToInd(first);
			if (firstCell < 0)
			{
				return;
			}
			RectangleInt rect = table.getCellRect(firstRow, firstCell, ElementTable.RECT_AREA.BORDER);
			rect.setBottom(table.getRow(rowIndex).getRect().getBottom());
			first.setRect(rect);
		}

		/// <summary>
		/// The cells of lastRow that end (or, with lastOnPage, leave the page in) a vertical merge:
		/// the merge's first cell reaches to the bottom of lastRow, height below the row's top.
		/// With firstRow, lastRow is the first row of its table, so a merge can only start in it.
		/// </summary>
		public static void calculateVertMergeCellHeights(ElementTable table, ElementRow lastRow, int height, bool firstRow, bool lastOnPage)
		{
			int bottom = lastRow.getRect().y + height;
			for (int c = 0; c < lastRow.getNumCells(); c++)
			{
				ElementCell cell = lastRow.getCell(c);
				ElementCell first;
				if (cell.isChildVertMerged() && !firstRow)
				{
					first = cell.getVertMergeParent();
				}
				else if (cell.isFirstVertMerged())
				{
					first = cell;
				}
				else
				{
					continue;
				}
				if (first == null)
				{
					continue;
				}
				if (first.getRect() == null)
				{
					first.setRect(new RectangleInt(lastRow.getRect()));
				}
				first.getRect().setBottom(bottom);
				if (lastOnPage && cell.isChildVertMerged())
				{
					cell.setLastVertMergedOnPage(true);
				}
			}
		}
	}
}
