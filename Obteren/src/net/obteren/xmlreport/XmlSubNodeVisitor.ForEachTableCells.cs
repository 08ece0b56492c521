/*
 * Expands template table cells that hold for-each loops into the destination document that the
 * visitor is building. processTableCell takes the next source cell and keeps the destination row
 * and column in the shared TableContinueData. It walks the cell body, handling if, switch/case,
 * nested for-each and end-for-each tags. appendElementCell copies a source cell into the
 * destination table, first adding any missing cells above and to its left.
 * processForEachCellTagToEnd passes a nested for-each to expandForEach, finishes the rest of the
 * cell and removes a row left empty. The skip flags, the switchResultOn stack and the
 * liCache/blockToLeftOfAnotherBlockForeach pair are visitor fields shared by these calls, so the
 * order in which they are set and cleared matters.
 */
#pragma warning disable 1591

namespace net.obteren.xmlreport
{
	public partial class XmlSubNodeVisitor
	{
		/// <summary>
		/// Places the next cell from the continue data's cell iterator and runs its body, then
		/// returns the continue data; a nested for-each can replace it. The first call puts the
		/// cell at (0,0). Later calls move to the next destination row when the source row changes
		/// and to the next column otherwise. Example: with destColumn 3, a cell on the same source
		/// row goes to column 4; a cell on a new row moves destRow up by one and resets destColumn
		/// to 0. ifLevel is the deepest if level evaluated here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
			"net.obteren.report.data.exception.TableForEachExpansionHandlerException",
			"net.obteren.tags.TagException",
			"net.obteren.env.DataSourceException",
			"java.io.IOException",
			"net.obteren.format.TemplateParseException",
			"net.obteren.env.OutputLimitationException",
			"net.obteren.env.xml.TinyException",
			"net.obteren.env.InvalidImportException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			181, 109, 167, 98, 105, 108, 103, 103, 136, 125,
			173, 105, 153, 124, 100, 110, 137, 238, 69, 127,
			2, 111, 105, 107, 255, 2, 69, 127, 9, 137,
			127, 2, 121, 108, 237, 69, 127, 11, 131, 104,
			127, 19, 100, 103, 114, 169, 104, 110, 104, 133,
			127, 6, 105, 105, 130, 105, 99, 130, 104, 98,
			104, 100, 108, 242, 70, 114, 99, 127, 1, 105,
			107, 99, 130, 98, 100, 211, 177, 168, 103, 104,
			165, 154, 100, 233, 69, 103, 103, 103, 172, 136,
			191, 45, 104, 114, 136, 103, 103, 145, 105, 141,
			109, 113, 103, 108, 108, 168, 109, 127, 4, 141,
			111, 103, 135, 133, 136, 159, 16, 99, 108, 119,
			101, 102, 140, 100, 127, 5, 121, 99, 130, 226,
			69, 109, 100, 109, 194, 133, 103
		})]
		private global::net.obteren.xmlreport.xsnv.@foreach.TableContinueData processTableCell(global::net.obteren.document.DocIterator srcIterator, global::net.obteren.xmlreport.xsnv.@foreach.TableContinueData continueData, global::net.obteren.xmlreport.xsnv.@foreach.ForEachTableData tableData, int ifLevel)
		{
			// Before the iterator has returned any cell its row is -1. prevRow then stays -1 and
			// the position is not advanced below.
			global::net.obteren.xmlreport.xsnv.@foreach.CellDataIterator cellIterator = continueData.endForEachCellDataIterator;
			int prevRow = -1;
			bool hasCurrent = cellIterator.row != -1;
			if (hasCurrent)
			{
				prevRow = cellIterator.current().row;
			}

			global::net.obteren.xmlreport.xsnv.@foreach.TableCellData cellData = cellIterator.next();
			int row = cellData.row;
			int column = cellData.column;
			// When a block for-each sits to the left of another block for-each, the source table
			// is taken from the iterator cached in liCache rather than from srcIterator.
			global::net.obteren.document.element.table.ElementTable srcTable = blockToLeftOfAnotherBlockForeach ? liCache.getInnermostTable() : srcIterator.getInnermostTable();
			global::net.obteren.document.element.table.ElementTable innermostTable = destBody.getInnermostTable();
			// A destRow of -1 means nothing has been placed yet. processForEachCellTagToEnd also
			// resets it to -1 after deleting the table's last row.
			bool firstCell = continueData.destRow == -1;
			if (firstCell)
			{
				int zero;
				continueData.destColumn = (zero = 0);
				continueData.destRow = zero;
			}
			else
			{
				// The position does not move while any if, case or switch skip is active. Skipped
				// cells therefore do not leave gaps in the destination table.
				bool advance = !skipIfBlock && !skipSwitchCells && !skipCaseBlock && prevRow != -1;
				if (advance)
				{
					bool newRow = prevRow != row;
					if (newRow)
					{
						++continueData.destRow;
						continueData.destColumn = 0;
					}
					else
					{
						++continueData.destColumn;
					}
				}
			}
			// A destination row is appended from the source row only once destRow reaches the
			// table's row count. For example, a table with 3 rows gets a new row when destRow is
			// 3.
			bool emitCell = !tableData.isIgnoredRow(row) && !skipIfBlock && !skipCaseBlock && !skipSwitchCells;
			if (emitCell)
			{
				bool needRow = continueData.destRow >= innermostTable.getNumRows();
				if (needRow)
				{
					appendElementRow(srcTable, row);
				}
				// An ignored cell in a used row still gets its row but no destination cell.
				bool cellUsed = !tableData.isIgnoredCell(row, column);
				if (cellUsed)
				{
					// The body is not processed inside appendElementCell here; the loop below
					// walks it instead.
					appendElementCell(tableData.cellData, tableData, srcIterator, row, column, continueData.destRow, continueData.destColumn, false, false, false, false);
				}
			}
			global::net.obteren.document.DocIterator.__clinit();
			// The body is walked with a fresh iterator even when no cell was emitted. The skip
			// flags decide which elements actually run.
			global::net.obteren.document.DocIterator docIterator = new global::net.obteren.document.DocIterator(tableData.cellData[row][column].body);
			while (true)
			{
				bool atEnd = !docIterator.hasNext();
				if (atEnd)
				{
					break;
				}
				global::net.obteren.document.element.Element element = docIterator.peek();
				// A nested for-each takes over the rest of this cell. Its continue data replaces
				// the caller's and the loop stops, after stepping past the element if one remains.
				bool isForEach = element is global::net.obteren.tags.ForEachTag && !skipIfBlock && !skipCaseBlock && !skipSwitchCells;
				if (isForEach)
				{
					continueData = processForEachCellTagToEnd(srcIterator, cellIterator, docIterator, tableData, ((global::net.obteren.tags.ForEachTag)element).isRowOrder());
					bool noMore = !docIterator.hasNext();
					if (noMore)
					{
						break;
					}
					docIterator.next();
					break;
				}
				else
				{
					// An if is evaluated here only when no if block is already being skipped and
					// its level is at most ifLevel. Deeper ifs fall through to the generic branch
					// at the bottom.
					bool isIf = element is global::net.obteren.tags.IfTag && !skipIfBlock && ((global::net.obteren.tags.IfTag)element).getLevel() <= ifLevel;
					if (isIf)
					{
						bool hasEndIf = false;
						global::net.obteren.xmlreport.ObterenMacroState macroState = getMacroState();
						// A false condition starts skipping at this tag's level, so only an else
						// or end-if at the same level ends the skip. It also flags row deletion
						// and pushes the tag with true.
						bool ifFalse = !nodeStack.getTopNode(((global::net.obteren.tags.IfTag)element).getDatasource()).isIf(((global::net.obteren.tags.IfTag)element), nodeStack.getArray(), macroState);
						if (ifFalse)
						{
							skipIfBlock = true;
							skipIfBlockLevel = ((global::net.obteren.tags.IfTag)element).getLevel();
							global::net.obteren.tags.IfTag ifTag = (global::net.obteren.tags.IfTag)element;
							deleteRowIfPossible(ifTag);
							documentStack.pushTagStack(ifTag, true);
							docIterator.next();
						}
						else
						{
							// For a true condition, the cell body is scanned from its start for an
							// end-if that comes before any for-each. This decides whether the
							// whole if block lies inside this cell.
							global::net.obteren.document.DocIterator.__clinit();
							global::net.obteren.document.DocIterator scanIterator = new global::net.obteren.document.DocIterator(tableData.cellData[row][column].body);
							while (scanIterator.hasNext())
							{
								global::net.obteren.document.element.Element scanElement = scanIterator.peek();
								bool scanForEach = scanElement is global::net.obteren.tags.ForEachTag;
								if (scanForEach)
								{
									break;
								}
								bool scanEndIf = scanElement is global::net.obteren.tags.EndIfTag;
								if (scanEndIf)
								{
									hasEndIf = true;
									break;
								}
								scanIterator.next();
							}
							docIterator.next();
							bool endIfInCell = hasEndIf;
							// When the end-if is in the same cell, the if's own accept handles the
							// block, but only for a used row. Otherwise the if is pushed onto the
							// run's tag stack unless an equal tag is already there, so an if
							// spanning several cells is pushed once.
							if (endIfInCell)
							{
								bool rowUsed = !tableData.isIgnoredRow(row);
								if (rowUsed)
								{
									docIterator = element.accept(this, docIterator, 0);
								}
							}
							else
							{
								global::java.util.ArrayList tagStack = documentStack.getTopRunStack().getTagStack();
								int alreadyPushed = 0;
								global::java.util.Iterator enumerator = tagStack.iterator();
								while (enumerator.hasNext())
								{
									global::net.obteren.xmlreport.xsnv.TagState tagState = (global::net.obteren.xmlreport.xsnv.TagState)enumerator.next();
									bool sameTag = tagState.getTag().equals(element);
									if (sameTag)
									{
										alreadyPushed = 1;
										break;
									}
								}
								bool notPushed = alreadyPushed == 0;
								if (notPushed)
								{
									documentStack.pushTagStack(((global::net.obteren.tags.IfTag)element), false);
								}
							}
						}
					}
					else
					{
						bool isCase = element is global::net.obteren.tags.CaseTag;
						if (isCase)
						{
							// A case with no pending switch result is skipped. This includes every
							// case after one has already matched, because a match clears
							// switchTagWithCells.
							bool noSwitch = !continueData.switchTagWithCells;
							if (noSwitch)
							{
								skipCaseBlock = true;
								docIterator.next();
							}
							else
							{
								// A matching case compares against the top of switchResultOn. It
								// ends all case and switch skipping and pops that result.
								bool caseMatches = isCaseTagTrue((global::net.obteren.tags.CaseTag)element, switchResultOn.peek());
								if (caseMatches)
								{
									skipCaseBlock = false;
									continueData.switchTagWithCells = false;
									skipSwitchCells = false;
									switchResultOn.pop();
								}
								else
								{
									skipCaseBlock = true;
								}
								docIterator.next();
							}
						}
						else
						{
							// An else or end-if ends an if skip only at the recorded skip level
							// and within ifLevel. Row deletion is then flagged for the tag on top
							// of the document stack, and keepNull is reset on that tag state.
							bool endsSkippedIf = (element is global::net.obteren.tags.EndIfTag || element is global::net.obteren.tags.ElseTag) && skipIfBlock && ((global::net.obteren.tags.BaseTag)element).getLevel() == skipIfBlockLevel && ((global::net.obteren.tags.BaseTag)element).getLevel() <= ifLevel;
							if (endsSkippedIf)
							{
								bool wasSkipping = skipIfBlock;
								if (wasSkipping)
								{
									global::net.obteren.tags.BaseTag tag = documentStack.getTopTagState().getTag();
									deleteRowIfPossible(tag);
								}
								skipIfBlock = false;
								skipIfBlockLevel = 0;
								documentStack.getTopTagState().setKeepNull(false);
								bool isEndIf = element is global::net.obteren.tags.EndIfTag;
								if (isEndIf)
								{
									// Only an end-if is also passed to accept; an else is just
									// stepped over.
									docIterator = element.accept(this, docIterator, 0);
								}
								docIterator.next();
							}
							else
							{
								// The iterator is not advanced in this branch. The next pass sees
								// the same end-switch with the flags cleared, and the generic
								// branch below then runs its accept.
								bool endsSkippedSwitch = element is global::net.obteren.tags.EndSwitchTag && skipCaseBlock;
								if (endsSkippedSwitch)
								{
									skipCaseBlock = false;
									skipSwitchCells = false;
								}
								else
								{
									bool isSwitch = element is global::net.obteren.tags.SwitchTag;
									if (isSwitch)
									{
										// After the switch is accepted, a growth of switchResultOn
										// shows that a result was pushed. The following cells are
										// then skipped until a case matches, and
										// switchTagWithCells makes the case tags compare against
										// it.
										docIterator.next();
										int size = switchResultOn.size();
										bool processSwitch = !skipCaseBlock && !skipIfBlock && !tableData.isIgnored(row, column) && !skipSwitchCells;
										if (processSwitch)
										{
											docIterator = element.accept(this, docIterator, 0);
										}
										bool switchPushed = switchResultOn.size() > size;
										if (switchPushed)
										{
											continueData.switchTagWithCells = true;
											skipSwitchCells = true;
										}
									}
									else
									{
										docIterator.next();
										// Every other element runs only when no skip is active and
										// the cell is not ignored.
										bool process = !skipCaseBlock && !skipIfBlock && !tableData.isIgnored(row, column) && !skipSwitchCells;
										if (process)
										{
											int forceExit = 0;
											// An end-for-each whose for-each was processed outside
											// the table forces an exit when an open data iterator
											// for that tag has no rows left. The end tag is still
											// accepted first, then stored as forceExitTag and the
											// cell loop stops.
											bool isEndForEach = element is global::net.obteren.tags.EndForEachTag;
											if (isEndForEach)
											{
												global::net.obteren.tags.BaseTag outsideTag = (global::net.obteren.tags.BaseTag)forEachTagsOutsideTableProcess.stream().filter(new XmlSubNodeVisitor.TagOfElementPredicate(element)).findFirst().orElse(null);
												bool hasOutsideTag = outsideTag != null;
												if (hasOutsideTag)
												{
													global::java.util.Iterator enumerator2 = openDataIterators.iterator();
													while (enumerator2.hasNext())
													{
														global::net.obteren.datasource.DataSourceIterator dataIterator = (global::net.obteren.datasource.DataSourceIterator)enumerator2.next();
														bool finished = dataIterator.getTag().equals(outsideTag) && !dataIterator.hasNext();
														if (finished)
														{
															forceExit = 1;
															break;
														}
													}
												}
											}
											docIterator = element.accept(this, docIterator, 0);
											bool mustExit = forceExit != 0;
											if (mustExit)
											{
												continueData.forceExitTag = (global::net.obteren.tags.EndForEachTag)element;
												break;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Marks the cell so that appendElementCell's filler logic does not replay its body.
			cellData.alreadyProcessed = true;
			return continueData;
		}

		/// <summary>
		/// Pads every row after the first with copied cells until its true cell count matches row
		/// 0's. If the destination is currently inside a paragraph within a table, that paragraph
		/// is popped first. Afterwards the last paragraph of the last row's last cell is pushed in
		/// its place.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			180, 225, 98, 115, 109, 108, 98, 236, 71, 109,
			142, 116, 109, 144, 101, 151, 112, 112, 171, 105,
			105, 105, 109, 169, 137, 99, 127, 3, 186, 100,
			153, 99, 113, 113, 186, 100, 153, 143, 143, 109,
			229, 19, 233, 112, 99, 112, 120, 143
		})]
		private void addBlankCells(global::net.obteren.document.element.table.ElementTable table)
		{
			int poppedPara = 0;
			bool insidePara = destBody.isInsideTable() && destBody.getTable() == null && destBody.getElementBody() is global::net.obteren.document.element.ElementPara;
			if (insidePara)
			{
				poppedPara = 1;
				destBody.pop();
			}
			int trueNumCells = table.getRow(0).getTrueNumCells();
			for (int i = 1; i < table.getNumRows(); i++)
			{
				global::net.obteren.document.element.table.ElementRow row;
				// Row i is read again on each pass because each added cell changes its true cell
				// count.
				while ((row = table.getRow(i)).getTrueNumCells() < trueNumCells)
				{
					destBody.setRowEnd(i, -1);
					documentStack.getTopRunStack().clearCellText();
					int lastTrueIndex = row.getTrueNumCells() - 1;
					// The new cell takes its horizontal merge count from the row above, at the
					// index of this row's last existing true cell. Example: with 2 true cells,
					// true cell 1 of row i-1 is used.
					int numHorzMerge = table.getRow(i - 1).getTrueCell(lastTrueIndex).getNumHorzMerge();
					int lastCellIndex = table.getRow(i).getNumCells() - 1;
					global::net.obteren.document.element.table.ElementCell cell = table.getRow(i).getCell(lastCellIndex);
					// The blank cell is copied from the row's last cell.
					global::net.obteren.document.element.table.ElementCell elementCell = new global::net.obteren.document.element.table.ElementCell(cell, false, true);
					bool isVertMerged = cell.isVertMerged();
					// A vertically merged copy is pointed at the cell one index to the right in
					// the merge parent's row, matching the new cell's position.
					if (isVertMerged)
					{
						global::net.obteren.document.element.table.ElementCell vertMergeParent = cell.getVertMergeParent();
						global::net.obteren.document.element.table.ElementRow parentRow = vertMergeParent.getRow();
						global::net.obteren.document.element.table.ElementCell parentCell = parentRow.getCell(lastCellIndex + 1);
						elementCell.setVertMergeParent(parentCell);
					}
					elementCell.setNumHorzMerge(numHorzMerge);
					global::net.obteren.document.element.ElementPara elementPara = null;
					// Paragraph and character formatting come from the copied cell's first
					// paragraph and first character. When either is absent, the previous paragraph
					// or character of the top run stack is used.
					bool startsWithPara = cell.getBody().size() > 0 && cell.getBody().getFirst() is global::net.obteren.document.element.ElementPara;
					if (startsWithPara)
					{
						elementPara = ((global::net.obteren.document.element.ElementPara)cell.getBody().getFirst()).duplicate(1, 0);
					}
					bool noPara = elementPara == null;
					if (noPara)
					{
						elementPara = documentStack.getTopRunStack().getPrevPara().duplicate(1, 0);
					}
					global::net.obteren.document.element.ElementChar elementChar = null;
					bool startsWithChar = elementPara.getElementBody().size() > 0 && elementPara.getElementBody().getFirst() is global::net.obteren.document.element.ElementChar;
					if (startsWithChar)
					{
						elementChar = ((global::net.obteren.document.element.ElementChar)elementPara.getElementBody().getFirst()).duplicate(1, 0);
					}
					bool noChar = elementChar == null;
					if (noChar)
					{
						elementChar = documentStack.getTopRunStack().getPrevChar().duplicate(1, 0);
					}
					elementPara.getElementBody().add(elementChar);
					elementCell.getBody().add(elementPara);
					destBody.add(elementCell);
				}
			}
			bool restorePara = poppedPara != 0;
			if (restorePara)
			{
				global::net.obteren.document.element.table.ElementRow lastRow = table.getRow(table.getNumRows() - 1);
				global::net.obteren.document.element.ElementPara lastPara = (global::net.obteren.document.element.ElementPara)lastRow.getLastCell().getBody().getLast();
				destBody.push(lastPara);
			}
		}

		/// <summary>
		/// Does nothing unless the for-each tag's "break" attribute is a positive number and
		/// destBody has a table at depth 1. The first (row count − getRowInd(1)) rows are marked as
		/// headers. The per-slide limit becomes break plus that count; for example, break 5 with 2
		/// header rows gives 7.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			181, 38, 104, 113, 129, 98, 178, 116, 102, 50,
			134, 134, 174, 113, 100, 140, 108, 121, 135, 103,
			104, 136, 114, 108, 113, 112, 112, 108, 141, 100,
			101
		})]
		private void handleSlideBreakProp(global::net.obteren.tags.ForEachTag tag, global::net.obteren.document.element.table.ElementTable table)
		{
			global::java.lang.Integer pptxSlideBreakProperty = getPptxSlideBreakProperty(tag);
			bool noBreak = pptxSlideBreakProperty == null || pptxSlideBreakProperty.intValue() <= 0 || !destBody.isTable(1);
			if (!noBreak)
			{
				int slideBreak = 0;
				destBody.getTable(1).setSlideBreakNumber(0);
				int headerRows = table.getNumRows() - destBody.getRowInd(1);
				for (int i = 0; i < headerRows; i++)
				{
					table.getRow(i).getProps().setHeader(true);
				}
				table.calculateNumHeaderRows();
				pptxSlideBreakProperty = global::java.lang.Integer.valueOf(pptxSlideBreakProperty.intValue() + headerRows);
				// While the current table has more rows than the limit, it is split. The remainder
				// gets the header rows inserted and its page links cleared. It is then placed
				// after a new section with a page break and a numbered slide break, and the loop
				// continues on the remainder.
				while (table.getNumRows() > pptxSlideBreakProperty.intValue())
				{
					slideBreak++;
					sectOn.setNumSlideBreak(slideBreak);
					destBody.pop();
					global::net.obteren.document.element.table.ElementTable elementTable = global::net.obteren.xmlreport.layout.PageBreakHandler.splitTable(table, pptxSlideBreakProperty.intValue(), procReport.isReportTypeOpenXml());
					global::net.obteren.xmlreport.layout.PageBreakHandler.insertHeaderRows(elementTable);
					table.setNextPage(null);
					elementTable.setPreviousPage(null);
					elementTable.setSlideBreakNumber(slideBreak);
					sectOn = new global::net.obteren.document.element.ElementSection(sectOn, true);
					sectOn.setPageBreak(1);
					destBody.add(sectOn);
					// An empty paragraph and character are added under the new section. The pop
					// then returns to the section level before the split table is added.
					destBody.add(new global::net.obteren.document.element.ElementPara());
					destBody.add(new global::net.obteren.document.element.ElementChar());
					destBody.pop();
					destBody.add(elementTable);
					table = elementTable;
				}
			}
		}

		/// <summary>
		/// Reads the "break" attribute as an integer. Example: "10" gives 10, while a missing,
		/// empty or non-numeric value ("ten") gives null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			181, 79, 140, 98, 139, 178, 2, 97, 162
		})]
		public virtual global::java.lang.Integer getPptxSlideBreakProperty(global::net.obteren.tags.ForEachTag tag)
		{
			string text = tag.getAttribute("break");
			global::java.lang.Integer result = null;
			bool hasText = text != null && global::java.lang.String.instancehelper_length(text) != 0;
			if (hasText)
			{
				try
				{
					result = new global::java.lang.Integer(text);
				}
				catch (global::java.lang.NumberFormatException)
				{
					return null;
				}
			}
			return result;
		}

		/// <summary>
		/// Copies the source row into the destination. destBody is popped first when it is not at
		/// table level, so the row lands in the table.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			186, 169, 143, 109, 108, 110
		})]
		private void appendElementRow(global::net.obteren.document.element.table.ElementTable srcTable, int srcRow)
		{
			global::net.obteren.document.element.table.ElementRow elementRow = new global::net.obteren.document.element.table.ElementRow(srcTable.getRow(srcRow), 3, 0);
			bool notTable = !destBody.isTable();
			if (notTable)
			{
				destBody.pop();
			}
			destBody.add(elementRow);
		}

		/// <summary>
		/// Adds a copy of source cell (srcRow, srcColumn) at (destRow, destColumn) in the
		/// destination table. It first recurses to create any missing cell above at the same column
		/// and to the left at destColumn-1. Example: a request for column 3 in a row with one true
		/// cell adds column 2, which in turn adds column 1 first.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
			"net.obteren.report.data.exception.TableForEachExpansionHandlerException",
			"java.io.IOException",
			"net.obteren.env.DataSourceException",
			"net.obteren.tags.TagException",
			"net.obteren.format.TemplateParseException",
			"net.obteren.env.OutputLimitationException",
			"net.obteren.env.InvalidImportException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			152, 197, 76, 240, 69, 119, 102, 164, 148, 107,
			99, 151, 112, 255, 0, 70, 151, 100, 166, 148,
			110, 175, 104, 134, 213, 102, 109, 104, 108, 127,
			5, 137, 122, 130, 123, 103, 167, 141, 104, 103,
			103, 130, 197, 99, 104, 162, 127, 3, 255, 3,
			69, 109, 172, 122, 122, 161, 166, 116, 106, 105,
			105, 133, 109, 225, 69, 206, 105, 122, 144, 103,
			131, 105, 159, 0, 173, 113, 109, 127, 2, 105,
			109, 130
		})]
		private void appendElementCell(global::net.obteren.xmlreport.xsnv.@foreach.TableCellData[][] cells, global::net.obteren.xmlreport.xsnv.@foreach.ForEachTableData tableData, global::net.obteren.document.DocIterator srcIterator, int srcRow, int srcColumn, int destRow, int destColumn, bool processBody, bool vertMergeFlag, bool isFiller, bool fillToLeft)
		{
			int mergeFlag = vertMergeFlag ? 1 : 0;
			int processing = processBody ? 1 : 0;
			int filler = isFiller ? 1 : 0;
			int leftFill = fillToLeft ? 1 : 0;
			documentStack.getTopRunStack().clearCellText();
			bool hasRowAbove = destRow != 0 && destBody.getInnermostTable() != null;
			if (hasRowAbove)
			{
				int prevRow = destRow - 1;
				int column = destColumn;
				global::net.obteren.document.element.table.ElementRow row = destBody.getInnermostTable().getRow(prevRow);
				bool shortAbove = column >= row.getTrueNumCells();
				// With vertMergeFlag the same source cell is repeated upward. Otherwise a filler
				// is built from the source row above, clamped at 0. In an Excel template this
				// happens only when the current call is itself a filler.
				if (shortAbove)
				{
					bool keepMerge = mergeFlag != 0;
					if (keepMerge)
					{
						appendElementCell(cells, tableData, srcIterator, srcRow, srcColumn, prevRow, column, processing != 0, mergeFlag != 0, false, false);
					}
					else
					{
						bool fillAbove = !destHdr.isExcelTemplate() || filler != 0;
						if (fillAbove)
						{
							appendElementCell(cells, tableData, srcIterator, (srcRow <= 0) ? 0 : (srcRow - 1), srcColumn, prevRow, column, processing != 0, mergeFlag != 0, true, false);
						}
					}
				}
			}
			bool hasCellLeft = destColumn != 0 && destBody.getInnermostTable() != null;
			if (hasCellLeft)
			{
				int rowIndex = destRow;
				int column = destColumn - 1;
				global::net.obteren.document.element.table.ElementRow destTableRow = destBody.getInnermostTable().getRow(rowIndex);
				bool shortLeft = column >= destTableRow.getTrueNumCells();
				if (shortLeft)
				{
					// The left filler uses the source column one to the left, clamped at 0. With
					// fillToLeft it uses destColumn-1 instead.
					int leftColumn = (srcColumn <= 0) ? srcColumn : (srcColumn - 1);
					bool useDestColumn = leftFill != 0 && destColumn > 0;
					if (useDestColumn)
					{
						leftColumn = destColumn - 1;
					}
					appendElementCell(cells, tableData, srcIterator, srcRow, leftColumn, rowIndex, column, processing != 0, mergeFlag != 0, false, leftFill != 0);
					bool runBody = processing != 0;
					if (runBody)
					{
						cells[srcRow][leftColumn].alreadyProcessed = true;
						global::net.obteren.tags.BaseTag savedSkipIf = skipThisIf;
						// A block for-each found in a left cell that lies before the for-each
						// start column caches srcIterator in liCache. The body walk then stops
						// right after that for-each's accept, once the flag and cache are cleared.
						int leftOfForEach = (leftColumn < tableData.forEachCellStart) ? 1 : 0;
						global::net.obteren.document.DocIterator.__clinit();
						global::net.obteren.document.DocIterator docIterator = new global::net.obteren.document.DocIterator(cells[srcRow][leftColumn].body);
						while (docIterator.hasNext())
						{
							global::net.obteren.document.element.Element element = docIterator.next();
							// While skipThisIf is set, only end-if and else tags in the left
							// cell's body are visited.
							bool skipped = skipThisIf != null && !(element is global::net.obteren.tags.EndIfTag) && !(element is global::net.obteren.tags.ElseTag);
							if (!skipped)
							{
								bool blockForEach = element is global::net.obteren.tags.ForEachTag && ((global::net.obteren.tags.ForEachTag)element).isBlock() && leftOfForEach != 0;
								if (blockForEach)
								{
									liCache = srcIterator;
									blockToLeftOfAnotherBlockForeach = true;
								}
								docIterator = element.accept(this, docIterator, 0);
								bool leftBlock = blockToLeftOfAnotherBlockForeach;
								if (leftBlock)
								{
									liCache = null;
									blockToLeftOfAnotherBlockForeach = false;
									break;
								}
							}
						}
						// skipThisIf is restored only when this call is itself a filler.
						bool restoreSkipIf = filler != 0;
						if (restoreSkipIf)
						{
							skipThisIf = savedSkipIf;
						}
					}
					else
					{
						// Without body processing, the filler cell gets a copy of the previous
						// paragraph and character so it is not left empty.
						destBody.add(documentStack.getTopRunStack().getPrevPara().duplicate(1, 0));
						destBody.add(documentStack.getTopRunStack().getPrevChar().duplicate(1, 0));
					}
				}
			}
			bool notTable = !destBody.isTable();
			if (notTable)
			{
				destBody.pop();
			}
			// Under a delete-row if, no cell is added; the destination row is only marked for
			// removal if empty.
			bool deleteRow = skipThisIf != null && ((global::net.obteren.tags.IfTag)skipThisIf).isDeleteRow();
			if (deleteRow)
			{
				markRowForRemovalIfEmpty(destBody.getTable().getRow(destRow));
			}
			else
			{
				// A non-merge filler widens an existing horizontal merge instead of adding a cell.
				// For example, a last cell spanning 2 becomes 3 and the method returns.
				bool extendMerge = mergeFlag == 0 && filler != 0;
				if (extendMerge)
				{
					global::net.obteren.document.element.table.ElementRow destTableRow = destBody.getTable().getRow(destRow);
					bool hasCells = destTableRow.getNumCells() > 0;
					if (hasCells)
					{
						global::net.obteren.document.element.table.ElementCell lastCell = destTableRow.getLastCell();
						int numHorzMerge = lastCell.getNumHorzMerge();
						bool isMerged = numHorzMerge > 1;
						if (isMerged)
						{
							lastCell.setNumHorzMerge(numHorzMerge + 1);
							return;
						}
					}
				}
				destBody.setRowEnd(destRow, -1);
				global::net.obteren.document.element.table.ElementCell elementCell;
				global::net.obteren.document.element.table.ElementCell cell;
				// When the source row has no cell at srcColumn, an empty cell is added.
				if (cells[srcRow].Length > srcColumn)
				{
					global::net.obteren.document.element.table.ElementCell.__clinit();
					elementCell = new global::net.obteren.document.element.table.ElementCell(cells[srcRow][srcColumn].cell, false, true);
					cell = cells[srcRow][srcColumn].cell;
				}
				else
				{
					elementCell = new global::net.obteren.document.element.table.ElementCell();
					cell = null;
				}
				bool isVertMerged = elementCell.isVertMerged();
				if (isVertMerged)
				{
					vMerge.handle(cell, elementCell, destBody.getTable(), destRow, destColumn, mergeFlag != 0);
				}
				destBody.add(elementCell);
				// A filler's source body is run once at most, guarded by alreadyProcessed.
				bool fillBody = filler != 0 && cells[srcRow].Length > srcColumn && !cells[srcRow][srcColumn].alreadyProcessed;
				if (fillBody)
				{
					cells[srcRow][srcColumn].alreadyProcessed = true;
					global::net.obteren.document.DocIterator.__clinit();
					global::net.obteren.document.DocIterator bodyIterator = new global::net.obteren.document.DocIterator(cells[srcRow][srcColumn].body);
					while (bodyIterator.hasNext())
					{
						global::net.obteren.document.element.Element bodyElement = bodyIterator.next();
						bodyIterator = bodyElement.accept(this, bodyIterator, 0);
					}
				}
			}
		}

		/// <summary>
		/// Records the destination cell position, then lets expandForEach expand the nested
		/// for-each. It continues the rest of the cell from a snapshot of the returned cell
		/// iterator and recurses on any further for-each. For row-order loops, a row that stays
		/// empty at the recorded position is deleted and the position steps back, so the next cell
		/// fills that spot.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
			"net.obteren.tags.TagException",
			"net.obteren.env.DataSourceException",
			"java.io.IOException",
			"net.obteren.format.TemplateParseException",
			"net.obteren.env.OutputLimitationException",
			"net.obteren.env.xml.TinyException",
			"net.obteren.env.InvalidImportException",
			"net.obteren.report.data.exception.TableForEachExpansionHandlerException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			153, 230, 131, 108, 103, 108, 110, 105, 169, 114,
			105, 105, 122, 130, 104, 117, 141, 165, 109, 122,
			108, 104, 109, 173, 127, 9, 105, 106, 118, 159,
			5, 104, 232, 69
		})]
		private global::net.obteren.xmlreport.xsnv.@foreach.TableContinueData processForEachCellTagToEnd(global::net.obteren.document.DocIterator srcIterator, global::net.obteren.xmlreport.xsnv.@foreach.CellDataIterator cellIterator, global::net.obteren.document.DocIterator docIter, global::net.obteren.xmlreport.xsnv.@foreach.ForEachTableData tableData, bool rowOrder)
		{
			int forCell = rowOrder ? 1 : 0;
			global::net.obteren.document.element.table.ElementCell innerMostCell = destBody.getInnerMostCell();
			int columnIndex = innerMostCell.getColumnIndex();
			int rowIndex = innerMostCell.getRow().getRowIndex();
			global::net.obteren.xmlreport.xsnv.@foreach.TableContinueData tableContinueData = expandForEach(srcIterator, cellIterator, docIter, tableData, false);
			cellIterator = tableContinueData.endForEachCellDataIterator;
			global::net.obteren.document.DocIterator cellDocIterator = tableContinueData.cellDocIterator;
			global::net.obteren.document.DocIterator docIterator = cellDocIterator.snapshot();
			while (docIterator.hasNext())
			{
				global::net.obteren.document.element.Element element = docIterator.peek();
				bool isForEach = element is global::net.obteren.tags.ForEachTag;
				if (isForEach)
				{
					tableContinueData = processForEachCellTagToEnd(srcIterator, cellIterator, docIterator, tableData, ((global::net.obteren.tags.ForEachTag)element).isRowOrder());
					break;
				}
				else
				{
					docIterator.next();
					// An element runs only when the cell the iterator now points at is not
					// ignored.
					bool notIgnored = !tableData.isIgnored(cellIterator.row, cellIterator.column);
					if (notIgnored)
					{
						docIterator = element.accept(this, docIterator, 0);
					}
				}
			}
			global::net.obteren.document.element.table.ElementRow innerMostRow = destBody.getInnerMostRow();
			bool checkEmpty = innerMostRow != null && innerMostRow.getNumCells() > 0 && forCell != 0;
			if (checkEmpty)
			{
				innerMostCell = destBody.getInnerMostCell();
				int columnIndex2 = innerMostCell.getColumnIndex();
				int rowIndex2 = innerMostCell.getRow().getRowIndex();
				global::net.obteren.document.element.table.ElementTable innermostTable = getDestBody().getInnermostTable();
				bool emptyRow = columnIndex == columnIndex2 && rowIndex == rowIndex2 && innermostTable != null && innermostTable.getRow(rowIndex2).isEmpty(true);
				if (emptyRow)
				{
					innermostTable.deleteRows(rowIndex, 1);
					bool hasRows = innermostTable.getNumRows() > 0;
					if (hasRows)
					{
						// After deletion the position moves to the previous row's last cell.
						// Example: destRow 4 becomes 3, and destColumn becomes row 3's cell count
						// minus 1. If the table has no rows left, both are set to -1 so the next
						// cell is treated as the first.
						tableContinueData.destRow = global::java.lang.Math.max(0, tableContinueData.destRow - 1);
						tableContinueData.destColumn = global::java.lang.Math.max(0, innermostTable.getRow(tableContinueData.destRow).getNumCells() - 1);
					}
					else
					{
						tableContinueData.destRow = -1;
						tableContinueData.destColumn = -1;
					}
				}
			}
			return tableContinueData;
		}

		/// <summary>
		/// Sets ifRemoveEmptyRow only for an if tag with delete-row while inside a table. It never
		/// clears the flag.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			189, 24, 110, 109, 103, 135
		})]
		private void deleteRowIfPossible(global::net.obteren.tags.BaseTag tag)
		{
			bool removable = tag is global::net.obteren.tags.IfTag && ((global::net.obteren.tags.IfTag)tag).isDeleteRow() && destBody.isInsideTable();
			if (removable)
			{
				ifRemoveEmptyRow = true;
			}
		}

		/// <summary>
		/// Compares a case tag against the switch value, passing null as the third argument of the
		/// three-argument overload.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
			"net.obteren.env.DataSourceException",
			"net.obteren.tags.TagException"
		})]
		[global::IKVM.Attributes.LineNumberTable(8597)]
		private bool isCaseTagTrue(global::net.obteren.tags.CaseTag caseTag, object switchValue)
		{
			return isCaseTagTrue(caseTag, switchValue, null);
		}
	}
}
#pragma warning restore 1591
