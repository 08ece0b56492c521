namespace net.obteren.xmlreport
{
	using System;

	using DataProcessor = net.obteren.report.data.DataProcessor;
	using DataContext = net.obteren.report.data.DataContext;
	using TableForEachExpansionHandlerException = net.obteren.report.data.exception.TableForEachExpansionHandlerException;
	using DataSourceIterator = net.obteren.datasource.DataSourceIterator;
	using BaseTag = net.obteren.tags.BaseTag;
	using EndForEachTag = net.obteren.tags.EndForEachTag;
	using ForEachTag = net.obteren.tags.ForEachTag;
	using TagException = net.obteren.tags.TagException;
	using DocBody = net.obteren.document.DocBody;
	using DocIterator = net.obteren.document.DocIterator;
	using ListBody = net.obteren.document.ListBody;
	using Theme = net.obteren.document.Theme;
	using Element = net.obteren.document.element.Element;
	using ElementType = net.obteren.document.element.ElementType;
	using ElementChar = net.obteren.document.element.ElementChar;
	using ElementPara = net.obteren.document.element.ElementPara;
	using ElementSection = net.obteren.document.element.ElementSection;
	using ElementSectionEnd = net.obteren.document.element.ElementSectionEnd;
	using ElementParaEnd = net.obteren.document.element.ElementParaEnd;
	using ElementPsuedoEnd = net.obteren.document.element.ElementPsuedoEnd;
	using ElementWorksheet = net.obteren.document.element.excel.ElementWorksheet;
	using CellRange = net.obteren.document.element.excel.ElementWorksheet.CellRange;
	using ElementRow = net.obteren.document.element.table.ElementRow;
	using ElementCell = net.obteren.document.element.table.ElementCell;
	using ElementTable = net.obteren.document.element.table.ElementTable;
	using ElementTableEnd = net.obteren.document.element.table.ElementTableEnd;
	using InvalidImportException = net.obteren.env.InvalidImportException;
	using OutputLimitationException = net.obteren.env.OutputLimitationException;
	using TRAP = net.obteren.env.TRAP;
	using AssertException = net.obteren.util.AssertException;
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using net.obteren.xmlreport.xsnv;
	using ForEachTableData = net.obteren.xmlreport.xsnv.@foreach.ForEachTableData;
	using CellDataIterator = net.obteren.xmlreport.xsnv.@foreach.CellDataIterator;
	using TableContinueData = net.obteren.xmlreport.xsnv.@foreach.TableContinueData;

	using ListIterator = java.util.ListIterator;
	using AssertionError = java.lang.AssertionError;

	using LineNumberTable = IKVM.Attributes.LineNumberTableAttribute;

	/// <summary>
	/// <para>This version processes the XML a node at a time. It shares much of the code with XSNV because it generates
	/// the IterableXML and then does the XSNV logic.</para>
	/// </summary>
	public partial class XmlSubNodeVisitor
	{
		/// <summary>
		/// Replace the ForEach table expansion method with a handler for DataProcessor..
		/// </summary>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="IOException"> </exception>
		/// <exception cref="TemplateParseException"> </exception>
		/// <exception cref="TagException"> </exception>
		/// <exception cref="OutputLimitationException"> </exception>
		/// <exception cref="InvalidImportException"> </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> </exception>

		[LineNumberTable(new byte[] { 154, 90, 163, 131, 108, 173, 108, 175, 172, 98, 99, 223, 3, 127, 6, 112, 110, 106, 104, 130, 111, 200, 127, 17, 171, 104, 135, 136, 112, 167, 104, 104, 182, 167, 104, 194, 104, 226, 69, 107, 104, 109, 109, 127, 24, 162, 201, 135, 162, 231, 69, 118, 167, 109, 168, 114, 191, 1, 109, 241, 69, 104, 204, 104, 137, 109, 108, 168 })]
		private DocIterator processForEachTable(ForEachTag fet, DocIterator reader, ForEachTableData data, bool isPsuedoTable)
		{
			// A pseudo-table clears every existing row and walks all of cellData from the start; a
			// row index of -1 means no start row is fixed.
			int isImage = isPsuedoTable ? 1 : 0;

			ElementTable destTable;
			CellDataIterator iter;
			TableContinueData tconEndIter;
			if (isImage != 0)
			{
				destTable = destBody.getInnermostTable();
				destTable.deleteRows(0, destTable.getNumRows());
				iter = new CellDataIterator(data.cellData);
				tconEndIter = new TableContinueData(iter, null, -1, -1);
			}
			else
			{
				destTable = destBody.getInnermostTable();

				int foreachCellStart = 0;
				int startRow;
				BaseTag oldTag = documentStack.getTopTagState() == null ? null : documentStack.getTopTagState().getTag();
				// When the enclosing ForEach breaks by sheet, the last row stays and only the
				// ForEach cell at data.forEachCellStart is removed, so the expansion continues in
				// that same row from that column.
				if (oldTag != null && oldTag is net.obteren.tags.ForEachTag && java.lang.String.instancehelper_equals(oldTag.getAttribute("break"), "sheet"))
				{
					ElementRow r = destTable.getRow(destTable.getNumRows() - 1);
					r.deleteCells(data.forEachCellStart, 1);
					startRow = destTable.getNumRows() - 1;
					foreachCellStart = data.forEachCellStart;
				}
				else
				{
					// Otherwise the template row holding the ForEach is dropped as a whole, and
					// the expansion starts at the index it occupied.
					destTable.deleteRows(destTable.getNumRows() - 1, 1);
					startRow = destTable.getNumRows();
				}
				// The iterator spans from the ForEach row and cell to the very last cell of
				// cellData; for example, 3 rows whose last row has 4 cells end at (2, 3).
				iter = new CellDataIterator(data.cellData, data.forEachRowStart, foreachCellStart, data.cellData.Length - 1,
						data.cellData[data.cellData.Length - 1].Length - 1);
				tconEndIter = new TableContinueData(iter, null, startRow, -1);
			}

			//Do this before adjust (esp. adjustForVerMerge processing which relies on this.)

			if (fet.isColumnOrder())
			{
				// The column-expansion flag must be set before any cell is processed, because the
				// later adjust steps read it.
				destTable.setContainedColumnExpansion(true);
			}

			while (iter.hasNext())
			{
				// Each call returns the iterator position it reached, so the local iterator is
				// replaced every pass rather than advanced here.
				tconEndIter = processTableCell(reader, tconEndIter, data, fet.getLevel());
				iter = tconEndIter.endForEachCellDataIterator;
				if (iter.isEndOfRow())
				{
					// The removal flag applies to one row only and is reset at every row end,
					// including when it was not set.
					if (ifRemoveEmptyRow)
					{
						markRowForRemovalIfEmpty(destBody.getInnermostTable().getLastRow());
					}
					ifRemoveEmptyRow = false;
				}
				// A forced exit stops the expansion at once, leaving later cells unprocessed.
				if (tconEndIter.forceExitTag != null)
				{
					break;
				}
			}

			// When this block sits to the left of another ForEach block, the reader is returned as
			// is, without the unwinding or the table closing below.
			if (blockToLeftOfAnotherBlockForeach)
			{
				return reader;
			}

			if (tconEndIter.forceExitTag != null)
			{
				//unwind reader to end foreach
				while (true)
				{
					// The scan stops at the first tag whose level and id both match the exit tag;
					// if none matches, the reader simply runs out.
					if (!reader.hasNext())
					{
						break;
					}

					if (reader.peek() is BaseTag)
					{
						BaseTag thistag = (BaseTag)reader.peek();

						if ((tconEndIter.forceExitTag.getLevel() == thistag.getLevel()) && (java.lang.String.instancehelper_equals(tconEndIter.forceExitTag.getAttribute("id"), thistag.getAttribute("id"))))
						{
							break;
						}

					}

					reader.next();
				}

				// The matching end tag itself is consumed so the caller resumes after it.
				reader.next(); //skip past end tag
				return reader;
			}

			//Remove all rows flagged for removal

			removeMarkedRows(destTable);

			//Add missing bottom border cells:

			// we can not add blank in xlsx, this kind of contraction has been complete after XmlSubNodeVisitor.setCellAttribs
			if (!destHdr.isExcelTemplate() && destTable.getNumRows() > 0)
			{
				// Only non-Excel output gets blank cells, and only when at least one row remains
				// after marked rows were removed.
				addBlankCells(destTable);
			}

			//apply slide break property:
			if (destHdr.isPowerPointTemplate())
			{
				handleSlideBreakProp(fet, destTable);
			}

			//End of Foreach processing -- add EndTable Tags etc...
			if (destBody.getElementBody() is net.obteren.document.element.ElementPara)
			{
				// An open paragraph is closed before the table end is added, so the end markers
				// nest in order.
				destBody.push(new ElementParaEnd((net.obteren.document.element.ElementPara) destBody.getElementBody()));
			}

			if (destBody.isInsideTable())
			{
				destBody.@add(new ElementTableEnd(destTable));
			}

			// A table that became empty is removed from the output as the last element.
			if (net.obteren.xmlreport.xsnv.XsnvHelper.isEmpty(destTable))
			{
				destBody.removeLast();
			}

			// The reader is advanced to a table, then stripped of inner table levels until it is
			// one level below the output depth, so skipTable skips the matching source table.
			while (!reader.isTable())
			{
				reader.next();
			}

			int tdep = destBody.getTableDepth();

			while (reader.getTableDepth() > tdep + 1)
			{
				reader.popTableIterator();
			}

			return reader.skipTable();
		}

		/// <summary>
		/// Skip this block as there is no table and we will not display it (or we should not or can not handle it properly.)
		/// <para>
		/// Possible problems that will cause this to occur that we do not yet handle:<br>
		/// 1) &lt;/foreach&gt; before a &lt;table ... or within a table that should be a new table.
		/// </para>
		/// </summary>
		/// <param name="ds">DataSource for this ForEach (closed) or null. </param>
		/// <param name="fet">ForeachTag causing this block</param>
		/// <param name="iter">Iterator (cm.peek() is tag to be skipped, input)</param>
		/// <param name="kistableop"> </param>
		/// <returns> Iterator (cm.peek() is 1st valid IterableXml of next block, input/output)</returns>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="TagException"> </exception>
		/// <exception cref="IOException"> </exception>
		/// <exception cref="TemplateParseException"> </exception>
		/// <exception cref="OutputLimitationException"> </exception>
		/// <exception cref="InvalidImportException"> </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> </exception>

		[LineNumberTable(new byte[] { 154, 110, 131, 99, 231, 69, 140, 138, 120, 166, 124, 140 })]
		private DocIterator skipForEach(DataSourceIterator ds, BaseTag fet, DocIterator iter, bool kistableop)
		{
			// A data source passed in is closed before the block is skipped, so the caller must
			// not reuse it.
			int isImage = kistableop ? 1 : 0;
			if (ds != null)
			{
				closeDataIterator(ds);
			}

			ElementTable destTable = destBody.getInnermostTable();
			skipBlock(fet, iter, isImage != 0);

			// A pending horizontal merge fix runs only once output has left every table.
			if (!destBody.isInsideTable() && destTable != null && destTable.needsFix)
			{
				destTable.fixHorzMerge();
			}

			// With no open element and a pseudo end next in the source, the next pseudo end is
			// marked to be skipped, since there is nothing for it to close.
			if (destBody.getElementBody() == null && iter.peek().getType() == ElementType.ET_PSUEDO_END)
			{
				destBody.setSkipNextPsuedoEnd(true);
			}

			return iter;
		}

		/// <summary>
		/// Begin a new table due to a slide break
		/// This doesn't work if it's in the middle of another table.
		/// The way we get around this is to break the table out into a new one.
		/// This adds that new header to the document
		/// to pick up where the exception happened.
		/// </summary>
		/// <param name="count"> </param>

		[LineNumberTable(new byte[] { 179, 147, 105, 108, 108, 106, 104, 105, 108, 112, 106, 108, 109, 124, 105, 116, 226, 57, 235, 60, 233, 78, 106, 109, 108, 109, 107, 111 })]
		private void beginNewTableAfterSlideBreak(DocIterator reader, ElementTable tble, ElementRow destRow, ElementCell destCell, ElementPara destPara, int count)
		{
			// The new table copies the old table's properties and carries the current slide break
			// number.
			ElementTable destNewTable = tble.duplicate(1, 0);
			destNewTable.setSlideBreakNumber(numSlideBreak);
			destBody.@add(destNewTable);

			//magic amount to get back to previous location
			for (int k = 0; k < count; k++)
			{
				ElementRow rowToDup = tble.getRow(k);
				ElementRow destNewRow = rowToDup.duplicate(1, 0);
				destBody.@add(destNewRow);

				for (int l = 0; l < rowToDup.getNumCells(); l++)
				{
					ElementCell destRToDupCell = rowToDup.getCell(l);
					ElementCell destNewCell = dupCell(reader, destRToDupCell, false);
					destBody.@add(destNewCell);

					//Add everything that's in the cell back in
					DocIterator destRowToDupIterator = new DocIterator(destRToDupCell.getBody());

					while (destRowToDupIterator.hasNext())
					{
						Element ele = destRowToDupIterator.next();
						destBody.@add(ele.duplicate(1, 0));
					}
				}
			}

			//Add 'underlying' row information
			ElementRow newDestRow = destRow.duplicate(1, 0);
			destBody.@add(newDestRow);

			//Add 'underlying' cell information
			ElementCell newDestCell = dupCell(reader, destCell, false);
			destBody.@add(newDestCell);

			//Add 'underlying' paragraph information
			ElementPara newDestPara = destPara.duplicate(1, 0);
			destBody.@add(newDestPara);

		}

		/// <summary>
		/// We want to put the DocBody into the expected indentational level.
		/// There's a number of factors that might occur that will cause it to be what a designer intends,
		/// and we need to catch up as efficiently as possible.
		/// e.g. A table within some ForEach contents
		/// </summary>
		/// <param name="level"> </param>

		[LineNumberTable(new byte[] { 190, 244, 152, 140, 103, 99, 103, 161, 135, 110, 143, 104, 116, 140, 98, 107, 52, 166, 110, 114, 131, 113, 112, 6, 200, 180, 135, 104, 104, 112, 115, 168, 115, 109, 199, 101 })]
		private static void decreaseTableDepth(DocBody destBody, int level)
		{
			// An open element is closed first, as the table depth cannot drop while one is still
			// open.
			if (destBody.getTableDepth() > level && destBody.getElementBody() != null)
			{
				destBody.pop();
			}

			while (destBody.getTableDepth() > level)
			{
				ElementTable dastab = destBody.getTable();

				if (dastab == null)
				{
					// A missing table at a depth above level ends the unwinding early and leaves
					// the depth unchanged.
					TRAP.trap();
					return;
				}

				//Forcefully end the last row
				ElementRow destLastRow = dastab.getLastRow();

				// A trailing empty cell is dropped, and a row left with no cells is deleted.
				if (destLastRow.getLastCell().isEmpty(true))
				{
					destLastRow.deleteCells(destLastRow.getNumCells() - 1, 1);
				}

				if (destLastRow.getNumCells() == 0)
				{
					dastab.deleteRows(dastab.getNumRows() - 1, 1);
				}
				else if (dastab.getNumRows() > 1)
				{
					// The row is padded with the width it lacks; for example, a 9000 twip table
					// whose last row holds cells of 3000 and 2000 twips gets 4000 twips after it,
					// never less than 0.
					int realWidth = 0;

					for (int cellCount = 0; cellCount < destLastRow.getNumCells(); cellCount++)
					{
						ElementCell row = destLastRow.getCell(cellCount);
						realWidth += row.getProps().getWidthTwips();
					}

					int widthAfter = dastab.getProps().getWidthTwips() - realWidth;
					destLastRow.getProps().setTwipsAfter(java.lang.Math.max(widthAfter, 0));

					//attempt to find out how many autowidths are gone.

					int numAutowidthGone = 0;

					// Column auto-widths are consumed until the cell widths are used up; the rest
					// become the count of cells after the row, so widths 3000, 3000, 3000 against
					// 5000 leave 1.
					for (int colAutoCount = 0; colAutoCount < dastab.getNumColumnAutoWidths(); colAutoCount++)
					{
						if (realWidth <= 0)
						{
							break;
						}

						realWidth -= dastab.getColumnAutoWidth(colAutoCount).getColumnWidth();
						numAutowidthGone++;
					}

					destLastRow.getProps().setCellsAfter(dastab.getNumColumnAutoWidths() - numAutowidthGone);
				}

				destBody.pop();

				// A table left with no rows is removed, and if the body is back at the target
				// level, its last element is reopened for further output.
				if (dastab.getNumRows() == 0)
				{
					ListBody body = destBody.getBody();

					//We've added in a Table with no rows. Clean it up
					if (body.getLast().getType() == ElementType.ET_TABLE && ((ElementTable) body.getLast()).getNumRows() == 0)
					{
						body.removeLast();
						if (body.size() > 0 && destBody.getTableDepth() == level)
						{
							destBody.push(body.getLast());
							destBody.setSkipNextPsuedoEnd(false);
						}
					}
				}

			}
		}

		/// <summary>
		/// Check to see if we are at the same indentational level as the sourceBody </summary>
		/// <param name="srcBody"> </param>
		/// <param name="destBody">
		///  </param>

		[LineNumberTable(new byte[] { 190, 177, 145, 104, 231, 69, 113, 113, 103, 127, 6, 108, 122, 235, 69, 111, 244, 70, 148, 104, 175, 120, 99, 115, 110, 148, 175, 127, 5, 99, 105, 110, 105, 98, 111, 99, 130, 103, 163, 165, 101 })]
		private void increaseTableDepth(DocBody dstBody, DocBody srcBody, DocIterator srcIter)
		{
			// Each pass adds one missing table level, copying the source table, row and cell at
			// that depth.
			while (dstBody.getTableDepth() < srcBody.getTableDepth())
			{
				if (dstBody.getElementBody() != null)
				{
					dstBody.pop();
				}

				Element e = destBody.getBody().getMostRecentElem();

				//Remove first empty paragraph from destBody if we're catching up with a table.
				if (e != null && e is ElementPara)
				{
					ElementPara ep = (ElementPara) e;

					if (ep.getParent() is ElementCell)
					{
						ElementCell ec = (ElementCell) ep.getParent();

						if (ec.getBody().size() == 1)
						{
							if (ec.getBody().getFirst() is ElementPara && ep.isEmpty())
							{
								ec.getBody().clear();
							}
						}
					}
				}

				int index = srcIter.tableDepthToIndex(dstBody.getTableDepth() + 1);

				//Backdate these tables...
				dstBody.@add(srcIter.getTable(index).duplicate(3, 0));
				dstBody.@add(srcIter.getRow(index).duplicate(3, 0));
				ElementCell destCell = srcIter.getCell(index);
				dstBody.@add(dupCell(srcIter, destCell, true));

				// From the source cell, only the last paragraph and its last character run are
				// copied, giving formatting for later text; a paragraph with no character run
				// fails the assertion.
				ListIterator li = destCell.getBody().listIterator(destCell.getBody().size());
				int found_parafirst = 0;
				while (li.hasPrevious() && found_parafirst == 0)
				{
					Element tmpEle = (Element) li.previous();

					if (tmpEle.getType() != ElementType.ET_PARA)
					{
						continue;
					}
					dstBody.@add(tmpEle.duplicate(3, 0));

					ListIterator li2 = ((ElementPara) tmpEle).getElementBody().listIterator(((ElementPara) tmpEle).getElementBody().size());

					int found_charfirst = 0;
					while (li2.hasPrevious())
					{
						Element tmpEle2 = (Element) li2.previous();

						if (!(tmpEle2 is ElementChar))
						{
							continue;
						}
						dstBody.@add(tmpEle2.duplicate(3, 0));
						found_charfirst = 1;

						break;
					}

					AssertException._assert(found_charfirst != 0);

					found_parafirst = 1;
				}
			}
		}

		/// <summary>
		/// Make a range for the current row to be used in the cell condition rules. </summary>
		/// <param name="sheet">
		/// @return </param>
		/// <exception cref="AssertException"> </exception>

		[LineNumberTable(new byte[] { 179, 210, 99, 108, 106, 104, 138 })]
		private CellRange makeCellRange(ElementWorksheet sheet, DocBody destBody)
		{
			// Rows are counted without pending ones, so the row index is zero based within the
			// innermost table; with no sheet the result is null.
			if (sheet != null)
			{
				int tbleLevel = destBody.getInnermostTable().getLevel();
				int row = destBody.getNumRowsNotPending(tbleLevel) - 1;
				int col = destBody.getCellInd(tbleLevel);

				return new CellRange(row, col);
			}
			return null;
		}

		/// <summary>
		/// Returns true if the element is at the beginning of the slide, false if not.
		/// </summary>
		/// <param name="endTag"> </param>
		/// <returns> </returns>
		/// <exception cref="AssertException"> </exception>

		[LineNumberTable(new byte[] { 179, 99, 109, 103, 107, 111, 127, 12, 104, 130, 113, 162, 164, 112, 226, 71, 101 })]
		private bool endForEachFirstThingOnSlide(DocIterator docIt, EndForEachTag endTag)
		{
			// The given iterator is advanced, not copied, so the caller's position moves.
			DocIterator di = docIt;

			while (di.hasNext())
			{
				Element ele = di.next();

				//If an empty paragraph, keep going:
				if (ele is ElementPara)
				{
					// In the paragraph that holds the end tag, only character runs may come before
					// the tag; any other element first means it is not at the start.
					if (endTag.getParentOfType(ElementType.ET_PARA).equals(ele))
					{
						java.util.Iterator insideIter = ((ElementPara) endTag.getParentOfType(ElementType.ET_PARA)).getElementBody().iterator();
						while (insideIter.hasNext())
						{
							Element insideEl = (Element) insideIter.next();
							if (insideEl is ElementChar)
							{
								continue;
							}
							else if (insideEl is EndForEachTag && insideEl.equals(endTag))
							{
								return true;
							}
							else
							{
								return false;
							}
						}
					}
					else if (!((ElementPara) ele).isEmpty())
					{
						// A non-empty paragraph before the end tag's paragraph means content
						// already precedes it on the slide.
						return false;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Determine if any inserted attributes should cause an update to the document.
		/// </summary>
		/// <param name="existingElem"> </param>
		/// <param name="destBody">
		/// @return </param>
		/// <exception cref="AssertException"> </exception>

		[LineNumberTable(new byte[] { 179, 250, 104, 167, 177, 104, 129, 135, 132, 202 })]
		public static void diffInsertedElement(Element existingElem, DocBody destBody, Theme masterTheme, Theme childTheme)
		{
			// Differences are copied only when the last output element has the same type as the
			// existing one, and never when an import set its style.
			if (!(existingElem is ElementPsuedoEnd))
			{
				Element lastElem = destBody.getLast();

				if (lastElem != null && existingElem.GetType() == lastElem.GetType())
				{
					if (styleIsSetFromImport(existingElem))
					{
						return;
					}

					lastElem.setDiffAsExplicit(existingElem);

					// Theme differences are applied only when the child and master themes are
					// distinct objects.
					if (masterTheme != childTheme)
					{
						lastElem.setThemeDiffAsExplicit(childTheme, masterTheme);
					}
				}
			}
		}

		/// <param name="e">
		///  </param>
		/// <returns> </returns>

		[LineNumberTable(new byte[] { 179, 133, 110, 63, 10 })]
		private bool isCurrentSectionEndAndBreak(Element e)
		{

			// The section must be the one on top of the replacement stack, compared by reference,
			// and must break the page.
			return e is ElementSectionEnd && ((ElementSectionEnd) e).getSection().getPageBreak() == 1 && ((ElementSectionEnd) e).getSection() == pptxSectionToReplace.peek();
		}

		/// <param name="oldSection">
		///  </param>
		/// <returns> </returns>
		/// <exception cref="TableForEachExpansionHandlerException"> <para>
		///  </para>
		/// </exception>

		[LineNumberTable(new byte[] { 191, 149, 108, 135, 112, 141, 127, 11, 104, 104, 103, 105, 233, 56, 233, 77 })]
		private void fixPowerPointSlideMetadata(ElementSection oldSection, ElementSection newSection)
		{
			// The most recent element is saved and restored so that swapping the section does not
			// move the body's insertion point.
			ListBody destBodyBody = this.destDoc.getElementBody();
			Element lastElement = destBodyBody.getMostRecentElem();

			// The search runs from the end and replaces only the last section whose file name
			// matches.
			for (int i = destBodyBody.size() - 1; i >= 0; i--)
			{
				Element destEle = (Element) destBodyBody.get(i);

				if (destEle is ElementSection)
				{
					if (oldSection.getFilename().getValue().Equals(((ElementSection) destEle).getFilename().getValue()))
					{
						destBodyBody.remove(i);
						destBodyBody.add(i, newSection);

						destBodyBody.setMostRecentElem(lastElement);

						// The current section pointer follows the replacement, so later output
						// goes to the new section.
						if (sectOn == destEle)
						{
							sectOn = newSection;
						}

						break;
					}
				}
			}
		}

		/// <param name="destBody">
		///  </param>
		/// <param name="maxLevelBody">
		///  </param>
		/// <param name="iterableXml">
		///  @return
		/// </param>
		/// <exception cref="AssertException"> </exception>
		/// <exception cref="TemplateParseException"> </exception>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="TagException"> </exception>
		/// <exception cref="OutputLimitationException"> </exception>
		/// <exception cref="IOException"> </exception>
		/// <exception cref="InvalidImportException"> </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> </exception>

		[LineNumberTable(new byte[] { 152, 19, 134, 213, 166, 175, 174, 104, 225, 69, 108, 168, 99, 105, 110, 161, 99, 105, 117, 131, 178, 100, 129, 141, 104, 113, 107, 110, 107, 108, 116, 98, 101, 137, 233, 56, 11, 235, 81, 109, 107, 104, 113, 242, 70, 103, 119, 122, 116, 108, 112, 108, 211, 140, 136, 123, 110, 111, 177, 116, 150, 118, 135, 106, 152, 120, 120, 174, 147, 122, 142, 233, 71, 109, 105, 113, 113, 106, 208, 110, 113, 114, 204, 140, 233, 71, 104, 106, 212, 121, 147, 114, 210, 113, 204, 159, 3, 106, 146, 118, 110, 115, 208, 99, 99, 117, 118, 174 })]
		internal virtual void adjustEnd(DocBody maxLevelBody, DocIterator iterableXml, ElementPara destEndPara, ElementChar destEndChar, bool characterAdded, bool psuedoEnd)
		{
			int addChar = characterAdded ? 1 : 0;
			int isPsuedoEnd = psuedoEnd ? 1 : 0;

			if (!assertionsDisabled && maxLevelBody == null)
			{
				throw new AssertionError();
			}

			// Table fixes run before the early returns so broken vertical merges are repaired even
			// at the end of input.
			maxLevelBody.adjust();

			int isWithinTable = destBody.getTableDepth() > 0 ? 1 : 0;

			// make sure any broken vertical merges are fixed
			adjustForTables(destBody, maxLevelBody, iterableXml);

			if (!iterableXml.hasNext())
			{
				return;
			}

			Element lastElem = destBody.getLast();
			Element xmlElem = iterableXml.peek();

			if (lastElem == null)
			{
				// With no output yet, a pseudo end next in the source is marked to be skipped.
				if (xmlElem is net.obteren.document.element.ElementPsuedoEnd)
				{
					destBody.setSkipNextPsuedoEnd(true);
				}
				return;
			}

			int xmlEndRow = 0;

			if (xmlElem is net.obteren.document.element.ElementPsuedoEnd)
			{
				// A pseudo end stands for a row end, so the element compared is taken two levels
				// up in the source.
				xmlElem = iterableXml.getTableIterator(iterableXml.getDepth() - 2).peek();
				xmlEndRow = 1;
			}


			AssertException._assert(lastElem.getType() != ElementType.ET_END_TABLE);

			if (xmlElem == null)
			{
				return;
			}

			if (lastElem.getType() == ElementType.ET_TABLE)
			{
				//NOTE: Verified this is the only case that one only needs to check the next cell to the left and not the row above it.

				//Add new destEndPara and destEndChar elements to the end of the table
				ElementTable lastElemTbl = ((ElementTable) lastElem);

				//Check for the addition of any new rows to vertically merged cells.
				for (int i = 0; i < lastElemTbl.getNumRows(); i++)
				{
					ElementRow lastRow = lastElemTbl.getRow(i);

					for (int j = 0; j < lastRow.getNumCells(); j++)
					{
						ElementCell lastCell = lastRow.getCell(j);
						// A vertical merge is cut to the rows that remain; for example, a merge of
						// 4 starting on row 3 of 5 shrinks to 2, and a merge with only one row
						// left is removed.
						int rowsLeft = lastElemTbl.getNumRows() - i;

						if (lastCell.isFirstVertMerged())
						{
							if (lastCell.getNumVertMerged() >= rowsLeft)
							{
								if (rowsLeft <= 1)
								{
									lastCell.setNotVertMerged();
								}
								else
								{
									lastCell.setNumVertMerged(rowsLeft);
								}
							}
						}
					}
				}

				// After a table, a paragraph and character run are added unless the source
				// continues with a table, a pseudo cell or a paragraph.
				if (xmlElem.getType() != ElementType.ET_TABLE && xmlElem.getType() != ElementType.ET_PSUEDO_CELL && xmlElem.getType() != ElementType.ET_PARA)
				{
					processElement(iterableXml, destEndPara.duplicate(3, 0), false);
					processElement(iterableXml, destEndChar.duplicate(3, 0), false);
				}
			}

			// In a nested table with no header, the last row is closed and the empty paragraphs of
			// its cell are removed, so the cell becomes the last element.
			if (addChar == 0 && lastElem.getType() == ElementType.ET_CHAR && destBody.isTable(destBody.getDepth() - 2) && destBody.getCell(destBody.getDepth() - 2).isEmpty(true))
			{
				//in table inside table w/o a header:
				destBody.pop(); //pop off last row
				destBody.getCell().resetBody(); //remove empty paras from last cell.

				lastElem = destBody.getCell();

				AssertException._assert(lastElem.getType() == ElementType.ET_CELL);
			}

			if (lastElem.getType() == ElementType.ET_CELL)
			{
				//Check to see if we must pull another end cell in.
				ElementCell destLastCell = (ElementCell) lastElem;

				if (!assertionsDisabled && !(maxLevelBody.getTableDepth() > 0))
				{
					throw new AssertionError();
				}

				int tableIndex = maxLevelBody.tableDepthToIndex(maxLevelBody.getTableDepth());
				int srcHasRows = maxLevelBody.getTable(tableIndex).hasRows() ? 1 : 0;

				//The XML cell and the processed cell may not match. This should
				//not be a problem with cells ABOVE this current one.
				//Override the Row and Table Lengths. The rest should be overridden
				//by a condition tag.
				if (!destHdr.isExcelTemplate() && srcHasRows != 0)
				{
					// The source cell comes from the reader when it still reaches that table
					// depth, and otherwise from the deepest level seen.
					if (iterableXml.getDepth() > tableIndex && iterableXml.getTable(tableIndex) != null)
					{
						destLastCell.assign(iterableXml.getCell(tableIndex), false, true);
					}
					else
					{
						destLastCell.assign(maxLevelBody.getCell(tableIndex), false, true);
					}
				}
				else if (srcHasRows != 0)
				{
					//Excel Table: Replace width and characteristics

					ElementCell srcCell = maxLevelBody.getCell(tableIndex);

					if (!destLastCell.getProps().equals(srcCell.getProps()))
					{
						// Width is saved before the properties are copied, because the copy would
						// overwrite the width computed so far.
						int width = destLastCell.getProps().getCalculatedWidth().getWidth().intValue();
						char widthType = destLastCell.getProps().getCalculatedWidth().getType().charValue();
						int widthTwips = destLastCell.getProps().getWidthTwips();

						destLastCell.getProps().assign(srcCell.getProps());
						//We have been playing with width in the properties so it should be reset that way.
						destLastCell.getProps().setWidth(java.lang.Character.valueOf(widthType), java.lang.Integer.valueOf(width));
						destLastCell.getProps().setWidthTwips(widthTwips);

						destLastCell.assignCfRules(srcCell);
					}
				}


				ElementTable destLastCellTbl = destBody.getInnermostTable();
				ElementRow destLastCellRow = destLastCellTbl.getLastRow();

				// A single cell in the last row means a row has just started, so it takes the
				// source row's properties, and a one-row table also takes the table's.
				if (isWithinTable != 0 && destLastCellRow.getNumCells() == 1 && srcHasRows != 0)
				{
					//then we have a new table entering.
					//Pull in the row and the table information.
					destLastCellRow.assign(maxLevelBody.getRow(tableIndex), false, false);

					if (destLastCellTbl.getNumRows() == 1)
					{
						destLastCellTbl.assign(maxLevelBody.getTable(tableIndex), false);
					}
				}

				if (xmlElem == null || xmlElem.getType() != ElementType.ET_PARA)
				{
					processElement(iterableXml, destEndPara.duplicate(1, 0), false);
					processElement(iterableXml, destEndChar.duplicate(1, 0), false);
					lastElem = destBody.getLast();
				}

				//Check to see if this is a vertically merged cell. We must pull
				//out information from the XML to keep Formatting, and possibly
				//processed output in tact.
				if (destLastCell.isFirstVertMerged() && isPsuedoEnd == 0)
				{
					updateVertCellParent(destLastCell, iterableXml);
				}
			}

			if (lastElem is ElementChar)
			{
				if (!lastElem.equals(destEndChar))
				{
					processElement(iterableXml, destEndChar.duplicate(3, 0), false);
				}
			}
			//If we're paragraph-ended and the docBody's cleared of elements...
			else if (lastElem.getType() != ElementType.ET_PARA && lastElem.getType() != ElementType.ET_TABLE && !documentStack.getTopRunStack().getPrevChar().equals(destEndChar) && destBody.getElementBody() is ElementPara)
			{
				//We still may need this element. Check to see.
				processElement(iterableXml, destEndChar.duplicate(3, 0), false);
			}

			//Still need to continue with a pseudoEnd.
			if (xmlEndRow != 0 && destBody.getElementBody() == null)
			{
				destBody.setSkipNextPsuedoEnd(true);
			}

			//Adjust for temporary paragraphs.
			if (iterableXml.getElemBody() is ElementPara && !(xmlElem is ElementParaEnd) && destBody.getElementBody() == null)
			{
				// An output paragraph is reopened rather than a new one added; outside tables, a
				// new paragraph is added only when the source is not starting one.
				if (destBody.getLast() is ElementPara)
				{
					destBody.push(destBody.getLast());
					destBody.setSkipNextPsuedoEnd(false);
				}
				else if (!(destBody.getLast() is ElementTable) && !iterableXml.isWithinTable() && !(xmlElem is ElementPara))
				{
					int referenceCount = 3;
					int ignoreTableDepth = 0;
					destBody.@add(destEndPara.duplicate(referenceCount, ignoreTableDepth));
					destBody.@add(destEndChar.duplicate(referenceCount, ignoreTableDepth));
					destBody.setSkipNextPsuedoEnd(false);
				}
			}
		}

		/// <summary>
		/// The destination cell destCell was written for the first cell of a vertical merge of the
		/// template, the cell iterableXml is in: the copies of the template cells below it in the
		/// merge join destCell (the merge state of the template table keeps the copy under the
		/// template cell's reference id).
		/// </summary>
		private void updateVertCellParent(ElementCell destCell, DocIterator iterableXml)
		{
			int level = iterableXml.getInnerTableInd();
			if (level < 0)
			{
				return;
			}
			ElementCell srcCell = iterableXml.getCell(level);
			if (srcCell == null || !srcCell.isFirstVertMerged())
			{
				return;
			}
			XmlSubNodeVisitor.VertMergeInfo.getVertCellParents(getVertMergInfo(iterableXml, level)).put(java.lang.Integer.valueOf(srcCell.getReferenceId()), destCell);
		}

		/// <summary>
		/// Moves start of vertical merge elements to the elementbody of the DocIterator object
		/// </summary>
		/// @param <param name="element">
		/// </param>
		/// <param name="reader"> </param>
		/// <exception cref="AssertException"> </exception>

		[LineNumberTable(new byte[] { 188, 235, 153, 108, 130, 173 })]
		private void adjustForVertMerge(Element element, DocIterator reader)
		{
			switch (element.getType())
			{
				case net.obteren.document.element.ElementType.ET_TABLE:
					{
						// Each table gets fresh merge info, and each row resets the cells-added
						// flag.
						reader.setObject(new VertMergeInfo(null));
						break;
					}

				case net.obteren.document.element.ElementType.ET_ROW:
					{
						getVertMergInfo(reader).cellsAdded = false;
						break;
					}
			}
		}

		/// <summary>
		/// Mends the vertical merges of the tables open in the destination after a block was
		/// skipped (adjustEnd): those of body and, deeper, of maxLevelBody, where the skip wrote.
		/// In each column a cell marked as continuing a merge joins the merge open above it when
		/// their widths match, and otherwise starts a merge of its own; each first cell counts the
		/// rows its merge covers, and a merge closed after one row is no merge. Merges open at the
		/// last row stay open, since the rows below may still come.
		/// </summary>
		private void adjustForTables(DocBody body, DocBody maxLevelBody, DocIterator iterableXml)
		{
			java.util.ArrayList tables = new java.util.ArrayList();
			DocBody[] bodies = { body, maxLevelBody };
			foreach (DocBody bodyOn in bodies)
			{
				if (bodyOn == null)
					continue;
				for (int level = 0; level < bodyOn.getDepth(); level++)
				{
					ElementTable table = bodyOn.getTable(level);
					if (table != null && !tables.contains(table))
						tables.add(table);
				}
			}
			for (int i = 0; i < tables.size(); i++)
				relinkVertMerges((ElementTable) tables.get(i));
		}

		private static void relinkVertMerges(ElementTable table)
		{
			// One slot per grid column holding the first cell of the merge open in it, as
			// VertMergeInfo.processEndOfTable keeps them.
			java.util.ArrayList slots = new java.util.ArrayList();
			for (int i = 0; i < table.getNumRows(); i++)
			{
				ElementRow row = table.getRow(i);
				int col = row.getProps().getCellsBefore();
				for (int j = 0; j < row.getNumCells(); j++)
				{
					ElementCell cell = row.getCell(j);
					while (slots.size() < col + cell.getNumHorzMerge())
						slots.add(new VertMergeCellInfo(null, 0));
					VertMergeCellInfo slot = (VertMergeCellInfo) slots.get(col);
					if (cell.isChildVertMerged() && slot.hasParent() && slot.firstVertParent.getNumHorzMerge() == cell.getNumHorzMerge())
					{
						cell.setVertMergeParent(slot.firstVertParent);
						slot.firstVertParent.setNumVertMerged(slot.firstVertParent.getNumVertMerged() + 1);
					}
					else if (cell.isVertMerged())
					{
						slot.endMerge();
						cell.setFirstVertMerged();
						cell.setNumVertMerged(1);
						slots.set(col, new VertMergeCellInfo(cell, i));
					}
					else
						slot.endMerge();
					for (int k = 1; k < cell.getNumHorzMerge(); k++)
						((VertMergeCellInfo) slots.get(col + k)).endMerge();
					col += cell.getNumHorzMerge();
				}
			}
		}

		/// <summary>
		/// See if the style of this element or it's parents has been explicitly set by an import tag,
		/// in which case, it will not be affected by the properties of inserted tags.
		/// </summary>
		/// <param name="ele"> </param>
		/// <returns> </returns>
		/// <exception cref="AssertException"> </exception>

		[LineNumberTable(new byte[] { 179, 225, 98, 99, 151, 110, 130, 174, 170 })]
		private static bool styleIsSetFromImport(Element ele)
		{
			// The flag is ORed over every ancestor, so an import style on any paragraph or run up
			// the chain blocks inserted properties.
			bool setFromImport = false;

			while (ele != null)
			{
				switch (ele.getType())
				{
					case ElementType.ET_CHAR:
					{
						setFromImport |= ((ElementChar) ele).isStyleSetFromImport();
						break;
					}

					case ElementType.ET_PARA:
					{
						setFromImport |= ((ElementPara) ele).isStyleSetFromImport();
						break;
					}
				}

				ele = ele.getParent();
			}

			return setFromImport;
		}
	}

}
