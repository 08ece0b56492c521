using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.report.data.expansion;
using net.obteren.report.data.logic;

namespace net.obteren.report.data
{
	//------------------------------------------------------------------
	/// <summary>
	/// Handles the processing of an element that carries no tag: it is copied into the destination
	/// body unless the context skips it. Tables, rows, cells and paragraphs also drive the foreach
	/// expansion handler, the logic handler and the cell merger of their table. </summary>
	internal class ElementHandler : NodeHandler
	{
		/// <summary>
		/// Source tables left out of the destination, so nothing inside them is copied either. </summary>
		private readonly System.Collections.Generic.List<ElementTable> skippedTables = new System.Collections.Generic.List<ElementTable>();

		//------------------------------------------------------------------
		/// <summary>
		/// Create the handler of the elements. </summary>
		/// <param name="context"> context (environment) for this class. </param>
		internal ElementHandler(Context context) : base(context)
		{
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an element that is not a tag. </summary>
		/// <param name="elem"> the element found </param>
		/// <param name="docIt"> current document position. </param>
		/// <returns> the position processing goes on from. </returns>
		internal override DocIterator handle(Element elem, DocIterator docIt)
		{
			switch (elem.getType())
			{
				case Element.TYPE_TABLE:
					return handleTable((ElementTable)elem, docIt);
				case Element.TYPE_TABLE_END:
					return handleTableEnd((ElementTableEnd)elem, docIt);
				case Element.TYPE_ROW:
					return handleRow((ElementRow)elem, docIt);
				case Element.TYPE_ROW_END:
					return handleRowEnd((ElementRowEnd)elem, docIt);
				case Element.TYPE_CELL:
					return handleCell((ElementCell)elem, docIt);
				case Element.TYPE_CELL_END:
					return handleCellEnd((ElementCellEnd)elem, docIt);
				case Element.TYPE_PARA:
					return handlePara((ElementPara)elem, docIt);
				case Element.TYPE_PARA_END:
					return handleParaEnd((ElementParaEnd)elem, docIt);
				case Element.TYPE_SECTION:
				case Element.TYPE_WORKSHEET:
					// Sections and their headers shape the destination (its pages and header
					// bodies), so they are copied whatever the skip state.
					ElementSection section = (ElementSection)Element.dup(elem);
					ctx.setSection(section);
					ctx.getDestBody().add(section);
					return docIt;
				case Element.TYPE_SECTION_END:
					// The iterator makes the section end; the destination body has no place for it.
					return docIt;
				case Element.TYPE_HEADER:
					// The header of the destination section takes the template header's settings,
					// and its body becomes the body written to until the header end.
					ElementHeader header = (ElementHeader)elem;
					ctx.getSection().getHeader(header.getHeaderInd()).assignMeta(header.getHeader());
					ctx.getDestBody().add(header);
					return docIt;
				case Element.TYPE_HEADER_END:
				case Element.TYPE_FOOTNOTES_DOC:
				case Element.TYPE_FOOTNOTES_DOC_END:
					ctx.getDestBody().add(elem);
					return docIt;
				case Element.TYPE_FOOTNOTE_REFERENCE:
					return handleFootnoteReference((ElementFootnoteReference)elem, docIt);
				default:
					return copyElement(elem, docIt);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Copies an element into the destination unless it is skipped. </summary>
		private DocIterator copyElement(Element elem, DocIterator docIt)
		{
			if (isInSkippedTable(elem) || ctx.isSkip(elem))
			{
				return docIt;
			}
			ensureParaOpen(elem);
			DocBody destBody = ctx.getDestBody();
			// A char straight after a char formats nothing before it: it takes that char's place, so
			// a paragraph that holds no more than its char stays empty (ElementPara.isEmpty).
			ListBody body = destBody.getBody();
			if (elem is ElementChar && body != null && body.size() > 0 && body.getLast() is ElementChar)
			{
				destBody.removeLast();
			}
			destBody.add(Element.dup(elem));
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// A footnote reference points at a footnote of the destination: the template's footnote
		/// is used the first time and a copy of it each time after. </summary>
		private DocIterator handleFootnoteReference(ElementFootnoteReference elem, DocIterator docIt)
		{
			if (isInSkippedTable(elem) || ctx.isSkip(elem))
			{
				return docIt;
			}
			ensureParaOpen(elem);
			int footnoteId = ctx.getDestHeader().useOrCloneFooter(elem.getId());
			ElementFootnoteReference reference = (ElementFootnoteReference)Element.dup(elem);
			reference.setId(footnoteId);
			ctx.getDestBody().add(reference);
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Starts a table: its foreach groups and logic groups are built and their handlers pushed,
		/// a cell merger is registered for it, and an empty copy goes into the destination. </summary>
		/// <exception cref="TableForEachExpansionHandlerException"> if the foreach tags of the table are placed wrongly </exception>
		private DocIterator handleTable(ElementTable srcTable, DocIterator docIt)
		{
			if (isInSkippedTable(srcTable) || ctx.isSkip(srcTable))
			{
				skippedTables.Add(srcTable);
				return docIt;
			}

			TableForEachExpansionHandler expansionHandler = new TableForEachExpansionHandler(srcTable, this);
			expansionHandler.onTableStart();
			// The logic groups are checked against the foreach groups, so those are built first.
			LogicHandler logicHandler = new LogicHandler(srcTable, this);
			logicHandler.onTableStart(expansionHandler.getForEachGroupTree());

			ctx.pushTableForEachExpansionHandler(expansionHandler);
			ctx.pushLogicHandler(logicHandler);
			ctx.addCellMerger(srcTable).push();

			ctx.getDestBody().add(Element.dup(srcTable));
			// The next element is the first row: a row foreach in it starts its iterations here.
			ctx.setCurrentRowIt(docIt.snapshot(), 0);
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Ends a table. Its handlers are finished here unless a foreach or logic scope opened in
		/// the table is still open: such a group goes on past the table, and its end tag finishes
		/// the table. </summary>
		private DocIterator handleTableEnd(ElementTableEnd tableEnd, DocIterator docIt)
		{
			ElementTable srcTable = tableEnd.getTable();
			int skipped = indexOfSkipped(srcTable);
			if (skipped >= 0)
			{
				skippedTables.RemoveAt(skipped);
				return docIt;
			}
			if (isInSkippedTable(srcTable))
			{
				return docIt;
			}

			if (popDestToTable())
			{
				ctx.getDestBody().add(Element.dup(tableEnd));
			}

			LogicHandler logicHandler = ctx.getCurrentLogicHandler();
			if (logicHandler != null && logicHandler.getSrcTable() == srcTable && !isScopeOpenFrom(srcTable))
			{
				ctx.finishTable(srcTable);
			}
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Starts a row: the logic handler may skip it, and a row of a foreach group that has
		/// finished is passed over whole (the foreach wrote its copies). Otherwise an empty copy of
		/// the row is added to the destination table. </summary>
		private DocIterator handleRow(ElementRow srcRow, DocIterator docIt)
		{
			ElementTable srcTable = srcRow.getTable();
			if (isInSkippedTable(srcRow))
			{
				return docIt;
			}
			// Rows hold the cells the handlers count, so a pending cell skip does not drop them;
			// the logic handler of the table decides.
			LogicHandler logicHandler = logicHandlerFor(srcTable);
			if (logicHandler == null ? ctx.isSkip(srcRow) : logicHandler.onRowStart(srcRow) == LogicAction.SKIP)
			{
				return docIt;
			}
			if (!popDestToTable())
			{
				return docIt;
			}

			ElementTable destTable = ctx.getDestBody().getTable();
			TableForEachExpansionHandler expansionHandler = expansionHandlerFor(srcTable);
			if (expansionHandler != null && expansionHandler.onRowStart(destTable.getNumRows()) == ElementAction.SKIP)
			{
				while (docIt.hasNext())
				{
					Element elem = docIt.next();
					if (elem is ElementRowEnd && ((ElementRowEnd)elem).getRow() == srcRow)
					{
						break;
					}
				}
				ctx.setCurrentRowIt(docIt.snapshot(), destTable.getNumRows());
				return docIt;
			}

			ctx.getDestBody().add(Element.dup(srcRow));
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Ends a row. A row foreach that asked for its rows to be expanded gets them here: the
		/// walk goes back to the start of its rows. The position of the next row is recorded for a
		/// row foreach that starts in it. </summary>
		private DocIterator handleRowEnd(ElementRowEnd rowEnd, DocIterator docIt)
		{
			ElementTable srcTable = rowEnd.getRow().getTable();
			if (isInSkippedTable(rowEnd))
			{
				return docIt;
			}
			LogicHandler logicHandler = logicHandlerFor(srcTable);
			bool skipRow = logicHandler != null && logicHandler.onRowEnd(rowEnd) == LogicAction.SKIP;
			if (!popDestToTable())
			{
				return docIt;
			}

			ElementTable destTable = ctx.getDestBody().getTable();
			// Finished block groups took part in the cells of the row their last iteration ended
			// in; from the next row on they are out of it. The handler itself is popped with the
			// table (finishTable).
			net.obteren.util.TwoTuple delayPop = ctx.getDelayTableExpansionHandlerPopTillRow();
			if (((java.lang.Boolean)delayPop.first).booleanValue() && ((java.lang.Integer)delayPop.second).intValue() <= bodyStateHandler.currentDestRowIndex())
			{
				ctx.setDelayTableExpansionHandlerPopTillRowEnd(false, -1);
			}

			TableForEachExpansionHandler expansionHandler = expansionHandlerFor(srcTable);
			if (!skipRow && expansionHandler != null && ctx.getEndForEachRowExpandRowGroup() != null)
			{
				docIt = expansionHandler.onRowEnd();
				ctx.setEndForEachRowExpandRowGroup(null);
			}
			ctx.setCurrentRowIt(docIt.snapshot(), destTable.getNumRows());
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Starts a cell. The logic handler may skip it; else the foreach expansion handler says
		/// whether it is added with its body, without it, with its body from the foreach tag on,
		/// or not at all. An added cell continues the vertical merges of the rows above. </summary>
		private DocIterator handleCell(ElementCell srcCell, DocIterator docIt)
		{
			ElementTable srcTable = srcCell.getRow().getTable();
			if (isInSkippedTable(srcCell) || ctx.isSkip(srcCell))
			{
				return docIt;
			}
			LogicHandler logicHandler = logicHandlerFor(srcTable);
			if (logicHandler != null && logicHandler.onCellStart(srcCell) == LogicAction.SKIP)
			{
				return docIt;
			}
			if (!popDestToTable() || ctx.getDestBody().getTable().getNumRows() == 0)
			{
				return docIt;
			}

			ElementRow destRow = ctx.getDestBody().getRow();
			ElementCell destCell = (ElementCell)Element.dup(srcCell);
			destCell.setParent(destRow);
			// The copy is placed after the row's cells and remembers its template cell (x column,
			// y row), which expansion and formulas map destination cells back to.
			destCell.setColumnIndex(destRow.getTrueNumCells());
			destCell.setSourceCell(new PointInt(srcCell.getColumnIndex(), srcCell.getRow().getRowIndex()));

			ElementAction action = ElementAction.ADD_ALL;
			ForEachGroup group = null;
			TableForEachExpansionHandler expansionHandler = expansionHandlerFor(srcTable);
			if (expansionHandler != null)
			{
				ExpansionGroupSearchCriteria criteria = new ExpansionGroupSearchCriteria.ExpansionSearchBuilder().setRowIndex(destRow.getRowIndex())
								.setColIndex(destCell.getColumnIndex())
								.setIncludeNonStartedGroups(false)
								.setIncludeFinishedGroups(true)
								.setCheckCurrentCell(true)
								.setDestCell(destCell)
								.build();
				group = expansionHandler.determineForEachGroup(criteria);
				action = expansionHandler.onCellStart(destRow.getRowIndex(), destCell.getColumnIndex(), group, srcCell, destCell);
			}

			CellMerger merger = ctx.getCellMerger(srcTable);
			if (action == ElementAction.SKIP)
			{
				// A merge parent that is left out hands its merge on to its first child.
				if (merger != null && srcCell.isFirstVertMerged())
				{
					merger.addSkippedFirstVertMergeCell(srcCell);
				}
				return docIt;
			}

			ctx.getDestBody().add(destCell);
			if (merger != null && srcCell.isVertMerged())
			{
				merger.merge(srcCell, destCell, group, ctx);
			}
			if (action == ElementAction.ADD_NO_BODY)
			{
				ctx.setSkipCell(srcCell);
			}
			else if (action == ElementAction.SKIP_TILL_FOREACH && group != null)
			{
				ctx.setSkipTillForeach(group.getForEachTag());
			}
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Ends a cell: a column foreach may move the walk on (to its next column, the next row or
		/// past its end). A skip of this cell ends with it. </summary>
		private DocIterator handleCellEnd(ElementCellEnd cellEnd, DocIterator docIt)
		{
			ElementCell srcCell = cellEnd.getCell();
			ElementTable srcTable = srcCell.getRow().getTable();
			if (isInSkippedTable(cellEnd))
			{
				return docIt;
			}
			LogicHandler logicHandler = logicHandlerFor(srcTable);
			if (logicHandler != null && logicHandler.onCellEnd(cellEnd) == LogicAction.SKIP)
			{
				endSkipOf(srcCell);
				return docIt;
			}

			// The expansion handler reads whether a skip is pending, so the skip ends after it.
			TableForEachExpansionHandler expansionHandler = expansionHandlerFor(srcTable);
			if (expansionHandler != null && ctx.getDestBody().isInsideTable())
			{
				docIt = expansionHandler.onCellEnd(docIt, 0);
			}
			endSkipOf(srcCell);
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Starts a paragraph, unless it is skipped. </summary>
		private DocIterator handlePara(ElementPara para, DocIterator docIt)
		{
			if (isInSkippedTable(para) || ctx.isSkip(para))
			{
				return docIt;
			}
			LogicHandler logicHandler = ctx.getCurrentLogicHandler();
			if (logicHandler != null && logicHandler.onParaStart(para) == LogicAction.SKIP)
			{
				return docIt;
			}
			ctx.getDestBody().add(Element.dup(para));
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Ends a paragraph, unless it is skipped. A paragraph whose start was skipped while its
		/// end is kept (the last paragraph of a cell) is opened first. </summary>
		private DocIterator handleParaEnd(ElementParaEnd paraEnd, DocIterator docIt)
		{
			if (isInSkippedTable(paraEnd) || ctx.isSkip(paraEnd))
			{
				return docIt;
			}
			LogicHandler logicHandler = ctx.getCurrentLogicHandler();
			if (logicHandler != null && logicHandler.onParaEnd(paraEnd) == LogicAction.SKIP)
			{
				return docIt;
			}
			if (!ctx.getDestBody().isParagraph())
			{
				ctx.getDestBody().add(Element.dup(paraEnd.getPara()));
			}
			ctx.getDestBody().add(Element.dup(paraEnd));
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Content of a paragraph that arrives where the destination holds no open body of its own
		/// (its paragraph start was skipped, say up to a foreach tag) goes into a copy of its
		/// paragraph. </summary>
		private void ensureParaOpen(Element elem)
		{
			if (elem is ElementPsuedoEnd || !(elem.getParent() is ElementPara))
			{
				return;
			}
			DocBody destBody = ctx.getDestBody();
			if (destBody.getElementBody() == null && destBody.getBody() != null)
			{
				destBody.add(Element.dup(elem.getParent()));
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Pops the destination down to its innermost table (a paragraph left open in a cell is
		/// closed). False when the destination is in no table. </summary>
		private bool popDestToTable()
		{
			DocBody destBody = ctx.getDestBody();
			if (!destBody.isInsideTable())
			{
				return false;
			}
			while (!destBody.isTable())
			{
				destBody.pop();
			}
			return true;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Ends the skip of the cell, if it is this one. </summary>
		private void endSkipOf(ElementCell srcCell)
		{
			if (ctx.getSkipCell() == srcCell)
			{
				ctx.setSkipCell(null);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// The foreach expansion handler of the table, if it is the current one. </summary>
		private TableForEachExpansionHandler expansionHandlerFor(ElementTable srcTable)
		{
			TableForEachExpansionHandler handler = ctx.getCurrentTableForEachExpansionHandler();
			return (handler != null && handler.getSrcTable() == srcTable) ? handler : null;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// The logic handler of the table, if it is the current one. </summary>
		private LogicHandler logicHandlerFor(ElementTable srcTable)
		{
			LogicHandler handler = ctx.getCurrentLogicHandler();
			return (handler != null && handler.getSrcTable() == srcTable) ? handler : null;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// True if the innermost open scope was started by a tag of the table. </summary>
		private bool isScopeOpenFrom(ElementTable srcTable)
		{
			Scope scope = ctx.peekScope();
			return scope != null && scope.startTag != null && scope.startTag.getParentOfType(Element.TYPE_TABLE) == srcTable;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// The place of the table among the skipped ones (the same object, not an equal table), or
		/// -1. </summary>
		private int indexOfSkipped(Element table)
		{
			for (int i = skippedTables.Count - 1; i >= 0; i--)
			{
				if (skippedTables[i] == table)
				{
					return i;
				}
			}
			return -1;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// True if the element lies in a table that was left out. </summary>
		private bool isInSkippedTable(Element elem)
		{
			if (skippedTables.Count == 0)
			{
				return false;
			}
			Element anchor = (elem is ElementPsuedoEnd) ? ((ElementPsuedoEnd)elem).getStartElement() : elem;
			Element table = (anchor is ElementTable) ? anchor : anchor.getParentOfType(Element.TYPE_TABLE);
			while (table != null)
			{
				if (indexOfSkipped(table) >= 0)
				{
					return true;
				}
				table = table.getParentOfType(Element.TYPE_TABLE);
			}
			return false;
		}
	}
}
